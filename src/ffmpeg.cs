/*
 * Declares delegate signatures for progress-changed and status-changed events.
 */
namespace Fenvivan
{
    public delegate void ffmpegProgressChangedEventHandler(object sender, ffmpegProgressChangedEventArgs e);
    public delegate void ffmpegStatusChangedEventHandler(object sender, ffmpegStatusChangedEventArgs e);
}
