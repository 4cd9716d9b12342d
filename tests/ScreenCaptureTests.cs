using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using C.Tools;
using Xunit;

namespace Tests
{
    public class ScreenCaptureTests
    {
        /// <summary>
        /// The colour is fully opaque so captured pixels match exactly.
        /// </summary>
        private static readonly Color Known = Color.FromArgb(255, 0, 128, 255);

        private static Form ShowForm()
        {
            // The borderless form is placed at a fixed spot, so its whole client area shows the
            // known colour.
            Form form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                Location = new Point(50, 60),
                Size = new Size(120, 90),
                BackColor = Known
            };
            form.Show();
            // Messages are pumped for about 400 ms so the form is painted before the screen is
            // read.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return form;
        }

        private static void AssertAllKnown(Bitmap capture)
        {
            // A 40x30 area from (10,10) lies fully inside the 120x90 form.
            Assert.Equal(new Size(40, 30), capture.Size);
            for (int x = 0; x < capture.Width; x++)
            {
                for (int y = 0; y < capture.Height; y++)
                {
                    Assert.Equal(Known.ToArgb(), capture.GetPixel(x, y).ToArgb());
                }
            }
        }

        [Fact]
        public void CutImageWithoutDllCopiesTheScreen()
        {
            using (Form form = ShowForm())
            {
                // CutImageWithoutDll takes screen coordinates; CutImageWithDll takes coordinates
                // inside the window.
                Point corner = form.PointToScreen(new Point(10, 10));
                AssertAllKnown(ImageClass.CutImageWithoutDll(corner.X, corner.Y, 40, 30));
            }
        }

        [Fact]
        public void CutImageWithDllCopiesTheWindow()
        {
            using (Form form = ShowForm())
            {
                AssertAllKnown(ImageClass.CutImageWithDll(form.Handle, 10, 10, 40, 30));
            }
        }
    }
}
