/*
 * Runs digest creation end to end. Each test makes a short movie with ffmpeg in its own temporary
 * folder, drives Form_Main's private methods or Digest directly, and checks the saved JPEG, the
 * frame count, the overwrite prompt or the error message. Every test starts with SetDefault
 * because Settings.Instance is shared across tests, and dialogs are answered by timers started
 * before the blocking call.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DigestMaker.Tests
{
    public class DigestTests
    {
        [Fact]
        public void MakeImg_WritesDigestBesideMovie()
        {
            Settings.SetDefault();
            string movie = TestHelpers.MakeMovie(3);

            // With default settings the digest is saved beside the movie, so movie3.mp4 yields
            // movie3.jpg in the same temporary folder.
            TestHelpers.Call(new Form_Main(), "_makeImg", movie);

            using (Bitmap digest = new Bitmap(Path.ChangeExtension(movie, ".jpg")))
            {
                Assert.Equal(new Size(970, 818), digest.Size);
            }
            // After a successful digest, the per-movie folder under works must be gone.
            Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "works", Path.GetFileNameWithoutExtension(movie))));
            Directory.Delete(Path.GetDirectoryName(movie), true);
        }

        [Fact]
        public void RunningTime_IsOneFramePerSecondCount_WhenMovieIsShorterThanGrid()
        {
            Settings.SetDefault();
            string movie = TestHelpers.MakeMovie(3);
            // Frames are extracted first at one frame a second, so MakeImg counts only frames
            // taken at that rate.
            new Ffmpeg { MoviePath = movie, FrameRate = "1" }.ConvJpeg();

            Digest digest = new Digest { MoviePath = movie, SaveMoviePath = true };
            digest.MakeImg();

            // 3 s at one frame a second (ffmpeg may add one or two), not 36 frames a second.
            Assert.InRange(TestHelpers.Field<int>(digest, "movieFileCnt"), 3, 5);
            Directory.Delete(Path.GetDirectoryName(movie), true);
        }

        [Fact]
        public void ExistingDigest_IsReplacedOnlyWhenOverwriteIsChosen()
        {
            Settings.SetDefault();
            string movie = TestHelpers.MakeMovie(3);
            string jpeg = Path.ChangeExtension(movie, ".jpg");
            File.WriteAllText(jpeg, "old");
            Form_Main form = new Form_Main();

            // The timer starts before the call because _makeImg blocks inside the modal prompt.
            // Disposing the timer afterwards stops an unused answer from reaching a later dialog.
            using (TestHelpers.Answer<Form_Overwrite>(DialogResult.Cancel))
            {
                TestHelpers.Call(form, "_makeImg", movie);
            }
            // Cancel must leave the text file written above unchanged.
            Assert.Equal("old", File.ReadAllText(jpeg));

            using (TestHelpers.Answer<Form_Overwrite>(DialogResult.OK))
            {
                TestHelpers.Call(form, "_makeImg", movie);
            }
            using (Bitmap digest = new Bitmap(jpeg))
            {
                Assert.Equal(970, digest.Width);
            }
            Directory.Delete(Path.GetDirectoryName(movie), true);
        }

        [Fact]
        public void Batch_TellsTheUser_WhenADigestCannotBeSaved()
        {
            Settings.SetDefault();
            string movie = TestHelpers.MakeMovie(3);
            Settings.Instance.SaveMoviePath = false;
            Settings.Instance.SavePath = Path.Combine(Path.GetDirectoryName(movie), "gone");
            Form_Main form = new Form_Main();
            // The batch gets its single movie through the lines of the path box.
            TestHelpers.Field<TextBox>(form, "textBox_video_path").Lines = new[] { movie };

            bool told = false;
            // Mono's MessageBox is a form of its own type.
            using (TestHelpers.Answer<Form>(DialogResult.OK, f => told = true, f => f.GetType().Name == "MessageBoxForm"))
            {
                // The copy into the missing folder throws inside the worker.
                TestHelpers.Call(form, "_doMakeImg");
            }
            // Only the seen callback sets told, so a true value proves that a message box
            // appeared.
            Assert.True(told);
            // After a failed save the work folder remains, so the test removes it itself.
            Directory.Delete(Path.Combine(Application.StartupPath, "works", Path.GetFileNameWithoutExtension(movie)), true);
            Directory.Delete(Path.GetDirectoryName(movie), true);
        }
    }
}
