/*
 * Runs the ffmpeg executable in the application's core folder to turn a movie into numbered JPEG
 * frames under works\<movie name> in the startup folder. Callers set MoviePath and the size and
 * rate strings, then call ConvJpeg, which blocks until the process exits. The settings are pasted
 * into the command line as given, with no checking.
 */
using System;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace DigestMaker
{
    /// <summary>
    /// FFMPEGで各種処理をするためのプロシージャセットがあるクラス
    /// </summary>
    class Ffmpeg
    {
        // ワークフォルダ
        private String workFolder = Application.StartupPath + "\\works";

        // 動画が格納されているフォルダパス
        private String moviePath;

        // 動画ファイル名（拡張子抜き）
        private String movieName;

        // サムネイル横幅
        private string width = "160";

        // サムネイル縦幅
        private string height = "128";

        // フレーム数
        private string frameRate = "1";

        /// <summary>
        /// ムービーのパス情報を取得・設定します。
        /// </summary>
        public String MoviePath
        {
            get { return moviePath; }
            set
            {
                // The name is only filled from the path when empty, for example clip.mp4 gives
                // clip; it names both the output folder and the frame files.
                moviePath = value;
                if (movieName == null || movieName.Length == 0)
                {
                    movieName = Path.GetFileNameWithoutExtension(moviePath);
                }
            }
        }

        /// <summary>
        /// ムービーのファイル名を指定します。
        /// </summary>
        public String MovieName
        {
            get { return movieName; }
            set { movieName = value; }
        }

        /// <summary>
        /// ワークフォルダパスを取得、設定
        /// </summary>
        public string WorkFolder
        {
            get { return workFolder; }
            set { workFolder = value; }
        }

        /// <summary>
        /// サムネイルの横サイズを取得、設定する
        /// </summary>
        public string Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// サムネイルの縦サイズを取得、設定する
        /// </summary>
        public string Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// コマ数を取得、設定
        /// </summary>
        public string FrameRate
        {
            get { return frameRate; }
            set { frameRate = value; }
        }

        /// <summary>
        /// ムービーのjpeg化
        /// </summary>
        public void ConvJpeg()
        {
            _convJpeg();
        }

        /// <summary>
        /// ムービーを指定のコマ数でjpeg化する
        /// </summary>
        private void _convJpeg()
        {
            // ワークフォルダ作成
            Directory.CreateDirectory(workFolder);
            // Both folders are created before ffmpeg runs, because ffmpeg writes into the movie
            // folder.
            Directory.CreateDirectory(workFolder + @"\" + movieName);

            ProcessStartInfo ffmpeg = new ProcessStartInfo();
            ffmpeg.RedirectStandardInput = false;
            ffmpeg.RedirectStandardOutput = true;
            // Output redirection needs UseShellExecute off, and CreateNoWindow keeps a console
            // from appearing.
            ffmpeg.UseShellExecute = false;
            ffmpeg.CreateNoWindow = true;

            // ffmpeg のパスを動的取得
            ffmpeg.FileName = Application.StartupPath + "\\core\\ffmpeg.exe";

            String indirOption = " -i " + "\"" + moviePath + "\"";
            String codecOption = " -f image2 -vcodec mjpeg ";

            // With the defaults the arguments read: -i "movie" -f image2 -vcodec mjpeg -s 160x128
            // -r 1 "…\works\clip\tmpimg%d.jpg". The %d pattern numbers the frames tmpimg1.jpg,
            // tmpimg2.jpg and so on.
            ffmpeg.Arguments = indirOption + codecOption + @"-s " + width + @"x" + height + " -r " + frameRate + " " + "\"" + Application.StartupPath + @"\works\" + movieName + @"\tmpimg%d" + ".jpg\"";

            Process ps = Process.Start(ffmpeg);
            // Standard output is drained before waiting, so the child cannot stall on a full pipe
            // while this thread waits for it to exit.
            ps.StandardOutput.ReadToEnd();
            ps.WaitForExit();
            ps.Dispose();
        }
    } // end Ffmpeg
} // end DigestMaker
