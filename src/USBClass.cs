using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace IOFlasher
{
    /// <summary>
    /// Finds the programmer among the USB devices and tells the main window when a USB device
    /// arrives or leaves. A device's COM port is read from its key under Enum\USB in the registry;
    /// Windows keeps the keys of every device once seen, so a device counts as present only while
    /// its port is listed.
    /// </summary>
    public class USBClass
    {
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        /// <summary>
        /// GUID_DEVINTERFACE_USB_DEVICE, the interface every USB device registers.
        /// </summary>
        static readonly Guid UsbDeviceInterface = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public char dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, ref DEV_BROADCAST_DEVICEINTERFACE notificationFilter, int flags);

        [DllImport("user32.dll")]
        static extern bool UnregisterDeviceNotification(IntPtr handle);

        public class DeviceProperties
        {
            public string COMPort { get; set; }
        }

        public class USBDeviceEventArgs : EventArgs
        {
        }

        public event EventHandler<USBDeviceEventArgs> USBDeviceAttached;
        public event EventHandler<USBDeviceEventArgs> USBDeviceRemoved;

        IntPtr notificationHandle = IntPtr.Zero;

        /// <summary>
        /// Lists the present devices with this VID and PID, with their COM port when getCOMPort is
        /// set; true when one was found. A composite device has a key per interface, ending in
        /// &amp;MI_xx: mi names the interface, and a device that is not composite has only its own key.
        /// </summary>
        public static bool GetUSBDevice(uint vid, uint pid, ref List<DeviceProperties> list, bool getCOMPort, uint? mi)
        {
            list = new List<DeviceProperties>();
            string name = string.Format("VID_{0:X4}&PID_{1:X4}", vid, pid);
            string interfaceName = mi.HasValue ? string.Format("{0}&MI_{1:X2}", name, mi.Value) : name;
            string[] present = SerialPort.GetPortNames();
            using (RegistryKey usb = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB"))
            {
                foreach (string device in usb.GetSubKeyNames())
                {
                    if (!device.Equals(name, StringComparison.OrdinalIgnoreCase) && !device.Equals(interfaceName, StringComparison.OrdinalIgnoreCase)) continue;
                    using (RegistryKey instances = usb.OpenSubKey(device))
                    {
                        foreach (string instance in instances.GetSubKeyNames())
                        {
                            using (RegistryKey parameters = instances.OpenSubKey(instance + @"\Device Parameters"))
                            {
                                string port = parameters == null ? null : parameters.GetValue("PortName") as string;
                                if (port == null || !present.Contains(port)) continue;
                                list.Add(new DeviceProperties { COMPort = getCOMPort ? port : null });
                            }
                        }
                    }
                }
            }
            return list.Count > 0;
        }

        /// <summary>
        /// Asks Windows to send the window WM_DEVICECHANGE when a USB device arrives or leaves, or
        /// stops it.
        /// </summary>
        public void RegisterForDeviceChange(bool register, IntPtr hwnd)
        {
            if (register)
            {
                DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
                filter.dbcc_size = Marshal.SizeOf(filter);
                filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
                filter.dbcc_classguid = UsbDeviceInterface;
                notificationHandle = RegisterDeviceNotification(hwnd, ref filter, DEVICE_NOTIFY_WINDOW_HANDLE);
            }
            else if (notificationHandle != IntPtr.Zero)
            {
                UnregisterDeviceNotification(notificationHandle);
                notificationHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Raises USBDeviceAttached or USBDeviceRemoved from WM_DEVICECHANGE. Windows also sends it
        /// for the COM port a device brings, which is ready after the USB device, so the window looks
        /// again then.
        /// </summary>
        public void ProcessWindowsMessage(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_DEVICECHANGE) return;
            if (wParam.ToInt64() == DBT_DEVICEARRIVAL && USBDeviceAttached != null) USBDeviceAttached(this, new USBDeviceEventArgs());
            else if (wParam.ToInt64() == DBT_DEVICEREMOVECOMPLETE && USBDeviceRemoved != null) USBDeviceRemoved(this, new USBDeviceEventArgs());
        }
    }
}
