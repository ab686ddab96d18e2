 /*
  * Scrolls a list of text lines upward through a Windows Forms control, with optional pictures and
  * icons. LoadScrollData reads an embedded resource or a file and splits it into brace-delimited
  * blocks. Each block's key="value"; pairs are parsed into a ScrollItem. StartScroll enables a
  * timer whose every tick raises a shared counter and invalidates the control. The paint handler
  * turns that counter into a vertical position and stacks each item below the earlier ones. Once
  * the whole block has moved above the top, the counter resets and the items start again from the
  * bottom edge.
  */
 using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Drawing.Text;

namespace alvivik
{
    #region "public enumerations"
    /// <summary>
    /// Horizontal placement of a whole item within the control width; BorderMargin is kept from the
    /// left or right edge.
    /// </summary>
    public enum ItemAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Side of the text on which an item's small Image, loaded from the ItemIcon key, is drawn.
    /// </summary>
    public enum ImageAlign
    {
        Left,
        Right
    }
    #endregion

    public partial class AdvScroller : UserControl
    {
        #region "public delegates"
        /// <summary>
        /// All four handler types use the WinForms ScrollEventArgs signature; the control puts the
        /// tick counter in NewValue, or the old and new timer interval for speed changes.
        /// </summary>
        public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);
        public delegate void ScrollSpeedChangeEventHandler(object sender, ScrollEventArgs e);
        public delegate void ScrollStartEventHandler(object sender, ScrollEventArgs e);
        public delegate void ScrollStopEventHandler(object sender, ScrollEventArgs e);
        #endregion

        #region "private declarations"
        /// <summary>
        /// Drives the animation: each tick moves the scroll by one pixel, so Interval in
        /// milliseconds sets the speed; at the WinForms default of 100 ms that is 10 pixels per
        /// second.
        /// </summary>
        private Timer tScrollTimer = new Timer() ;
        /// <summary>
        /// Vertical gap added after every item in the stacked offsets, and also used as the top
        /// offset of each item's own drawing.
        /// </summary>
        private int iLineMargin = 2;
        /// <summary>
        /// Text shown as a single item when no resource or file matches the name given to
        /// LoadScrollData.
        /// </summary>
        private string sNoDataSourceFound = "< Unable to Find Source File >";
        private string sDataSourceEmpty = "< Data Source Empty >";
        private Encoding encCurrent = Encoding.UTF8;
        /// <summary>
        /// Parsed items in display order; the paint handler reads this list, and LoadText either
        /// replaces it or appends a message item to it.
        /// </summary>
        private List<ScrollItem> cScrollItems = new List<ScrollItem>();
        #endregion

         #region "constructor"
        public AdvScroller()
        {
            cScrollItems = new List<ScrollItem>();
            tScrollTimer.Tick += new EventHandler(tScrollTimer_Tick);
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer lets the paint handler draw
            // everything off-screen, and ResizeRedraw repaints when the size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            InitializeComponent();
        }
        #endregion

        #region "control properties"
        /// <summary>
        /// Pixels kept between an aligned item and the left or right edge; defaults to 0.
        /// </summary>
        public int BorderMargin
        {
            get { return iBorderMargin; }
            set { iBorderMargin = value; }
        }
        public int LineMargin
        {
            get { return iLineMargin; }
            set { iLineMargin = value; }
        }

        /// <summary>
        /// Applied to the Graphics at the start of each paint; if never set, the fields hold the
        /// enums' zero values, SmoothingMode.Default and TextRenderingHint.SystemDefault.
        /// </summary>
        public System.Drawing.Drawing2D.SmoothingMode RenderingMode
        {
            get { return cRenderingMode; }
            set { cRenderingMode = value; }
        }

        public TextRenderingHint TextRenderingMode
        {
            get { return cTextRenderingMode; }
            set { cTextRenderingMode = value; }
        }

        /// <summary>
        /// Milliseconds between one-pixel steps, so a larger value scrolls slower; the timer
        /// rejects a value below 1 with an exception, after handlers have already been told of it.
        /// </summary>
        public int Speed
        {
            get { return tScrollTimer.Interval; }
            set
            {
                // With no handler attached, dScrollSpeedChanged is null and the call throws. The
                // catch lets the interval still be set. Handlers get the old interval and then the
                // new one, before the change is made.
                try
                {
                    dScrollSpeedChanged(this, new ScrollEventArgs(ScrollEventType.ThumbTrack, tScrollTimer.Interval, value));
                }
                catch
                {
                    //don't care about failed event calls
                }
                tScrollTimer.Interval = value;
            }
        }

