/*
 * Sets up the shared layout picker for standalone entries. Its preferences and its data resource
 * use the "Entry" prefix, and its checkbox maps to Format/EntrySuppressNewlines, which defaults to
 * true.
 */
namespace AllaTra
{
    public class EntryFormatPicker : EntryFormatPickerBase
    {
        protected override string PrefBaseName
        {
            get
            {
                return "Entry";
            }
        }

        protected override void SetTitles(WizardForm wiz)
        {
            string ex = mIsDoxygen ? mDoxyPrefix + "brief, " + mDoxyPrefix + "return" : "<summary>, <returns>";

            this.mTitle.Text = "Text Layout (for standalone entries)";
            this.mDescription.Text = "Please select a text layout style to apply to single entries (e.g. "+ex+")";

            mFormatSingleLineCheckBox.Checked = wiz.GetPrefBool("Format", "EntrySuppressNewlines", true);
        }

        protected override void ReadChoices(WizardForm wiz)
        {
            wiz.SetPref("Format", "EntrySuppressNewlines", mFormatSingleLineCheckBox.Checked ? "true" : "false");
        }

    }
}
