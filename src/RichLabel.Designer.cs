using System.Drawing;
using System.Windows.Forms;

namespace AllaTra
{
    partial class RichLabel
    {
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
            if (disposing)
            {
                // The brushes are shared, but each label makes its own fonts.
                foreach (StyleEntry style in mStyleList)
                {
                    style.mFont.Dispose();
                }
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
            this.SuspendLayout();
            // 
            // RichLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "RichLabel";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RichLabel_Paint);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
