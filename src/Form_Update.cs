/*
 * Dialog that announces a newer version. The caller fills label_newVer, label_thisVer and
 * updateUrl before showing it. The download button hands updateUrl to Process.Start and leaves the
 * dialog open, while 閉じる or Esc closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace DigestMaker
{
    /// <summary>
    /// 更新のお知らせウィンドウ
    /// </summary>
    public class Form_Update : System.Windows.Forms.Form
    {
        // 最新版の入手先
        public Uri updateUrl;

        public System.Windows.Forms.Label label_newVer;
        public System.Windows.Forms.Label label_thisVer;
        private System.Windows.Forms.Label label_newVerCaption;
        private System.Windows.Forms.Label label_thisVerCaption;
        private System.Windows.Forms.Button button_download;
        private System.Windows.Forms.Button button_close;

        public Form_Update()
        {
            InitializeComponent();
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.label_newVerCaption = new System.Windows.Forms.Label();
            this.label_newVer = new System.Windows.Forms.Label();
            this.label_thisVerCaption = new System.Windows.Forms.Label();
            this.label_thisVer = new System.Windows.Forms.Label();
            this.button_download = new System.Windows.Forms.Button();
            this.button_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_newVerCaption
            // 
            this.label_newVerCaption.AutoSize = true;
            this.label_newVerCaption.Location = new System.Drawing.Point(12, 12);
            this.label_newVerCaption.Name = "label_newVerCaption";
            this.label_newVerCaption.TabIndex = 0;
            this.label_newVerCaption.Text = "最新バージョン：";
            // 
            // label_newVer
            // 
            this.label_newVer.AutoSize = true;
            this.label_newVer.Location = new System.Drawing.Point(130, 12);
            this.label_newVer.Name = "label_newVer";
            this.label_newVer.TabIndex = 1;
            // 
            // label_thisVerCaption
            // 
            this.label_thisVerCaption.AutoSize = true;
            this.label_thisVerCaption.Location = new System.Drawing.Point(12, 34);
            this.label_thisVerCaption.Name = "label_thisVerCaption";
            this.label_thisVerCaption.TabIndex = 2;
            this.label_thisVerCaption.Text = "現在のバージョン：";
            // 
            // label_thisVer
            // 
            this.label_thisVer.AutoSize = true;
            this.label_thisVer.Location = new System.Drawing.Point(130, 34);
            this.label_thisVer.Name = "label_thisVer";
            this.label_thisVer.TabIndex = 3;
            // 
            // button_download
            // 
            this.button_download.Location = new System.Drawing.Point(62, 62);
            this.button_download.Name = "button_download";
            this.button_download.Size = new System.Drawing.Size(130, 23);
            this.button_download.TabIndex = 4;
            this.button_download.Text = "ダウンロードページへ";
            this.button_download.UseVisualStyleBackColor = true;
            this.button_download.Click += new System.EventHandler(this.button_download_Click);
            // 
            // button_close
            // 
            this.button_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_close.Location = new System.Drawing.Point(198, 62);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(75, 23);
            this.button_close.TabIndex = 5;
            this.button_close.Text = "閉じる";
            this.button_close.UseVisualStyleBackColor = true;
            // 
            // Form_Update
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_close;
            this.ClientSize = new System.Drawing.Size(285, 97);
            this.Controls.Add(this.label_newVerCaption);
            this.Controls.Add(this.label_newVer);
            this.Controls.Add(this.label_thisVerCaption);
            this.Controls.Add(this.label_thisVer);
            this.Controls.Add(this.button_download);
            this.Controls.Add(this.button_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Update";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新しいバージョンがあります";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        // ダウンロードページをブラウザで開く
        private void button_download_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(updateUrl.ToString());
        }
    }
}
