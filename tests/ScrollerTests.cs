/*
 * Tests the scroller by hosting it in a 200×200 form, loading rows from temp files or an embedded
 * resource, and pumping events until a chosen Scroll tick, then checking the captured frame. Ink
 * reduces a frame to the bounding box of pixels that pass a colour test, so assertions compare
 * where rows sit rather than exact pixels. Other tests check load result codes, one-pixel-per-tick
 * movement, wrap-around, the speed change event, and start and stop events.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using alvivik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HostForm : Form
{
    public AdvScroller cScroller = new AdvScroller();

    /// <summary>
    /// The form is shown at once, so the scroller can tick and draw without a separate message
    /// loop.
    /// </summary>
    public HostForm()
    {
        ClientSize = new Size(200, 200);
        cScroller.Dock = DockStyle.Fill;
        Controls.Add(cScroller);
        Show();
    }
}

public class ScrollerTests
{
    /// <summary>
    /// Each call makes a new temp file, so tests never share row data.
    /// </summary>
    private static string NewFile(string sText)
    {
        string sPath = Path.GetTempFileName();
        File.WriteAllText(sPath, sText);
        return sPath;
    }

    // Scrolls one pixel a millisecond until bDone says so, for 20 seconds at the most.
    private static void ScrollUntil(AdvScroller cScroller, Func<bool> bDone)
    {
        cScroller.Speed = 1;
        cScroller.StartScroll();
        DateTime dEnd = DateTime.Now.AddSeconds(20);
        while (!bDone() && DateTime.Now < dEnd)
        { Application.DoEvents(); }
        cScroller.StopScroll();
    }

    // Runs the scroller until its Scroll event reports iTicks, and draws that frame.
    private static Bitmap Frame(HostForm fHost, int iTicks)
    {
        // The bitmap matches the control's current size, which is 200×200 in a HostForm.
        AdvScroller cScroller = fHost.cScroller;
        Bitmap bFrame = new Bitmap(cScroller.Width, cScroller.Height);
        bool bDone = false;
        AdvScroller.ScrollEventHandler hTick = (o, e) =>
        {
            // bDone guards the capture, because DoEvents may deliver more ticks before the loop
            // checks bDone. That keeps a later matching tick, such as one after wrap-around, from
            // redrawing the frame.
            if (e.NewValue == iTicks && !bDone)
            {
                cScroller.DrawToBitmap(bFrame, new Rectangle(0, 0, bFrame.Width, bFrame.Height));
                bDone = true;
            }
        };
        cScroller.Scroll += hTick;
        ScrollUntil(cScroller, () => bDone);
        cScroller.Scroll -= hTick;
        // Fails when the 20-second limit ends scrolling before tick iTicks is reported.
        Assert.True(bDone);
        return bFrame;
    }

    // Rows and columns holding pixels that pass the test, as a bounding box.
    private static Rectangle Ink(Bitmap bFrame, Func<Color, bool> fMatch)
    {
        // iRight stays -1 when no pixel matches, which selects Rectangle.Empty below.
        int iLeft = int.MaxValue, iTop = int.MaxValue, iRight = -1, iBottom = -1;
        for (int x = 0; x < bFrame.Width; x++)
        {
            for (int y = 0; y < bFrame.Height; y++)
            {
                if (fMatch(bFrame.GetPixel(x, y)))
                {
                    iLeft = Math.Min(iLeft, x); iRight = Math.Max(iRight, x);
                    iTop = Math.Min(iTop, y); iBottom = Math.Max(iBottom, y);
                }
            }
        }
        // The +1 makes right and bottom exclusive, so one match at (5,7) gives a 1×1 box at 5,7.
        return iRight < 0 ? Rectangle.Empty : Rectangle.FromLTRB(iLeft, iTop, iRight + 1, iBottom + 1);
    }

    /// <summary>
    /// Each test checks channel thresholds instead of exact colours, so any pixel strong in one
    /// channel and weak in the others counts.
    /// </summary>
    private static bool Red(Color c) { return c.R > 150 && c.G < 100 && c.B < 100; }
    private static bool Blue(Color c) { return c.B > 150 && c.R < 100 && c.G < 100; }
    private static bool Dark(Color c) { return c.R < 100 && c.G < 100 && c.B < 100; }

    [Fact]
    public void LoadsRowsFromFileAndDrawsThemAligned()
    {
        using (HostForm fHost = new HostForm())
        {
            string sFile = NewFile(
                "{ Text = \"WWW\"; FontColor = \"Red\"; FontSize = \"14\"; ItemAlign = \"Right\"; }\n" +
                "{ IsSpace = \"40\"; }\n" +
                "{ Text = \"WWW\"; FontColor = \"Blue\"; FontStyle = \"B\"; ItemAlign = \"Left\"; }\n");
            // A return of 0 means the three blocks loaded. The IsSpace block becomes a 40-pixel
            // gap row.
            Assert.Equal(0, fHost.cScroller.LoadScrollData(sFile));
            Bitmap bFrame = Frame(fHost, 150);
            Rectangle rRed = Ink(bFrame, Red);
            Rectangle rBlue = Ink(bFrame, Blue);
            // In the 200-pixel-wide control, the right-aligned row must lie wholly in the right
            // half and the left-aligned row in the left half.
            Assert.True(rRed.Left > 100 && rRed.Right <= 200, "right row " + rRed);
            Assert.True(rBlue.Left >= 0 && rBlue.Right < 100, "left row " + rBlue);
            Assert.True(rBlue.Top > rRed.Bottom + 40, "rows in order with the gap " + rRed + rBlue);
            // A second load into the same scroller also succeeds.
            Assert.Equal(0, fHost.cScroller.LoadScrollData(NewFile("{ Text = \"+1\"; }")));
        }
    }

    [Fact]
    public void LoadsRowsFromEmbeddedResource()
    {
        using (HostForm fHost = new HostForm())
        {
            // No file named rows.txt is created, so the rows come from a resource built into the
            // assembly.
            Assert.Equal(0, fHost.cScroller.LoadScrollData("rows.txt"));
            Rectangle rText = Ink(Frame(fHost, 60), Dark);
            Assert.True(rText.Left > 20 && rText.Right < 180, "centred row " + rText);
        }
    }

    [Fact]
    public void ReportsMissingAndEmptySourcesWithMessageRows()
    {
        // A scroller with no host form gets -1 even for the source the hosted test loads.
        Assert.Equal(-1, new AdvScroller().LoadScrollData("rows.txt"));
        using (HostForm fHost = new HostForm())
        {
            fHost.cScroller.NoDataSourceFoundMsg = "MISSING";
            // A missing source gives 1 and an empty one gives 2. In both cases the set message
            // appears as a dark row.
            Assert.Equal(1, fHost.cScroller.LoadScrollData("no such file.txt"));
            Assert.NotEqual(Rectangle.Empty, Ink(Frame(fHost, 60), Dark));
        }
        using (HostForm fHost = new HostForm())
        {
            fHost.cScroller.DataSourceEmptyMsg = "EMPTY";
            Assert.Equal(2, fHost.cScroller.LoadScrollData(NewFile("")));
            Assert.NotEqual(Rectangle.Empty, Ink(Frame(fHost, 60), Dark));
        }
    }

    [Fact]
    public void DropsBlocksWithoutRowsAndKeepsBadFontSize()
    {
        using (HostForm fHost = new HostForm())
        {
            fHost.cScroller.DataSourceEmptyMsg = "";
            // The block with no Text and the block whose IsSpace is not a number both yield no
            // row, so the source counts as empty. An empty message then leaves the frame blank.
            Assert.Equal(2, fHost.cScroller.LoadScrollData(NewFile("{ FontName = \"Arial\"; }\n{ Text = \"X\"; IsSpace = \"wide\"; }")));
            Assert.Equal(Rectangle.Empty, Ink(Frame(fHost, 60), Dark));
        }
        using (HostForm fHost = new HostForm())
        {
            // An unreadable FontSize still loads the row, returning 0.
            Assert.Equal(0, fHost.cScroller.LoadScrollData(NewFile("{ Text = \"X\"; FontSize = \"big\"; }")));
        }
    }

    [Fact]
    public void ScrollsOnePixelPerTickWrapsAndDrawsNothingWhileStopped()
    {
        using (HostForm fHost = new HostForm())
        {
            fHost.cScroller.LoadScrollData(NewFile("{ Text = \"WWW\"; FontColor = \"Red\"; }"));
            Rectangle rFirst = Ink(Frame(fHost, 50), Red);
            Rectangle rNext = Ink(Frame(fHost, 51), Red);
            // One tick later the row sits exactly one pixel higher.
            Assert.Equal(rFirst.Top - 1, rNext.Top);
            Bitmap bStopped = new Bitmap(200, 200);
            fHost.cScroller.DrawToBitmap(bStopped, new Rectangle(0, 0, 200, 200));
            // After ScrollUntil stops the scroller, nothing red is drawn.
            Assert.Equal(Rectangle.Empty, Ink(bStopped, Red));

            int iLast = 0;
            bool bWrapped = false;
            // A NewValue lower than the previous one shows that the position has wrapped back.
            fHost.cScroller.Scroll += (o, e) => { bWrapped |= e.NewValue < iLast; iLast = e.NewValue; };
            ScrollUntil(fHost.cScroller, () => bWrapped);
            Assert.True(bWrapped);
        }
    }

    [Fact]
    public void SpeedSetsIntervalAndReportsOldAndNew()
    {
        AdvScroller cScroller = new AdvScroller();
        cScroller.Speed = 30;
        int iOld = 0, iNew = 0;
        // The handler is attached after the first set, so it sees only the change from 30 to 40.
        cScroller.ScrollSpeedChanged += (o, e) => { iOld = e.OldValue; iNew = e.NewValue; };
        cScroller.Speed = 40;
        Assert.Equal(40, cScroller.Speed);
        Assert.Equal(30, iOld);
        Assert.Equal(40, iNew);
    }

    [Fact]
    public void RaisesStartScrollAndStopEvents()
    {
        using (HostForm fHost = new HostForm())
        {
            fHost.cScroller.LoadScrollData("rows.txt");
            int iStarts = 0, iScrolls = 0, iStops = 0;
            fHost.cScroller.ScrollStart += (o, e) => iStarts++;
            fHost.cScroller.Scroll += (o, e) => iScrolls++;
            fHost.cScroller.ScrollStop += (o, e) => iStops++;
            ScrollUntil(fHost.cScroller, () => iScrolls >= 3);
            // One ScrollUntil call raises exactly one start and one stop, however many ticks pass
            // between them.
            Assert.Equal(1, iStarts);
            Assert.True(iScrolls >= 3);
            Assert.Equal(1, iStops);
        }
    }
}
