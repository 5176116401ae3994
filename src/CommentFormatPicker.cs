/*
 * Lets the wizard user pick one of three documentation comment formats and stores that pick as
 * preferences. PanelActivated maps the stored CommentStyle and Doxygen CommandPrefix onto one
 * checked radio button. PanelDeactivated maps the checked button back. The Doxygen and JavaDoc
 * choices share the style "Doxygen" and differ only in the command prefix. Each example label
 * keeps its radio button in Tag and shows the same tooltip help as that button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AllaTra
{
    public class CommentFormatPicker : WizardPanel
    {
        /// <summary>
        /// One of these three buttons stands for each stored format; PanelDeactivated treats any
        /// state with mFormatDocXml unchecked as a Doxygen-style choice, and picks between the two
        /// by mFormatDoxygen.
        /// </summary>
        private RadioButton mFormatDocXml;
        private RadioButton mFormatDoxygen;
        private RadioButton mFormatJavaDoc;
        /// <summary>
        /// Example previews shown beside each radio button; a click on one is passed to
        /// SelectButton together with its matching button.
        /// </summary>
        private RichLabel mDocXmlExample;
        private RichLabel mDoxygenExample;
        private RichLabel mJavaDocExample;
        private Label mDescription;
        /// <summary>
        /// Created with the components container, so Dispose releases it; it shows the static help
        /// strings at the end of the class.
        /// </summary>
        private ToolTip mToolTip;

        private System.ComponentModel.IContainer components;
        private Label mTitle;


        /// <summary>
        /// Handlers, Tags and tooltips can only be set after InitializeComponent, which creates the
        /// controls. The static help strings are already set by then, because static field
        /// initializers run before the first instance is built.
        /// </summary>
        public CommentFormatPicker()
        {
            InitializeComponent();

            mFormatDocXml.CheckedChanged += new EventHandler(button_CheckedChanged);
            mFormatDoxygen.CheckedChanged += new EventHandler(button_CheckedChanged);
            mFormatJavaDoc.CheckedChanged += new EventHandler(button_CheckedChanged);


            mDocXmlExample.Tag = mFormatDocXml;
            mDoxygenExample.Tag = mFormatDoxygen;
            mJavaDocExample.Tag = mFormatJavaDoc;

            // Each help text is attached to both the radio button and its example, so hovering
            // over either shows the same balloon.
            mToolTip.SetToolTip(mFormatDocXml, mDocXmlHelp);
            mToolTip.SetToolTip(mDocXmlExample, mDocXmlHelp);
            mToolTip.SetToolTip(mFormatDoxygen, mDoxygenHelp);
            mToolTip.SetToolTip(mDoxygenExample, mDoxygenHelp);
            mToolTip.SetToolTip(mFormatJavaDoc, mJavaDocHelp);
            mToolTip.SetToolTip(mJavaDocExample, mJavaDocHelp);

        }

        /// <summary>
        /// Any CommentStyle other than "Doxygen", including a missing one that falls back to
        /// "DocXml", selects DocXml. For Doxygen, the prefix "\" selects the Qt-style button, and
        /// any other prefix, such as "@", selects JavaDoc.
        /// </summary>
        public override void PanelActivated(WizardForm wiz)
        {
            string type = wiz.GetPrefString("DocComment", "CommentStyle", "DocXml");

            if (type != "Doxygen")
            {
                mFormatDocXml.Checked = true;
                return;
            }

            string prefix = wiz.GetPrefString("Doxygen", "CommandPrefix", "\\");

            if (prefix == "\\")
            {
                mFormatDoxygen.Checked = true;
                return;
            }

            mFormatJavaDoc.Checked = true;
        }

        /// <summary>
        /// Separator and line-header preferences are rewritten only when the stored style changes,
        /// so values the user has already customised survive a save of the same style. Switching
        /// between Doxygen and JavaDoc keeps them too, because both store CommentStyle "Doxygen".
        /// The empty default makes a first run count as a change.
        /// </summary>
        public override void PanelDeactivated(WizardForm wiz)
        {
            string currCommentStyle = wiz.GetPrefString("DocComment", "CommentStyle", string.Empty);
            if (mFormatDocXml.Checked)
            {
                if (currCommentStyle != "DocXml")
                {
                    wiz.SetPref("DocComment", "Separator", "////////////////////////////////////////////////////////////////////////////////////////////////////");
                    wiz.SetPref("DocComment", "SeparatorB", "////////////////////////////////////////////////////////////////////////////////////////////////////");
                    wiz.SetPref("DocComment", "LineHeader2", "/// ");
                }
                wiz.SetPref("DocComment", "CommentStyle", "DocXml");
            }
            else
            {
                if (currCommentStyle != "Doxygen")
                {
                    wiz.SetPref("DocComment", "Separator", "/**********************************************************************************************//**");
                    wiz.SetPref("DocComment", "SeparatorB", " **************************************************************************************************/");
                    wiz.SetPref("DocComment", "LineHeader2", " * ");
                }
                wiz.SetPref("DocComment", "CommentStyle", "Doxygen");

                // Only the command prefix tells the two Doxygen-style choices apart;
                // PanelActivated reads it back the same way.
                if (mFormatDoxygen.Checked)
                {
                    wiz.SetPref("Doxygen", "CommandPrefix", "\\");
                }
                else // JavaDoc
                {
                    wiz.SetPref("Doxygen", "CommandPrefix", "@");
                }
            }
        }
        
        /// <summary>
        /// Clicking the example text selects its format, just as clicking the radio button does.
        /// </summary>
        private void mDocXmlExample_Click(object sender, EventArgs e)
        {
            SelectButton(mFormatDocXml, mDocXmlExample); 
        }

        private void mDoxygenExample_Click(object sender, EventArgs e)
        {
            SelectButton(mFormatDoxygen, mDoxygenExample);
        }

        private void mJavaDocExample_Click(object sender, EventArgs e)
        {
            SelectButton(mFormatJavaDoc, mJavaDocExample);
        }


        #region Component Designer generated code

        /// <summary>
        /// Disposing components also releases the tooltip, which was created inside that container.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentFormatPicker));
            this.mDescription = new System.Windows.Forms.Label();
            this.mFormatDocXml = new System.Windows.Forms.RadioButton();
            this.mFormatDoxygen = new System.Windows.Forms.RadioButton();
            this.mFormatJavaDoc = new System.Windows.Forms.RadioButton();
            this.mDocXmlExample = new RichLabel();
            this.mDoxygenExample = new RichLabel();
            this.mJavaDocExample = new RichLabel();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            mTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mDescription
            // 
            this.mDescription.AutoSize = true;
            this.mDescription.Font = new System.Drawing.Font("Arial", 9F);
            this.mDescription.Location = new System.Drawing.Point(8, 46);
            this.mDescription.Name = "mDescription";
            this.mDescription.Size = new System.Drawing.Size(614, 15);
            this.mDescription.TabIndex = 0;
            this.mDescription.Text = "Please choose the core format for your documentation comments. Hover over each fo" +
    "rmat for more information.";
            // 
            // mFormatDocXml
            // 
            this.mFormatDocXml.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.mFormatDocXml.Location = new System.Drawing.Point(16, 74);
            this.mFormatDocXml.Name = "mFormatDocXml";
            this.mFormatDocXml.Size = new System.Drawing.Size(216, 136);
            this.mFormatDocXml.TabIndex = 1;
            this.mFormatDocXml.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mFormatDocXml.UseVisualStyleBackColor = true;
            // 
            // mFormatDoxygen
            // 
            this.mFormatDoxygen.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.mFormatDoxygen.Location = new System.Drawing.Point(16, 222);
            this.mFormatDoxygen.Name = "mFormatDoxygen";
            this.mFormatDoxygen.Size = new System.Drawing.Size(216, 136);
            this.mFormatDoxygen.TabIndex = 2;
            this.mFormatDoxygen.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mFormatDoxygen.UseVisualStyleBackColor = true;
            // 
            // mFormatJavaDoc
            // 
            this.mFormatJavaDoc.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.mFormatJavaDoc.Location = new System.Drawing.Point(16, 372);
            this.mFormatJavaDoc.Name = "mFormatJavaDoc";
            this.mFormatJavaDoc.Size = new System.Drawing.Size(212, 136);
            this.mFormatJavaDoc.TabIndex = 3;
            this.mFormatJavaDoc.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mFormatJavaDoc.UseVisualStyleBackColor = true;
            // 
            // mDocXmlExample
            // 
            this.mDocXmlExample.BackColor = System.Drawing.SystemColors.Window;
            this.mDocXmlExample.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.mDocXmlExample.Location = new System.Drawing.Point(36, 74);
            this.mDocXmlExample.Name = "mDocXmlExample";
            this.mDocXmlExample.Padding = new System.Windows.Forms.Padding(6, 4, 0, 0);
            this.mDocXmlExample.Size = new System.Drawing.Size(692, 138);
            this.mDocXmlExample.TabIndex = 4;
            this.mDocXmlExample.Text = resources.GetString("mDocXmlExample.Text");
            this.mDocXmlExample.Click += new System.EventHandler(this.mDocXmlExample_Click);
            // 
            // mDoxygenExample
            // 
            this.mDoxygenExample.BackColor = System.Drawing.SystemColors.Window;
            this.mDoxygenExample.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.mDoxygenExample.Location = new System.Drawing.Point(36, 222);
            this.mDoxygenExample.Name = "mDoxygenExample";
            this.mDoxygenExample.Padding = new System.Windows.Forms.Padding(6, 4, 0, 0);
            this.mDoxygenExample.Size = new System.Drawing.Size(692, 138);
            this.mDoxygenExample.TabIndex = 5;
            this.mDoxygenExample.Text = resources.GetString("mDoxygenExample.Text");
            this.mDoxygenExample.Click += new System.EventHandler(this.mDoxygenExample_Click);
            // 
            // mJavaDocExample
            // 
            this.mJavaDocExample.BackColor = System.Drawing.SystemColors.Window;
            this.mJavaDocExample.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.mJavaDocExample.Location = new System.Drawing.Point(36, 372);
            this.mJavaDocExample.Name = "mJavaDocExample";
            this.mJavaDocExample.Padding = new System.Windows.Forms.Padding(6, 4, 0, 0);
            this.mJavaDocExample.Size = new System.Drawing.Size(692, 138);
            this.mJavaDocExample.TabIndex = 6;
            this.mJavaDocExample.Text = resources.GetString("mJavaDocExample.Text");
            this.mJavaDocExample.Click += new System.EventHandler(this.mJavaDocExample_Click);
            // 
            // mToolTip
            // 
            this.mToolTip.AutoPopDelay = 15000;
            this.mToolTip.InitialDelay = 600;
            this.mToolTip.IsBalloon = true;
            this.mToolTip.ReshowDelay = 250;
            this.mToolTip.ToolTipTitle = "More Information...";
            // 
            // mTitle
            // 
            this.mTitle.BackColor = System.Drawing.Color.DimGray;
            this.mTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mTitle.ForeColor = System.Drawing.Color.Gainsboro;
            this.mTitle.Location = new System.Drawing.Point(8, 8);
            this.mTitle.Name = "mTitle";
            this.mTitle.Size = new System.Drawing.Size(736, 28);
            this.mTitle.TabIndex = 7;
            this.mTitle.Text = "Documentation Format";
            this.mTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CommentFormatPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mTitle);
            this.Controls.Add(this.mJavaDocExample);
            this.Controls.Add(this.mDoxygenExample);
            this.Controls.Add(this.mDocXmlExample);
            this.Controls.Add(this.mFormatJavaDoc);
            this.Controls.Add(this.mFormatDoxygen);
            this.Controls.Add(this.mFormatDocXml);
            this.Controls.Add(this.mDescription);
            this.Name = "CommentFormatPicker";
            this.Size = new System.Drawing.Size(750, 530);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Balloon text for the DocXml choice. The lines are joined with Environment.NewLine so the
        /// balloon breaks them where the text does.
        /// </summary>
        static string mDocXmlHelp =
            "Documentation XML format embeds entries within <tag> XML tags </xml>" + Environment.NewLine + Environment.NewLine +
            "This format can be used with many documentation systems (including Sandcastle, Doxygen, and the " + Environment.NewLine +
            "Visual Studio Intellisense engine. In some languages Visual Studio will display the documentation " + Environment.NewLine +
            "in tool-tips as you type class names and method calls, so this format is recommended for VB, C# and C++.";

        /// <summary>
        /// Balloon text for the Qt-style Doxygen choice, whose commands use the '\' prefix that
        /// PanelDeactivated stores.
        /// </summary>
        static string mDoxygenHelp =
            "The Doxygen (Qt style) format starts entries with commands prefixed by a '\\' character. " + Environment.NewLine + Environment.NewLine +
            "As it does not use additional tags to end each entry, it gives a more readable comment block than DocumentationXML." + Environment.NewLine + Environment.NewLine +
            "This format can be used with the Doxygen documentation system.";

        /// <summary>
        /// Balloon text for the JavaDoc choice, whose commands use the '@' prefix that
        /// PanelDeactivated stores.
        /// </summary>
        static string mJavaDocHelp =
            "The Doxygen (JavaDoc style) format starts entries with commands prefixed by an '@' character. " + Environment.NewLine + Environment.NewLine +
            "As it does not use additional tags to end each entry, it gives a more readable comment block than DocumentationXML." + Environment.NewLine + Environment.NewLine +
            "This format can be used with the JavaDoc or Doxygen documentation systems.";
    }
}
