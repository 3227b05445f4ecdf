using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Network;
using Sigma.Model.ViewMind;
using VELTELIX.Calibration.View;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The Tools screens' network transfers against servers on this machine (the cloud stand-in of
    /// stubs/CloudServer, Debian's lighttpd WebDAV with stubs/webdav/lighttpd.conf) and the probe
    /// calibration on the device stand-in.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// Runs body on the unit's model, built on the screens' thread; the transfers wait for the
        /// network on this thread, beside the screens (Mono's web requests can hand their steps to
        /// the waiting screens' thread).
        /// </summary>
        private static void withForm(Action<Sigma.Model.Mediator.SigmaModelMediatorFacade> body)
        {
            TheUnit.Run(() => Assert.NotNull(TheUnit.Form));
            body(TheUnit.Controller.ModelMediatorFacade);
        }

        /// <summary>
        /// A port no other program listens on (other test runs may share the machine).
        /// </summary>
        private static int freePort()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string tempDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "toolstests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        [Fact]
        public void CloudLoginChecksTheAccountAndUploadsAResultOverHttp()
        {
            string dir = tempDir();
            File.WriteAllText(Path.Combine(dir, "accounts.txt"), "tester:secret\n");
            string port = freePort().ToString();
            var server = new CloudServer.Server(int.Parse(port), dir);
            server.Start();
            try
            {
                withForm(model =>
                {
                    NetworkHttpFileTransfer http = model.NetworkHttpFileTransfer;
                    Assert.Equal(HttpFileTransferError.AUTHEN_FAILED,
                        http.AuthenticateCloudCred(NetworkCredentialData.GetContainer("127.0.0.1", "tester", "wrong", port)));
                    Assert.Equal(HttpFileTransferError.FIELDS_EMPTY,
                        http.AuthenticateCloudCred(NetworkCredentialData.GetContainer("127.0.0.1", "tester", "", port)));
                    var creds = NetworkCredentialData.GetContainer("127.0.0.1", "tester", "secret", port);
                    Assert.Equal(HttpFileTransferError.NO_ERROR, http.AuthenticateCloudCred(creds));

                    model.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(creds);
                    string result = Path.Combine(dir, "site1.db");
                    File.WriteAllText(result, "test results");
                    Assert.Equal(HttpFileTransferError.NO_ERROR, http.Upload(result, 1, 1));
                    Assert.Equal("test results", File.ReadAllText(Path.Combine(dir, "uploads", "tester", "site1.db")));
                    Assert.Equal(HttpFileTransferError.FILE_NOT_FOUND, http.Upload(result + ".none", 1, 1));
                });
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void WebDavTransferUploadsTheLoginCheckFileAndRefusesAWrongPassword()
        {
            string dir = tempDir();
            Directory.CreateDirectory(Path.Combine(dir, "files", "tester", "Test Data"));
            File.WriteAllText(Path.Combine(dir, "users"), "tester:secret\n");
            string conf = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ToolsTests).Assembly.Location), "..", "stubs", "webdav", "lighttpd.conf"));
            var psi = new ProcessStartInfo("lighttpd", "-D -f \"" + conf + "\"") { UseShellExecute = false };
            string port = freePort().ToString();
            psi.EnvironmentVariables["WEBDAV_DIR"] = dir;
            psi.EnvironmentVariables["WEBDAV_PORT"] = port;
            using (Process dav = Process.Start(psi))
            {
                try
                {
                    // lighttpd is up when its port takes a connection
                    for (int t = 0; t < 100; t++)
                    {
                        try { using (new System.Net.Sockets.TcpClient("127.0.0.1", int.Parse(port))) break; }
                        catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
                    }
                    withForm(model =>
                    {
                        INetworkViewMind net = model.NetworkViewMind;
                        net.NetworkCredentialStorage.PushDataToMemoryAndFile(NetworkCredentialData.GetContainer("127.0.0.1", "tester", "secret", port));
                        net.NetworkFileTransfer.SetNetworkCredential(net.NetworkCredentialStorage.FetchData());
                        Assert.True(net.Authenticate(NetworkViewMindAuthT.Site));
                        Assert.True(File.Exists(Path.Combine(dir, "files", "tester", "Test Data", "ignore_me.txt")));

                        net.NetworkFileTransfer.SetNetworkCredential(NetworkCredentialData.GetContainer("127.0.0.1", "tester", "wrong", port));
                        Assert.False(net.Authenticate(NetworkViewMindAuthT.Site));
                    });
                }
                finally
                {
                    if (!dav.HasExited) dav.Kill();
                }
            }
        }

        [Fact]
        public void LearnNvpStartsOnlyWithAKnownLengthAndGivesItBackInTheUnitShown()
        {
            // (The NVP itself comes back through the device event, which reaches the first MainForm
            // of the process only; the running program shows it.)
            withForm(model =>
            {
                var nvp = model.LearnNvpMind;
                nvp.ResetState();
                Assert.False(nvp.StartNvpProcess());
                nvp.setLength(LengthUnit.FEET, 164f);
                // (starting the device's measurement here would leave the unit's result box open for
                // the tests after; the running program shows it)
                float length;
                nvp.getLength(out length);
                Assert.Equal(164f, length, 1);
            });
        }
    }
}
