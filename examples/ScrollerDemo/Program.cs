/*
 * Fills a window with a scroller and loads its rows from the first argument, or from credits.txt
 * if there is none. It prints the load result code, then starts scrolling at speed 20 before the
 * message loop runs.
 */
using System;
using System.Windows.Forms;
using alvivik;

namespace ScrollerDemo
{
    public class DemoForm : Form
    {
        public AdvScroller cScroller = new AdvScroller();

        public DemoForm()
        {
            this.Text = "ScrollerDemo";
            cScroller.Dock = DockStyle.Fill;
            this.Controls.Add(cScroller);
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            DemoForm fDemo = new DemoForm();
            string sSource = "credits.txt";
            if (args.Length > 0)
            { sSource = args[0]; }
            // A nonzero code does not stop the demo; the tests show that a missing or empty source
            // still scrolls a message row.
            Console.WriteLine("LoadScrollData: " + fDemo.cScroller.LoadScrollData(sSource));
            fDemo.cScroller.Speed = 20;
            fDemo.cScroller.StartScroll();
            Application.Run(fDemo);
        }
    }
}
