using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DigestMaker.Tests
{
    static class TestHelpers
    {
        // Makes a test movie with ffmpeg's lavfi source in a new temporary folder.
        public static string MakeMovie(int seconds)
        {
            string dir = Path.Combine(Path.GetTempPath(), "digest-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "movie" + seconds + ".mp4");
            Process ps = Process.Start(new ProcessStartInfo("ffmpeg",
                "-nostdin -loglevel error -f lavfi -i testsrc=duration=" + seconds + ":size=320x240:rate=25 -pix_fmt yuv420p \"" + path + "\"")
                { UseShellExecute = false });
            ps.WaitForExit();
            Assert.Equal(0, ps.ExitCode);
            return path;
        }

        // Form_Main's private members, reached as the window itself reaches them.
        public static object Call(Form_Main form, string method, params object[] args)
        {
            return typeof(Form_Main).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // Answers the next modal dialog of type T (and, if given, that which picks), shown on this thread,
        // with the button that gives result, after handing the dialog to seen.
        public static Timer Answer<T>(DialogResult result, Action<T> seen = null, Func<T, bool> which = null) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null) return;
                timer.Stop();
                seen?.Invoke(form);
                form.Controls.OfType<Button>().First(b => b.DialogResult == result).PerformClick();
            };
            timer.Start();
            return timer;
        }
    }
}
