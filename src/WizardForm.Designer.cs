using System.Drawing;
using System.Windows.Forms;

namespace AllaTra
{
    partial class WizardForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mPanePlaceholder = new System.Windows.Forms.Label();
            this.mNextButton = new System.Windows.Forms.Button();
            this.mPrevButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mPageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mPanePlaceholder
            // 
            this.mPanePlaceholder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mPanePlaceholder.Location = new System.Drawing.Point(4, 536);
            this.mPanePlaceholder.Name = "mPanePlaceholder";
            this.mPanePlaceholder.Size = new System.Drawing.Size(748, 2);
            this.mPanePlaceholder.TabIndex = 0;
            // 
            // mNextButton
            // 
            this.mNextButton.Location = new System.Drawing.Point(600, 548);
            this.mNextButton.Name = "mNextButton";
            this.mNextButton.Size = new System.Drawing.Size(75, 23);
            this.mNextButton.TabIndex = 1;
            this.mNextButton.Text = "&Next >";
            this.mNextButton.UseVisualStyleBackColor = true;
            this.mNextButton.Click += new System.EventHandler(this.mNextButton_Click);
            // 
            // mPrevButton
            // 
            this.mPrevButton.Location = new System.Drawing.Point(524, 548);
            this.mPrevButton.Name = "mPrevButton";
            this.mPrevButton.Size = new System.Drawing.Size(75, 23);
            this.mPrevButton.TabIndex = 2;
            this.mPrevButton.Text = "< &Previous";
            this.mPrevButton.UseVisualStyleBackColor = true;
            this.mPrevButton.Click += new System.EventHandler(this.mPrevButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.Location = new System.Drawing.Point(676, 548);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 3;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mPageLabel
            // 
            this.mPageLabel.AutoSize = true;
            this.mPageLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mPageLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.mPageLabel.Location = new System.Drawing.Point(4, 552);
            this.mPageLabel.Name = "mPageLabel";
            this.mPageLabel.Size = new System.Drawing.Size(62, 14);
            this.mPageLabel.TabIndex = 4;
            this.mPageLabel.Text = "Page 1 of 5";
            // 
            // WizardForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(760, 580);
            this.Controls.Add(this.mPageLabel);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mPrevButton);
            this.Controls.Add(this.mNextButton);
            this.Controls.Add(this.mPanePlaceholder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "WizardForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Elrevan Pro Documentation Quick Setup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mPanePlaceholder;
        private System.Windows.Forms.Button mNextButton;
        private System.Windows.Forms.Button mPrevButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Label mPageLabel;
    }
}
