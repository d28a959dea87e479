/*
 * Shows a borderless clock window that draws the current hours and minutes at its top-left corner
 * and lets the user drag it with the mouse. The indigo background is also the transparency key, so
 * only the drawn text appears on screen. The public font and color fields are read on each
 * repaint. A mouse press starts a drag, each move shifts the window by the cursor's change, and
 * release sets the location flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TimeSignal
{
    public class ClockPlate : Form
    {
        public string TextFontName;
        public float TextFontSize;
        public FontStyle TextFontStyle;
        /// <summary>
        /// Left as Color.Empty, OnPaint draws in white instead.
        /// </summary>
        public Color TextColor = Color.Empty;
        /// <summary>
        /// Set on every mouse release, even one without movement; nothing here clears it.
        /// </summary>
        public bool locChenged;
        private int StartX;
        private int StartY;
        private System.ComponentModel.IContainer components;

        public ClockPlate()
        {
            InitializeComponent();

            this.BackColor = Color.Indigo;
            // Text drawn in indigo would vanish along with the background.
            this.TransparencyKey = Color.Indigo;
            this.FormBorderStyle = FormBorderStyle.None; 
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DateTime dt = DateTime.Now;
            // At 9:05 this yields "09:05".
            string time = string.Format("{0:00}:{1:00}", dt.Hour, dt.Minute);

            Font font = new Font(this.TextFontName, this.TextFontSize, this.TextFontStyle);

            SolidBrush solidBrush;

            if (this.TextColor == Color.Empty)
            {
                solidBrush = new SolidBrush(Color.White);
            }
            else
            {
                solidBrush = new SolidBrush(this.TextColor);
            }


            e.Graphics.DrawString(time, font, solidBrush, new Point(0, 0));

            font.Dispose();
            solidBrush.Dispose();

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Screen coordinates are used because the window moves under the cursor, which would
            // skew client coordinates.
            this.StartX = Control.MousePosition.X;
            this.StartY = Control.MousePosition.Y;
            this.Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.Capture)
            {
                // Only the change since the last move is applied, then the start resets; from 100
                // to 105 the window shifts 5 pixels right.
                int xmove = Control.MousePosition.X - this.StartX;
                int ymove = Control.MousePosition.Y - this.StartY;

                this.StartX = Control.MousePosition.X;
                this.StartY = Control.MousePosition.Y;

                this.Location = new Point(this.Location.X + xmove, this.Location.Y + ymove);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.locChenged = true;
            this.Capture = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockPlate));
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(3778, 944);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ClockPlate";
            this.Text = "Form2";
            this.ResumeLayout(false);
        }
    }

    internal enum Sound
    {
        Default,
        None,
        Select,
    }
}
