/*
 * Handles the main window's startup and its connection to the device. The constructor fills in
 * default USB IDs, subscribes to USB attach and remove events and makes sure the log folder
 * exists. OnLoaded reads an optional encrypted defaults file and fills Config_Model through
 * loadConfigData. Only then does it create db9 for the device family, hook window messages for USB
 * notifications, try to connect and open the default project. Connect, Read_Serial_No and
 * Update_firmware each build a frame of header, optional payload, checksum and footer in
 * FlashBuffer.TX_Serial_Data, set State.Special_cmd_State and send the frame through db9.
 * Disconnect turns the UI off, closes the port and logs the event.
 */
using System;
using IOFlasher.Common;
using Microsoft.Win32;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;

namespace IOFlasher
{
    public partial class MainWindow
    {
        /// <summary>
        /// One adapter serves every settings load; loadConfigData gives it a new SelectCommand each
        /// time before it fills the DataSet.
        /// </summary>
        SQLiteDataAdapter adapter = new SQLiteDataAdapter();

        #region Variable Declartion
        List<string> Opt_Layout = new List<string>();
        public Paragraph paragraph = new Paragraph();
        public System.Collections.ObjectModel.ObservableCollection<Config_Model> Config_Models = null;
        public System.Windows.Data.CollectionViewSource cvs = new System.Windows.Data.CollectionViewSource();
        /// <summary>
        /// Holds the decrypted lines of the defaults file in file order, so index n is line n.
        /// loadConfigData reads fixed indexes up to 63, so the file needs at least 64 lines for
        /// that branch to finish.
        /// </summary>
        ArrayList defult_config = new ArrayList();
        OpenFileDialog openFileDialog = new OpenFileDialog();
        public StringBuilder sb = new StringBuilder();
        public string sflsname = "";
        public string sEPROMname = "";
        int counter = 0;
        public string logupdater = "";
        public string option_date_byte = "";
        /// <summary>
        /// Set once in the constructor to the per-user application data folder plus "IO Flasher\";
        /// Disconnect writes its log entries there.
        /// </summary>
        public string logfilepath = "";
        /// <summary>
        /// OnLoaded's error handler sets this false only while it writes the exception message with
        /// AddLine, then sets it back to true.
        /// </summary>
        public bool IsRichboxcolor = true;
        List<byte> configbuffer = new List<byte>();
        int u = 131072;
        string IsValue = "";
        string IsSize = "";
        string IsOnlySize = "";
        string[] addNum = new string[1];
        string path = "iinn.pow";
        #endregion Variable

        /// <summary>
        /// Everything here runs before the window is loaded. Work that needs the window handle, the
        /// settings or db9 waits for OnLoaded, which is subscribed below.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Both IDs are shown as four uppercase hex digits because USBTryMyDeviceConnection
            // parses these boxes with AllowHexSpecifier; a VID of 1155 would appear as "0483".
            VIDTextBox.Text = MyDeviceVID.ToString("X4");
            IsVIDValid = true;

            PIDTextBox.Text = MyDevicePID.ToString("X4");
            IsPIDValid = true;

            Loaded += OnLoaded;
            
            //
            // Initialize the USB Port class.
            //
            USBPort = new USBClass();
            ListOfUSBDeviceProperties = new List<USBClass.DeviceProperties>();
        
            // Both handlers fire only after OnLoaded has called RegisterForDeviceChange with the
            // window handle and WndProc has forwarded the messages.
            USBPort.USBDeviceAttached += USBPort_USBDeviceAttached;
            USBPort.USBDeviceRemoved += USBPort_USBDeviceRemoved;
            string sAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var folder = Environment.SpecialFolder.ApplicationData;
            // This local path is the application data folder and hides the field of the same name
            // inside the constructor.
            string path = Environment.GetFolderPath(folder);
            logfilepath = Path.Combine(path, "IO Flasher\\");
            
            // CreateDirectory runs only when the folder is absent, so the first run creates it and
            // later runs reuse it.
            if (!Directory.Exists(logfilepath))
                Directory.CreateDirectory(logfilepath);
        }

