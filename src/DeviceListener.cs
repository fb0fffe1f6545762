using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CyleRex
{
    public class DeviceListenerEvent : EventArgs
    {
        private readonly Common.VidPid vidpid;
        private readonly bool connected;

        public DeviceListenerEvent(Common.VidPid vidpid, bool connected)
        {
            this.vidpid = vidpid;
            this.connected = connected;
        }

        public Common.VidPid GetVidPid()
        {
            return vidpid;
        }

        public bool IsConnected()
        {
            return connected;
        }
    }

    /// <summary>
    /// Watches HID arrival and removal for the devices added to it and raises RaiseDeviceEvent with
    /// the instance that was added.
    /// </summary>
    public class DeviceListener
    {
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        static readonly Guid GUID_DEVINTERFACE_HID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        [StructLayout(LayoutKind.Sequential)]
        struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, int Flags);

        private readonly List<Common.VidPid> devices = new List<Common.VidPid>();

        public event EventHandler<DeviceListenerEvent> RaiseDeviceEvent;

        public void AddDevice(Common.VidPid vidpid)
        {
            devices.Add(vidpid);
        }

        public void Start(IntPtr handle)
        {
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            filter.dbcc_classguid = GUID_DEVINTERFACE_HID;
            IntPtr buffer = Marshal.AllocHGlobal(filter.dbcc_size);
            Marshal.StructureToPtr(filter, buffer, false);
            RegisterDeviceNotification(handle, buffer, DEVICE_NOTIFY_WINDOW_HANDLE);
            Marshal.FreeHGlobal(buffer);
        }

        public void Process(ref Message m)
        {
            if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero)
            {
                return;
            }
            int evt = m.WParam.ToInt32();
            if ((evt != DBT_DEVICEARRIVAL && evt != DBT_DEVICEREMOVECOMPLETE) || Marshal.ReadInt32(m.LParam, 4) != DBT_DEVTYP_DEVICEINTERFACE)
            {
                return;
            }
            // The name reads like \\?\HID#VID_1A2B&PID_0527#...
            string name = Marshal.PtrToStringUni(IntPtr.Add(m.LParam, 28)).ToUpperInvariant();
            foreach (Common.VidPid vidpid in devices)
            {
                if (name.Contains("VID_" + vidpid.vid.ToUpperInvariant()) && name.Contains("PID_" + vidpid.pid.ToUpperInvariant()))
                {
                    vidpid.connected = evt == DBT_DEVICEARRIVAL;
                    RaiseDeviceEvent?.Invoke(this, new DeviceListenerEvent(vidpid, vidpid.connected));
                    return;
                }
            }
        }
    }
}
