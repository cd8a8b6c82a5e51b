/*
 * Tests Form_Main's update check, which starts when the window is shown.
 * WebRequest.DefaultWebProxy points the check's request at a listener on the loopback address. One
 * test runs update_server.py as a separate process and checks the values that Form_Update
 * receives. The other answers with an HTML page and checks that no dialog opens and the process
 * survives. Both tests pump Application.DoEvents, because the window's thread must process
 * messages before the check's result can show.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DigestMaker.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void ChkUpdate_ShowsFormUpdate_WhenServerHasAnotherVersion()
        {
            // Binding port 0 lets the operating system pick a free port, which is read and then
            // released so the Python server can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The arguments are the port, the version the server reports and the download URL it
            // returns; the assertions below expect exactly these values.
            Process server = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(Application.StartupPath, "update_server.py") + "\" " + port + " 9.9.9.9 http://localhost/download")
                { UseShellExecute = false });
            try
            {
                // Gives the server a second to start listening before the window sends its
                // request.
                Thread.Sleep(1000);
                // The stand-in answers the request for updates.example as its proxy.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                // shown stays null until the dialog appears, which also ends the wait loop below.
                string[] shown = null;
                bool otherThread = true;
                using (Form_Main form = new Form_Main())
                using (TestHelpers.Answer<Form_Update>(DialogResult.Cancel, f =>
                {
                    shown = new[] { f.label_newVer.Text, f.label_thisVer.Text, f.updateUrl.ToString() };
                    // The timer ticks on the test thread, so InvokeRequired is true only if the
                    // dialog was created on some other thread.
                    otherThread = f.InvokeRequired;
                }))
                {
                    // Loading the window starts the check, as it does at start.
                    form.Show();
                    // Up to 300 rounds of 50 ms, about 15 s, give the asynchronous check time to
                    // finish and the answering timer a chance to tick.
                    for (int i = 0; i < 300 && shown == null; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                }
                // The current version is taken from the assembly itself, so the test does not
                // depend on a particular number.
                Assert.Equal(new[] { "9.9.9.9", typeof(Form_Main).Assembly.GetName().Version.ToString(), "http://localhost/download" }, shown);
                // Form_Update belongs to the window's own thread.
                Assert.False(otherThread);
            }
            finally
            {
                // Killing the server in finally stops it even when an assertion fails.
                server.Kill();
            }
        }

        [Fact]
        public void ChkUpdate_IgnoresAnswerThatIsNotXml()
        {
            // A proxy that answers with its own HTML page.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            // Serves exactly one connection and then ends, so IsCompleted later shows that the
            // request reached it.
            Task answered = Task.Run(() =>
            {
                using (TcpClient client = proxy.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    // Discards the request headers up to the blank line that ends them.
                    while (reader.ReadLine() != "") { }
                    byte[] body = Encoding.ASCII.GetBytes("<html><body>Proxy error<br></body></html>");
                    // Content-Length is the body's byte count and Connection: close ends the
                    // exchange, so the client reads a complete 200 response whose body is HTML
                    // instead of XML.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            });
            // DefaultWebProxy is process-wide, so this test sets its own listener as the proxy
            // before the window starts the check.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
            using (Form_Main form = new Form_Main())
            {
                // Showing the window starts the update request.
                form.Show();
                // An XmlException left on the read callback would end the whole process here.
                for (int i = 0; i < 60; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // Three seconds of pumping (60 × 50 ms) must be enough for the proxy to have
                // answered.
                Assert.True(answered.IsCompleted);
                // An answer that is not valid XML must not open an update dialog.
                Assert.Empty(Application.OpenForms.OfType<Form_Update>());
            }
            proxy.Stop();
        }
    }
}