        /// <summary>
        /// Looks up devices by the VID and PID typed in the text boxes. It lists them in the combo
        /// box and, when id is true, takes the first device's COM port before calling Connect. The
        /// result is true when any device matched, even if Connect later fails to open the port;
        /// with no match it runs Disconnect and returns false.
        /// </summary>
        private bool USBTryMyDeviceConnection(bool id)
        {
            uint? vendorID = 0;
            bool is_this_read_serial = false;

            // The port box is cleared first, so Connect sees an empty name unless a device below
            // supplies one.
            InitializeDeviceTextBoxes();
            if (id)
            {
                is_this_read_serial = true;
            }
            // The boxes are parsed as hex; text that is not valid hex throws a FormatException
            // here, which this method does not catch.
            if (USBClass.GetUSBDevice(uint.Parse(VIDTextBox.Text, NumberStyles.AllowHexSpecifier), uint.Parse(PIDTextBox.Text, NumberStyles.AllowHexSpecifier), ref ListOfUSBDeviceProperties, is_this_read_serial, vendorID))
            {
                for (Int32 DeviceIndex = 0; DeviceIndex < ListOfUSBDeviceProperties.Count; DeviceIndex++)
                {
                    // Items are named by index, so three matches give "Device 0", "Device 1" and
                    // "Device 2".
                    FoundDevicesComboBox.Items.Add("Device " + DeviceIndex.ToString());
                }

                // With a single match there is nothing to choose, so the box is only enabled for
                // two or more devices.
                FoundDevicesComboBox.IsEnabled = (ListOfUSBDeviceProperties.Count > 1);
                FoundDevicesComboBox.SelectedIndex = 0;

                // Index 0 is safe here because GetUSBDevice reported a match, and the first match
                // is always the one used.
                if (id)
                    txbsnport.Text = ListOfUSBDeviceProperties[0].COMPort;

                Connect();
                return true;
            }
            Disconnect();
            // could not connect
            return false;
        }
       
        /// <summary>
        /// Only tries a connection while no device is marked connected. The flag follows the device
        /// lookup, not whether the port opened, and it stops later attach events from reconnecting.
        /// </summary>
        private void USBPort_USBDeviceAttached(object sender, USBClass.USBDeviceEventArgs e)
        {
            if (!MyUSBDeviceConnected)
            {
                if (USBTryMyDeviceConnection(true))
                {
                    MyUSBDeviceConnected = true;
                }
            }
        }

        /// <summary>
        /// Runs the lookup again with the configured VID and PID rather than the text boxes. Only
        /// when none of those devices remain does it clear the flag and run Disconnect, so removing
        /// some other USB device leaves the link alone.
        /// </summary>
        private void USBPort_USBDeviceRemoved(object sender, USBClass.USBDeviceEventArgs e)
        {
            if (!USBClass.GetUSBDevice(MyDeviceVID, MyDevicePID, ref ListOfUSBDeviceProperties, false, null))
            {
                // See if it was our USB device that was removed.
                MyUSBDeviceConnected = false;
                Disconnect();
            }
        }

