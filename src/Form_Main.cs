/*
 * Collects video paths (typed, picked in a dialog, dropped, or passed on the command line) and the
 * digest options, then runs a BackgroundWorker that processes each non-blank path with Ffmpeg and
 * then Digest. Each option control writes its value into the shared Settings.Instance at once, so
 * Settings.Instance, not the controls, is the source every run reads. _applySettings copies
 * settings back into the controls after startup, after loading a file and after a reset. The path
 * of the settings XML file last loaded or saved is kept in Properties.Settings.Default and saved
 * when the form closes. On load, an update check downloads an XML document through chained async
 * callbacks, compares its version with the assembly's, and hands the dialog back to the UI thread.
 */
using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Xml;

// アプリケーション名前空間
namespace DigestMaker
{
    public class Form_Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts the request only when some network interface reports itself available; otherwise
        /// nothing happens. The method returns at once, and the response is handled later on a
        /// thread-pool thread in ResponseCallback.
        /// </summary>
        public void ChkUpdate()
        {
            if (NetworkInterface.GetIsNetworkAvailable() == true)
            {
                HttpWebRequest webreq =
                       (HttpWebRequest)WebRequest.Create(_chkUpdateUrl);
                // The request object travels as the async state so the callback can end the same
                // request it began.
                webreq.BeginGetResponse(new AsyncCallback(ResponseCallback), webreq);
            }
        }

        /// <summary>
        /// Accumulates the downloaded body across ReadCallback invocations. Being static, it is
        /// shared by every instance of the form, and each new response replaces it.
        /// </summary>
        private static MemoryStream requestData;
        /// <summary>
        /// One 1024-byte buffer reused for every chunk; each chunk is copied into requestData
        /// before the next BeginRead can overwrite it.
        /// </summary>
        private static byte[] bufferData;
        private void ResponseCallback(IAsyncResult ar)
        {
            // (2)非同期処理を終了し、処理結果の入ったHttpWebResponceを取得する
            HttpWebRequest webreq = (HttpWebRequest)ar.AsyncState;
            // The update check is best effort, so a failed request (HttpWebRequest reports error
            // statuses as WebException) just ends it without a message.
            HttpWebResponse webres;
            try
            {
                webres = (HttpWebResponse)webreq.EndGetResponse(ar);
            }
            catch (WebException)
            {
                return;
            }

            // (3)Webページからデータを読み込むためのStreamを取得し、取得したデータを保存するMemoryStreamを用意する
            Stream resst = webres.GetResponseStream();
            // A fresh stream per response, so bytes from an earlier check are not mixed in.
            requestData = new MemoryStream();

            // (4)Webページからデータを読み込むためのバッファを作成する
            bufferData = new byte[1024];

            // (5)取得したネットワークストリームの読み込みを開始する
            resst.BeginRead(bufferData, 0, bufferData.Length,
                     new AsyncCallback(ReadCallback), resst);
        }
        /// <summary>
        /// Handles one chunk per call and reissues BeginRead with itself as the callback, so the
        /// reads form a chain rather than a loop. EndRead returning 0 marks the end of the stream.
        /// For example, a 2500-byte body could arrive as 1024, 1024 and 452 bytes, followed by a
        /// final 0.
        /// </summary>
        private void ReadCallback(IAsyncResult ar)
        {
            // (6)非同期読み込み処理を終了し、読み込んだバイト数を取得する
            //    (呼び出し時に (Stream)ar.AsyncState でもOK)
            Stream st = (Stream)ar.AsyncState;
            int readSize;
            try
            {
                readSize = st.EndRead(ar);
            }
            catch (IOException)
            {
                // A read failure abandons the check, and any partial data is discarded.
                return;
            }
            catch (WebException)
            {
                return;
            }

            // (7)Webページからのデータの読み込みが終了したか
            if (readSize > 0)
            {
                // (8)データの読み込みが終了していない場合

                // (9)読み込んだデータを記憶する
                requestData.Write(bufferData, 0, readSize);

                // (10)読み込みを再開する
                st.BeginRead(bufferData, 0, bufferData.Length,
                  new AsyncCallback(ReadCallback), st);
            }
            else
            {
                // (11)データの読み込みが終了した場合

                // (12)取得したデータを文字列にデコードする
                Encoding targetEncoding = Encoding.UTF8;
                // Decoding happens only after the last chunk, so a UTF-8 character split across
                // two 1024-byte chunks is still decoded correctly.
                string html = targetEncoding.GetString(requestData.ToArray());

                // (13)後始末
                st.Close();
                requestData.Close();
#region 正式コード
                // With XmlResolver set to null, the parser does not fetch external DTDs or
                // entities that the downloaded document refers to.
                XmlDataDocument xD = new XmlDataDocument();
                xD.XmlResolver = null;
                try
                {
                    // A body that is not well-formed XML ends the check quietly.
                    xD.LoadXml(html);
                }
                catch (XmlException)
                {
                    return;
                }

                // Reads the text of the first ver and url elements anywhere under the root; the
                // response is expected to contain both.
                string lastVer=xD.DocumentElement.GetElementsByTagName("ver").Item(0).InnerText;
                string updateUrl = xD.DocumentElement.GetElementsByTagName("url").Item(0).InnerText;
                string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (lastVer != ver)
                {
                    // 読み込みはスレッドプールで終わるため、ダイアログは UI スレッドで開く
                    this.BeginInvoke(new MethodInvoker(delegate { ShowUpdateDialog(lastVer,ver,updateUrl); }));
                }
#endregion
            }
        }