        /// <summary>
        /// True while the timer runs; the paint handler draws items only in that state.
        /// </summary>
        public bool Scrolling
        {
            get { return tScrollTimer.Enabled; }
        }

        /// <summary>
        /// Stretched over the full client area behind the items on each paint.
        /// </summary>
        public Image Background
        {
            get { return imBackground; }
            set { imBackground = value; }
        }

        public string NoDataSourceFoundMsg
        {
            get { return sNoDataSourceFound; }
            set { sNoDataSourceFound = value; }
        }

        public string DataSourceEmptyMsg
        {
            get { return sDataSourceEmpty; }
            set { sDataSourceEmpty = value; }
        }

        /// <summary>
        /// Used only by LoadText to turn the raw bytes into text.
        /// </summary>
        public Encoding SourceEncoding
        {
            get { return encCurrent; }
            set { encCurrent = value; }
        }
        #endregion

        #region "event handlers"

        /// <summary>
        /// Backing fields; the four delegate fields hold handlers added through the custom event
        /// accessors below and are invoked directly, so each stays null until a handler is added.
        /// </summary>
        private SmoothingMode cRenderingMode;
        private TextRenderingHint cTextRenderingMode;
        /// <summary>
        /// Y of the top of the whole item block, recomputed on each paint as Height minus
        /// iLoopCounter.
        /// </summary>
        private int iCurTextPos;
        /// <summary>
        /// Pixels scrolled so far: raised once per tick and reset to 0 only when the block has left
        /// the top. Neither StartScroll nor StopScroll resets it, so a restart resumes from the
        /// same place.
        /// </summary>
        private int iLoopCounter;
        private Image imBackground;
        private int iBorderMargin;
        private ScrollEventHandler dScroll;
        private ScrollStartEventHandler dScrollStart;
        private ScrollStopEventHandler dScrollStop;
        private ScrollSpeedChangeEventHandler dScrollSpeedChanged;

        /// <summary>
        /// Advances the scroll by one step and requests a repaint; the paint handler computes the
        /// position itself.
        /// </summary>
        private void tScrollTimer_Tick(object sender, EventArgs e)
        {
            iLoopCounter++;
            try
            {
                // Handlers get the counter after the increment, e.g. 1 on the first tick.
                dScroll(this, new ScrollEventArgs(ScrollEventType.SmallIncrement, iLoopCounter));
            }
            catch
            {
                //don't care about failed event calls
            }
            Invalidate();   //call the paint event to process everything
        }

