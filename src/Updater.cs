/*
 * Computes the MD5 hex digest of the running executable once at construction, and Check sends that
 * digest as a query parameter to an update endpoint. Check returns true only when the reply is
 * exactly "true"; any other reply, or any exception during the request, gives false.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net;

namespace Fenvivan
{
    public class Updater
    {
        string md5 = "";

        public Updater()
        {
            MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
            byte[] hash = md5CryptoServiceProvider.ComputeHash(File.ReadAllBytes(Application.ExecutablePath));
            foreach (byte b in hash)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte MD5 gives a
                // 32-character string.
                md5 += b.ToString("x2");
            }
            md5CryptoServiceProvider.Clear();
        }

        public bool Check()
        {
            try
            {
                WebClient wc = new WebClient();
                wc.Proxy = null;
                string text = wc.DownloadString(new Uri("http://updates.example/update.php?md5=" + md5));
                if (text.Equals("true"))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
