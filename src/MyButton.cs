using System.Drawing;
using System.Windows.Forms;

namespace CustomerFirmwareUpdater
{
    /// <summary>
    /// A button that, with EnabledSet, still draws its text in ForeColor over its background image
    /// while disabled, instead of the system grey.
    /// </summary>
    public class MyButton : Button
    {
        public bool EnabledSet { get; set; }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (EnabledSet && !Enabled)
            {
                Graphics g = pevent.Graphics;
                if (BackgroundImage != null)
                {
                    g.DrawImage(BackgroundImage, ClientRectangle);
                }
                else
                {
                    g.Clear(BackColor);
                }
                TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
