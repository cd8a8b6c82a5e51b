/*
 * Builds one contact-sheet JPEG for a movie: a grid of col by row frame images from a per-movie
 * work folder, under a header with the title and running time and above a generator line. MakeImg
 * is the only public entry. It first picks evenly spaced frame file names, asking Ffmpeg to
 * extract frames when the folder holds too few, then draws, saves and copies the sheet. MoviePath
 * (or MovieName) must be set first, since every path is built from workFolder plus movieName.
 * SavePath must also be set unless SaveMoviePath is true.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace DigestMaker
{
    /// <summary>
    /// ダイジェスト画像生成クラス
    /// </summary>
    class Digest
    {
        // ワークフォルダ
        private String workFolder = Application.StartupPath + "\\works";

        // 動画が格納されているフォルダパス
        private String moviePath;

        // 動画ファイル名（拡張子抜き）
        private String movieName;

        // ダイジェストサムネイル横枚数
        private int col = 6;

        // ダイジェストサムネイル縦枚数
        private int row = 6;

        // サムネイル横幅
        private int width = 160;

        // サムネイル縦幅
        private int height = 128;

        // 使用フォント
        private Font fntTitle = new Font("ＭＳ Ｐゴシック", 11, FontStyle.Bold);

        // タイトル文字色
        private Color clrTitle = Color.White;

        // 背景色
        private Color clrBackground = Color.Black;

        /// <summary>
        /// ムービーのパス情報を取得・設定します。
        /// </summary>
        public String MoviePath
        {
            get { return moviePath; }
            set
            {
                moviePath = value;
                // A name set earlier through MovieName is kept, and only a null or empty name is
                // filled from the path; for example, clip.mp4 gives clip.
                if (movieName == null || movieName.Length == 0)
                {
                    movieName = Path.GetFileNameWithoutExtension(moviePath);
                }
            }
        }
        // 抽出した画像ファイル数
        private int movieFileCnt = 0;

        /// <summary>
        /// ムービーのファイル名を指定します。
        /// </summary>
        public String MovieName
        {
            get { return movieName; }
            set { movieName = value; }
        }

        /// <summary>
        /// サムネイルの横枚数を取得、設定する
        /// </summary>
        public int Col
        {
            get { return col; }
            set { col = value; }
        }

        /// <summary>
        /// サムネイルの縦枚数を取得、設定する
        /// </summary>
        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        /// <summary>
        /// サムネイルの横サイズを取得、設定する
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// サムネイルの縦サイズを取得、設定する
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        // サムネイルに使用するファイル名の配列
        private String[] tmpImgs;

        /// <summary>
        /// サムネイルのファイル名
        /// </summary>
        public String[] TmpImgs
        {
            get { return tmpImgs; }
            set { tmpImgs = value; }
        }

        /// <summary>
        /// タイトルフォントを取得、設定
        /// </summary>
        public Font FntTitle
        {
            get { return fntTitle; }
            set { fntTitle = value; }
        }

        /// <summary>
        /// タイトルフォントカラーを取得、設定
        /// </summary>
        public Color ClrTitle
        {
            get { return clrTitle; }
            set { clrTitle = value; }
        }

        /// <summary>
        /// 背景色を取得、設定
        /// </summary>
        public Color ClrBackground
        {
            get { return clrBackground; }
            set { clrBackground = value; }
        }

        // ムービーのパスを保存場所にするか。
        private bool saveMoviePath = false;

        /// <summary>
        /// ムービーの保存パスを保存場所にするか。
        /// </summary>
        public bool SaveMoviePath
        {
            get { return saveMoviePath; }
            set { saveMoviePath = value; }
        }
        // ダイジェストファイル保存先
        private String savePath = null;

        /// <summary>
        /// ダイジェストファイルの保存先を取得、設定
        /// </summary>
        public String SavePath
        {
            get { return savePath; }
            set { savePath = value; }
        }

        /// <summary>
        /// ダイジェストイメージを作成するメソッドのコール
        /// </summary>
        public void MakeImg()
        {
            _makeImg();
        }

        /// <summary>
        /// thumb用画像のファイル名取得
        /// </summary>
        private void _getTmpImgFileName()
        {
            // ワークフォルダ内の jpeg ファイル一覧を取得する
            String[] jpegList = Directory.GetFiles(workFolder + @"\" + movieName, "*", SearchOption.AllDirectories);
            // 1秒1コマで抽出したファイル数（再生時間の秒数）
            movieFileCnt = jpegList.Length;
            
            // 画像コマ数
            int frameCnt = (col * row);

            // ファイルが frameCnt に設定した数以上無い場合。
            if (jpegList.Length < (frameCnt - 1))
            {
                // 足りない場合は ffmpeg で jpeg 化する
                Ffmpeg ffmpeg = new Ffmpeg();
                // Extraction goes to a new Ffmpeg instance, which derives its own movie name from
                // the path. Thumbnail size comes from the application settings rather than this
                // object's Width and Height.
                ffmpeg.MoviePath = moviePath;
                ffmpeg.Width = Settings.Instance.thumbWidth.ToString();
                ffmpeg.Height = Settings.Instance.ThumbHeight.ToString();
                // The grid cell count, 36 for a 6 by 6 grid, is passed as the ffmpeg -r value.
                ffmpeg.FrameRate = frameCnt.ToString();

                // Old frames for this movie are removed first, so the recount below sees only the
                // new extraction; ConvJpeg creates the folder again.
                _deleteWorkFolder();
                ffmpeg.ConvJpeg();

                // 再度取得する
                jpegList = Directory.GetFiles(workFolder + @"\" + movieName, "*", SearchOption.AllDirectories);
                frameCnt = (col * row);
            } // end if

            // 近似したファイルのインデックスを求めて tmpimg+num+".jpg" に追加
            int indexFrame = 1;
            // idx is the step between chosen frames. With 120 files and 36 cells, idx = 120 / 35 =
            // 3.
            int idx = (jpegList.Length / (frameCnt - 1));
            String[] tmpImgName = new String[frameCnt]; 
            tmpImgName[0] = "tmpimg" + indexFrame + ".jpg";
            // The middle cells take every idx-th file after the first. In the 120-file example
            // this runs 34 times and fills cells 1 to 34 with tmpimg4, tmpimg7 … tmpimg103.
            for (int j = 0; j < (frameCnt - 2); j++)
            {
                indexFrame += idx;
                tmpImgName[j + 1] = "tmpimg" + indexFrame + ".jpg";
            } // end for
            // The last cell is always the highest-numbered file, for example tmpimg120, so the
            // sheet ends on the final extracted frame.
            tmpImgName[(frameCnt - 1)] = "tmpimg" + jpegList.Length + ".jpg";
         
            tmpImgs = tmpImgName; // リストを作成
        } // end _getTmpImgFileName

        /// <summary>
        /// ダイジェストイメージを作成、保存する処理
        /// </summary>
        private void _makeImg()
        {
            // サムネイル用ファイル名を取得
            _getTmpImgFileName();

            // 各サムネイルの設定
            int headerH = 30;
            int underH = 20;
            int margin = 5;

            // The canvas size is derived from the grid. With the defaults it is 160*6+10 = 970
            // wide and 128*6+30+20 = 818 high: a 30-pixel header and a 20-pixel footer, with
            // 5-pixel side margins.
            int imgwidth = width * col + (margin * 2);
            int imgheight = Height * row + headerH + underH;

            Bitmap img = new Bitmap(imgwidth, imgheight);
            Graphics canvas = Graphics.FromImage(img);
            canvas.Clear(clrBackground);

            // A 10-pixel band across the top fades from light gray into the background colour.
            Rectangle fillrect = new Rectangle(0, 0, imgwidth, 10);
            LinearGradientBrush brush = new LinearGradientBrush(fillrect, Color.LightGray, clrBackground, LinearGradientMode.Vertical);
            canvas.FillRectangle(brush, fillrect);
            brush.Dispose();


            Bitmap inImg = null;

            // Drawing starts at the left margin, just below the header.
            float inCanvasM = margin;
            float inCanvasH = headerH;

            float inCanvasX = inCanvasM;
            float inCanvasY = inCanvasH;

            int cnt = 0;

            foreach (String inImgFN in tmpImgs)
            {
                try
                {
                    // Frames are read from works\movieName using the names chosen in
                    // _getTmpImgFileName, in order.
                    inImg = new Bitmap(Path.GetFullPath(workFolder + @"\" + movieName + @"\" + inImgFN));
                }
                catch (Exception)
                {
                    // An unreadable frame ends this movie's digest here. Nothing is saved and the work
                    // folder is left in place.
                    MessageBox.Show(movieName + " は適切なファイルでは無いため処理できません。");
                    canvas.Dispose();
                    img.Dispose();
                    return;
                }
                
                // cnt counts the images in the current row. With col = 6, the seventh image finds
                // cnt = 6, moves to the left margin one Height lower and restarts the count at 1.
                if (cnt >= col)
                {
                    inCanvasX = inCanvasM;
                    inCanvasY += Height;
                    cnt = 1;
                }
                else
                {
                    cnt++;
                }


                // Each frame is scaled to the cell size, whatever its own size.
                canvas.DrawImage(inImg, inCanvasX, inCanvasY, width, Height);
                inCanvasX += width;
                inImg.Dispose();
            } // end foreach

            // タイトルとジェネレート情報を入れる
            String title = movieName;
            // タイトルのファイル名を修正するかどうか
            if ( Settings.Instance.TitleFiliname == false)
            {
                // Unless the settings say to use the file name, the user is asked for a title,
                // prefilled with the movie name. Cancelling keeps the movie name.
                Form_StringInput form = new Form_StringInput();
                form.Text = "動画のタイトルを入力してください。";
                form.label_top.Text = "「" + title + "」 のタイトルを入力してください。";
                form.textBox.Text = title;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    title = form.textBox.Text;
                }
                form.Dispose();
            }
            SolidBrush brushTitle = new SolidBrush(clrTitle);
            canvas.DrawString(title, fntTitle, brushTitle, 5f, 8f);

            SizeF sizeT = canvas.MeasureString(title, fntTitle);
            // The running-time label uses a 9-point regular face of the title font and sits 5
            // pixels right of the measured title. For example, 125 files print as (00:02:05).
            Font DateFnt = new Font(fntTitle.Name, 9, FontStyle.Regular);
            // Running time is the count of the one-frame-per-second files, taken before any second
            // extraction, read as seconds.
            canvas.DrawString("（" + (new TimeSpan(0, 0, movieFileCnt)).ToString() + "）", DateFnt, brushTitle, 10f + sizeT.Width, 12);

            Font genInfoFnt = new Font("メイリオ", 8);
            String genInfoStr = "Generated by 動画 ダイジェスト ジェネレーター (JalnoNex)";
            SizeF sizeG = canvas.MeasureString(genInfoStr, genInfoFnt);
            // The generator line is measured so it can sit 2 pixels in from the bottom-right
            // corner.
            canvas.DrawString(genInfoStr, genInfoFnt, brushTitle, imgwidth - sizeG.Width - 2.0f, imgheight - sizeG.Height - 2.0f);
            brushTitle.Dispose();
            DateFnt.Dispose();
            genInfoFnt.Dispose();

            // Save jpeg file.
            if (saveMoviePath)
            {
                // When saving beside the movie, this overrides any SavePath set earlier.
                savePath = Path.GetDirectoryName(moviePath);
            }

            // The sheet is first written as tmp_<name>.jpg inside the work folder and then copied
            // to its destination.
            img.Save(Path.GetFullPath(workFolder + @"\" + movieName + @"\tmp_" + movieName + ".jpg"), ImageFormat.Jpeg);

            // 上書き確認
            if (File.Exists(savePath + "\\" + movieName + ".jpg"))
            {
                // If the target exists, the user chooses: OK overwrites it, and any other result
                // leaves the existing file untouched.
                Form_Overwrite confForm = new Form_Overwrite();
                confForm.label_FileName.Text = "このフォルダには既に '" + movieName +".jpg' が存在します。";
                if (confForm.ShowDialog() == DialogResult.OK)
                {
                    File.Copy(workFolder + @"\" + movieName + @"\tmp_" + movieName + ".jpg", savePath + "\\" + movieName + ".jpg", true);
                }
                confForm.Dispose();
            }
            else
            {
                // No overwrite flag is needed here, because the target was just checked to be
                // absent.
                File.Copy(workFolder + @"\" + movieName + @"\tmp_" + movieName + ".jpg", savePath + "\\" + movieName + ".jpg");
            }

            canvas.Dispose();
            img.Dispose();
            
            // ワークフォルダの削除
            _deleteWorkFolder();
        } // end _makeImg 

        /// <summary>
        /// ワークフォルダの削除
        /// </summary>
        private void _deleteWorkFolder()
        {
            // The recursive delete removes the extracted frames and the temporary sheet together.
            Directory.Delete(workFolder + @"\" + movieName, true);
        }
    } // end Digest
} // end namespace