        /// <summary>
        /// Hooked to the window source in OnLoaded. Every message goes to USBPort, which raises the
        /// attach and remove events and may set handled; the return value is always IntPtr.Zero.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            USBPort.ProcessWindowsMessage(msg, wParam, lParam, ref handled);
            return IntPtr.Zero;
        }

        private void InitializeDeviceTextBoxes()
        {
            txbsnport.Text = string.Empty;
        }

        /// <summary>
        /// Opens the serial port named in txbsnport and sends the read-flasher-type query. That
        /// query is a four-byte header with no address or data, followed by a checksum and the
        /// footer. The reply is handled elsewhere, keyed by State.Special_cmd_State, which is set
        /// before sending.
        /// </summary>
        private void Connect()
        {
            try
            {
                // The window stays disabled after the query is sent, until the reply enables it
                // again; a port that does not open, or a failure, enables it here.
                main_win.IsEnabled = false;
                if(txbsnport.Text != "")
                 {
                    // The port name is only assigned when it differs, so reconnecting to the same
                    // port keeps db9's existing setting.
                    if (db9.PortName != txbsnport.Text)
                        db9.PortName = txbsnport.Text;

                    if (db9.OpenPort())
                    {
                        Config_Model.IsOk = true;
                        // All seventeen buttons are enabled as soon as the port opens, before any
                        // reply has arrived.
                        Enable_Disable_Button(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true,true);

                        IOFlasher_Timer.Prog_Btn_Pressed = false;
                        State.Special_cmd_State = (int)Special_CMD_Type.ReadIO_FlasherCMD;
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        // Command type and ID fill the last two header slots; the first two are
                        // the fixed header bytes shared by every frame in this file.
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.RD_IO_FLASHER_TYPE;

                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        // The checksum covers everything queued so far, here the header only. It
                        // is appended after it and then followed by the footer, so the footer is
                        // not part of the sum.
                        byte cs = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(cs);
                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                        // Special_cmd marks this send as a special command, and
                        // State.Special_cmd_State above names which one it is.
                        db9.Special_cmd = true;
                        db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                    }
                    else main_win.IsEnabled = true;
                }
            }
            catch
            {
                main_win.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sends the read-serial-number query with the same frame layout as Connect and state 10.
        /// If the port does not open nothing is sent, and any exception is swallowed, so the caller
        /// gets no sign of failure.
        /// </summary>
        public void Read_Serial_No()
        {
            try
            {
                if (db9.OpenPort())
                {
                    IOFlasher_Timer.Prog_Btn_Pressed = false;
                    State.Special_cmd_State = 10;
                    FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                    FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                    FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                    FlashBuffer.header[3] = DB9.CMD_ID.Read_Serial_Number;

                    FlashBuffer.TX_Serial_Data.Clear();
                    FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                    byte cs = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                    FlashBuffer.TX_Serial_Data.Add(cs);
                    FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                    db9.Special_cmd = true;
                    db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the whole firmware image from EncyptedFile.ioap in the application folder in a
        /// single data-only frame. The frame holds the header, a four-byte length, the file bytes,
        /// a checksum over all of those and the footer. State 11 is set before sending, and a
        /// missing file or a port error is swallowed by the catch.
        /// </summary>
        public void Update_firmware()
        {
             
            try
            {
                if (db9.OpenPort())
                {                  
                    Config_Model.Updatefirmware_Buff = File.ReadAllBytes(clsCommon.AppPath("EncyptedFile.ioap"));
                    List<byte> Update_firmware_File_Bytes = new List<byte>();
                    FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                    FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                    FlashBuffer.header[2] = DB9.CMDTYPE.CMD_DATA_ONLY;
                    FlashBuffer.header[3] = DB9.CMD_ID.Update_firmware_cmd;
                    byte[] FileLen_Byte = new byte[4];
                    // BitConverter gives the bytes least significant first on little-endian
                    // machines. The swap below sends the length most significant first, so 70000
                    // (0x00011170) goes out as 00 01 11 70.
                    byte[] FileLenbay = BitConverter.GetBytes(Convert.ToInt32(Config_Model.Updatefirmware_Buff.ToArray().Length));
                    FileLen_Byte[0] = FileLenbay[3];
                    FileLen_Byte[1] = FileLenbay[2];
                    FileLen_Byte[2] = FileLenbay[1];
                    FileLen_Byte[3] = FileLenbay[0];
                    IOFlasher_Timer.Prog_Btn_Pressed = false;
                    State.Special_cmd_State = 11;
                    FlashBuffer.TX_Serial_Data.Clear();
                    FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                    FlashBuffer.TX_Serial_Data.AddRange(FileLen_Byte);
                    FlashBuffer.TX_Serial_Data.AddRange(Config_Model.Updatefirmware_Buff);
                    // Here the checksum also covers the length and the whole image, so its cost
                    // grows with the file size.
                    byte cs = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);

                    FlashBuffer.TX_Serial_Data.Add(cs);
                    FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                    db9.Special_cmd = true;
                    db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns every control off, resets the progress bar and closes the link. The closing,
        /// logging and indicator update run only when the status text is not already
        /// "Disconnected", so repeated calls log once.
        /// </summary>
        private void Disconnect()
        {
            Enable_Disable_Button(false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false,false);
            btnCurrentTb.IsEnabled = false;

            Config_Model.IsOk = true;
            Pgbar.Value = 0;

            try
            {

                // If any one of the three values is null, all three are replaced with a single
                // space, so the title line below never calls Replace on null.
                if (Config_Model.Real_Device_Type == null || Config_Model.Real_Version_No == null || Config_Model.Proj_NAME == null)
                {
                    Config_Model.Real_Version_No = " ";
                    Config_Model.Real_Device_Type = " ";
                    Config_Model.Proj_NAME = " ";
                }
                // Spaces are stripped from the project name, so the single-space placeholder gives
                // an empty title.
                Application.Current.MainWindow.Title = Config_Model.Proj_NAME.Replace(" ", "");

                if (txbststus.Text != "Disconnected")
                {   
                    txbststus.Text = "Disconnected";
                    db9.ClosePort();
                    ellipSign.Fill = new SolidColorBrush(Colors.OrangeRed);
                    InitializeDeviceTextBoxes();
                    DateTime t = DateTime.Now;
                    t = DateTime.Now;
                    // The status line, the byte dump and the log-file entry all use the same
                    // timestamp t.
                    AddLine("[ " + t + " ]     " + txbststus.Text);
                    // Copies the first rxtx_Check_count bytes of db9's check buffer.
                    // BitConverter.ToString prints them as dash-separated hex such as "AA-01-FF".
                    byte[] Data = clsCommon.fromLoc(db9.rxtx_Check_byte, 0, db9.rxtx_Check_count);
                    AddLine(BitConverter.ToString(Data));
                    clsFile.LogWrite("[ " + t + " ]    " + txbststus.Text, logfilepath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs once the window has a handle. It loads settings, creates db9 and registers for USB
        /// notifications, in that order: db9 needs the device family from the settings, and
        /// registration needs the HwndSource. Any exception leaves the whole window disabled and
        /// shows only the message.
        /// </summary>
        public void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            try
            {
                Config_Model.IsAdvanceEnable = false;

                #region Check File Config
                // clsCommon.IsFile records whether the defaults file exists; loadConfigData uses
                // it to pick the file or the database as its source.
                if (!File.Exists(clsCommon.AppPath(clsCommon.Default_File_name)))
                {
                    clsCommon.IsFile = false;
                }
                else
                {
                    clsCommon.IsFile = true;

                    string[] lines = File.ReadAllLines(clsCommon.AppPath(clsCommon.Default_File_name));
                    ArrayList temp = new ArrayList();
                    foreach (string line in lines)
                    {
                        temp.Clear();
                        // Each line is a hex string turned into bytes. Flattening through temp
                        // yields that one array unchanged.
                        temp.Add(ConfigurationCMD.StringToByteArray(line));
                        var data = temp.Cast<byte[]>().SelectMany(a => a).ToArray();
                        // Decrypt the file  
                        var Decrypted_content = IOFlasher.Common.clsSecurity.Decrypt(data);
                        // Encoding.Default decodes with the system's default code page, so the
                        // file's text is read in whatever encoding that is.
                        string str = System.Text.Encoding.Default.GetString(Decrypted_content);
                        defult_config.Add(str);
                    }
                } 
                #endregion

                // Must come before the DB9 constructor, which takes G_DEVICE_FAMILY_NAME from the
                // settings it fills.
                loadConfigData();
                db9 = new DB9(Config_Model.G_DEVICE_FAMILY_NAME);
                var source = PresentationSource.FromVisual(this) as HwndSource;

                #region USB Registration
                // The hook has to be added before registering, or the device-change messages would
                // not reach USBPort.
                source.AddHook(WndProc);
                USBPort.RegisterForDeviceChange(true, source.Handle);

                // Tries the device once at startup. The flag is then set false whatever the
                // result, so the next attach event tries again.
                USBTryMyDeviceConnection(true);
                MyUSBDeviceConnected = false;
                #endregion

                #region Declaration of Variables

                Config_Model.Check_Save = false;
                Config_Model.IsProjectOpen = true;
                Config_Model.Check_option_data = false;
                txbSavemessage.Text = "Ready !";
                chkoptbox.IsChecked = true;
                #endregion

                #region DB

                // Only the STM8 and STM32 families open a project; any other family name skips
                // both branches.
                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                {

                    #region Open File
                    Open_Project_Defualt();
                    #endregion Open File
                    #region Device Information
                    btnMonitor.IsEnabled = false;
                    tbitmFlash.IsSelected = true;
                    // option_date_byte was filled by loadConfigData from the Opt_byte_string
                    // column.
                    Config_Model.Option_byte_text_data = this.option_date_byte;
                    string s = Config_Model.Option_byte_text_data;
                    #endregion
                }
                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                {
                    // The flash-address panel stays usable only when the edit checkbox is ticked.
                    if (chkenableedit.IsChecked == false) stpFlsadrs.IsEnabled = false;
                    
                    Open_Project_Defualt();
                    ReadMyFile(cbflsadrs);
                }

                LogClear();
                logupdater = "Data Time:" + DateTime.Now;

                #endregion
            }
            catch (Exception ex)
            {
                IsRichboxcolor = false;
                main_win.IsEnabled = false; 
                AddLine(ex.Message);
                IsRichboxcolor = true;
            }
        }

        #region Functions
        /// <summary>
        /// Opens the SQLite connection, reads ConfigSetting and copies row 0 into Config_Model. If
        /// the defaults file exists, most values come from its fixed line positions instead of the
        /// table. It then prepares family-specific data: the STM8 configuration buffer, or the
        /// STM32 bootloader bytes.
        /// </summary>
        private void loadConfigData()
        {
            setConnection();
            string sql;
            sql = "Select * From ConfigSetting";
            try
            {
                conn.Open();

                DataSet data = new DataSet();
                DataTable dt = new DataTable();
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);

                adapter.SelectCommand = cmd;
                adapter.Fill(data, "ConfigSetting");

                dt = data.Tables["ConfigSetting"];
                // Only the first row is read; other rows in ConfigSetting are ignored.
                int i = 0;
                if (clsCommon.IsFile)
                {

                    Config_Model.G_MCU_NAME = defult_config[0].ToString();
                    Config_Model.G_DEVICE_FAMILY_NAME = defult_config[1].ToString();
                    Config_Model.G_DEVICE_PART_NO = defult_config[2].ToString();
                    Config_Model.LopEnable = defult_config[3].ToString();
                                        
                    Config_Model.Loctxt = defult_config[5].ToString();
                    Config_Model.SnEnable = defult_config[6].ToString();
                                        
                    Config_Model.SnMemAddress = defult_config[8].ToString();
                    Config_Model.SnIncrement = defult_config[9].ToString();
                    Config_Model.SnSerialBase = defult_config[10].ToString();
                    Config_Model.PSEnable = defult_config[11].ToString();
                                       
                    Config_Model.PSSupplyP = defult_config[13].ToString();
                    Config_Model.PSDelayBefore = defult_config[14].ToString();
                    Config_Model.PDDealyAfter = defult_config[15].ToString();
                    Config_Model.POFlashMem = defult_config[16].ToString();
                    Config_Model.POEEPROMMem = defult_config[17].ToString();
                    Config_Model.POOptionByte = defult_config[18].ToString();
                    Config_Model.PPCEBP = defult_config[19].ToString();
                    Config_Model.PPVAP = defult_config[20].ToString();
                    Config_Model.PRRBP = defult_config[21].ToString();
                    Config_Model.PRSAP = defult_config[22].ToString();                    
                    Config_Model.MCUDEVICE = defult_config[24].ToString();
                    Config_Model.MCUTYPE = defult_config[25].ToString();
                    Config_Model.MCUBLOCKSIZE = defult_config[26].ToString();
                    Config_Model.FLASHADDRESS = defult_config[27].ToString();
                    Config_Model.FLASHSIZE = defult_config[28].ToString(); 
                    Config_Model.EEPROMADDRESS = defult_config[29].ToString();
                    Config_Model.EEPROMSIZE = defult_config[30].ToString();
                    Config_Model.OPTIONBYTEADDRESS = defult_config[31].ToString();
                    Config_Model.OPTIONSIZE = defult_config[32].ToString();
                    Config_Model.PMOnline = defult_config[33].ToString();                    
                    Config_Model.DEVICEID_DB = defult_config[37].ToString();
                    Config_Model.DEVICEID_ADDR_DB = defult_config[38].ToString();                    
                    Config_Model.PROGSAVE = defult_config[39].ToString();                  
                    Config_Model.G_DEVICE_PART_ID = defult_config[40].ToString();                    
                    Config_Model.RAMADDRESS = defult_config[41].ToString();                    
                    Config_Model.RAMSIZE = defult_config[42].ToString();                
                    Config_Model.Def_FlashAdrs = defult_config[43].ToString();
                    Config_Model.Def_EEPROMAdrs = defult_config[44].ToString();
                    Config_Model.Def_OptionAdrs = defult_config[45].ToString();
                    Config_Model.Def_Flash_size = defult_config[46].ToString(); 
                    Config_Model.Def_EEPRO_size = defult_config[47].ToString();
                    Config_Model.Def_Option_size = defult_config[48].ToString();                    
                    Config_Model.Verify_Device_ID = defult_config[49].ToString();
                    Config_Model.Comm_Protocol = defult_config[50].ToString();
                    Config_Model.Comm_Protocol_Speed = defult_config[51].ToString();
                    Config_Model.SAVEBLOCKNUMBER = defult_config[52].ToString();
                    Config_Model.Unprotect_B4_Prog = defult_config[53].ToString();
                    Config_Model.Mfg_Data_Enable = defult_config[54].ToString();
                    Config_Model.Mfg_Data_Addr = defult_config[55].ToString();
                    Config_Model.Mfg_Data_Size = defult_config[56].ToString();
                    Config_Model.EncyptioKey_Enable = defult_config[57].ToString();
                    Config_Model.EncyptioKey_Addr = defult_config[58].ToString();
                    Config_Model.EncyptioKey_Size = defult_config[59].ToString();
                    Config_Model.NoOf_EncyptioKey = defult_config[60].ToString();
                    Config_Model.Page0 = defult_config[61].ToString();
                    Config_Model.Equal_Flash_Page_Size = defult_config[62].ToString();                                      
                    Config_Model.BL_Version = defult_config[63].ToString();
                }
                else
                {

                    // Column names map one to one onto Config_Model members; a missing column
                    // throws and goes to the catch below.
                    Config_Model.G_MCU_NAME = dt.Rows[i]["MCU"].ToString();
                    Config_Model.G_DEVICE_FAMILY_NAME = dt.Rows[i]["DEVFEMLY"].ToString();
                    Config_Model.G_DEVICE_PART_NO = dt.Rows[i]["PARTNO"].ToString();
                    Config_Model.LopEnable = dt.Rows[i]["LOPE"].ToString();
                    Config_Model.Loctxt = dt.Rows[i]["LOPCL"].ToString();
                    Config_Model.SnEnable = dt.Rows[i]["SNE"].ToString();                   
                    Config_Model.SnMemAddress = dt.Rows[i]["SNMA"].ToString();
                    Config_Model.SnIncrement = dt.Rows[i]["SNIB"].ToString();
                    Config_Model.SnSerialBase = dt.Rows[i]["SNSB"].ToString();
                    Config_Model.PSEnable = dt.Rows[i]["PSE"].ToString();                    
                    Config_Model.PSSupplyP = dt.Rows[i]["PSSP"].ToString();
                    Config_Model.PSDelayBefore = dt.Rows[i]["PSDBP"].ToString();
                    Config_Model.PDDealyAfter = dt.Rows[i]["PSDAP"].ToString();
                    Config_Model.POFlashMem = dt.Rows[i]["POFM"].ToString();
                    Config_Model.POEEPROMMem = dt.Rows[i]["POEM"].ToString();
                    Config_Model.POOptionByte = dt.Rows[i]["POOB"].ToString();                   
                    Config_Model.PPCEBP = dt.Rows[i]["PPCBP"].ToString();
                    Config_Model.PPVAP = dt.Rows[i]["PPVP"].ToString();
                    Config_Model.PRRBP = dt.Rows[i]["PPRBP"].ToString();
                    Config_Model.PRSAP = dt.Rows[i]["PPSAP"].ToString();                    
                    Config_Model.PMOnline = dt.Rows[i]["PMode"].ToString();
                    Config_Model.MCUTYPE = dt.Rows[i]["MCUTYPE"].ToString();
                    Config_Model.MCUBLOCKSIZE = dt.Rows[i]["MCUDATABLOCK"].ToString();
                    Config_Model.MCUDEVICE = dt.Rows[i]["MCUDEVICE"].ToString();
                    Config_Model.FLASHADDRESS = dt.Rows[i]["FLSADDRESS"].ToString();
                    Config_Model.FLASHSIZE = dt.Rows[i]["FSIZE"].ToString();
                    Config_Model.EEPROMADDRESS = dt.Rows[i]["EPROMADDRESS"].ToString();
                    Config_Model.Def_FlashAdrs = dt.Rows[i]["Def_Flash_Adrs"].ToString();
                    Config_Model.Def_EEPROMAdrs = dt.Rows[i]["Def_EE_Adrs"].ToString();
                    Config_Model.Def_OptionAdrs = dt.Rows[i]["Def_Otp_Adrs"].ToString();
                    Config_Model.Def_Flash_size = dt.Rows[i]["Def_Flash_size"].ToString();
                    Config_Model.Def_EEPRO_size = dt.Rows[i]["Def_EE_Size"].ToString();
                    Config_Model.Def_Option_size = dt.Rows[i]["Def_Otp_Size"].ToString();
                    Config_Model.EEPROMSIZE = dt.Rows[i]["EESIZE"].ToString();
                    Config_Model.OPTIONBYTEADDRESS = dt.Rows[i]["OBADDRESS"].ToString();
                    Config_Model.OPTIONSIZE = dt.Rows[i]["OBSIZE"].ToString();
                    Config_Model.RAMADDRESS = dt.Rows[i]["Ram_SAdr"].ToString();
                    Config_Model.RAMSIZE = dt.Rows[i]["Ram_Size"].ToString();
                    Config_Model.Proj_NAME = dt.Rows[i]["P_NAME"].ToString();
                    Config_Model.Proj_VERSION = dt.Rows[i]["P_VERSION"].ToString();
                    Config_Model.Proj_PASSWORD = dt.Rows[i]["P_PASSWORD"].ToString();
                    Config_Model.DEVICEID_DB = dt.Rows[i]["P_DEVICE_ID"].ToString();
                    Config_Model.DEVICEID_ADDR_DB = dt.Rows[i]["P_DEVICE_ADD"].ToString();
                    Config_Model.PROGSAVE = dt.Rows[i]["P_SAVE"].ToString();
                    Config_Model.G_DEVICE_PART_ID = dt.Rows[i]["Part_id"].ToString();
                    Config_Model.Flash_buff_2_DB = dt.Rows[i]["Flash_Byte"].ToString();
                    Config_Model.EEPROM_buff_2_DB = dt.Rows[i]["EEPROM_Byte"].ToString();
                    Config_Model.Page0 = dt.Rows[i]["Pageno"].ToString();
                    Config_Model.Equal_Flash_Page_Size = dt.Rows[i]["YesNo"].ToString();
                }

                // These three columns are read from the table even when the file supplied the
                // rest. The table therefore needs at least one row in both branches, or dt.Rows[0]
                // throws.
                Config_Model.hexeditor_bydefualt_flag_flash = dt.Rows[i]["F_ID"].ToString();
                Config_Model.hexeditor_bydefualt_flag_eeprom = dt.Rows[i]["E_ID"].ToString();
                option_date_byte = dt.Rows[i]["Opt_byte_string"].ToString();                
                string s = Config_Model.G_DEVICE_PART_NO;


                #region Option Configuration
                // The table is fully read by now, so the connection is closed before the
                // family-specific file work.
                conn.Close();

                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                {
                    // The STM8 configuration buffer is kept in Config_Model and formatted into sb,
                    // which is written to the log below.
                    byte[] byte_buff = ConfigurationCMD.config_Buffer();
                    Config_Model.Config_Buffer = byte_buff;
                    sb = clsCommon.configBuffer(byte_buff);
                }
                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                {
                    // Maps the part number to a file name. The bootloader is then read from
                    // STM32\<name>.iobl under the application folder, and a missing file throws.
                    s = clsCommon.Bootloader_file_Search(s);
                    Config_Model.BOOTLODEFILE_Buff = File.ReadAllBytes(clsCommon.AppPath("STM32\\" + s + ".iobl"));                    
                }
                #endregion
                // For STM32 nothing has been put into sb here, so this writes whatever sb already
                // holds.
                AddLine(sb.ToString());
            }
            catch
            {
                conn.Close();
                // Without a family name nothing after this can run, so the error goes on to
                // OnLoaded; a part whose loader file is missing still starts.
                if (Config_Model.G_DEVICE_FAMILY_NAME == null) throw;
            }

        }
        #endregion
    }
}
