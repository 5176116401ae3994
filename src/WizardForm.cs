/*
 * Runs the setup wizard: it loads preferences into an XML document and steps through a fixed list
 * of WizardPanel pages with Previous and Next. On Finish it saves the document and exports some
 * categories to separate rules files. Pages read and write preferences through GetPrefString and
 * SetPref, and each page change, finish, cancel or user close first calls the current page's
 * PanelDeactivated, so its choices reach the document before saving or before the unsaved-changes
 * check. Values live in a value attribute of Prefs/category/name elements, and the preferences
 * folder is found through the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace AllaTra
{
    public partial class WizardForm : Form
    {
        /// <summary>
        /// Pages in display order; index 0 is the unnumbered welcome page.
        /// </summary>
        List<WizardPanel>   mPanelList;
        /// <summary>
        /// Index of the shown page; -1 means none is shown yet.
        /// </summary>
        int                 miCurrentPanel = -1;
        XmlDocument         mPrefsXml;
        /// <summary>
        /// Set by SetPref when a value actually changes; drives the unsaved-changes prompt.
        /// </summary>
        public			    bool mPrefsChanged;

        public WizardForm()
        {
            InitializeComponent();

            this.Icon = Properties.Resources.AppIcon;

            // Settings load before SetPanel(0), so the first activated page sees the loaded
            // preferences.
            LoadSettings();

            mPanelList = new List<WizardPanel>();
            mPanelList.Add(new WelcomePanel());
            mPanelList.Add(new CommentFormatPicker());
            mPanelList.Add(new SkinPicker());
            mPanelList.Add(new EntryFormatPicker());
            mPanelList.Add(new GroupFormatPicker());

            base.FormClosing += new FormClosingEventHandler(WizardForm_FormClosing);
            SetPanel(0);
        }

        /// <summary>
        /// Leaves the current page, then activates the new one before adding it to the form, so it
        /// is rebuilt before it is displayed; also updates the buttons and the page label.
        /// </summary>
        private void SetPanel(int iPanel)
        {
            if(miCurrentPanel >= 0)
            {
                DeactivateCurrentPanel();
                mPanelList[miCurrentPanel].Hide();
                Controls.Remove(mPanelList[miCurrentPanel]);

            }
            miCurrentPanel = iPanel;
            if(miCurrentPanel >= 0)
            { 
                mPanelList[miCurrentPanel].PanelActivated(this); 
                mPanelList[miCurrentPanel].Location = new System.Drawing.Point(4, 4); 
                Controls.Add(mPanelList[miCurrentPanel]);
                mPanelList[miCurrentPanel].Show();
           } 
            mPrevButton.Enabled = miCurrentPanel > 0;
            mNextButton.Text = (miCurrentPanel < mPanelList.Count - 1) ? "&Next >" : "&Finish";
            
            // The page label counts only pages after the welcome page: with five pages, index 2
            // shows "Page 2 of 4" and index 0 shows nothing.
            if(miCurrentPanel < 1)
            {
                mPageLabel.Text = string.Empty;
            }
            else
            {
                mPageLabel.Text = "Page " + miCurrentPanel.ToString(CultureInfo.InvariantCulture) + " of " + (mPanelList.Count - 1).ToString(CultureInfo.InvariantCulture);
            }
        }

        private void DeactivateCurrentPanel()
        {
            if(miCurrentPanel >= 0)
            {
                mPanelList[miCurrentPanel].PanelDeactivated(this); 
            }
        }

        private void mPrevButton_Click(object sender, EventArgs e)
        {
            if(miCurrentPanel > 0)
                SetPanel(miCurrentPanel - 1);
        }

        private void mNextButton_Click(object sender, EventArgs e)
        {
            if(miCurrentPanel < (mPanelList.Count - 1))
            {
                SetPanel(miCurrentPanel + 1);
            }
            else
            {
                // On the last page the current selection is stored first, then saved; the app
                // exits only if saving succeeded, otherwise the wizard stays open after the error
                // message.
                DeactivateCurrentPanel();
                if(SaveSettings())
                {
                    Application.Exit();
                }
            }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            // Deactivating first lets the current page's selection count toward SettingsModified.
            DeactivateCurrentPanel();

            if( SettingsModified && 
                (DialogResult.Yes != MessageBox.Show(this, "You have unsaved changes. Are you sure you wish to Quit without saving?", "Elrevan Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)))
            {
                return;
            }
        
            // Application.Exit raises FormClosing with a reason other than UserClosing, so the
            // prompt in WizardForm_FormClosing is not shown a second time.
            Application.Exit();
        }
        private void WizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user get the prompt; answering No cancels the close.
            if(e.CloseReason == CloseReason.UserClosing)
            {
                DeactivateCurrentPanel();

                if( SettingsModified && 
                    (DialogResult.Yes != MessageBox.Show(this, "You have unsaved changes. Are you sure you wish to Quit without saving?", "Elrevan Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        bool SettingsModified  { get { return mPrefsChanged; } }
        
        /// <summary>
        /// A missing or unreadable prefs file leaves the document null, which skips the merges and
        /// leads to an empty document with a Prefs root. A null XmlResolver keeps external
        /// resources from being fetched during load.
        /// </summary>
        private void LoadSettings()
        {
            string filename = GetPrefsFilename();
            try
            {
                if(File.Exists(filename))
                {
                    mPrefsXml = new XmlDocument();
                    mPrefsXml.XmlResolver = null;
                    mPrefsXml.Load(filename);
                }
            }
            catch
            {
                mPrefsXml = null;
            }

            // Each merge replaces the matching category element with the root of the rules file of
            // the same name, so rules files override prefs.xml.
            MergeCustomFile("DocComment");
            MergeCustomFile("DocXml");
            MergeCustomFile("Doxygen");
            MergeCustomFile("Format");

            if(mPrefsXml == null)
            {
                mPrefsXml = new XmlDocument();
                mPrefsXml.AppendChild(mPrefsXml.CreateXmlDeclaration("1.0", null, null));
                mPrefsXml.AppendChild(mPrefsXml.CreateElement("Prefs"));
            }
        }

        /// <summary>
        /// Any exception while saving or exporting shows the message and returns false.
        /// </summary>
        private bool SaveSettings()
        {
            // Note: this may throw UnauthorizedAccessException or NotSupportedException
            // e.g. if prefs.xml or a Rules file isn't writable under SourceSafe
            try
            {
                string filename = GetPrefsFilename();
                // The folder may not exist yet on first run.
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                mPrefsXml.Save(filename);

                ExportPrefsToCustomFiles(false);
            }
            catch
            {
                MessageBox.Show(
                    this, "The Elrevan Preferences could not be saved." + Environment.NewLine + 
                    "If you have 'prefs.xml' under Source Control, please make sure it's checked out before Applying your new settings.", "Elrevan Options", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }

        private void ExportPrefsToCustomFiles(bool force)
        {
            // Do not create the Rules files if they don't already exist somewhere.
            if(!force && string.IsNullOrEmpty(FindRulesFile("DocComment.xml")))
            {
                return;
            }

            // Once DocComment.xml exists on the search path, all three categories are written,
            // creating DocXml.xml and Doxygen.xml if needed; Format is merged on load but not
            // exported.
            ExportPrefsToCustomFile("DocComment");
            ExportPrefsToCustomFile("DocXml");
            ExportPrefsToCustomFile("Doxygen");
        }

        // Export a prefs.xml category to an external Rules file (that may then be consumed by other 
        // Elrevan plugins).
        private void ExportPrefsToCustomFile(string sectionName)
        {
            // Search path: the semicolon-separated RulesPath preference followed by the prefs
            // folder, with empty entries dropped and each entry trimmed before use.
            string[]    paths = (GetPrefString("Misc", "RulesPath", string.Empty) + ";" + GetPrefsFolder()).Split(new char[]{ ';' }, StringSplitOptions.RemoveEmptyEntries);
            string      leafName = sectionName + ".xml";
            string      fullPath = FindRulesFile(leafName);
            
            // An existing rules file is overwritten in place; otherwise the file is created in the
            // first directory on the search path that exists.
            if(string.IsNullOrEmpty(fullPath))
            {
                // Use the first existing path if available.
                for(int i = 0; i < paths.Length; ++i)
                {
                    string  path = paths[i].Trim();
                    if(!Directory.Exists(path))
                    {
                        continue;
                    }
                    
                    fullPath = Path.Combine(path, leafName);
                    break;
                }
            }

            // e.g. get the "ProjDefsCustom" element from the "Prefs" element in Prefs.xml
            XmlElement node = mPrefsXml.DocumentElement[sectionName];
            if(node == null)
            {
                // Not sure this can happen, but let's allow for it anyway
                return;
            }

            // The category element itself becomes the file's root, the same shape MergeCustomFile
            // imports on the next load.
            using(XmlTextWriter w = new XmlTextWriter(fullPath, Encoding.UTF8))
            {
                w.Formatting = Formatting.Indented;
                node.WriteTo(w);
            }
        }

        /// <summary>
        /// Picks the prefs folder: an explicit PrefsFolder registry value, created if missing with
        /// errors ignored, else the folder of the PrefsApplication path, else a fixed subfolder
        /// path under the user's Personal folder.
        /// </summary>
        static string GetPrefsFolder()
        {
            // Look for custom PrefsFolder
            string tmp = ReadRegString("PrefsFolder", string.Empty, string.Empty);
            if(!string.IsNullOrEmpty(tmp))
            {
                if(!Directory.Exists(tmp))
                {
                    try
                    {
                        Directory.CreateDirectory(tmp);
                    }
                    catch
                    {
                        // ignore error - let caller trap it later.
                    }
                }
                return tmp;
            }

            tmp = ReadRegString("PrefsApplication", string.Empty, string.Empty);
            if(string.IsNullOrEmpty(tmp))
            {
                tmp = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                tmp = Path.Combine(tmp, @"Visual Studio 2013");
                tmp = Path.Combine(tmp, "Addins");
                return Path.Combine(tmp, "ElrevanUtils");
            } 
            else
            {
                return Path.GetDirectoryName(tmp);
            }
        }

        static internal string GetPrefsFilename()
        {
            return Path.Combine(GetPrefsFolder(), "Prefs.xml");
        }

        /// <summary>
        /// Reads a value from the application's key under HKEY_CURRENT_USER; a missing key or value
        /// throws inside the try and yields defaultVal. A value starting with a non-empty
        /// blankPrefix reads as an empty string.
        /// </summary>
        public static string ReadRegString(string name, string defaultVal, string blankPrefix)
        {
            string regValue = string.Empty;
            try
            {
                using(Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Elrevan\ElrevanUtils"))
                {
                    regValue = key.GetValue(name).ToString();
                }
            }
            catch
            {
            }
            
            if(string.IsNullOrEmpty(regValue))
            {
                return defaultVal;
            }
            if(!string.IsNullOrEmpty(blankPrefix) && regValue.StartsWith(blankPrefix))
            {
                return "";
            }
            return regValue;
        }
    
        /// <summary>
        /// Nothing is merged if there is no prefs document, no rules file, a file that fails to
        /// load, or no existing element of that name; a merge never adds a new category.
        /// </summary>
        void MergeCustomFile(string leafname)
        {
            if(mPrefsXml == null)
            {
                return;
            }

            string fullname = FindRulesFile(leafname + ".xml");
            if(string.IsNullOrEmpty(fullname))
            {
                return;
            }
    
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(fullname);
                // ImportNode copies the rules root into the prefs document, since ReplaceChild
                // needs a node owned by that document.
                XmlNode newElem = mPrefsXml.ImportNode(xml.DocumentElement, true);
                    
                // e.g. find the existing "ProjDefsCustom" element from the "Prefs" element in Prefs.xml
                XmlNode oldElem = mPrefsXml.DocumentElement[leafname];
                if(oldElem != null)
                {
                    mPrefsXml.DocumentElement.ReplaceChild(newElem, oldElem);
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Returns the first existing file along the search path, or an empty string. Reading
        /// RulesPath goes through GetPrefXml, which adds an empty Misc/RulesPath element when
        /// missing.
        /// </summary>
        internal string FindRulesFile(string leafName)
        {
            string[] paths = (GetPrefString("Misc", "RulesPath", string.Empty) + ";" + GetPrefsFolder()).Split(new char[]{ ';' }, StringSplitOptions.RemoveEmptyEntries);

            for(int i = 0; i < paths.Length; ++i)
            {
                string  path = paths[i].Trim();
                string  fullPath = Path.Combine(path, leafName);
                
                if(File.Exists(fullPath))
                {
                    return fullPath;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// A stored value of "Default" counts as unset, as does any exception while reading; both
        /// yield defaultValue.
        /// </summary>
        public string GetPrefString(string cat, string prefName, string defaultValue)
        {
            string result = "Default";
            try
            {
                result = ReadXmlString(cat, prefName, defaultValue);
            }
            catch
            {
            }
            if(result == "Default")
            {
                result = defaultValue;
            }
            
            return result;
        }

        /// <summary>
        /// Only the first letter counts, ignoring case: "Yes", "true" and "1" give true, "No",
        /// "false" and "0" give false, and anything else gives defaultValue. An unset value comes
        /// back as the "Default" sentinel, so result is never empty here.
        /// </summary>
        public bool GetPrefBool(string cat, string prefName, bool defaultValue)
        {
            string result = GetPrefString(cat, prefName, "Default");
            if(result.Length > 0)
            {
                result = result.Substring(0, 1).ToLower();
            }
            if("yt1".Contains(result))
            {
                return true;
            }
            if("nf0".Contains(result))
            {
                return false;
            }
            return defaultValue;
        }

        /// <summary>
        /// Values that are not numbers make Convert.ToInt32 throw and fall back to defaultValue.
        /// </summary>
        public int GetPrefInt(string cat, string prefName, int defaultValue)
        {
            string tmp = GetPrefString(cat, prefName, "Default");

            if(tmp != "Default")
            {
                try
                {
                    return Convert.ToInt32(tmp);
                }
                catch
                {
                    // default
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Finds Prefs/category/name, creating the category and name elements when missing, so even
        /// reads add empty elements that are saved later. Returns null only when there is no
        /// document or no Prefs root.
        /// </summary>
        XmlElement GetPrefXml(string prefCategory, string prefName)
        {
            if(mPrefsXml == null)
            {
                return null;
            }

            XmlElement prefs = mPrefsXml["Prefs"];
            if(prefs == null)
            {
                return null;
            }

            XmlElement cat = prefs[prefCategory];
            if(cat == null)
            {
                cat = mPrefsXml.CreateElement(prefCategory);
                prefs.AppendChild(cat);
            }

            if(cat == null)
            {
                return null;
            }

            XmlElement node = cat[prefName];
            if(node == null)
            {
                node = mPrefsXml.CreateElement(prefName);
                cat.AppendChild(node);
            }

            return node;
        }

        /// <summary>
        /// The old value is read with an empty default, so setting "" on an unset preference marks
        /// no change, while any other new value sets mPrefsChanged.
        /// </summary>
        public void SetPref(string cat, string name, string value)
        {
            string oldVal = GetPrefString(cat, name, string.Empty);
            XmlElement node = GetPrefXml(cat, name);
            if(node != null)
            {
                node.SetAttribute("value", value);
            }
            if(oldVal != value)
            {
                mPrefsChanged = true;
            }
        }

        /// <summary>
        /// A missing element, missing attribute or empty attribute all return defaultVal.
        /// </summary>
        public string ReadXmlString(string cat, string name, string defaultVal)
        {
            string result = null;
            XmlElement elem = GetPrefXml(cat, name);
            if(elem != null)
            {
                XmlAttribute att = elem.Attributes["value"];
                if(att != null)
                {
                    result = att.Value;
                }
            }
            if(string.IsNullOrEmpty(result))
            {
                return defaultVal;
            }
            return result;
        }
    }
}