        private void AdvScroller_Paint(object sender, PaintEventArgs e)
        {
            // Full block height, the sum over every item; each Height read measures the text again
            // through a new Graphics, and this runs even when the early return follows.
            int iTotalBlockHeight = GetScrollItemBlockHeight(cScrollItems.Count);
            // Nothing is drawn while stopped or when no items are loaded.
            if ((tScrollTimer.Enabled == false) || cScrollItems.Count < 1)
            { return; }

            //create some local storage
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            int iImagePadding = 2;
            g.SmoothingMode = cRenderingMode;
            g.TextRenderingHint = cTextRenderingMode;

            // The wrap test uses the position from the previous paint. E.g. Height 200 and block
            // height 300: at counter 501 the position is -301, below -300, so the next paint
            // resets the counter and draws the block from y = 200, the bottom edge.
            if (iCurTextPos < -iTotalBlockHeight)
            { iLoopCounter = 0; }
            iCurTextPos = this.Height - iLoopCounter;

            //load in the background image
            if (imBackground != null)
            {
                // Scales the whole source image into the client rectangle, ignoring its aspect
                // ratio.
                g.DrawImage(imBackground, new Rectangle(0, 0, this.Width, this.Height), 0, 0, imBackground.Width, imBackground.Height, GraphicsUnit.Pixel);
            }

            for (int i = 0; i <= cScrollItems.Count - 1; i++)
            {
                // Every item is drawn LineMargin pixels below its stacked offset.
                int CurentOffsetY = iLineMargin;
                int TextOffsetX = 0;
                int PictureOffsetX = 0;
                int iItemOffset = 0;

                ScrollItem s = cScrollItems[i];
                // Stacked offset of this item, summed over all earlier items, so items do not
                // overlap as long as Height covers what is drawn.
                iItemOffset = GetScrollItemBlockHeight(i);
                int iImageWidthPlusPad = 0;
                // Default icon X; the alignment cases below overwrite it when an Image exists.
                int ImagePositionX = iBorderMargin;
                if (s.Image != null)
                { 
                    // Icon width plus the 2-pixel gap between icon and text.
                    iImageWidthPlusPad = s.Image.Width + iImagePadding;
                }

                //calculate the x offset of the text (padding, alignment, etc)
                switch (s.Alignment)
                {
                    // Left: text and picture start at BorderMargin; a left icon pushes the text
                    // right by its width plus the gap, and a right icon sits just past the text's
                    // measured width.
                    case ItemAlign.Left:
                        TextOffsetX = PictureOffsetX = iBorderMargin;
                        if (s.Image != null)
                        {
                            switch (s.ImageAlignment)
                            {
                                case ImageAlign.Left:
                                    TextOffsetX = iImageWidthPlusPad + iBorderMargin;
                                    ImagePositionX = iBorderMargin;
                                    break;
                                case ImageAlign.Right:
                                    TextOffsetX = iBorderMargin;
                                    ImagePositionX = TextOffsetX + Convert.ToInt32(s.TextSize.Width + iImagePadding);
                                    break;
                            }
                        }
                        break;
                    case ItemAlign.Center:
                        // Centres the text alone; e.g. width 200 and text 100 wide gives X 50.
                        TextOffsetX = Convert.ToInt32(this.Width / 2 - s.TextSize.Width / 2);
                        if (s.Picture != null)
                        {
                            PictureOffsetX = this.Width / 2 - s.Picture.Width / 2;
                        }
                        if (s.Image != null)
                        {
                            switch (s.ImageAlignment)
                            {
                                case ImageAlign.Left:
                                    // Centres text and icon together as one run. E.g. width 200,
                                    // text 100 and icon 20 (22 with the gap): the run starts at
                                    // 100 - 61 = 39, so the icon is at 39 and the text at 61.
                                    TextOffsetX = Convert.ToInt32(
                                        this.Width / 2 - (s.TextSize.Width + iImageWidthPlusPad) / 2) + iImageWidthPlusPad;
                                    ImagePositionX = TextOffsetX - iImageWidthPlusPad;
                                    break;
                                case ImageAlign.Right:
                                    // Same centred run with the text first: with the numbers
                                    // above, text at 39 and icon at 39 + 100 + 2 = 141.
                                    TextOffsetX = Convert.ToInt32(
                                        this.Width / 2 - (s.TextSize.Width + iImageWidthPlusPad) / 2);
                                    ImagePositionX = TextOffsetX + Convert.ToInt32(s.TextSize.Width + iImagePadding);
                                    break;
                            }
                        }
                        break;
                    case ItemAlign.Right:
                        // Right: the text ends BorderMargin from the right edge. A left icon is
                        // placed just before the text; a right icon shifts the text left by its
                        // width plus the gap and takes the freed space.
                        TextOffsetX = Convert.ToInt32(this.Width - (s.TextSize.Width + iBorderMargin));
                        if (s.Picture != null)
                        {
                            PictureOffsetX = Convert.ToInt32(this.Width - (s.Picture.Width + iBorderMargin));
                        }
                        if (s.Image != null)
                        {
                            switch (s.ImageAlignment)
                            {
                                case ImageAlign.Left:
                                    ImagePositionX = TextOffsetX - (s.Image.Width + iImagePadding);
                                    break;
                                case ImageAlign.Right:
                                    TextOffsetX = Convert.ToInt32(this.Width - (s.TextSize.Width + iImageWidthPlusPad + iBorderMargin));
                                    ImagePositionX = Convert.ToInt32(TextOffsetX + (s.TextSize.Width + iImagePadding));
                                    break;
                            }
                        }
                        break;
                }

                //draw out the picture (if one exists)
                if (s.Picture != null)
                {
                    // Pictures share the text's top Y, so the text is drawn over the picture where
                    // they overlap.
                    int PicY = this.iCurTextPos + iItemOffset + CurentOffsetY;
                    Rectangle r = new Rectangle(PictureOffsetX, PicY, s.Picture.Width, s.Picture.Height);
                    g.DrawImage(s.Picture, r);
                }

                //draw the image
                if (s.Image != null)
                {
                    int ImageY = this.iCurTextPos + iItemOffset + CurentOffsetY;
                    int ImageHeight = s.Image.Height;
                    // The icon is capped at the text's height; DrawImage scales it into the
                    // shorter rectangle rather than clipping it.
                    if (ImageHeight > s.TextSize.Height)
                    { ImageHeight = Convert.ToInt32(s.TextSize.Height); }
                    Rectangle r = new Rectangle(ImagePositionX, ImageY, s.Image.Width, ImageHeight);
                    g.DrawImage(s.Image, r);
                }

                //draw the text
                using (SolidBrush bText = new SolidBrush(s.Color))
                {
                    g.DrawString(s.Text, s.Font, bText, TextOffsetX, this.iCurTextPos + iItemOffset + CurentOffsetY);
                }
            }
        }

