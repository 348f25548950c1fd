/*
 * Wraps the iTunes COM application. Constructing it creates the COM object. CreatePlaylist makes a
 * playlist named with the current date and time, and it must run before AddToPlaylist. Add puts a
 * file in the library. Dispose releases the COM references.
 */
using System;
using System.Runtime.InteropServices;
using iTunesLib;

namespace Fenvivan
{
	public class iTunesApp : IDisposable
	{
		private iTunesLib.iTunesApp pApp;
		private iTunesLib.IITUserPlaylist iTunesPlaylist;
		public void Dispose()
		{
			if (this.pApp != null)
			{
				if (this.iTunesPlaylist != null)
				{
					// FinalReleaseComObject drops every reference the runtime holds, so neither
					// object can be used after Dispose.
					Marshal.FinalReleaseComObject(this.iTunesPlaylist);
				}
				Marshal.FinalReleaseComObject(this.pApp);
			}
		}
		static public bool IsInstalled()
		{
			// On a 64-bit OS the key is looked up under Wow6432Node. Only whether the key exists
			// is checked.
			if (Environment.Is64BitOperatingSystem == true)
			{
				using Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Apple Computer, Inc.\\iTunes");
				if (key == null)
				{
					return false;
				}
			
			}
			else
			{
				using Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Apple Computer, Inc.\\iTunes");
				if (key == null)
				{
					return false;
				}
			}
			
			return true;
		}

		public iTunesApp()
		{
			this.pApp = new iTunesLib.iTunesAppClass();
		}

		public void CreatePlaylist()
		{
			this.iTunesPlaylist = (iTunesLib.IITUserPlaylist)this.pApp.CreatePlaylist("Youtube " + DateTime.Now.ToShortDateString() + " @ " + DateTime.Now.ToShortTimeString());
			
		}

		public void AddToPlaylist(String file)
		{
			iTunesPlaylist.AddFile(file);
		}
		public void Add(String file)
		{
			pApp.LibraryPlaylist.AddFile(file);
		}
	}
}
