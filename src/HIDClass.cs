using System;
using System.Runtime.InteropServices;

namespace CyleRex
{
    public static class HIDClass
    {
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetOutputReport(IntPtr HidDeviceObject, byte[] lpReportBuffer, int ReportBufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetInputReport(IntPtr HidDeviceObject, byte[] lpReportBuffer, int ReportBufferLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Opens the device by its ids given as hex text, with the report type and feature report
        /// length of the product.
        /// </summary>
        public static IntPtr OpenDevice(string vid, string pid, int outputlen, int inputlen)
        {
            return new DeviceInterface().OpenDev(Convert.ToUInt32(vid, 16), Convert.ToUInt32(pid, 16), Common.updateInfo.RptType,
                Common.updateInfo.FeatureRptLen, inputlen, outputlen);
        }
    }
}
