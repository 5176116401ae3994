/*
 * Sets up the shared layout picker for groups of similar entries with the "Group" preference
 * prefix. Under that prefix the base also compares the AlignBlockStartColumns option when it
 * matches the current format.
 */
namespace AllaTra
{
    public class GroupFormatPicker : EntryFormatPickerBase
    {
        protected override string PrefBaseName
        {
            get
            {
                return "Group";
            }
        }

        protected override void SetTitles(WizardForm wiz)
        {

            // With the Qt-style prefix, the caption example reads "\param, \typeparam,
            // \exception".
            string ex = mIsDoxygen ? mDoxyPrefix + "param, " + mDoxyPrefix + "typeparam, " + mDoxyPrefix + "exception" : "<param>, <typeparam>, <exception>";

            this.mTitle.Text = "Text Layout (within groups of similar entries)";
            this.mDescription.Text = "Please select a text layout style to apply to groups of similar entries (e.g. " + ex + ")";

            mFormatSingleLineCheckBox.Checked = wiz.GetPrefBool("Format", "GroupSuppressNewlines", true);
        }

        /// <summary>
        /// Stores the checkbox as the text "true" or "false" under the key that SetTitles reads
        /// back.
        /// </summary>
        protected override void ReadChoices(WizardForm wiz)
        {
            wiz.SetPref("Format", "GroupSuppressNewlines", mFormatSingleLineCheckBox.Checked ? "true" : "false");
        }
    }
}
