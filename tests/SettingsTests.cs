/*
 * Checks that the settings file round-trips and that the main window takes in a loaded file. Both
 * tests begin with SaveFourByThree, which writes non-default values to a temporary file, then
 * reset to defaults before loading, so each assertion can pass only through the file. Parallel
 * test runs are disabled for the assembly, so the shared Settings.Instance is not changed under a
 * running test.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DigestMaker.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Writes four rows by three columns of 200 x 100 thumbnails, a red background and a
        /// separate save folder, then returns the path for the caller to load and delete.
        /// </summary>
        static string SaveFourByThree()
        {
            Settings.SetDefault();
            Settings.Instance.ThumbRow = 4;
            Settings.Instance.ThumbCol = 3;
            Settings.Instance.thumbWidth = 200;
            Settings.Instance.ThumbHeight = 100;
            Settings.Instance.ClrStrBackground = "Red";
            Settings.Instance.SaveMoviePath = false;
            string path = Path.GetTempFileName();
            Settings.SaveToXmlFile(path);
            return path;
        }

        [Fact]
        public void SettingsFile_SavesLoadsAndDefaultsBack()
        {
            string path = SaveFourByThree();

            // SetDefault replaces the shared instance, so the saved values are gone until the file
            // is loaded.
            Settings.SetDefault();
            Assert.Equal(6, Settings.Instance.ThumbRow);
            Assert.Equal(160, Settings.Instance.thumbWidth);
            Assert.Equal("Black", Settings.Instance.ClrStrBackground);
            Assert.True(Settings.Instance.SaveMoviePath);

            Settings.LoadFromXmlFile(path);
            Assert.Equal(4, Settings.Instance.ThumbRow);
            Assert.Equal(3, Settings.Instance.ThumbCol);
            Assert.Equal(200, Settings.Instance.thumbWidth);
            Assert.Equal(100, Settings.Instance.ThumbHeight);
            Assert.Equal("Red", Settings.Instance.ClrStrBackground);
            Assert.False(Settings.Instance.SaveMoviePath);
            File.Delete(path);
        }

        [Fact]
        public void MainWindow_TakesLoadedFileIntoItsControls()
        {
            string path = SaveFourByThree();
            Settings.SetDefault();
            Form_Main form = new Form_Main();
            Assert.Equal("970 x 818 px", TestHelpers.Field<Label>(form, "label_DigestSize").Text);

            Settings.LoadFromXmlFile(path);
            // _applySettings is what copies the loaded values into the window's controls.
            TestHelpers.Call(form, "_applySettings");

            Assert.Equal(4, TestHelpers.Field<NumericUpDown>(form, "numericUpDown_Row").Value);
            // SaveMoviePath set to false selects the other-folder radio button.
            Assert.True(TestHelpers.Field<RadioButton>(form, "radioButton_saveDir_other").Checked);
            // Both expected sizes fit columns × thumbWidth + 10 by rows × ThumbHeight + 50: 3 ×
            // 200 + 10 = 610 and 4 × 100 + 50 = 450, just as 6 × 160 + 10 = 970 and 6 × 128 + 50 =
            // 818 above.
            Assert.Equal("610 x 450 px", TestHelpers.Field<Label>(form, "label_DigestSize").Text);
            File.Delete(path);
        }
    }
}
