/*
 * Starts a pyftpdlib FTP server as a child process on a free loopback port, serving a new temp
 * folder, and checks that FtpHelper.DownloadFile returns the text of the files named by the links
 * VersionModel builds from UpdateLink. The constructor creates the folder, starts the server and
 * waits until it accepts connections. Dispose stops the server and deletes the folder. xUnit makes
 * a new instance for each test, so each test gets its own server and folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanroTor.Data.Helper;
using LANROTOR.Update.Model;
using Xunit;

namespace LanroTor.Tests
{
    /// <summary>
    /// The updater's download, as OnUpdateClicked joins VersionModel and FtpHelper, against a local
    /// FTP server that takes the user and password FtpHelper sends.
    /// </summary>
    public class DownloadTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Process server;
        private readonly int port;

        public DownloadTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "v1"));
            // Binding to port 0 lets the OS pick an unused port. The port is read back and the
            // listener released so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -d \"{1}\" -u ftpuser@library.example -P FTP_PASSWORD", port, folder))
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // Reading stderr asynchronously and discarding it keeps the redirected pipe drained,
            // so the server does not block on a full buffer.
            server.ErrorDataReceived += (sender, e) => { };
            server.BeginErrorReadLine();
            // Polls up to 100 times, 100 ms apart (about ten seconds), and returns at the first
            // connection that succeeds. If none succeeds, the constructor throws and the test
            // fails.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("the FTP server did not start");
        }

        [Fact]
        public void EachLinkGivesItsFileAndAMissingFileGivesEmpty()
        {
            // Each derived link's last path segment is used as a file name under v1. Each file
            // holds its own name, so a link that fetched another link's file would fail the
            // assertion.
            var version = new VersionModel { UpdateLink = string.Format("ftp://127.0.0.1:{0}/v1", port) };
            var links = new[] { version.MucLucLink, version.SachLink, version.TacGiaLink, version.DanhMucLink };
            foreach (var link in links)
            {
                // Takes the text after the last '/'. If a link had no '/', LastIndexOf gives -1
                // and the whole link is used.
                var name = link.Substring(link.LastIndexOf('/') + 1);
                // The non-ASCII text in the content makes the assertion also check that these
                // characters come back intact.
                File.WriteAllText(Path.Combine(folder, "v1", name), "<Items><Item><Id>1</Id><Name>" + name + " – Thơ</Name></Item></Items>");
            }

            foreach (var link in links)
            {
                var name = link.Substring(link.LastIndexOf('/') + 1);
                Assert.Equal("<Items><Item><Id>1</Id><Name>" + name + " – Thơ</Name></Item></Items>", FtpHelper.DownloadFile(link));
            }
            // No file is written for TrangLink, so this checks that a missing file gives an empty
            // string rather than an exception.
            Assert.Equal(string.Empty, FtpHelper.DownloadFile(version.TrangLink));
        }

        public void Dispose()
        {
            // WaitForExit makes sure the server has ended before the folder it serves is deleted
            // recursively.
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
            Directory.Delete(folder, true);
        }
    }
}
