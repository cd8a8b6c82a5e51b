/*
 * Progress window whose only control is a 中止 button. When it is shown modally, that button or Esc
 * returns DialogResult.Cancel, and it opens centred on its owner.
 */
using System;
using System.Windows.Forms;

namespace DigestMaker
{
    /// <summary>
    /// 処理中ウィンドウ（中止ボタンで DialogResult.Cancel を返す）
    /// </summary>
    public class Form_Working : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button_cancel;

        public Form_Working()
        {
            InitializeComponent();
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(132, 16);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 0;
            this.button_cancel.Text = "中止";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // Form_Working
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(340, 55);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Working";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "処理中";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
