using System.Windows.Forms;
using System.Drawing;

namespace AllaTra
{
    public partial class SkinPicker
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTitle = new System.Windows.Forms.Label();
            this.mPanel = new System.Windows.Forms.Panel();
            this.mDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mTitle
            // 
            this.mTitle.BackColor = System.Drawing.Color.DimGray;
            this.mTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mTitle.ForeColor = System.Drawing.Color.Gainsboro;
            this.mTitle.Location = new System.Drawing.Point(8, 8);
            this.mTitle.Name = "mTitle";
            this.mTitle.Size = new System.Drawing.Size(736, 28);
            this.mTitle.TabIndex = 0;
            this.mTitle.Text = "Block border styles";
            this.mTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPanel
            // 
            this.mPanel.AutoScroll = true;
            this.mPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mPanel.Location = new System.Drawing.Point(8, 68);
            this.mPanel.Name = "mPanel";
            this.mPanel.Size = new System.Drawing.Size(736, 454);
            this.mPanel.TabIndex = 1;
            // 
            // mDescription
            // 
            this.mDescription.AutoSize = true;
            this.mDescription.Font = new System.Drawing.Font("Arial", 9F);
            this.mDescription.Location = new System.Drawing.Point(8, 46);
            this.mDescription.Name = "mDescription";
            this.mDescription.Size = new System.Drawing.Size(601, 15);
            this.mDescription.TabIndex = 3;
            this.mDescription.Text = "Please select a comment block border style (These settings can be fine-tuned in t" +
                "he Elrevan Options later)";
            // 
            // SkinPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mDescription);
            this.Controls.Add(this.mPanel);
            this.Controls.Add(this.mTitle);
            this.Name = "SkinPicker";
            this.Size = new System.Drawing.Size(750, 530);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label mTitle;
        private System.Windows.Forms.Panel mPanel;
        private System.Windows.Forms.Label mDescription;
    }
}
