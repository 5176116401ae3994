/*
 * Builds a scrollable list of text-layout choices from an embedded XML resource and saves the
 * chosen layout to wizard preferences; it is the shared base of the entry and group pickers.
 * Subclasses supply PrefBaseName, which selects both the resource and the preference keys, and use
 * the SetTitles and ReadChoices hooks for their captions and checkbox. PanelActivated reads the
 * current comment style and layout, rebuilds the list through AddEntry, and checks the entry that
 * matches the stored layout. PanelDeactivated writes the checked entry's Format element back. Each
 * radio button's Tag holds its Format element, and each preview label's Tag holds its radio
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;
using AllaTra.Properties;


namespace AllaTra
{
    public class EntryFormatPickerBase : WizardPanel
    {
        /// <summary>
        /// PanelActivated sets the prefix and the style flag before it calls SetTitles, so
        /// subclasses can use them there.
        /// </summary>
        protected string mDoxyPrefix = "\\";
        protected bool mIsDoxygen;

        protected Label mTitle;
        protected Label mDescription;
        private Panel mPanel;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Top-left corner of the next entry. AddEntry moves it down by entryHeight + 10 per entry,
        /// which puts entries at Y = 8, 158, 308 for the default height of 140.
        /// </summary>
        private Point pos = new Point(6, 8);

        private Font font;
        /// <summary>
        /// Separator, line-header and current layout values, read from preferences in
        /// PanelActivated; AddEntry renders or compares them.
        /// </summary>
        private string sepTop;
        private string sepBot;
        private string lineHead;
        private bool currentAlignGroups;
        private string currentTag;
        private string currentNewline;
        private string currentBody;
        /// <summary>
        /// Markers from RichLabel.GetStyleTag(0), (1) and (2), placed before the separator and
        /// line-header text, before the example text, and before the entry name.
        /// </summary>
        private string s0tag;
        private string s1tag;
        private string headTag;
        /// <summary>
        /// currentSelected records whether any entry matched the stored layout; selectedButton is
        /// the fallback that is checked when none did.
        /// </summary>
        private bool currentSelected;
        private RadioButton selectedButton;
        private int entryHeight = 140;

        protected CheckBox mFormatSingleLineCheckBox;

        /// <summary>
        /// Reloaded from the embedded resource on each activation.
        /// </summary>
        private XmlDocument mFormatDoc;

        public EntryFormatPickerBase()
        {
            InitializeComponent();
        }

        protected virtual void SetTitles(WizardForm wiz)
        {
        }

        /// <summary>
        /// style ends up as "DOCXML", "DOXYGEN", "JAVADOC" or another stored value in upper case,
        /// and it is matched against each entry's styles attribute.
        /// </summary>
        public override void PanelActivated(WizardForm wiz)
        {

            string style = wiz.GetPrefString("DocComment", "CommentStyle", "DocXml").ToUpper();

            mIsDoxygen = style.Equals("Doxygen", StringComparison.OrdinalIgnoreCase);
            mDoxyPrefix = wiz.GetPrefString("Doxygen", "CommandPrefix", "\\");

            if (mIsDoxygen && mDoxyPrefix == "@") // JavaDoc
            {
                style = "JAVADOC"; // this could just have been stored as "Doxygen" and "@", but would have lost difference
            }

            // The resource name depends on PrefBaseName, e.g.
            // "AllaTra.Resources.EntryFormatPickerData.xml" or
            // "AllaTra.Resources.GroupFormatPickerData.xml". It is reloaded on every activation.
            using(Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AllaTra.Resources." + PrefBaseName + "FormatPickerData.xml"))
            {
                mFormatDoc = new XmlDocument();
                mFormatDoc.Load(resourceStream);
            }

            // Runs after mIsDoxygen and mDoxyPrefix are set, because the subclasses build their
            // caption examples from them.
            SetTitles(wiz);

            // Reset so that a rebuilt list starts at the top again rather than below the previous
            // one.
            pos = new Point(6, 8);

            // Made once and shared by the entries of every rebuild.
            if(font == null)
            {
                font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
            }

            sepTop = wiz.GetPrefString("DocComment", "Separator", "////////////////////////////////////////////////////////////////////////////////////////////////////");
            sepBot = wiz.GetPrefString("DocComment", "SeparatorB", "////////////////////////////////////////////////////////////////////////////////////////////////////");
            lineHead = wiz.GetPrefString("DocComment", "LineHeader2", "/// ");

            currentAlignGroups = wiz.GetPrefBool("DocComment", "AlignBlockStartColumns", true);


            // Empty defaults mean no layout is stored. In that case a data entry matches only if
            // its own values are also empty, and no custom entry is added.
            currentTag = wiz.GetPrefString("Format", PrefBaseName + "Tag", "");
            currentNewline = wiz.GetPrefString("Format", PrefBaseName + "Newline", "");
            currentBody = wiz.GetPrefString("Format", PrefBaseName + "Body", "");

            s0tag = RichLabel.GetStyleTag(0);
            s1tag = RichLabel.GetStyleTag(1);
            headTag = RichLabel.GetStyleTag(2);

            // Reset before each read, so a root element without entryHeight falls back to 140
            // rather than keeping the previous resource's value.
            entryHeight = 140;
            string height = mFormatDoc.DocumentElement.GetAttribute("entryHeight");
            if(!String.IsNullOrEmpty(height))
            {
                int.TryParse(height, out entryHeight);
            }

            // The list is rebuilt from scratch each time, so old entries are disposed first, which
            // also removes them.
            while(mPanel.Controls.Count > 0)
            {
                mPanel.Controls[0].Dispose();
            }

            currentSelected = false;
            selectedButton = null;

            foreach(XmlNode fieldXml in mFormatDoc.DocumentElement.ChildNodes)
            {
                XmlElement field = fieldXml as XmlElement;

                if (field == null || field.Name != "Entry")
                    continue;

                string title = field.GetAttribute("name");

                // This is a substring match on the upper-cased attribute, so a single attribute
                // that lists both DOCXML and DOXYGEN serves both styles.
                if (!field.GetAttribute("styles").ToUpper().Contains(style))
                    continue; // not intended for this xml comment style


                // Each Entry element needs Example and Format children, and its Format element
                // needs the three elements that carry the PrefBaseName prefix; if one is absent,
                // the indexer returns null and the access throws.
                string example = field["Example"].InnerText;

                // polish example - to prevent mixed formats.
                if(mIsDoxygen && mDoxyPrefix == "\\")
                {
                    // For Qt-style Doxygen every '@' in the example becomes '\'; JavaDoc and
                    // DocXml show the text unchanged.
                    example = example.Replace("@", "\\");
                }


                XmlElement fieldFormat = field["Format"];
                string tag = fieldFormat[PrefBaseName + "Tag"].GetAttribute("value");
                string newline = fieldFormat[PrefBaseName + "Newline"].GetAttribute("value");
                string body = fieldFormat[PrefBaseName + "Body"].GetAttribute("value");
                // An entry without AlignBlockStartColumns counts as false, which only affects
                // matching in group pickers.
                bool align = false;
                if (fieldFormat["AlignBlockStartColumns"] != null)
                {
                    align = fieldFormat["AlignBlockStartColumns"].GetAttribute("value") == "true";
                }

                bool isDefault = field.GetAttribute("isDefault") == "true";

                AddEntry(fieldFormat, title, tag, newline, body, example, align, isDefault);
            }

            if (!currentSelected)
            {
                // current format is not in the format data, so show it as custom ...
                if (!String.IsNullOrEmpty(currentTag) ||
                    !String.IsNullOrEmpty(currentNewline) ||
                    !String.IsNullOrEmpty(currentBody))
                {
                    // The custom entry previews the raw stored values; a stored tag "x" becomes "x
                    // after the tag,". The entry has a null Format element, so when it is
                    // selected, PanelDeactivated writes nothing.
                    string text = currentTag + " after the tag," + Environment.NewLine + currentNewline + " after each newline," + Environment.NewLine + currentBody + " after the entry text.";
                    // The custom entry replaces any default entry as the fallback. It ends up
                    // checked either by its own match inside AddEntry or by the step below.
                    selectedButton = AddEntry(null, "Custom", currentTag, currentNewline, currentBody, text, false, true);
                }
            }

            // The fallback is checked only when no entry matched. If nothing matched and there is
            // neither a default nor a custom entry, the list is left with nothing checked.
            if (!currentSelected && selectedButton != null)
            {
                selectedButton.Checked = true;
            }

            //  there needs to be one extra control, or the panel doesn't scroll to the last control. 
            Label spacer = new Label();
            spacer.Location = pos;
            spacer.Size = new Size(1, 20);
            mPanel.Controls.Add(spacer);
        }

        /// <summary>
        /// Adds a radio button and a preview label indented by 20 pixels, both entryHeight tall, at
        /// pos, then moves pos down. The preview holds the name heading, the top separator (or a
        /// blank line when that preference starts with "(None)"), each text line behind lineHead,
        /// and then the bottom separator. The button is checked when tag, newline, body and, for
        /// group pickers, the alignment all equal the stored values.
        /// </summary>
        private RadioButton AddEntry(XmlElement formatXml, string name, string tag, string newline, string body, string text, bool alignGroups, bool isDefault)
        {
            int indent = 20;

            RadioButton button = new RadioButton();
            button.Location = pos;
            button.Size = new Size(mPanel.Width - 32, entryHeight);
            button.Font = font;
            button.TextAlign = ContentAlignment.TopLeft;
            button.CheckAlign = ContentAlignment.MiddleLeft;
            button.Tag = formatXml;

            button.CheckedChanged += new EventHandler(button_CheckedChanged);


            RichLabel label = new RichLabel();
            label.Location = new Point(pos.X + indent, pos.Y);
            label.Size = new Size(mPanel.Width - (32 + indent), entryHeight);
            label.BackColor = SystemColors.Window;
            label.Padding = new Padding(6, 4, 0, 0); // helps align text nicely with radiobutton

            label.Text = headTag + name + Environment.NewLine;
            if(!sepTop.StartsWith("(None)", StringComparison.OrdinalIgnoreCase) )
            {
                label.Text = label.Text + s0tag + sepTop + Environment.NewLine; // separator line
            }
            else
            {
                label.Text = label.Text + Environment.NewLine; // separator line
            }

            // tidy up any empty lines
            string[] lines = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // Split drops empty pieces, so "a\r\n\r\nb\r\n  " gives "a", "b" and "  ". Only a last
            // piece that is blank after trimming is skipped, which leaves two preview lines.
            for (int i = 0; i < lines.Length; i++)
            {
                if (i != lines.Length - 1 || !String.IsNullOrEmpty(lines[i].Trim())) // Last line is blank
                {
                    label.Text = label.Text + s0tag + lineHead + s1tag + " " + lines[i] + Environment.NewLine;
                }
            }

            if (!sepBot.StartsWith("(None)", StringComparison.OrdinalIgnoreCase))
            {
                label.Text = label.Text + s0tag + sepBot + Environment.NewLine; // separator line 
            }
            else
            {
                label.Text = label.Text + Environment.NewLine; // separator line
            }

            // Clicking the preview checks this button through example_Click.
            label.Tag = button;
            label.Click += new EventHandler(example_Click);

            mPanel.Controls.Add(label);
            mPanel.Controls.Add(button);

            // entry style pickers don't use the alignment option
            bool alignmentMatches = ((PrefBaseName == "Entry") || currentAlignGroups == alignGroups);

            if (currentTag == tag && currentNewline == newline && currentBody == body && alignmentMatches)
            {
                button.Checked = true;
                currentSelected = true;
            }

            // Only the first default entry becomes the fallback; later defaults are ignored.
            if (selectedButton == null)
            {
                if (isDefault)
                {
                    selectedButton = button;
                }
            }

            pos.Y += entryHeight + 10;

            return button;
        }
       
        /// <summary>
        /// Saves the Format element of the first checked radio button; spacer and preview labels
        /// are skipped because they are not RadioButtons. When that element is null, the method
        /// returns before ReadChoices, so the subclass checkbox is not written either.
        /// </summary>
        public override void PanelDeactivated(WizardForm wiz)
        {
            // Write the chosen information into the wizard preferences...
            XmlElement formatData = null;
            foreach (Control control in mPanel.Controls)
            {
                RadioButton button = control as RadioButton;

                if (button == null)
                    continue;

                if (button.Checked)
                {
                    formatData = button.Tag as XmlElement;
                    break;
                }
            }

            if (formatData == null)
                return;  // no changes

            string tag = formatData[PrefBaseName + "Tag"].GetAttribute("value");
            string newline = formatData[PrefBaseName + "Newline"].GetAttribute("value");
            string body = formatData[PrefBaseName + "Body"].GetAttribute("value");

            wiz.SetPref("Format", PrefBaseName + "Tag", tag);
            wiz.SetPref("Format", PrefBaseName + "Newline", newline);
            wiz.SetPref("Format", PrefBaseName + "Body", body);

            // SingleTag, SingleBody and AlignBlockStartColumns are written only when the chosen
            // Format element defines them, so otherwise their stored values stay as they were.
            if (formatData["SingleTag"] != null)
            {
                wiz.SetPref("Format", "SingleTag", formatData["SingleTag"].GetAttribute("value"));
            }

            if (formatData["SingleBody"] != null)
            {
                wiz.SetPref("Format", "SingleBody", formatData["SingleBody"].GetAttribute("value"));
            }

            if (formatData["AlignBlockStartColumns"] != null)
            {
                wiz.SetPref("DocComment", "AlignBlockStartColumns", formatData["AlignBlockStartColumns"].GetAttribute("value"));
            }

            // Lets the subclass save its own controls after the shared layout values.
            ReadChoices(wiz);
        }

        protected virtual void ReadChoices(WizardForm wiz)
        {
        }

        /// <summary>
        /// Depends on the sender's Tag being the RadioButton that AddEntry stored there.
        /// </summary>
        void example_Click(object sender, EventArgs e)
        {
            ((sender as Control).Tag as RadioButton).Checked = true;
        }

        /// <summary>
        /// Selects both the embedded data resource and the Format preference keys; "Entry", for
        /// example, gives EntryTag, EntryNewline and EntryBody.
        /// </summary>
        protected virtual string PrefBaseName
        {
            get
            {
                return "Entry";
            }
        }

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
            this.mFormatSingleLineCheckBox = new System.Windows.Forms.CheckBox();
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
            this.mTitle.Text = "Text layout styles";
            this.mTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPanel
            // 
            this.mPanel.AutoScroll = true;
            this.mPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mPanel.Location = new System.Drawing.Point(8, 100);
            this.mPanel.Name = "mPanel";
            this.mPanel.Size = new System.Drawing.Size(736, 424);
            this.mPanel.TabIndex = 1;
            // 
            // mDescription
            // 
            this.mDescription.AutoSize = true;
            this.mDescription.Font = new System.Drawing.Font("Arial", 9F);
            this.mDescription.Location = new System.Drawing.Point(8, 46);
            this.mDescription.Name = "mDescription";
            this.mDescription.Size = new System.Drawing.Size(176, 15);
            this.mDescription.TabIndex = 3;
            this.mDescription.Text = "Please select a text layout style";
            // 
            // mFormatSingleLineCheckBox
            // 
            this.mFormatSingleLineCheckBox.AutoSize = true;
            this.mFormatSingleLineCheckBox.Font = new System.Drawing.Font("Arial", 9F);
            this.mFormatSingleLineCheckBox.Location = new System.Drawing.Point(14, 74);
            this.mFormatSingleLineCheckBox.Name = "mFormatSingleLineCheckBox";
            this.mFormatSingleLineCheckBox.Size = new System.Drawing.Size(570, 19);
            this.mFormatSingleLineCheckBox.TabIndex = 4;
            this.mFormatSingleLineCheckBox.Text = "Exception:  If the entry will fit on a single line, ignore the format below and ju" +
    "st use a single line entry.";
            this.mFormatSingleLineCheckBox.UseVisualStyleBackColor = true;
            // 
            // EntryFormatPickerBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mFormatSingleLineCheckBox);
            this.Controls.Add(this.mDescription);
            this.Controls.Add(this.mPanel);
            this.Controls.Add(this.mTitle);
            this.Name = "EntryFormatPickerBase";
            this.Size = new System.Drawing.Size(750, 530);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
