/*
 * Sets up a shared test environment for every test class in the Program collection. xUnit builds
 * one ProgramFixture before the first such test, passes it to each constructor, and disposes it
 * after the last. In the constructor the config folder and proxy variable are set before the
 * program first reads them, and UseStandIn(2) sets the starting settings. Parallel test runs are
 * switched off for the assembly because all tests share one settings database, one server and the
 * process environment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MetroApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MetroApp.Tests
{
    /// <summary>
    /// The name must match the Collection attribute on the test classes for them to share this
    /// fixture.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>
    /// What the program needs around it, set up once: ApplicationData in a temporary folder, the
    /// settings database from the start's database step, the YouTube stand-in server on a free port
    /// (http_proxy for YoutubeExtractor, the Manual proxy settings for the program's own requests),
    /// and ffmpeg where the code looks for it, beside the running host.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        /// <summary>
        /// A field initializer, so the folder exists before the constructor points XDG_CONFIG_HOME
        /// inside it; Dispose removes everything under it.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "MetroApp.Tests." + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        private readonly Process server;
        private readonly string[] ffmpegLinks;

        public ProgramFixture()
        {
            // On Unix, .NET takes ApplicationData from XDG_CONFIG_HOME, so this must be set before
            // the program's first settings access.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // the server can bind the same number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);

            // The server script is found by walking up from the folder of the test binaries.
            string script = FindUp(Path.Combine("stubs", "youtube", "server.py"));
            server = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + Port) { UseShellExecute = false });
            WaitForServer();

            // Only links that are missing are created and remembered, so Dispose never deletes an
            // ffmpeg that was there already.
            ffmpegLinks = new[] { "ffmpeg.exe", Path.Combine("ffmpeg", "ffmpeg.exe") }
                .Select(link => Path.Combine(Application.StartupPath, link))
                .Where(path => !File.Exists(path)).ToArray();
            foreach (string path in ffmpegLinks)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // A symbolic link to the system ffmpeg; WaitForExit ensures the link exists before
                // any test starts.
                Process.Start("ln", "-s /usr/bin/ffmpeg \"" + path + "\"").WaitForExit();
            }

            DbHelper.CreateDatabase();
            UseStandIn(2);
        }

        /// <summary>
        /// Points the settings at the stand-in and at a new, empty output folder, which it returns.
        /// </summary>
        public string UseStandIn(int parallelDownloads)
        {
            // A new folder on each call keeps each test's files apart, so a test can assert the
            // exact contents of its folder.
            string output = Path.Combine(Folder, "output" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(output);
            TblSettings settings = SettingHandler.Settings;
            settings.OutputFolder = output;
            settings.ProxyType = "Manual";
            settings.ProxyIp = "127.0.0.1";
            settings.ProxyPort = Port;
            settings.NumberOfParallelDownloads = parallelDownloads;
            SettingHandler.Settings = settings;
            return output;
        }

        public string Url(string pathAndQuery)
        {
            return "http://127.0.0.1:" + Port + pathAndQuery;
        }

        /// <summary>
        /// Returns the match nearest the base directory, and throws FileNotFoundException naming
        /// the relative path once the filesystem root has been passed.
        /// </summary>
        private static string FindUp(string relativePath)
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, relativePath)))
                {
                    return Path.Combine(dir.FullName, relativePath);
                }
            }
            throw new FileNotFoundException(relativePath);
        }

        private void WaitForServer()
        {
            // Up to 600 tries 100 ms apart, about a minute. A connection that opens means the
            // server is listening, and an exited process fails the run at once instead of waiting
            // out the minute.
            for (int attempt = 0; attempt < 600; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Assert.False(server.HasExited, "The YouTube stand-in server stopped");
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The YouTube stand-in server did not start");
        }

        public void Dispose()
        {
            // The server is killed first, then the links are removed, then the whole temporary
            // folder with the config folder and every output folder.
            server.Kill();
            foreach (string path in ffmpegLinks)
            {
                File.Delete(path);
            }
            Directory.Delete(Folder, true);
        }
    }
}
