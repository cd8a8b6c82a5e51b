using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DigestMaker.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void ChkUpdate_ShowsFormUpdate_WhenServerHasAnotherVersion()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Process server = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(Application.StartupPath, "update_server.py") + "\" " + port + " 9.9.9.9 http://localhost/download")
                { UseShellExecute = false });
            try
            {
                Thread.Sleep(1000);
                // The stand-in answers the request for updates.example as its proxy.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                string[] shown = null;
                using (TestHelpers.Answer<Form_Update>(DialogResult.Cancel,
                    f => shown = new[] { f.label_newVer.Text, f.label_thisVer.Text, f.updateUrl.ToString() }))
                {
                    // The answer comes back through the window's message loop, as it does at start.
                    new Form_Main().ChkUpdate();
                    for (int i = 0; i < 300 && shown == null; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                }
                Assert.Equal(new[] { "9.9.9.9", typeof(Form_Main).Assembly.GetName().Version.ToString(), "http://localhost/download" }, shown);
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
