/*
 * Shows the opening page of the wizard: a title picture, a heading and introductory text. It reads
 * and writes no preferences when it is activated or deactivated.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AllaTra.Properties;

namespace AllaTra
{
    public class WelcomePanel : WizardPanel
    {
        private PictureBox mTitlePicture;
        private Label mIntroTitle;
        private Label mIntroText;

        private System.ComponentModel.IContainer components;

        public WelcomePanel()
        {
            InitializeComponent();
            // The resource image is copied into a new Bitmap, and the 96 DPI resolution is set on
            // the copy, so the resource object itself is left unchanged.
            Bitmap title = new Bitmap(Resources.title);
            title.SetResolution(96, 96);
            mTitlePicture.Image = title;
        }

        /// <summary>
        /// Nothing to load or save here, because the page only shows information.
        /// </summary>
        public override void PanelActivated(WizardForm wiz)
        {
        }

        public override void PanelDeactivated(WizardForm wiz)
        {
        }


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePanel));
            this.mIntroTitle = new System.Windows.Forms.Label();
            this.mTitlePicture = new System.Windows.Forms.PictureBox();
            this.mIntroText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mTitlePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mIntroTitle
            // 
            this.mIntroTitle.BackColor = System.Drawing.Color.White;
            this.mIntroTitle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.mIntroTitle.Location = new System.Drawing.Point(4, 158);
            this.mIntroTitle.Margin = new System.Windows.Forms.Padding(0);
            this.mIntroTitle.Name = "mIntroTitle";
            this.mIntroTitle.Padding = new System.Windows.Forms.Padding(15, 0, 20, 0);
            this.mIntroTitle.Size = new System.Drawing.Size(740, 78);
            this.mIntroTitle.TabIndex = 1;
            this.mIntroTitle.Text = "Quick-setup Wizard";
            this.mIntroTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mTitlePicture
            // 
            this.mTitlePicture.BackColor = System.Drawing.SystemColors.Control;
            this.mTitlePicture.ImageLocation = "";
            this.mTitlePicture.Location = new System.Drawing.Point(0, 0);
            this.mTitlePicture.Name = "mTitlePicture";
            this.mTitlePicture.Size = new System.Drawing.Size(750, 148);
            this.mTitlePicture.TabIndex = 0;
            this.mTitlePicture.TabStop = false;
            // 
            // mIntroText
            // 
            this.mIntroText.BackColor = System.Drawing.Color.White;
            this.mIntroText.Font = new System.Drawing.Font("Arial", 9.75F);
            this.mIntroText.Location = new System.Drawing.Point(4, 234);
            this.mIntroText.Margin = new System.Windows.Forms.Padding(0);
            this.mIntroText.Name = "mIntroText";
            this.mIntroText.Padding = new System.Windows.Forms.Padding(15, 0, 20, 0);
            this.mIntroText.Size = new System.Drawing.Size(740, 286);
            this.mIntroText.TabIndex = 2;
            this.mIntroText.Text = resources.GetString("mIntroText.Text");
            // 
            // WelcomePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mIntroText);
            this.Controls.Add(this.mIntroTitle);
            this.Controls.Add(this.mTitlePicture);
            this.Name = "WelcomePanel";
            this.Size = new System.Drawing.Size(750, 530);
            ((System.ComponentModel.ISupportInitialize)(this.mTitlePicture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
