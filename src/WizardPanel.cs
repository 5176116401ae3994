/*
 * Base class for wizard pages: WizardForm calls PanelActivated just before a page is shown and
 * PanelDeactivated when it is left, finished, cancelled or closed. The shared CheckedChanged
 * handler outlines the preview that belongs to a radio choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AllaTra
{
    public class WizardPanel : UserControl
    {
        Color cBackColor = Color.White;
        Color cSelectedColor = Color.FromArgb(0XB9, 0XD1, 0XEA);

        public WizardPanel()
        {
        }

        public virtual void PanelActivated(WizardForm wiz)
        {
        }

        public virtual void PanelDeactivated(WizardForm wiz)
        {
        }

        protected void SelectButton(RadioButton newSelectedChoice, RichLabel newSelectedExample)
        {
            newSelectedChoice.Checked = true;
        }
   
        /// <summary>
        /// Finds the sibling control whose Tag is this button and gives it a single border while
        /// the button is checked, removing it when unchecked; a button with no such sibling is
        /// ignored.
        /// </summary>
        protected void button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if(button == null)
            {
                return;
            }

            RichLabel		label = null;
            foreach(Control ctrl in button.Parent.Controls)
            {
                if(ctrl.Tag as RadioButton == button)
                {
                    label = ctrl as RichLabel;
                    break;
                }
            }
            if(label == null)
            {
                return;
            }

            if(button.Checked)
            {
                label.BorderStyle  = BorderStyle.FixedSingle;
            }
            else
            {
                label.BorderStyle  = BorderStyle.None;
            }
        }
    }
}
