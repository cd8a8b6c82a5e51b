/*
 * Modal confirmation before replacing a file. label_FileName is public and has no text, so the
 * caller sets it; the 上書き button returns DialogResult.OK, while キャンセル or Esc returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace DigestMaker
{
    /// <summary>
    /// 上書き確認ダイアログ（上書きで DialogResult.OK を返す）
    /// </summary>
    public class Form_Overwrite : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label label_FileName;
        private System.Windows.Forms.Label label_question;
        private System.Windows.Forms.Button button_overwrite;
        private System.Windows.Forms.Button button_cancel;

        public Form_Overwrite()
        {
            InitializeComponent();
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.label_FileName = new System.Windows.Forms.Label();
            this.label_question = new System.Windows.Forms.Label();
            this.button_overwrite = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_FileName
            // 
            this.label_FileName.AutoSize = true;
            this.label_FileName.Location = new System.Drawing.Point(12, 12);
            this.label_FileName.Name = "label_FileName";
            this.label_FileName.TabIndex = 0;
            // 
            // label_question
            // 
            this.label_question.AutoSize = true;
            this.label_question.Location = new System.Drawing.Point(12, 34);
            this.label_question.Name = "label_question";
            this.label_question.TabIndex = 1;
            this.label_question.Text = "上書きしますか？";
            // 
            // button_overwrite
            // 
            this.button_overwrite.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_overwrite.Location = new System.Drawing.Point(234, 60);
            this.button_overwrite.Name = "button_overwrite";
            this.button_overwrite.Size = new System.Drawing.Size(75, 23);
            this.button_overwrite.TabIndex = 2;
            this.button_overwrite.Text = "上書き";
            this.button_overwrite.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(315, 60);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "キャンセル";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // Form_Overwrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(404, 95);
            this.Controls.Add(this.label_FileName);
            this.Controls.Add(this.label_question);
            this.Controls.Add(this.button_overwrite);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Overwrite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "上書き確認";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
