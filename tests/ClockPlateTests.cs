/*
 * xUnit tests that show a real ClockPlate and check two things: its painted pixels match a
 * reference drawing of the current time, and real pointer moves sent through xdotool drag it.
 * Every step pumps the message loop, so queued paint and mouse messages are handled before
 * anything is asserted.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TimeSignal.Tests
{
    public class ClockPlateTests
    {
        [Fact]
        public void PaintsTheTimeInWhiteUntilTextColorIsSet()
        {
            using (ClockPlate plate = ShownPlate())
            {
                AssertPaints(plate, Color.White);
                plate.TextColor = Color.Red;
                AssertPaints(plate, Color.Red);
            }
        }

        [Fact]
        public void DragMovesThePlateByThePointerTravelAndEveryReleaseSetsLocChenged()
        {
            using (ClockPlate plate = ShownPlate())
            {
                Point start = plate.Location;
                Pointer("mousemove " + (start.X + 40) + " " + (start.Y + 40));
                // A click with no travel between press and release is still expected to set the
                // flag.
                Pointer("click 1");
                Assert.True(plate.locChenged);

                // The flag is cleared so the next check reflects only this drag.
                plate.locChenged = false;
                Pointer("mousedown 1");
                Pointer("mousemove " + (start.X + 70) + " " + (start.Y + 60));
                Pointer("mousemove " + (start.X + 140) + " " + (start.Y + 90));
                // While the button is held, moving alone must leave the flag unset.
                Assert.False(plate.locChenged);
                Pointer("mouseup 1");
                // The press was at start+(40,40) and the release at start+(140,90), so the travel
                // is (100,50) and the plate should end at start+(100,50).
                Assert.Equal(new Point(start.X + 100, start.Y + 50), plate.Location);
                Assert.True(plate.locChenged);
            }
        }

        static ClockPlate ShownPlate()
        {
            ClockPlate plate = new ClockPlate();
            plate.TextFontName = "Arial";
            plate.TextFontSize = 24;
            plate.TextFontStyle = FontStyle.Bold;
            plate.Show();
            Pump();
            return plate;
        }

        // Compares the plate's own paint with the current HH:mm drawn in its font and the given colour.
        static void AssertPaints(ClockPlate plate, Color color)
        {
            using (Font font = new Font(plate.TextFontName, plate.TextFontSize, plate.TextFontStyle))
            using (Brush brush = new SolidBrush(color))
            using (Bitmap painted = new Bitmap(plate.Width, plate.Height))
            using (Bitmap drawn = new Bitmap(plate.Width, plate.Height))
            using (Graphics graphics = Graphics.FromImage(drawn))
            {
                string time;
                // Reading the time again after the capture catches a minute rollover; if the two
                // readings differ, the capture is retaken so the text and the bitmap agree.
                do
                {
                    time = DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture);
                    plate.DrawToBitmap(painted, new Rectangle(Point.Empty, plate.Size));
                } while (time != DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture));
                // Pixels inside the text box that no glyph covers must match this indigo, so the
                // plate's background there is expected to be indigo too.
                graphics.Clear(Color.Indigo);
                graphics.DrawString(time, font, brush, 0, 0);
                // Only the measured box from the origin is compared, so the plate is expected to
                // draw the time at 0,0.
                Size size = graphics.MeasureString(time, font).ToSize();
                for (int x = 0; x < size.Width; x++)
                    for (int y = 0; y < size.Height; y++)
                        Assert.Equal(drawn.GetPixel(x, y), painted.GetPixel(x, y));
            }
        }

        // The plate reads Control.MousePosition, so the pointer really moves, driven by xdotool.
        static void Pointer(string action)
        {
            // WaitForExit lets the pointer event reach the window before pumping starts.
            Process.Start("xdotool", action).WaitForExit();
            Pump();
        }

        static void Pump()
        {
            // Twenty rounds of 10 ms give messages about 200 ms to arrive and be handled.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
