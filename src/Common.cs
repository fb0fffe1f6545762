using System;
using System.Drawing;
using System.IO;

namespace CyleRex
{
    public static class Common
    {
        public static UpdateInfo updateInfo;

        /// <summary>
        /// A device the listener watches. The listener hands back the instance it was given, so
        /// callers compare instances.
        /// </summary>
        public class VidPid
        {
            public string vid;
            public string pid;
            public bool connected;

            public VidPid(string vid, string pid, bool connected)
            {
                this.vid = vid;
                this.pid = pid;
                this.connected = connected;
            }
        }

        public static Color lightgray = Color.LightGray;
        public static Color greendarktheme = Color.FromArgb(68, 214, 44);

        public static bool fordummy = false;
        public static bool retailfw = false;
        public static bool deviceconnected = false;
        public static bool romdevconnected = false;
        public static bool STM32FWNeedUpdate = false;
        // Only a current version read from the device turns this off.
        public static bool CXFWNeedUpdate = true;
        public static int devhwid = 0;

        public static PageIndex NextPage = PageIndex.FormUpdateFW;

        public static string resfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CXFW.resources");

        public static int logowidth = 100;
        public static int hspacebtnbottom = 30;
        public static int wspacebutton = 10;

        public static ushort FWCRC;
        // A chunk must fit between byte 4 and the checksum at byte 36 of a report.
        public const uint PACKLEN = 32;

        /// <summary>
        /// Folds data into FWCRC with CRC-16/XMODEM (polynomial 0x1021).
        /// </summary>
        public static void CalculateCheckSum(byte[] data)
        {
            foreach (byte b in data)
            {
                FWCRC ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    FWCRC = (FWCRC & 0x8000) != 0 ? (ushort)((FWCRC << 1) ^ 0x1021) : (ushort)(FWCRC << 1);
                }
            }
        }
    }
}
