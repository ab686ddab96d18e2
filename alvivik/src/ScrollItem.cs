/*
 * Holds the content and style of one scrolled line for AdvScroller, which reads its size
 * properties during layout through the host control's Graphics.
 */
using System;
using System.Drawing;

namespace alvivik
{
    public class ScrollItem
    {
        private AdvScroller cHost;
        public string Text = "";
        public Bitmap Picture;
        public Font Font = new Font("Tahoma", 8);
        public Color Color = SystemColors.ControlText;
        public ItemAlign Alignment;
        public Bitmap Image;
        public ImageAlign ImageAlignment;
        public int IsSpace;

        /// <summary>
        /// Measured anew on each read through a Graphics created from the host and disposed right
        /// after.
        /// </summary>
        public SizeF TextSize
        {
            get
            {
                using (Graphics g = cHost.CreateGraphics())
                {
                    return g.MeasureString(Text, Font);
                }
            }
        }

        /// <summary>
        /// A picture's height replaces the text height, even when the text is taller.
        /// </summary>
        public int Height
        {
            get
            {
                if (this.Picture == null)
                {
                    return Convert.ToInt32(this.TextSize.Height);
                }
                else
                {
                    return Picture.Height;
                }
            }
        }

        public ScrollItem(AdvScroller Host, string sText)
        {
            this.cHost = Host;
            this.Text = sText;
        }
    }
}