        /// <summary>
        /// Repaints after a size change, since item X positions and the scroll start depend on
        /// Width and Height.
        /// </summary>
        private void AdvScroller_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion

        #region "events"
        /// <summary>
        /// Hides UserControl.Scroll; the custom accessors keep handlers in dScroll so the tick
        /// handler can call that field directly.
        /// </summary>
        public new event ScrollEventHandler Scroll
        {
            add { dScroll = (ScrollEventHandler)(Delegate.Combine(dScroll, value)); }
            remove { dScroll = (ScrollEventHandler)(Delegate.Remove(dScroll, value)); }
        }
        public event ScrollStartEventHandler ScrollStart
        {
            add
            { dScrollStart = (ScrollStartEventHandler)(Delegate.Combine(dScrollStart, value)); }
            remove
            { dScrollStart = (ScrollStartEventHandler)(Delegate.Remove(dScrollStart, value)); }
        }
        public event ScrollStopEventHandler ScrollStop
        {
            add
            {
                dScrollStop = (ScrollStopEventHandler)(Delegate.Combine(dScrollStop, value));
            }
            remove
            {
                dScrollStop = (ScrollStopEventHandler)(Delegate.Remove(dScrollStop, value));
            }
        }
        public event ScrollSpeedChangeEventHandler ScrollSpeedChanged
        {
            add
            {
                dScrollSpeedChanged = (ScrollSpeedChangeEventHandler)(Delegate.Combine(dScrollSpeedChanged, value));
            }
            remove
            {
                dScrollSpeedChanged = (ScrollSpeedChangeEventHandler)(Delegate.Remove(dScrollSpeedChanged, value));
            }
        }
        #endregion

        #region "private methods"
        /// <summary>
        /// Sums Height + IsSpace + LineMargin over the first Offset items; Offset 0 gives 0. E.g.
        /// heights 14 and 14, IsSpace 0 and 10, margin 2: Offset 1 gives 16 and Offset 2 gives 42.
        /// </summary>
        private int GetScrollItemBlockHeight(int Offset)
        {
            int iTotal = 0;
            for (int i = 0; i <= Offset - 1; i++)
            {
                iTotal = iTotal + cScrollItems[i].Height + cScrollItems[i].IsSpace + iLineMargin;
            }
            return iTotal;
        }

