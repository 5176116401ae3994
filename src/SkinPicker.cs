/*
 * Lets the user pick a comment-block border style on one wizard page. A list of entries is read
 * once from an embedded XML resource. Each time the page is shown it rebuilds a scrolling list of
 * radio buttons, each paired with a RichLabel preview of the entry's separators and line header
 * around sample doc-comment lines in the current comment style. An entry equal to the stored
 * preferences is preselected; failing that, a Custom entry for the stored values or the first
 * default entry. On leaving the page the chosen entry's values are written back to the
 * preferences.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace AllaTra
{
    public partial class SkinPicker : WizardPanel
    {
        /// <summary>
        /// Next free position for an entry in the panel; reset on each activation and advanced by
        /// AddEntry.
        /// </summary>
        Point   pos = new Point(6, 8);
        Font   font = new Font("Arial", 10, FontStyle.Bold);

        /// <summary>
        /// Sample lines shown in every preview, chosen per comment style in PanelActivated.
        /// </summary>
        string[]   lineList;
        string[]   lineListDocXml = new string[]{ 
            "<summary> Attempts to open the given file for reading. </summary>","",
            "<param name='fname'> The full pathname of the file to open. </param>","",
            "<returns> null if an error occurs, or a handle for the file. </returns>"};
        string[]   lineListDoxygen  = new string[]{ 
            "\\brief Attempts to open the given file for reading.","",
            "\\param fname The full pathname of the file to open.","",
            "\\return null if an error occurs, or a handle for the file."};
        string[]   lineListJavaDoc  = new string[]{ 
            "Attempts to open the given file for reading.","",
            "@param fname The full pathname of the file to open.","",
            "@return null if an error occurs, or a handle for the file."};

 
        /// <summary>
        /// Upper-cased comment style name, matched against each entry's styles attribute.
        /// </summary>
        string      docStyle;
        /// <summary>
        /// Values currently stored in preferences, compared with each entry to find the one to
        /// preselect.
        /// </summary>
        string      currentSepTop;
        string      currentSepBot;
        string      currentLineHead;

        string   s0tag;
        string   s1tag;
        string   headTag;

        /// <summary>
        /// DocComment element of the entry being added; AddEntry copies it into the button's Tag,
        /// so it must be set before each call.
        /// </summary>
        XmlElement   docElem;
        /// <summary>
        /// Set once an entry equal to the stored values has had its button checked.
        /// </summary>
        bool        currentSelected;
        /// <summary>
        /// Fallback choice: the first default entry, or the Custom entry.
        /// </summary>
        RadioButton selectedButton;
        XmlDocument mSkinDoc;
        /// <summary>
        /// Height of each entry in pixels; the resource's root element may override it.
        /// </summary>
        int entryHeight = 140;

        public SkinPicker()
        {
            InitializeComponent();

            using(Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AllaTra.Resources.SkinPickerData.xml"))
            {
                mSkinDoc = new XmlDocument();
                mSkinDoc.Load(stream);
            }
        }

        public override void PanelActivated(WizardForm wiz)
        {
            pos = new Point(6, 8);

            lineList = lineListDocXml;
            // The style defaults to DocXml; Doxygen with an '@' command prefix is shown as
            // JavaDoc, with JavaDoc-syntax sample lines.
            docStyle = wiz.GetPrefString("DocComment", "CommentStyle", "DocXml").ToUpper();
            if(docStyle.Equals("Doxygen", StringComparison.OrdinalIgnoreCase))
            {
                lineList = lineListDoxygen;
                if(wiz.GetPrefString("Doxygen", "CommandPrefix", "\\") == "@")
                {
                    docStyle = "JAVADOC";
                    lineList = lineListJavaDoc;
                }
            }

            currentSepTop   = wiz.GetPrefString("DocComment", "Separator", "////////////////////////////////////////////////////////////////////////////////////////////////////");
            currentSepBot    = wiz.GetPrefString("DocComment", "SeparatorB", "////////////////////////////////////////////////////////////////////////////////////////////////////");
            currentLineHead  = wiz.GetPrefString("DocComment", "LineHeader2", "/// ");

            s0tag    = RichLabel.GetStyleTag(0);
            s1tag    = RichLabel.GetStyleTag(1);
            headTag   = RichLabel.GetStyleTag(2);

            entryHeight = 140;
            // If the attribute is present but not a valid integer, TryParse sets entryHeight to 0.
            string tmp = mSkinDoc.DocumentElement.GetAttribute("entryHeight");
            if(!string.IsNullOrEmpty(tmp))
            {
                int.TryParse(tmp, out entryHeight);
            }
        
            // Disposing an old entry also removes it from the panel.
            while(mPanel.Controls.Count > 0)
            {
                mPanel.Controls[0].Dispose();
            }
            currentSelected = false;
            selectedButton  = null;
            // Only Entry elements whose upper-cased styles attribute contains docStyle as a
            // substring are listed; for example, styles "DocXml Doxygen" matches DOXYGEN but not
            // JAVADOC.
            foreach(XmlNode node in mSkinDoc.DocumentElement.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if(elem == null || elem.Name != "Entry") 
                {
                    continue;
                }

                string name = elem.GetAttribute("name");

                string styles = elem.GetAttribute("styles").ToUpper();
                bool isDefault = elem.GetAttribute("isDefault") == "true";
                
                if(!styles.Contains(docStyle))
                {
                    continue;
                }
                // Each listed entry must have DocComment with Separator, LineHeader2 and
                // SeparatorB children, since the indexer returns null for a missing child.
                docElem = elem["DocComment"];
                string sepTop  = docElem["Separator"].GetAttribute("value");
                string lineHead  = docElem["LineHeader2"].GetAttribute("value");
                string sepBot   = docElem["SeparatorB"].GetAttribute("value");

                AddEntry(name, sepTop, lineHead, sepBot, isDefault);
            }

            // When no entry matched and some stored value is non-empty, a Custom entry is built
            // from the stored values. It equals them by construction, so AddEntry checks it. Its
            // null docElem leaves its button's Tag null, so choosing it writes nothing in
            // PanelDeactivated.
            if(!currentSelected)
            {
                if(!string.IsNullOrEmpty(currentSepTop) || !string.IsNullOrEmpty(currentLineHead) || !string.IsNullOrEmpty(currentSepBot))
                {
                    docElem = null;
                    selectedButton = AddEntry("Custom", currentSepTop, currentLineHead, currentSepBot, true);
                }
            }
            
            // Otherwise the first default entry is checked, if there is one.
            if(!currentSelected && (selectedButton != null))
            {
                selectedButton.Checked = true;
            }

            // This 1-pixel label below the last entry extends the auto-scroll area, leaving 20
            // pixels of space after the final preview.
            Label lbl = new Label();
            lbl.Location = pos;
            lbl.Size = new Size(1, 20);
            mPanel.Controls.Add(lbl);
        }

        /// <summary>
        /// Adds one preview label and radio button at pos and returns the button. The label starts
        /// 20 pixels to the right inside the button's bounds, leaving the radio circle visible at
        /// the left.
        /// </summary>
        RadioButton AddEntry(string name, string sepTop, string lineHead, string sepBot, bool isDefault)
        {
            int exampleX  = 20;

            RadioButton btn = new RadioButton();
            btn.Location = pos;
            btn.Size = new Size(this.mPanel.Width - (2 * 16), entryHeight);
            btn.Font = font;
            btn.TextAlign = ContentAlignment.TopLeft;
            btn.CheckAlign = ContentAlignment.MiddleLeft;
            btn.Tag = docElem;
            btn.CheckedChanged += new EventHandler(button_CheckedChanged);

            RichLabel comment = new RichLabel();
            comment.Location = new Point(pos.X + exampleX, pos.Y);
            comment.Size = new Size(this.mPanel.Width - (2 * 16 + exampleX), entryHeight);
            comment.BackColor = SystemColors.Window;
            comment.Padding = new Padding(6, 4, 0, 0);

            // Tag 2 heads the preview with the entry name; separators and line headers use tag 1,
            // the sample text tag 0.
            comment.Text   = headTag + name + Environment.NewLine;

            // A separator starting with "(None)" is not drawn, but a blank line takes its place so
            // every preview keeps the same line count.
            if(!sepTop.StartsWith("(None)", StringComparison.OrdinalIgnoreCase))
            {
                comment.Text += s1tag + sepTop + Environment.NewLine;
            }
            else
            {
                comment.Text += Environment.NewLine;
            }

            foreach(string line in lineList)
            {
                comment.Text += s1tag + lineHead + s0tag + " " + line + Environment.NewLine;
            }

            if(!sepBot.StartsWith("(None)", StringComparison.OrdinalIgnoreCase))
            {
                comment.Text += s1tag + sepBot + Environment.NewLine;

            }
            else
            {
                comment.Text += Environment.NewLine;
            }

            // Label and button are linked through the label's Tag, which comment_Click and
            // button_CheckedChanged use to find each other.
            comment.Tag = btn;
            comment.Click += new EventHandler(comment_Click);

            // The label is added first, so it sits above the button in z-order and takes clicks
            // over its area, which comment_Click passes on.
            mPanel.Controls.Add(comment);
            mPanel.Controls.Add(btn);

            // Checking comes after both controls are in the panel, because the CheckedChanged
            // handler searches button.Parent.Controls for the label.
            if(currentSepTop == sepTop && lineHead == currentLineHead && currentSepBot == sepBot)
            {
                btn.Checked = true;
                currentSelected = true;
            }

            if((selectedButton == null) && isDefault)
            {
                selectedButton = btn;
            }

            // Entries are spaced entryHeight plus 10; with 140 they start at y 8, 158, 308.
            pos.Y += entryHeight + 10;
            return btn;
        }

        /// <summary>
        /// The first checked radio button decides; a button whose Tag is not an XmlElement, as for
        /// the Custom entry, leaves preferences unchanged.
        /// </summary>
        public override void PanelDeactivated(WizardForm wiz)
        {
            XmlElement selectedElem = null;
            foreach(Control ctrl in mPanel.Controls)
            {
                RadioButton btn = ctrl as RadioButton;
                if(btn != null && btn.Checked)
                {
                    selectedElem = btn.Tag as XmlElement;
                    break;
                }
            }

            if(selectedElem == null)
            {
                return;
            }

            string sepTop   = selectedElem["Separator"].GetAttribute("value");
            string lineHead = selectedElem["LineHeader2"].GetAttribute("value");
            string sepBot   = selectedElem["SeparatorB"].GetAttribute("value");

            wiz.SetPref("DocComment", "Separator", sepTop);
            wiz.SetPref("DocComment", "SeparatorB", sepBot);
            wiz.SetPref("DocComment", "LineHeader2", lineHead);
        }

        void comment_Click(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            ((RadioButton)ctrl.Tag).Checked = true;
        }
    }
}
