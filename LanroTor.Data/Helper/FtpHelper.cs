/*
 * Downloads a file over FTP and returns its whole body as one string. It returns an empty string
 * when the request fails or no response stream comes back.
 */
using System.IO;
using System.Net;

namespace LanroTor.Data.Helper
{
    public static class FtpHelper
    {
        public static string DownloadFile(string filePath)
        {
            var request = (FtpWebRequest)WebRequest.Create(filePath);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = new NetworkCredential("ftpuser@library.example", "FTP_PASSWORD");
            try
            {
                var response = (FtpWebResponse)request.GetResponse();
                using (Stream responseStream = response.GetResponseStream())
                {
                    if (responseStream != null)
                        using (var reader = new StreamReader(responseStream))
                        {
                            // StreamReader decodes the body as UTF-8 unless a byte order mark says
                            // otherwise.
                            return reader.ReadToEnd();
                        }
                }
            }
            catch
            {
                // Only failures from getting or reading the response land here. Errors raised
                // while creating the request above still reach the caller.
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
