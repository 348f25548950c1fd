// Stand-in for iTunes' COM library (iTunesLib). iTunes is a host program and is not rebuilt:
// adding a file only records it, with the playlist it went to, as one line
// "<playlist><TAB><file>" in ~/itunes-stand-in.txt, so a run can be read back.
using System;
using System.IO;

namespace iTunesLib
{
    public interface IITUserPlaylist
    {
        void AddFile(string filePath);
    }

    public interface iTunesApp
    {
        IITUserPlaylist LibraryPlaylist { get; }
        object CreatePlaylist(string playlistName);
    }

    public class iTunesAppClass : iTunesApp
    {
        public static readonly string LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "itunes-stand-in.txt");

        public IITUserPlaylist LibraryPlaylist
        {
            get { return new Playlist("Library"); }
        }

        public object CreatePlaylist(string playlistName)
        {
            return new Playlist(playlistName);
        }

        private class Playlist : IITUserPlaylist
        {
            private readonly string name;

            public Playlist(string pName)
            {
                name = pName;
            }

            public void AddFile(string filePath)
            {
                File.AppendAllText(LogPath, name + "\t" + filePath + Environment.NewLine);
            }
        }
    }
}
