/*
 * Modal one-line text prompt. The caller sets the public label_top and textBox and reads
 * textBox.Text back after OK; Enter presses OK and Esc presses キャンセル through AcceptButton and
 * CancelButton.
 */
using System;
using System.Windows.Forms;

namespace DigestMaker
{
    /// <summary>
    /// 文字列入力ダイアログ（動画毎のタイトル入力）
    /// </summary>
    public class Form_StringInput : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label label_top;
        public System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;

        public Form_StringInput()
        {
            InitializeComponent();
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.label_top = new System.Windows.Forms.Label();
            this.textBox = new System.Windows.Forms.TextBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_top
            // 
            this.label_top.AutoSize = true;
            this.label_top.Location = new System.Drawing.Point(12, 12);
            this.label_top.Name = "label_top";
            this.label_top.TabIndex = 0;
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(14, 34);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(376, 19);
            this.textBox.TabIndex = 1;
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(234, 64);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(315, 64);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "キャンセル";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // Form_StringInput
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(404, 99);
            this.Controls.Add(this.label_top);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_StringInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