        /// <summary>
        /// Expects to run on the UI thread, which the BeginInvoke in ReadCallback ensures. new Uri
        /// throws UriFormatException when the downloaded url text is not an absolute URI. The
        /// dialog is modal and disposed once it closes.
        /// </summary>
        public void ShowUpdateDialog(string lastVer,string ver,string updateUrl)
        {
            Form_Update f = new Form_Update();
            f.label_newVer.Text=lastVer;
            f.label_thisVer.Text=ver;
            f.updateUrl=new Uri(updateUrl);
            f.ShowDialog();
            f.Dispose();
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button button_exec;
        private System.Windows.Forms.Button button_openFileDialog_Video;
        private System.Windows.Forms.OpenFileDialog openFileDialog_Video;
        private System.Windows.Forms.NumericUpDown numericUpDown_Row;
        private System.Windows.Forms.NumericUpDown numericUpDown_Col;
        private System.Windows.Forms.Label label_row;
        private System.Windows.Forms.Label label_col;
        private System.Windows.Forms.Label label_x;
        private System.Windows.Forms.Label label_Width;
        private System.Windows.Forms.Label label_Hight;
        private System.Windows.Forms.Label label_x2;
        private System.Windows.Forms.NumericUpDown numericUpDown_Width;
        private System.Windows.Forms.NumericUpDown numericUpDown_Height;
        private System.Windows.Forms.TextBox textBox_video_path;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.ComponentModel.BackgroundWorker bw_MakeImg;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.Button button_font;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_background;
        private System.Windows.Forms.ColorDialog colorDialog_background;
        private System.Windows.Forms.Label label_preview;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button_FolderBrowserDialog_savePath;
        private System.Windows.Forms.ComboBox comboBox_savePath;
        private System.Windows.Forms.RadioButton radioButton_saveDir_moviePath;
        private System.Windows.Forms.RadioButton radioButton_saveDir_other;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_savePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_SettingSaveAs;
        private System.Windows.Forms.GroupBox groupBox_Settings;
        private System.Windows.Forms.Button button_SettingLoad;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_settings;
        private System.Windows.Forms.OpenFileDialog openFileDialog_setting;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton radioButton_title_input;
        private System.Windows.Forms.RadioButton radioButton_title_filename;
        private System.Windows.Forms.Button button_SettingDefault;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label_DigestSize;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control components; controls are disposed
            // through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// The NumericUpDown bounds set here limit rows and columns to 1–30 (default 6), width to
        /// 1–1280 (default 160) and height to 1–1024 (default 128). Assigning a value outside these
        /// bounds to Value throws ArgumentOutOfRangeException, which matters when _applySettings
        /// copies loaded settings into them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Main));
            this.button_exec = new System.Windows.Forms.Button();
            this.button_openFileDialog_Video = new System.Windows.Forms.Button();
            this.openFileDialog_Video = new System.Windows.Forms.OpenFileDialog();
            this.numericUpDown_Row = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Col = new System.Windows.Forms.NumericUpDown();
            this.label_row = new System.Windows.Forms.Label();
            this.label_col = new System.Windows.Forms.Label();
            this.label_x = new System.Windows.Forms.Label();
            this.label_Width = new System.Windows.Forms.Label();
            this.label_Hight = new System.Windows.Forms.Label();
            this.label_x2 = new System.Windows.Forms.Label();
            this.numericUpDown_Width = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Height = new System.Windows.Forms.NumericUpDown();
            this.textBox_video_path = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bw_MakeImg = new System.ComponentModel.BackgroundWorker();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.button_font = new System.Windows.Forms.Button();
            this.label_preview = new System.Windows.Forms.Label();
            this.button_background = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.colorDialog_background = new System.Windows.Forms.ColorDialog();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButton_saveDir_other = new System.Windows.Forms.RadioButton();
            this.radioButton_saveDir_moviePath = new System.Windows.Forms.RadioButton();
            this.button_FolderBrowserDialog_savePath = new System.Windows.Forms.Button();
            this.comboBox_savePath = new System.Windows.Forms.ComboBox();
            this.folderBrowserDialog_savePath = new System.Windows.Forms.FolderBrowserDialog();
            this.button_SettingSaveAs = new System.Windows.Forms.Button();
            this.groupBox_Settings = new System.Windows.Forms.GroupBox();
            this.button_SettingDefault = new System.Windows.Forms.Button();
            this.button_SettingLoad = new System.Windows.Forms.Button();
            this.saveFileDialog_settings = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog_setting = new System.Windows.Forms.OpenFileDialog();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.radioButton_title_input = new System.Windows.Forms.RadioButton();
            this.radioButton_title_filename = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label_DigestSize = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Row)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Col)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Height)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox_Settings.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_exec
            // 
            this.button_exec.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_exec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button_exec.Image = ((System.Drawing.Image)(resources.GetObject("button_exec.Image")));
            this.button_exec.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_exec.Location = new System.Drawing.Point(312, 416);
            this.button_exec.Name = "button_exec";
            this.button_exec.Size = new System.Drawing.Size(115, 44);
            this.button_exec.TabIndex = 0;
            this.button_exec.Text = "  開 始";
            this.button_exec.UseVisualStyleBackColor = true;
            this.button_exec.Click += new System.EventHandler(this.button_exec_Click);
            // 
            // button_openFileDialog_Video
            // 
            this.button_openFileDialog_Video.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_openFileDialog_Video.Location = new System.Drawing.Point(378, 32);
            this.button_openFileDialog_Video.Name = "button_openFileDialog_Video";
            this.button_openFileDialog_Video.Size = new System.Drawing.Size(49, 23);
            this.button_openFileDialog_Video.TabIndex = 2;
            this.button_openFileDialog_Video.Text = "参照";
            this.button_openFileDialog_Video.UseVisualStyleBackColor = true;
            this.button_openFileDialog_Video.Click += new System.EventHandler(this.button_openFileDialog_Video_Click);
            // 
            // openFileDialog_Video
            // 
            this.openFileDialog_Video.FileName = "openFileDialog_Video";
            this.openFileDialog_Video.Multiselect = true;
            // 
            // numericUpDown_Row
            // 
            this.numericUpDown_Row.Location = new System.Drawing.Point(33, 18);
            this.numericUpDown_Row.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDown_Row.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Row.Name = "numericUpDown_Row";
            this.numericUpDown_Row.Size = new System.Drawing.Size(40, 19);
            this.numericUpDown_Row.TabIndex = 6;
            this.numericUpDown_Row.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_Row.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDown_Row.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // numericUpDown_Col
            // 
            this.numericUpDown_Col.Location = new System.Drawing.Point(138, 18);
            this.numericUpDown_Col.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDown_Col.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Col.Name = "numericUpDown_Col";
            this.numericUpDown_Col.Size = new System.Drawing.Size(40, 19);
            this.numericUpDown_Col.TabIndex = 7;
            this.numericUpDown_Col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_Col.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDown_Col.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label_row
            // 
            this.label_row.AutoSize = true;
            this.label_row.Location = new System.Drawing.Point(4, 20);
            this.label_row.Name = "label_row";
            this.label_row.Size = new System.Drawing.Size(23, 12);
            this.label_row.TabIndex = 8;
            this.label_row.Text = "行：";
            // 
            // label_col
            // 
            this.label_col.AutoSize = true;
            this.label_col.Location = new System.Drawing.Point(109, 20);
            this.label_col.Name = "label_col";
            this.label_col.Size = new System.Drawing.Size(23, 12);
            this.label_col.TabIndex = 9;
            this.label_col.Text = "列：";
            // 
            // label_x
            // 
            this.label_x.AutoSize = true;
            this.label_x.Location = new System.Drawing.Point(87, 20);
            this.label_x.Name = "label_x";
            this.label_x.Size = new System.Drawing.Size(11, 12);
            this.label_x.TabIndex = 10;
            this.label_x.Text = "x";
            // 
            // label_Width
            // 
            this.label_Width.AutoSize = true;
            this.label_Width.Location = new System.Drawing.Point(9, 20);
            this.label_Width.Name = "label_Width";
            this.label_Width.Size = new System.Drawing.Size(23, 12);
            this.label_Width.TabIndex = 12;
            this.label_Width.Text = "横：";
            // 
            // label_Hight
            // 
            this.label_Hight.AutoSize = true;
            this.label_Hight.Location = new System.Drawing.Point(123, 20);
            this.label_Hight.Name = "label_Hight";
            this.label_Hight.Size = new System.Drawing.Size(23, 12);
            this.label_Hight.TabIndex = 14;
            this.label_Hight.Text = "縦：";
            // 
            // label_x2
            // 
            this.label_x2.AutoSize = true;
            this.label_x2.Location = new System.Drawing.Point(103, 20);
            this.label_x2.Name = "label_x2";
            this.label_x2.Size = new System.Drawing.Size(11, 12);
            this.label_x2.TabIndex = 15;
            this.label_x2.Text = "x";
            // 
            // numericUpDown_Width
            // 
            this.numericUpDown_Width.Location = new System.Drawing.Point(38, 18);
            this.numericUpDown_Width.Maximum = new decimal(new int[] {
            1280,
            0,
            0,
            0});
            this.numericUpDown_Width.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Width.Name = "numericUpDown_Width";
            this.numericUpDown_Width.Size = new System.Drawing.Size(50, 19);
            this.numericUpDown_Width.TabIndex = 16;
            this.numericUpDown_Width.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_Width.Value = new decimal(new int[] {
            160,
            0,
            0,
            0});
            this.numericUpDown_Width.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // numericUpDown_Height
            // 
            this.numericUpDown_Height.Location = new System.Drawing.Point(152, 18);
            this.numericUpDown_Height.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDown_Height.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Height.Name = "numericUpDown_Height";
            this.numericUpDown_Height.Size = new System.Drawing.Size(50, 19);
            this.numericUpDown_Height.TabIndex = 17;
            this.numericUpDown_Height.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_Height.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.numericUpDown_Height.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // textBox_video_path
            // 
            this.textBox_video_path.AllowDrop = true;
            this.textBox_video_path.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_video_path.Location = new System.Drawing.Point(21, 59);
            this.textBox_video_path.Multiline = true;
            this.textBox_video_path.Name = "textBox_video_path";
            this.textBox_video_path.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_video_path.Size = new System.Drawing.Size(406, 120);
            this.textBox_video_path.TabIndex = 18;
            this.textBox_video_path.WordWrap = false;
            this.textBox_video_path.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox_video_path_DragDrop);
            this.textBox_video_path.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox_video_path_DragEnter);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.numericUpDown_Row);
            this.groupBox1.Controls.Add(this.numericUpDown_Col);
            this.groupBox1.Controls.Add(this.label_row);
            this.groupBox1.Controls.Add(this.label_col);
            this.groupBox1.Controls.Add(this.label_x);
            this.groupBox1.Location = new System.Drawing.Point(22, 271);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(189, 44);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "サムネイルの行数と列数の設定";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.numericUpDown_Width);
            this.groupBox2.Controls.Add(this.label_Width);
            this.groupBox2.Controls.Add(this.label_Hight);
            this.groupBox2.Controls.Add(this.numericUpDown_Height);
            this.groupBox2.Controls.Add(this.label_x2);
            this.groupBox2.Location = new System.Drawing.Point(217, 271);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(210, 46);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "サムネイルのサイズ設定";
            // 
            // bw_MakeImg
            // 
            this.bw_MakeImg.WorkerReportsProgress = true;
            this.bw_MakeImg.WorkerSupportsCancellation = true;
            this.bw_MakeImg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_MakeImg_DoWork);
            this.bw_MakeImg.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_MakeImg_RunWorkerCompleted);
            this.bw_MakeImg.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_MakeImg_ProgressChanged);
            // 
            // button_font
            // 
            this.button_font.Location = new System.Drawing.Point(298, 36);
            this.button_font.Name = "button_font";
            this.button_font.Size = new System.Drawing.Size(49, 23);
            this.button_font.TabIndex = 21;
            this.button_font.Text = "フォント";
            this.button_font.UseVisualStyleBackColor = true;
            this.button_font.Click += new System.EventHandler(this.button_font_Click);
            // 
            // label_preview
            // 
            this.label_preview.BackColor = System.Drawing.Color.Black;
            this.label_preview.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_preview.ForeColor = System.Drawing.Color.White;
            this.label_preview.Location = new System.Drawing.Point(56, 37);
            this.label_preview.Name = "label_preview";
            this.label_preview.Size = new System.Drawing.Size(236, 20);
            this.label_preview.TabIndex = 25;
            this.label_preview.Text = "Aaあぁアァ唖宇";
            this.label_preview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_background
            // 
            this.button_background.Location = new System.Drawing.Point(349, 36);
            this.button_background.Name = "button_background";
            this.button_background.Size = new System.Drawing.Size(49, 23);
            this.button_background.TabIndex = 21;
            this.button_background.Text = "背景色";
            this.button_background.UseVisualStyleBackColor = true;
            this.button_background.Click += new System.EventHandler(this.button_background_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 12);
            this.label1.TabIndex = 23;
            this.label1.Text = "デザイン：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(22, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(268, 12);
            this.label2.TabIndex = 24;
            this.label2.Text = "動画を指定してください。（複数可）(ドラッグ＆ドロップ可)";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.radioButton_saveDir_other);
            this.groupBox4.Controls.Add(this.radioButton_saveDir_moviePath);
            this.groupBox4.Controls.Add(this.button_FolderBrowserDialog_savePath);
            this.groupBox4.Controls.Add(this.comboBox_savePath);
            this.groupBox4.Location = new System.Drawing.Point(21, 193);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(406, 68);
            this.groupBox4.TabIndex = 25;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "保存先 設定";
            // 
            // radioButton_saveDir_other
            // 
            this.radioButton_saveDir_other.AutoSize = true;
            this.radioButton_saveDir_other.Location = new System.Drawing.Point(8, 39);
            this.radioButton_saveDir_other.Name = "radioButton_saveDir_other";
            this.radioButton_saveDir_other.Size = new System.Drawing.Size(54, 16);
            this.radioButton_saveDir_other.TabIndex = 3;
            this.radioButton_saveDir_other.Text = "その他";
            this.radioButton_saveDir_other.UseVisualStyleBackColor = true;
            this.radioButton_saveDir_other.CheckedChanged += new System.EventHandler(this.radioButton_saveDir_other_CheckedChanged);
            // 
            // radioButton_saveDir_moviePath
            // 
            this.radioButton_saveDir_moviePath.AutoSize = true;
            this.radioButton_saveDir_moviePath.Checked = true;
            this.radioButton_saveDir_moviePath.Location = new System.Drawing.Point(7, 19);
            this.radioButton_saveDir_moviePath.Name = "radioButton_saveDir_moviePath";
            this.radioButton_saveDir_moviePath.Size = new System.Drawing.Size(100, 16);
            this.radioButton_saveDir_moviePath.TabIndex = 2;
            this.radioButton_saveDir_moviePath.TabStop = true;
            this.radioButton_saveDir_moviePath.Text = "動画と同じ場所";
            this.radioButton_saveDir_moviePath.UseVisualStyleBackColor = true;
            this.radioButton_saveDir_moviePath.CheckedChanged += new System.EventHandler(this.radioButton_saveDir_moviePath_CheckedChanged);
            // 
            // button_FolderBrowserDialog_savePath
            // 
            this.button_FolderBrowserDialog_savePath.Enabled = false;
            this.button_FolderBrowserDialog_savePath.Location = new System.Drawing.Point(351, 36);
            this.button_FolderBrowserDialog_savePath.Name = "button_FolderBrowserDialog_savePath";
            this.button_FolderBrowserDialog_savePath.Size = new System.Drawing.Size(49, 23);
            this.button_FolderBrowserDialog_savePath.TabIndex = 1;
            this.button_FolderBrowserDialog_savePath.Text = "参照";
            this.button_FolderBrowserDialog_savePath.UseVisualStyleBackColor = true;
            this.button_FolderBrowserDialog_savePath.Click += new System.EventHandler(this.button_savePath_Click);
            // 
            // comboBox_savePath
            // 
            this.comboBox_savePath.Enabled = false;
            this.comboBox_savePath.FormattingEnabled = true;
            this.comboBox_savePath.Location = new System.Drawing.Point(68, 38);
            this.comboBox_savePath.Name = "comboBox_savePath";
            this.comboBox_savePath.Size = new System.Drawing.Size(275, 20);
            this.comboBox_savePath.TabIndex = 0;
            // 
            // button_SettingSaveAs
            // 
            this.button_SettingSaveAs.Location = new System.Drawing.Point(66, 18);
            this.button_SettingSaveAs.Name = "button_SettingSaveAs";
            this.button_SettingSaveAs.Size = new System.Drawing.Size(54, 23);
            this.button_SettingSaveAs.TabIndex = 27;
            this.button_SettingSaveAs.Text = "保存";
            this.button_SettingSaveAs.UseVisualStyleBackColor = true;
            this.button_SettingSaveAs.Click += new System.EventHandler(this.button_SettingSave_Click);
            // 
            // groupBox_Settings
            // 
            this.groupBox_Settings.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_Settings.Controls.Add(this.button_SettingDefault);
            this.groupBox_Settings.Controls.Add(this.button_SettingLoad);
            this.groupBox_Settings.Controls.Add(this.button_SettingSaveAs);
            this.groupBox_Settings.Location = new System.Drawing.Point(22, 409);
            this.groupBox_Settings.Name = "groupBox_Settings";
            this.groupBox_Settings.Size = new System.Drawing.Size(242, 51);
            this.groupBox_Settings.TabIndex = 28;
            this.groupBox_Settings.TabStop = false;
            this.groupBox_Settings.Text = "設定ファイル";
            // 
            // button_SettingDefault
            // 
            this.button_SettingDefault.Location = new System.Drawing.Point(143, 18);
            this.button_SettingDefault.Name = "button_SettingDefault";
            this.button_SettingDefault.Size = new System.Drawing.Size(93, 23);
            this.button_SettingDefault.TabIndex = 29;
            this.button_SettingDefault.Text = "デフォルトに戻す";
            this.button_SettingDefault.UseVisualStyleBackColor = true;
            this.button_SettingDefault.Click += new System.EventHandler(this.button_SettingDefault_Click);
            // 
            // button_SettingLoad
            // 
            this.button_SettingLoad.Location = new System.Drawing.Point(6, 18);
            this.button_SettingLoad.Name = "button_SettingLoad";
            this.button_SettingLoad.Size = new System.Drawing.Size(54, 23);
            this.button_SettingLoad.TabIndex = 28;
            this.button_SettingLoad.Text = "読込";
            this.button_SettingLoad.UseVisualStyleBackColor = true;
            this.button_SettingLoad.Click += new System.EventHandler(this.button_SettingLoad_Click);
            // 
            // openFileDialog_setting
            // 
            this.openFileDialog_setting.FileName = "openFileDialog1";
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.label_preview);
            this.groupBox5.Controls.Add(this.button_background);
            this.groupBox5.Controls.Add(this.radioButton_title_input);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.radioButton_title_filename);
            this.groupBox5.Controls.Add(this.button_font);
            this.groupBox5.Location = new System.Drawing.Point(21, 335);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(406, 66);
            this.groupBox5.TabIndex = 29;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "タイトル設定";
            // 
            // radioButton_title_input
            // 
            this.radioButton_title_input.AutoSize = true;
            this.radioButton_title_input.Location = new System.Drawing.Point(154, 18);
            this.radioButton_title_input.Name = "radioButton_title_input";
            this.radioButton_title_input.Size = new System.Drawing.Size(155, 16);
            this.radioButton_title_input.TabIndex = 1;
            this.radioButton_title_input.TabStop = true;
            this.radioButton_title_input.Text = "動画毎にタイトルを入力する";
            this.radioButton_title_input.UseVisualStyleBackColor = true;
            // 
            // radioButton_title_filename
            // 
            this.radioButton_title_filename.AutoSize = true;
            this.radioButton_title_filename.Location = new System.Drawing.Point(7, 18);
            this.radioButton_title_filename.Name = "radioButton_title_filename";
            this.radioButton_title_filename.Size = new System.Drawing.Size(141, 16);
            this.radioButton_title_filename.TabIndex = 0;
            this.radioButton_title_filename.TabStop = true;
            this.radioButton_title_filename.Text = "ファイル名をタイトルにする";
            this.radioButton_title_filename.UseVisualStyleBackColor = true;
            this.radioButton_title_filename.CheckedChanged += new System.EventHandler(this.radioButton_title_filename_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(219, 323);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 11);
            this.label3.TabIndex = 30;
            this.label3.Text = "予想ダイジェスト画像サイズ：";
            // 
            // label_DigestSize
            // 
            this.label_DigestSize.AutoSize = true;
            this.label_DigestSize.BackColor = System.Drawing.Color.Transparent;
            this.label_DigestSize.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_DigestSize.ForeColor = System.Drawing.Color.Gray;
            this.label_DigestSize.Location = new System.Drawing.Point(348, 323);
            this.label_DigestSize.Name = "label_DigestSize";
            this.label_DigestSize.Size = new System.Drawing.Size(15, 11);
            this.label_DigestSize.TabIndex = 31;
            this.label_DigestSize.Text = "px";
            // 
            // Form_Main
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(449, 500);
            this.Controls.Add(this.label_DigestSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox_Settings);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBox_video_path);
            this.Controls.Add(this.button_openFileDialog_Video);
            this.Controls.Add(this.button_exec);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form_Main";
            this.Text = "動画ダイジェストジェネレーター.Net";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox_video_path_DragDrop);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Main_FormClosing);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox_video_path_DragEnter);
            this.Load += new System.EventHandler(this.Form_Main_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Row)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Col)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Height)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox_Settings.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Location of the version document polled by ChkUpdate.
        /// </summary>
        private string _chkUpdateUrl = "http://updates.example/vdg/chkupdate/version.xml";
        /// <summary>
        /// Replaced by a new instance on every run in _doMakeImg; the progress and completion
        /// handlers always act on the current instance.
        /// </summary>
        public Form_Working formWorking=new Form_Working();

        /// <summary>
        /// The same converters turn Font and Color into the strings stored in Settings and parse
        /// them back, so the stored text round-trips.
        /// </summary>
        private FontConverter fc = new FontConverter();
        private ColorConverter cc = new ColorConverter();

        // メインウィンドウ・コンストラクタ
        public Form_Main()
        {
            // Windows フォーム デザイナ サポートに必要です。
            InitializeComponent();
            // Three cases. With no remembered file, only the default path next to the executable
            // is recorded and nothing is loaded. With an existing file, that file is loaded. With
            // a remembered file that no longer exists, the path is reset to the default. In the
            // first and last cases Settings.Instance keeps whatever values it starts with.
            if (DigestMaker.Properties.Settings.Default.LastSettingFile=="")
            {
                DigestMaker.Properties.Settings.Default.LastSettingFile = Application.StartupPath + @"\default.config";
            }else
            if (File.Exists(DigestMaker.Properties.Settings.Default.LastSettingFile))
            {
                Settings.LoadFromXmlFile(DigestMaker.Properties.Settings.Default.LastSettingFile);
            }else
            {
                DigestMaker.Properties.Settings.Default.LastSettingFile = Application.StartupPath + @"\default.config";
            }
            // Must follow InitializeComponent, because it writes into the controls and their
            // change handlers.
            _applySettings();
        }

        // FormLoadイベントハンドラ
        private void Form_Main_Load(object sender, System.EventArgs e)
        {
            ChkUpdate();
        }

        /// <summary>
        /// Copies Settings.Instance into the controls. Setting radio buttons and NumericUpDown
        /// values fires their change handlers, which write the same values back into
        /// Settings.Instance and refresh the size label. The handlers fire only when a value
        /// actually changes.
        /// </summary>
        private void _applySettings()
        {
            label_preview.Font = (Font)fc.ConvertFromString(Settings.Instance.FntStrTitle);
            label_preview.ForeColor = (Color)cc.ConvertFromString(Settings.Instance.ClrStrTitle);
            label_preview.BackColor = (Color)cc.ConvertFromString(Settings.Instance.ClrStrBackground);
            if (Settings.Instance.SavePath == "")
            {
                // An empty save path becomes the desktop and is written back, so later runs and
                // saves see a real folder.
                Settings.Instance.SavePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            comboBox_savePath.Text = Settings.Instance.SavePath;
            if (Settings.Instance.SaveMoviePath == true)
            {
                // Checking one radio button unchecks the other in the same group. The resulting
                // CheckedChanged events update SaveMoviePath and enable or disable the folder
                // controls.
                radioButton_saveDir_moviePath.Checked = true;
            }
            else
            {
                radioButton_saveDir_other.Checked = true;
            }
            // Only radioButton_title_filename has a CheckedChanged handler. Unchecking it also
            // fires that handler, so TitleFiliname stays in sync either way.
            if (Settings.Instance.TitleFiliname == true)
            {
                radioButton_title_filename.Checked = true;
            }
            else
            {
                radioButton_title_input.Checked = true;
            }

            numericUpDown_Col.Value = Settings.Instance.ThumbCol;
            numericUpDown_Row.Value = Settings.Instance.ThumbRow;

            numericUpDown_Width.Value = Settings.Instance.thumbWidth;
            numericUpDown_Height.Value = Settings.Instance.ThumbHeight;

            // ドラッグ＆ドロップでアプリケーションを起動した場合にそのファイルをリストボックスに格納。
            string[] cmds = Environment.GetCommandLineArgs();
            ArrayList moviePath = new ArrayList();
            if (cmds.Length > 1)
            {
                for (int i = 1; i < cmds.Length; i++)
                {
                    moviePath.Add(cmds[i]);
                }
                textBox_video_path.Lines = (string[])moviePath.ToArray(typeof(string));
            }
            // Called explicitly because unchanged NumericUpDown values raise no ValueChanged event
            // to refresh the label.
            chgDigestSize();
        }

        // FormClosingイベントハンドラ
        private void Form_Main_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Persists the Properties settings, including LastSettingFile, so the next start
            // reloads the same settings file.
            DigestMaker.Properties.Settings.Default.Save();
        }

        // openFileDialog_VideoのButton イベントハンドラ メソッド
        private void button_openFileDialog_Video_Click(object sender, System.EventArgs e)
        {
            openFileDialog_Video.Title = "動画ファイルを選択してください";

            //ダイアログボックスを閉じる前に現在のディレクトリを復元する
            openFileDialog_Video.RestoreDirectory = true;

            //ダイアログを表示する前に、適当なディレクトリ名を指定する
            openFileDialog_Video.FileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            //ダイアログを表示する
            if (openFileDialog_Video.ShowDialog() == DialogResult.OK)
            {
                // Merges the existing lines with the newly chosen files. Contains is an exact,
                // case-sensitive string match, so "C:\a.avi" and "c:\A.avi" would both be kept.
                ArrayList tmp = new ArrayList();
                tmp.AddRange(textBox_video_path.Lines);
                foreach (string moviePath in openFileDialog_Video.FileNames)
                {
                    if (!tmp.Contains(moviePath))
                    {
                        tmp.Add(moviePath);
                    }
                }
                textBox_video_path.Lines = (string[])tmp.ToArray(typeof(string));
            }
        }

        // 開始ボタンのClickイベントハンドラ
        private void button_exec_Click(object sender, System.EventArgs e)
        {
            _doMakeImg();
        }

        // MakeImg 関数
        // 複数ファイル対応へ
        private void _doMakeImg()
        {
            // TextLength counts newlines and spaces too, so a box holding only blank lines passes
            // this check. The filtered array is then empty and the run ends at once.
            if (this.textBox_video_path.TextLength < 1)
            {
                MessageBox.Show("動画ファイルを指定してください");
                return;
            }
            // IsBusy stays true after CancelAsync until DoWork returns, so pressing the button
            // while a stop is pending shows the message below.
            if (bw_MakeImg.IsBusy != true)
            {
                button_exec.Enabled = false;
                // 空行は動画のパスではないので渡さない
                bw_MakeImg.RunWorkerAsync(Array.FindAll(textBox_video_path.Lines, line => line.Trim().Length > 0));
                formWorking = new Form_Working();
                // ShowDialog blocks here while the worker runs. Cancel only requests a stop, which
                // the worker notices between files, so the current file always finishes first.
                if ((formWorking.ShowDialog() == DialogResult.Cancel))
                {
                    bw_MakeImg.CancelAsync();
                }
            }
            else
            {
                MessageBox.Show("処理中、もしくは中止処理を行っています。\r\nしばらく待ったあと再度お試しください。");
                return;
            }
        }

        // do_work関数
        // 複数ファイル対応へ
        private void bw_MakeImg_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. Cancellation is checked before each file, and progress
            // carries only a label (the percentage is always 0). An exception from _makeImg ends
            // the loop and reaches RunWorkerCompleted as e.Error, so the remaining files are
            // skipped.
            BackgroundWorker bw = (BackgroundWorker)sender;
            string[] moviePaths = e.Argument as string[];
            int i = 1;
            foreach (string moviePath in moviePaths)
            {
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                // Example label for the second of five files named clip.avi: "[2/5]  clip".
                bw_MakeImg.ReportProgress(0, "["+i.ToString()+"/"+moviePaths.Length.ToString()+"]  "+Path.GetFileNameWithoutExtension(moviePath));
                _makeImg(moviePath);
                i++;
            }
        }
        // ReportProgressイベントハンドラ
        // 複数ファイル対応へ
        private void bw_MakeImg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string text = "処理中：";
            // Labels of 22 or more characters are cut to their first 22 characters plus an
            // ellipsis. With the 7-character "[1/3]  " prefix, 15 characters of the file name
            // remain. At exactly 22 the ellipsis is appended without removing anything.
            if (e.UserState.ToString().Length >= 22)
            {
                text = text + e.UserState.ToString().Substring(0, 22) + " …";
            }
            else
            {
                text += e.UserState.ToString();
            }
            formWorking.Text = text;
        }
        // RunWorkerCompletedイベントハンドラ
        // 複数ファイル対応へ
        private void bw_MakeImg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. A cancelled run leaves e.Error null, so it closes without a
            // message.
            button_exec.Enabled = true;
            formWorking.Close();
            // 例外で止まった場合は、残りのファイルが処理されていないことを知らせる
            if (e.Error != null)
            {
                MessageBox.Show("処理を中断しました。\r\n" + e.Error.Message);
            }
        }
        /// <summary>
        /// The Ffmpeg step runs first, with the same width and height, before Digest is configured
        /// and run for that path. Settings are read again for every file.
        /// </summary>
        private void _makeImg(string moviePath)
        {
            _makeTmpImg(moviePath);

            Digest makeImg = new Digest();
            makeImg.MoviePath = moviePath;
            makeImg.FntTitle = (Font)fc.ConvertFromString(Settings.Instance.FntStrTitle);
            makeImg.ClrTitle = (Color)cc.ConvertFromString(Settings.Instance.ClrStrTitle);
            makeImg.ClrBackground = (Color)cc.ConvertFromString(Settings.Instance.ClrStrBackground);
            makeImg.SaveMoviePath = Settings.Instance.SaveMoviePath;
            makeImg.SavePath = Settings.Instance.SavePath;

            // On an exception these blocks show a message from the calling thread and continue, so
            // MakeImg still runs with whatever values Digest already holds.
            try
            {
                makeImg.Col = Settings.Instance.ThumbCol;
                makeImg.Row = Settings.Instance.ThumbRow;
            }
            catch (Exception)
            {
                // エラー時の処理.
                // 何も出来ないので、流す。
                MessageBox.Show("行と列に正しく半角数字を入力してください。");
            }

            try
            {
                makeImg.Width = Settings.Instance.thumbWidth;
                makeImg.Height = Settings.Instance.ThumbHeight;
            }
            catch (Exception)
            {
                // エラー時の処理.
                // 何も出来ないので、流す。
                MessageBox.Show("行と列に正しく半角数字を入力してください。");
            }


            makeImg.MakeImg();
        }

        private void _makeTmpImg(string moviePath)
        {
            Ffmpeg convJpeg = new Ffmpeg();
            convJpeg.MoviePath = moviePath;
            convJpeg.Width = Settings.Instance.thumbWidth.ToString();
            convJpeg.Height = Settings.Instance.ThumbHeight.ToString();
            // Ffmpeg takes its values as strings, so the numbers are converted with ToString and
            // the frame rate is given as "1".
            convJpeg.FrameRate = "1";
            convJpeg.ConvJpeg();
        }

        // 一部ダイアログのボタンClickイベントハンドラ
        private void button_font_Click(object sender, System.EventArgs e)
        {
            // ShowColor lets the font dialog choose the title color as well. Settings and the
            // preview change only when the user presses OK.
            fontDialog.ShowColor = true;
            fontDialog.Font = (Font)fc.ConvertFromString(Settings.Instance.FntStrTitle);
            fontDialog.Color = (Color)cc.ConvertFromString(Settings.Instance.ClrStrTitle);
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                Settings.Instance.FntStrTitle = fc.ConvertToString(fontDialog.Font);
                Settings.Instance.ClrStrTitle = cc.ConvertToString(fontDialog.Color);
                label_preview.Font = fontDialog.Font;
                label_preview.ForeColor = fontDialog.Color;
            }
        }

        private void button_background_Click(object sender, System.EventArgs e)
        {
            colorDialog_background.Color = (Color)cc.ConvertFromString(Settings.Instance.ClrStrBackground);
            if (colorDialog_background.ShowDialog() == DialogResult.OK)
            {
                Settings.Instance.ClrStrBackground = cc.ConvertToString(colorDialog_background.Color);
                label_preview.BackColor = colorDialog_background.Color;
            }

        }

        // 以下、設定ファイルとの連携用のイベントハンドラ。管理がめどい。
        private void radioButton_saveDir_moviePath_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps SaveMoviePath in step. Because both save radio buttons share a group, a change
            // to either one fires this handler.
            if (radioButton_saveDir_moviePath.Checked == true)
            {
                Settings.Instance.SaveMoviePath = true;
            }
            else
            {
                Settings.Instance.SaveMoviePath = false;
            }
        }

        private void radioButton_saveDir_other_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only enables or disables the folder controls; the flag itself is set by the
            // moviePath handler.
            if (radioButton_saveDir_other.Checked == true)
            {
                comboBox_savePath.Enabled = true;
                button_FolderBrowserDialog_savePath.Enabled = true;
            }
            else
            {
                comboBox_savePath.Enabled = false;
                button_FolderBrowserDialog_savePath.Enabled = false;
            }
        }

        /// <summary>
        /// Only a folder chosen here is written to SavePath. Text typed into comboBox_savePath is
        /// never read back in this form.
        /// </summary>
        private void button_savePath_Click(object sender, System.EventArgs e)
        {

            folderBrowserDialog_savePath.SelectedPath = Settings.Instance.SavePath;
            if (folderBrowserDialog_savePath.ShowDialog() == DialogResult.OK)
            {
                comboBox_savePath.Text = folderBrowserDialog_savePath.SelectedPath;
                Settings.Instance.SavePath = folderBrowserDialog_savePath.SelectedPath;
            }
        }

        // テキストボックスへのドラッグ＆ドロップを実現
        // ドラッグされた時の処理
        private void textBox_video_path_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any drag. DragDrop then ignores everything except file drops. The form
            // itself uses these same two handlers.
            e.Effect = DragDropEffects.All;
        }
        // ドロップされた時の処理
        private void textBox_video_path_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped entries, including folders, are added as given, using the same exact-match
            // duplicate check as the open-file dialog.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                ArrayList tmp = new ArrayList();
                tmp.AddRange(textBox_video_path.Lines);

                foreach (string moviePath in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    if (!tmp.Contains(moviePath))
                    {
                        tmp.Add(moviePath);
                    }
                }
                textBox_video_path.Lines = (string[])tmp.ToArray(typeof(string));
            }
        }

        #region 設定ファイル関連イベントハンドラ
        private void button_SettingLoad_Click(object sender, System.EventArgs e)
        {
            this.openFileDialog_setting.Title = "読み込む設定ファイルを選択してください。";
            this.openFileDialog_setting.Filter = "設定ファイル(*.config)|*.config|すべてのファイル(*.*)|*.*";
            this.openFileDialog_setting.RestoreDirectory = true;
            this.openFileDialog_setting.FileName = DigestMaker.Properties.Settings.Default.LastSettingFile;

            if (this.openFileDialog_setting.ShowDialog() == DialogResult.OK)
            {
                try
                {
                // LastSettingFile is updated before _applySettings. If applying fails, for example
                // because a value is outside a NumericUpDown's bounds, the error is shown, but the
                // new path is already remembered.
                Settings.LoadFromXmlFile(this.openFileDialog_setting.FileName);
                DigestMaker.Properties.Settings.Default.LastSettingFile = openFileDialog_setting.FileName;
                _applySettings();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("設定ファイルの読み込みに失敗しました。\r\n\r\n" + ex.ToString());
                    return;
                }
            }
        }
        private void button_SettingSave_Click(object sender, System.EventArgs e)
        {
            this.saveFileDialog_settings.Title = "設定の保存先を指定してください。";
            this.saveFileDialog_settings.Filter = "設定ファイル(*.config)|*.config|すべてのファイル(*.*)|*.*";
            this.saveFileDialog_settings.RestoreDirectory = true;
            this.saveFileDialog_settings.AddExtension = true;
            this.saveFileDialog_settings.FileName = DigestMaker.Properties.Settings.Default.LastSettingFile;

            if (this.saveFileDialog_settings.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // LastSettingFile changes only after a successful save, so a failed save
                    // leaves the remembered path unchanged.
                    Settings.SaveToXmlFile(this.saveFileDialog_settings.FileName);
                    DigestMaker.Properties.Settings.Default.LastSettingFile = this.saveFileDialog_settings.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("設定ファイルの保存に失敗しました。\r\n\r\n" + ex.ToString());
                    return;
                }
            }
        }
        #endregion

        #region 設定ファイル連携用

        private void numericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            NumericUpDown nud = sender as NumericUpDown;

            // Chooses the setting by the control's Name with its prefix removed. A name matching
            // no case updates nothing, but the size label is still refreshed.
            switch(nud.Name.Replace("numericUpDown_",""))
            {
                case "Col":
                    Settings.Instance.ThumbCol = Convert.ToInt32(numericUpDown_Col.Value);
                    break;
                case "Row":
                    Settings.Instance.ThumbRow = Convert.ToInt32(numericUpDown_Row.Value);
                    break;
                case "Width":
                    Settings.Instance.thumbWidth = Convert.ToInt32(numericUpDown_Width.Value);
                    break;
                case "Height":
                    Settings.Instance.ThumbHeight = Convert.ToInt32(numericUpDown_Height.Value);
                    break;
                default:
                    break;
            }

            chgDigestSize();
        }

        private void chgDigestSize()
        {
            // Estimated size: columns times thumbnail width plus 10, and rows times thumbnail
            // height plus 50. With the defaults (6 columns of 160, 6 rows of 128) the label reads
            // "970 x 818 px".
            int DigestWidth = Settings.Instance.ThumbCol * Settings.Instance.thumbWidth + 10;
            int DigestHeight = Settings.Instance.ThumbRow * Settings.Instance.ThumbHeight + 30 + 20;
            label_DigestSize.Text = DigestWidth.ToString()+" x "+DigestHeight.ToString()+" px";
        }

        private void radioButton_title_filename_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton_title_filename.Checked == true)
            {
                Settings.Instance.TitleFiliname = true;
            }
            else
            {
                Settings.Instance.TitleFiliname = false;
            }

        }
        #endregion

        /// <summary>
        /// Restores default values and pushes them into the controls. LastSettingFile keeps
        /// pointing at the last file, so the defaults are not written anywhere until the user
        /// saves.
        /// </summary>
        private void button_SettingDefault_Click(object sender, System.EventArgs e)
        {
            Settings.SetDefault();
            _applySettings();
        }


    }
}
