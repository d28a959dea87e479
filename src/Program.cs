/*
 * Builds the clock plate from four appSettings entries for its font name, size, style and text
 * colour, starts a one-second timer that repaints it, then runs it as the application's main form.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TimeSignal
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ClockPlate plate = new ClockPlate();
            plate.TextFontName = ConfigurationManager.AppSettings["TextFontName"];
            // InvariantCulture makes the size parse with a dot as the decimal separator, so "24.5"
            // reads the same on every locale.
            plate.TextFontSize = float.Parse(ConfigurationManager.AppSettings["TextFontSize"], CultureInfo.InvariantCulture);
            // FontStyle is a flags enum, so Enum.Parse also accepts a comma list such as "Bold,
            // Italic".
            plate.TextFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), ConfigurationManager.AppSettings["TextFontStyle"]);
            plate.TextColor = ColorTranslator.FromHtml(ConfigurationManager.AppSettings["TextColor"]);

            // Repainting every second keeps the shown minute in step with the clock.
            Timer timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += delegate { plate.Invalidate(); };
            timer.Start();

            Application.Run(plate);
        }
    }
}
