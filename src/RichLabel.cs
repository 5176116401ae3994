/*
 * Paints text in several styles inside a user control. The Text string carries inline style tags
 * made by GetStyleTag, and the Paint handler splits the string on them. It then draws each run
 * with the font and brush of the chosen StyleEntry, moving right after each run and down at each
 * line break. Callers build the text by joining tags and plain strings, as SkinPicker does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AllaTra
{
    /// <summary>
    /// Pairs a font with a brush; its index in a label's style list is the id written into a style
    /// tag.
    /// </summary>
    public class StyleEntry
    {
        public Font   mFont;
        public Brush  mBrush;

        public StyleEntry(Font font, Brush brush)
        {
            mFont  = font;
            mBrush = brush;
        }
    }

    public partial class RichLabel : UserControl
    {
        static Brush mTitleBrush = new SolidBrush(Color.FromArgb(0x8a, 0xa4, 0xdd));

        string                  mText;
        List<StyleEntry>        mStyleList;

        /// <summary>
        /// A tag is this character, a decimal id, then this character again, so plain text must not
        /// contain it or the tag pairing shifts.
        /// </summary>
        static char cSplitChar = (char)0x00AC;
        static char[] cNewlineChars = new char[]{ '\r', '\n' };
        /// <summary>
        /// Extra pixels added between lines, on top of the measured line height.
        /// </summary>
        static float cLeading = 2.0f;

        /// <summary>
        /// Each label creates its own fonts, which Dispose releases, while the brushes are static
        /// and shared across labels; list order fixes the style ids.
        /// </summary>
        public RichLabel()
        {
            InitializeComponent();
            mStyleList = new List<StyleEntry>();
            // 0. Normal
            mStyleList.Add(new StyleEntry(new Font("Courier New" , 8, FontStyle.Regular ), Brushes.LightGray));
            // 1. Important
            mStyleList.Add(new StyleEntry(new Font("Courier New" , 8, FontStyle.Bold ), Brushes.Black));
            // 2. Title
            mStyleList.Add(new StyleEntry(new Font("Arial", 12, FontStyle.Bold ), mTitleBrush  ));
            // 3. Unused
            mStyleList.Add(new StyleEntry(new Font("Courier New" , 8, FontStyle.Regular ), Brushes.DarkBlue));

        }

        private void RichLabel_Paint(object sender, PaintEventArgs e)
        {
            // The leading tag 0 starts drawing in the normal style and leaves the first split
            // piece empty. Every line break becomes tag -1 so the split treats breaks as tags too;
            // CRLF is replaced first so it counts as one break, not two.
            string tmp = GetStyleTag(0) + this.Text;
            string newlineTag = GetStyleTag(-1);
            tmp = tmp.Replace("\r\n", newlineTag);
            tmp = tmp.Replace("\r", newlineTag);
            tmp = tmp.Replace("\n", newlineTag);
            string[] splits = tmp.Split(cSplitChar);

            PointF pos = new PointF(this.Padding.Left, this.Padding.Top);
            SizeF frag = e.Graphics.MeasureString("Gg", mStyleList[0].mFont);
        
            // Well-formed text splits into an odd count: text, id, text, ..., text. For example,
            // tag 0 followed by "ab" gives "", "0", "ab", three pieces; a stray split character
            // makes the count even and nothing is drawn.
            if((splits.Length % 2) == 0)
            {
                // unmatched TC
                return;
            }

            int style = 0;
            for(int i = 1; i < splits.Length; i += 2)
            {
                int newstyle;
                // An id that parses and is in range switches style; ids out of range and tags that
                // are not numbers keep the previous style.
                if(int.TryParse(splits[i], out newstyle) && (newstyle >= 0) && (newstyle < mStyleList.Count))
                {
                    style = newstyle;
                }

                // Any negative id, such as the -1 newline tag, starts a new line. The step uses
                // frag.Height, which holds the height of the last drawn run, or of "Gg" in the
                // normal font if no run has been drawn yet.
                if(newstyle < 0)
                {
                    // CRLF
                    pos.X  = this.Padding.Left;
                    pos.Y += frag.Height + cLeading;
                }
       
                tmp = splits[i + 1];
                if(!string.IsNullOrEmpty(tmp))
                {
                    // Runs go left to right on the line; x advances by each run's measured width.
                    e.Graphics.DrawString(tmp, mStyleList[style].mFont, mStyleList[style].mBrush, pos);
                    frag = e.Graphics.MeasureString(tmp, mStyleList[style].mFont); 
                    pos.X += frag.Width;
                }
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Editor(
            typeof(System.ComponentModel.Design.MultilineStringEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            // Null reads as empty, so Paint can always append the text.
            get
            {
                return (mText != null) ? mText : string.Empty;
            }
            
            set
            {
                // Invalidate makes the control repaint with the new text.
                mText = value;
                Invalidate();
            }
        }
        
        /// <summary>
        /// Invariant culture writes plain digits, with a minus sign for -1, which int.TryParse in
        /// Paint reads back. For example, id 2 gives the split character, "2", the split character.
        /// </summary>
        public static string GetStyleTag(int styleId)
        {
            return (cSplitChar.ToString() + styleId.ToString(System.Globalization.CultureInfo.InvariantCulture) + cSplitChar.ToString());
        }
    }
}
