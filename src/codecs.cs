using System;

namespace Fenvivan
{
	/// <summary>
	/// Static lookups from a format code to display strings. Any code not listed returns "N/A".
	/// </summary>
	class Codecs
	{
		/// <summary>
		/// Validates if an iTag is valid. Currently supported iTags are 5, 6, 17, 18, 22, 34, 35, 36 37, 38, 43, 44, 45 46, 82-85, 100-102
		/// </summary>
		/// <param name="itag">iTag to validate</param>
		public static bool validateItag(int itag)
		{
			// Accepts 5, 6, 17, 18, 22, 34-38, 43-46, 82-85 and 100-102. Keep this in step with
			// the switches below.
			return (itag == 5 || itag == 6 || itag == 17 || itag == 18 || itag == 22 || (itag >= 34 && itag <= 38) || (itag >= 43 && itag <= 46) || (itag >= 82 && itag <= 85) || (itag >= 100 && itag <= 102));
		}
		
		/// <summary>
		/// Convert iTag associated container string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToDefaultContainer(int itag)
		{
			// Groups codes by container. Every code accepted by validateItag has a case here.
			switch (itag)
			{
				case 5:         case 6:
				case 34:
				case 35:
					return "FLV";
				case 17:
				case 36:
					return "3GP";
				case 18:
				case 22:
				case 37:
				case 38:
				case 82:
				case 83:
				case 84:
				case 85:
					return "MP4";
				case 43:
				case 44:
				case 45:
				case 46:
				case 100:
				case 101:
				case 102:
					return "WebM";
				default:
					return "N/A";
				
			}
		}
		/// <summary>
		/// Convert iTag associated video resolution string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToVideoResolution(int itag)
		{
			// Resolution labels per code. Codes sharing a label are grouped under one return.
			switch (itag)
			{
				
				case 5:
                case 36:
				case 83:
					return "240p";

				case 6:
					return "270p";
				case 17:
                    return "144p";
				case 34:
				case 18:
                case 43:
                case 82:
                case 100:
                case 101:
					return "360p";
				case 35:
				case 44:
					return "480p";
                case 85:
                    return "520p";
				case 22:
				case 45:
				case 84:
				case 102:
					return "720p";
				case 37:
				case 46:
					return "1080p";
				case 38:
					return "3072p";
				default:
					return "N/A";

			}
		}
		/// <summary>
		/// Convert iTag associated video encoding string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToVideoEncoding(int itag)
		{
			// Codecs by family: 5 and 6 Sorenson, 17 and 36 MPEG-4 Visual, 43-46 and 100-102 VP8,
			// the rest H.264.
			switch (itag)
			{
				case 5:
				case 6:
					return "Sorenson H.263";
				case 34:
				case 18:
				case 35:
				case 22:
				case 37:
				case 38:
				case 82:
				case 83:
                case 84:
                case 85:
					return "H.264";
				case 17:
				case 36:
                    return "MPEG-4 Visual";
				case 43:
				case 44:
				case 45:
				case 46:
                case 100:
                case 101:
                case 102:
					return "VP8";
				default:
					return "N/A";

			}
		}
		/// <summary>
		/// Convert iTag associated video profile string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToVideoProfile(int itag)
		{
			// Codes 5, 6 and 43-46 have no profile here and return "N/A". 82-85 and 100-102 are
			// labelled 3D.
			switch (itag)
			{
				case 17:
				case 36:
					return "Simple";
				case 18:
                    return "Baseline";
				case 34:
				case 35:
					return "Main";
				case 37:
				case 38:
				case 22:
					return "High";
                case 82:
                case 83:
                case 84:
                case 85:
                case 100:
                case 101:
                case 102:
                    return "3D";
				default:
					return "N/A";

			}
		}
		/// <summary>
		/// Convert iTag associated video bitrate string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToVideoBitrate(int itag)
		{
			// Some values are ranges given as text, so they are for display only. Codes 46 and
			// 100-102 return "N/A" here although validateItag accepts them.
			switch (itag)
			{
				case 17:
					return "0.05 Mbit/s";
				case 5:
					return "0.25 Mbit/s";
				case 18:
				case 34:
				case 43:
                case 82:
                case 83:
					return "0.5 Mbit/s";
				case 6:
					return "0.8 Mbit/s";
				case 36:
					return "0.17 Mbit/s";
				case 44:
					return "1 Mbit/s";
                case 45:
					return "2 Mbit/s";
				case 35:
					return "0.8-1 Mbit/s";
                case 22:
                    return "2-2.9 Mbit/s";
                case 84:
                case 85:
                    return "2-2.9 Mbit/s";
				case 37:
					return "3-4.3 Mbit/s";
				case 38:
					return "3.5-5 Mbit/s";
				default:
					return "N/A";

			}
		}
		/// <summary>
		/// Convert iTag associated audio encoding string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToAudioEncoding(int itag)
		{
			switch (itag)
			{
				case 17:
				case 18:
				case 22:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
                case 82:
                case 83:
                case 84:
                case 85:
					return "AAC";
				case 5:
				case 6:
                    return "MP3";
                case 43:
                case 44:
                case 45:
                case 46:
                case 100:
                case 101:
                case 102:
					return "Vorbis";
				default:
					return "N/A";

			}
		}
		/// <summary>
		/// Convert iTag associated audio bitrate string to identifier.
		/// </summary>
		/// <param name="itag">iTag to translate</param>
		public static string itagToAudioBitrate(int itag)
		{
			// Returns a bare number without a unit, unlike the video bitrate strings.
			switch (itag)
			{
				case 17:
					return "24";
				case 18: case 82: case 83:
					return "96";
				case 5: case 6:
					return "64";
				case 36:
					return "38";
				case 34: case 35: case 43: case 44: case 100:
					return "128";
				case 84: case 85:
                    return "152";
				case 22:
				case 45:
				case 46:
				case 37:
				case 38:
                case 102:
                case 101:
					return "192";
				default:
					return "N/A";

			}
		}
	}
}