        /// <summary>
        /// Turns one brace block into a ScrollItem. Returns null for blank input, or for a block
        /// with no text, no picture and IsSpace below 1. Keys may come in any order or be left out,
        /// since each value starts from its default.
        /// </summary>
        private ScrollItem GetScrollItemFromText(string sTextLine)
        {
            if ((sTextLine == null) || sTextLine.Trim() == "")
            { return null; }
            ScrollItem r = new ScrollItem(this, "");

            char[] cQuote = new char[] { '"' };
            // Positions in sParts follow this order; the conversions below read sParts[0] through
            // sParts[9] by index.
            string[] sIdentifiers = new string[] { "Text", "Picture", "ItemIcon", "ItemAlign", "IconAlign", "FontName", "FontColor","FontSize","FontStyle", "IsSpace" };
            string[] sParts = new string[sIdentifiers.Length];

            //parse the line to get the matching identifier
            for (int i = 0; i <= sIdentifiers.Length - 1; i++)
            {
                // Finds the first occurrence of the key followed by = and a quoted value ending in
                // ";, ignoring case; with Singleline the lazy parts may cross line breaks. E.g.
                // fontsize = "12"; matches for FontSize.
                Regex r1 = new Regex(sIdentifiers[i] + ".*?=.*?\".*?\";", RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Singleline);
                Match m = r1.Match(sTextLine);
                string sLocMatch = m.ToString();
                if (sLocMatch.Length > 0)
                {
                    // Takes the first quoted run in that match and strips the quotes, so Text =
                    // "Hi"; yields Hi; a whitespace-only value leaves the slot null.
                    r1 = new Regex("\".*?\"", RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    m = r1.Match(sLocMatch);
                    sLocMatch = m.ToString().Trim(cQuote);
                    if (sLocMatch.Trim() != "")
                    { sParts[i] = sLocMatch; }
                }
            }

            //convert the various identifier types to something usable
            if (sParts[0] != null)
            { r.Text = sParts[0].Trim(); }
            if (sParts[1] != null)
            {
                string sLocPath = sParts[1].Trim();
                // The path is tried first as a file, then as an embedded resource through
                // Bitmap(Type, string), which looks the name up in the parent form type's assembly
                // under that type's namespace; any failure leaves Picture null.
                if (File.Exists(sLocPath) == true)
                {
                    try
                    {
                        r.Picture = new Bitmap(sLocPath);
                    }
                    catch { }
                }
                if (r.Picture == null)
                {
                    try
                    {
                        // A null ParentForm throws here; the catch turns that into no picture.
                        r.Picture = new Bitmap(this.ParentForm.GetType(), sLocPath);
                    }
                    catch
                    {
                        r.Picture = null;
                    }
                }
            }
            if (sParts[2] != null)
            {
               string sLocPath = sParts[2].Trim();
                // Same file-then-resource lookup as Picture, for the small icon drawn beside the
                // text.
                if (File.Exists(sLocPath) == true)
                {
                    try
                    {
                        r.Image = new Bitmap(sLocPath);
                    }
                    catch { }
                }
                if (r.Image == null)
                {
                    try
                    {
                        r.Image = new Bitmap(this.ParentForm.GetType(), sLocPath);
                    }
                    catch
                    {
                        r.Image = null;
                    }
                }
            }
            if (sParts[3] != null)
            {
                // Any value other than center or right, in any letter case, gives Left.
                switch (sParts[3].Trim().ToLower())
                {
                    case "center":
                        r.Alignment = ItemAlign.Center;
                        break;
                    case "right":
                        r.Alignment = ItemAlign.Right;
                        break;
                    default:
                        r.Alignment = ItemAlign.Left;
                        break;
                }
            }
            if (sParts[4] != null)
            {
                switch (sParts[4].Trim().ToLower())
                {
                    case "right":
                        r.ImageAlignment = ImageAlign.Right;
                        break;
                    default:
                        r.ImageAlignment = ImageAlign.Left;
                        break;
                }
            }
            if (sParts[6] != null)
            {
                // Resolved by Color.FromName, e.g. Red or ControlText.
                r.Color = System.Drawing.Color.FromName(sParts[6].Trim());
            }

            FontStyle fontStyle = FontStyle.Regular;
            if (sParts[8] != null)
            {
                // Style letters are checked case-sensitively and combined, so "BU" gives bold
                // underline, while lowercase letters are ignored.
                if (sParts[8].Trim().Contains("B") == true)
                { fontStyle = fontStyle | FontStyle.Bold; }
                if (sParts[8].Trim().Contains("I") == true)
                { fontStyle = fontStyle | FontStyle.Italic; }
                if (sParts[8].Trim().Contains("S") == true)
                { fontStyle = fontStyle | FontStyle.Strikeout; }
                if (sParts[8].Trim().Contains("U") == true)
                { fontStyle = fontStyle | FontStyle.Underline; }
            }

            float fSize = 8;
            if (sParts[7] != null)
            {
                try
                {
                    // Parsed as a decimal with the current culture; a size that cannot be parsed
                    // keeps the default of 8 points.
                    fSize = Convert.ToSingle(Convert.ToDecimal(sParts[7].Trim()));
                }
                catch { }
            }

            // Without a FontName key the item uses the host control's font family, not the Tahoma
            // default of ScrollItem.
            string sFontName = this.Font.Name;
            if (sParts[5] != null)
            {
                sFontName = sParts[5].Trim();
            }
            r.Font = new Font(sFontName, fSize, fontStyle);
            // A missing IsSpace converts to 0; a non-numeric one throws, and the caller's
            // per-block catch then skips the item.
            r.IsSpace = Convert.ToInt32(sParts[9]);

            // An item with only an icon and no text, picture or spacing is dropped.
            if (r.Text == "" && r.Picture == null && r.IsSpace < 1)
            {
                return null;
            }

            return r;
        }

        /// <summary>
        /// Loads items from an embedded resource or a file. Returns 0 on success, 1 when neither
        /// exists, 2 for empty input or no usable blocks, and -1 on any other exception.
        /// </summary>
        private int LoadText(string sResource)
        {
            // Each non-greedy {...} block becomes one item; text outside braces is ignored.
            String re1 = "{.*?}";

            try
            {
                Assembly asmCurrent = Assembly.GetAssembly(this.ParentForm.GetType());
                // The name is tried first as AssemblyName.Resource in the parent form's assembly,
                // e.g. MyApp.credits.txt; only if that is missing is it used as a file path.
                Stream cDataStream = asmCurrent.GetManifestResourceStream(asmCurrent.GetName().Name + "." + sResource);
                if ((cDataStream == null) && (File.Exists(sResource) == true))
                {
                    cDataStream = new FileStream(sResource, FileMode.Open, FileAccess.Read,
                        FileShare.None, 512, false);
                }
                // In the not-found and empty-stream cases the message item is appended to whatever
                // list is already loaded, whereas a successful read replaces the list.
                if (cDataStream == null)
                {
                    //unable to find the source data (file/resource)
                    this.cScrollItems.Add(new ScrollItem(this, this.sNoDataSourceFound));
                    return 1;
                }

                if (cDataStream.Length < 1)
                {
                    //zero length stream found
                    cDataStream.Close();
                    cScrollItems.Add(new ScrollItem(this, sDataSourceEmpty));
                    return 2;
                }

                //load the data
                this.cScrollItems = new List<ScrollItem>();
                // The list is replaced before parsing, so items from an earlier load are
                // discarded; the whole stream is read into memory in one buffer.
                Byte[] bBytes = new Byte[cDataStream.Length];
                cDataStream.Read(bBytes, 0, bBytes.Length);
                cDataStream.Close();
                // Bytes are decoded with SourceEncoding, which is UTF-8 unless changed.
                string sResult = encCurrent.GetString(bBytes);

                Regex r1 = new Regex(re1, RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Singleline);
                Match m = r1.Match(sResult);

                while (m.ToString() != "")
                {
                    try
                    {
                        // A block that throws while parsing is skipped, and the loop moves on to
                        // the next match.
                        ScrollItem sLocItem = GetScrollItemFromText(m.ToString());
                        if (sLocItem != null)
                        { cScrollItems.Add(sLocItem); }
                    }
                    catch { }//no match errors...lets just continue on...~
                    m = m.NextMatch();
                }

                // Blocks were found but none produced an item.
                if (cScrollItems.Count == 0)
                {
                    cScrollItems.Add(new ScrollItem(this, sDataSourceEmpty));
                    return 2;
                }

                return 0;
            }
            catch (Exception)
            {
                return -1;//unknown exceptions unaccounted for..
            }
        }
        #endregion

        #region "public methods"
        /// <summary>
        /// Starts the timer and then raises ScrollStart with the current counter; the counter is
        /// not reset, so scrolling resumes where StopScroll left it.
        /// </summary>
        public void StartScroll()
        {
            this.tScrollTimer.Start();
            try
            {
                dScrollStart(this, new ScrollEventArgs(ScrollEventType.First, iLoopCounter));
            }
            catch
            {
                //don't care about failed event calls
            }
        }

        /// <summary>
        /// Once the timer is stopped, later paints return before drawing anything.
        /// </summary>
        public void StopScroll()
        {
            this.tScrollTimer.Stop();
            try
            {
                dScrollStop(this, new ScrollEventArgs(ScrollEventType.EndScroll, iLoopCounter));
            }
            catch
            {
                //don't care about failed event calls
            }
        }

        /// <summary>
        /// Call this after the control sits on a form: the lookup goes through ParentForm, and a
        /// null ParentForm makes LoadText return -1.
        /// </summary>
        public int LoadScrollData(string Resource)
        {
            return this.LoadText(Resource);
        }
        #endregion
    }
}
