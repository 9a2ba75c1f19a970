/*
 * Holds the main window's state: USB device lookup fields checked against a fixed vendor and
 * product ID, connection and validity flags, an SQLite connection with a data table, and the
 * chosen file's details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using Be.Windows.Forms;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public DB9 db9;
        USBClass USBPort;
        List<USBClass.DeviceProperties> ListOfUSBDeviceProperties;
        /// <summary>
        /// Starts false, as do the three validity flags below.
        /// </summary>
        bool MyUSBDeviceConnected = false;
        bool IsVIDValid = false;
        bool IsPIDValid = false;
        bool IsMIValid = false;
        /// <summary>
        /// Compile-time constants, so matching another device means rebuilding.
        /// </summary>
        const UInt32 MyDeviceVID = 0x483;
        const UInt32 MyDevicePID = 0x5740;
        /// <summary>
        /// Stays null until a connection is opened.
        /// </summary>
        SQLiteConnection conn = null;
        DataTable prog_table;
        int st = 0;
        int end = 0;
        private string _fileName;
        public const string SoftwareName = "IOFlasher";
        public string NameDevice = "STM8S";
        public System.IO.FileInfo fi;
    }
}
