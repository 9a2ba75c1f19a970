/*
 * Handles the main window's serial requests to the programmer and its project files. The
 * serial-number, target-voltage and chip-counter buttons each disable the window, build a six-byte
 * frame in the shared FlashBuffer, record the request kind in State.Special_cmd_State and send it
 * through db9. They re-enable the window themselves only when nothing could be sent. The public
 * Update_* and Show* methods sleep on the calling thread and then queue their UI work with
 * Dispatcher.BeginInvoke, returning without waiting for it. write_data saves encrypted
 * configuration, flash, EEPROM and option-byte data as hex text in an XML project.
 * Openproject_func and Read_Config_func read those elements back into Config_Model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data.SQLite;
using System.Windows.Media.Animation;
using System.Timers;
using System.Windows.Threading;
using System.Threading;
using IOFlasher.UI;
using System.Windows.Forms;
using System.Xml;
using IOFlasher.Common;
using Newtonsoft.Json;
using Be.Windows.Forms;



namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Copies the option-byte check flags into the shared Config_Model. Each plain flag is
        /// paired with its "n" parameter, which sets the matching _1SComp flag. The TMU flags and
        /// Check_Rev_Zero are not touched, so they keep their earlier values.
        /// </summary>
        public void optionbyte_check(bool _rop, bool _ubc, bool _ubcn, bool _afr,bool _afrn, bool _misc, bool _miscn, bool _clock, bool _clockn,bool  _hescry, bool _hescryn, bool _res, bool _resn, bool _flswait, bool _flswaitn,bool _bootloder,bool _bootloadern)
        {
            Config_Model.Check_ROP = _rop;
            Config_Model.Check_UBC = _ubc;
            Config_Model.Check_UBC_1SComp = _ubcn;
            Config_Model.Check_AFR = _afr;
            Config_Model.Check_AFR_1SComp = _afrn;
            Config_Model.Check_Mis_Opt = _misc;
            Config_Model.Check_Mis_Opt_1SComp = _miscn;
            Config_Model.Check_Clock_Opt = _clock;
            Config_Model.Check_Clock_Opt_1SComp = _clockn;
            Config_Model.Check_Hes_Cry_Opt = _hescry;
            Config_Model.Check_Hes_Cry_Opt_1SComp = _hescryn;
            Config_Model.Check_Reserv_Opt = _res;
            Config_Model.Check_Reserv_Opt_1SComp = _resn;
            Config_Model.Check_Fls_wait_Opt = _flswait;
            Config_Model.Check_Fls_wait_Opt_1SComp = _flswaitn;
            Config_Model.Check_Boot_Loader_Opt = _bootloder;
            Config_Model.Check_Boot_Loader_Opt_1SComp = _bootloadern;
        }

        /// <summary>
        /// STM8L variant. It sets only nine plain flags, storing _pcc in Check_AFR and _res_zero in
        /// Check_Rev_Zero. Every _1SComp flag, the TMU flags and the boot-loader flags keep
        /// whatever values they already held.
        /// </summary>
        public void optionbyte_check_STM8L(bool _rop, bool _ubc, bool _pcc, bool _res_zero, bool _misc, bool _clock, bool _hescry, bool _res, bool _flswait)
        {
            Config_Model.Check_ROP = _rop;
            Config_Model.Check_UBC = _ubc;
            Config_Model.Check_AFR = _pcc;
            Config_Model.Check_Rev_Zero = _res_zero;
            Config_Model.Check_Mis_Opt = _misc;
            Config_Model.Check_Clock_Opt = _clock;
            Config_Model.Check_Hes_Cry_Opt = _hescry;
            Config_Model.Check_Reserv_Opt = _res;
            Config_Model.Check_Fls_wait_Opt = _flswait;
        }

        /// <summary>
        /// STM8AF variant. It sets the same pairs as optionbyte_check, plus the TMU pair, nine TMU
        /// key flags that have no paired flag, and the TMU max pair. Check_Rev_Zero is left as it
        /// was.
        /// </summary>
        public void optionbyte_check_STM8AF(bool _rop, bool _ubc, bool _ubcn, bool _afr, bool _afrn, bool _misc, bool _miscn, bool _clock, bool _clockn, bool _hescry, bool _hescryn,
            bool _tmu, bool _tmun, bool _res, bool _resn, bool _flswait, bool _flswaitn, bool _tmu_ket_1, bool _tmu_ket_2, bool _tmu_ket_3, bool _tmu_ket_4, bool _tmu_ket_5, bool _tmu_ket_6,
            bool _tmu_ket_7, bool _tmu_ket_8, bool _tmu_ket_9, bool _tmu_key_max, bool _tmu_key_maxn, bool _bootloder, bool _bootloadern)
        {
            Config_Model.Check_ROP = _rop;
            Config_Model.Check_UBC = _ubc;
            Config_Model.Check_UBC_1SComp = _ubcn;
            Config_Model.Check_AFR = _afr;
            Config_Model.Check_AFR_1SComp = _afrn;
            Config_Model.Check_Mis_Opt = _misc;
            Config_Model.Check_Mis_Opt_1SComp = _miscn;
            Config_Model.Check_Clock_Opt = _clock;
            Config_Model.Check_Clock_Opt_1SComp = _clockn;
            Config_Model.Check_Hes_Cry_Opt = _hescry;
            Config_Model.Check_Hes_Cry_Opt_1SComp = _hescryn;
            Config_Model.Check_TMu_Opt = _tmu;
            Config_Model.Check_TMu_1SComp = _tmun;
            Config_Model.Check_Fls_wait_Opt = _flswait;
            Config_Model.Check_Fls_wait_Opt_1SComp = _flswaitn;
            Config_Model.Check_Reserv_Opt = _res;
            Config_Model.Check_Reserv_Opt_1SComp = _resn;
            Config_Model.Check_TMU_KEY1_Opt = _tmu_ket_1;
            Config_Model.Check_TMU_KEY2_Opt = _tmu_ket_2;
            Config_Model.Check_TMU_KEY3_Opt = _tmu_ket_3;
            Config_Model.Check_TMU_KEY4_Opt = _tmu_ket_4;
            Config_Model.Check_TMU_KEY5_Opt = _tmu_ket_5;
            Config_Model.Check_TMU_KEY6_Opt = _tmu_ket_6;
            Config_Model.Check_TMU_KEY7_Opt = _tmu_ket_7;
            Config_Model.Check_TMU_KEY8_Opt = _tmu_ket_8;
            Config_Model.Check_TMU_KEY9_Opt = _tmu_ket_9;
            Config_Model.Check_TMU_MAX_Opt = _tmu_key_max;
            Config_Model.Check_TMU_MAX_Opt_1SComp = _tmu_key_maxn;
            Config_Model.Check_Boot_Loader_Opt = _bootloder;
            Config_Model.Check_Boot_Loader_Opt_1SComp = _bootloadern;
        }
        /**********************************************************************
                     * Purpose      : To send the read serial number command 
                     * Function     : btn_serilno_Click
                     * Parameters   : 
                     * returns      : it will return void
           **********************************************************************/
        private void btn_serilno_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               
                    // After a request is sent, the window stays disabled until Update_MinWindow
                    // runs on the UI thread and sets IsEnabled back to true.
                    main_win.IsEnabled = false;
                    // An empty port box means no request is sent, and the window is enabled again
                    // at once.
                    if (txbsnport.Text != "")
                    {
                        // The port name is only assigned when the box text differs from the name
                        // db9 already has.
                        if (db9.PortName != txbsnport.Text) db9.PortName = txbsnport.Text;
                        // If the port does not open, no frame is built and the else branch
                        // re-enables the window.
                        if (db9.OpenPort())
                        {
                            // The request kind is stored before any byte is sent, so
                            // State.Special_cmd_State already names this request when a reply can
                            // arrive.
                            State.Special_cmd_State = (int)Special_CMD_Type.ReadSerialCMD;
                            {
                                // Frame layout: two header bytes, the command type (no address, no
                                // data), the command id, then the checksum and footer, for six
                                // bytes in all. FlashBuffer.header is shared, and each request
                                // overwrites it.
                                FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                                FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                                FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                                FlashBuffer.header[3] = DB9.CMD_ID.RD_SERIAL;

                                // TX_Serial_Data is shared between requests. Clearing it first
                                // keeps bytes from an earlier frame out of both the checksum and
                                // the send.
                                FlashBuffer.TX_Serial_Data.Clear();
                                FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                                // At this point the list holds only the four header bytes, so the
                                // checksum covers exactly those. It must be computed before the
                                // checksum and footer are appended.
                                byte CS_check_08 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);

                                FlashBuffer.TX_Serial_Data.Add(CS_check_08);

                                // The footer is the last byte, after the checksum.
                                FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);
                                
                                db9.Special_cmd = true;
                                db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                                

                            }
                        }
                        else
                        {
                            // The port failed to open, so the window is given back to the user
                            // here because no reply will come.
                            main_win.IsEnabled = true;
                        }
                    }
                    else main_win.IsEnabled = true;

                
            }
            catch (Exception ex)
            {
                // Any exception while opening, building or sending drops the request, re-enables
                // the window and shows the exception message.
                main_win.IsEnabled = true;
                System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Blocks the caller for one second, then queues Read_Configuration_STM32 on the UI thread.
        /// block_no is narrowed to a byte; in an unchecked context, 257 becomes 1.
        /// </summary>
        public void Update_Read_Config_Data(int block_no)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                Read_Configuration_STM32((byte)block_no,1);
                
            }));
        }

        /// <summary>
        /// After one second, opens Read_STM32 on the UI thread as a modal dialog owned by this
        /// window. Any exception thrown while creating or showing it is discarded.
        /// </summary>
        public void Update_Config_data_Grid()
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                try
                {
                    Read_STM32 Read_STM32_form = new Read_STM32();
                    Read_STM32_form.Owner = this;
                    Read_STM32_form.ShowDialog();
                }
                catch
                {
                }

            }));
        }
        /// <summary>
        /// Writes one line, the current time followed by sn framed in bars, to the log view and to
        /// the file at logfilepath. Both get the same text.
        /// </summary>
        public void Update_logfile_n_logwin(string sn)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                DateTime mydate = new DateTime();
                mydate = DateTime.Now;
                AddLine("[ " + mydate + " ]     |--------" + sn + "--------|");
                IOFlasher.Common.clsFile.LogWrite("[ " + mydate + " ]     " + "|--------" + sn + "--------|", logfilepath);
            }));
        }
        /// <summary>
        /// Shows an information box after a one-second wait on the caller's thread. The call
        /// returns once the box is queued, not when the user closes it.
        /// </summary>
        public void ShowMessage(string _message, string _titel)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                System.Windows.MessageBox.Show(_message, _titel, MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }));
        }

        /// <summary>
        /// Same as ShowMessage, but with the error icon.
        /// </summary>
        public void ShowMessageError(string _message, string _titel)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                System.Windows.MessageBox.Show(_message, _titel, MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }));
        }

        /// <summary>
        /// Puts sn into the serial-number box one second later, on the UI thread.
        /// </summary>
        public void Update(string sn)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                txbserilno.Text = sn;


            }));
        }

        /// <summary>
        /// Advances the bar by FlashBuffer.Data_Pkt_size, read when the queued work runs. For
        /// example, with a packet size of 64 and the bar at 128, one call moves it to 192.
        /// </summary>
        public void Update_Progressbar(int value)
        {
            Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                Pgbar.Value = Pgbar.Value + FlashBuffer.Data_Pkt_size;

            }));
        }

        /// <summary>
        /// Sets the bar to value directly; for example, 0 starts it over.
        /// </summary>
        public void Restart_Progressbar(int value)
        {
            Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                Pgbar.Value = value;
            }));
        }

        /// <summary>
        /// UI-thread counterpart of the IsEnabled = false set by the request buttons.
        /// </summary>
        public void Update_MinWindow()
        {
            Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                main_win.IsEnabled = true;
                

            }));
        }

        /// <summary>
        /// IsRichboxcolor is set by queued work at Normal priority, so the change runs in order
        /// with the other Update_* calls queued before it.
        /// </summary>
        public void Update_RichBoxColor(bool b)
        {
            Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                IsRichboxcolor = b;

            }));
        }

        /// <summary>
        /// Marks the programmer as connected and turns the programmer-only controls on or off
        /// according to the connected device's name.
        /// </summary>
        public void Update_MinWindow_Header(string name)
        {
            Thread.Sleep(TimeSpan.FromMilliseconds(.5));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                // Spaces are removed from the project name. For example, project "My Proj" and
                // name "IO-Flasher Pro" give the title "MyProj - IO-Flasher Pro".
                main_win.Title = Config_Model.Proj_NAME.Replace(" ", "") + " - " + name;
                txbststus.Text = "Connected";
                ellipSign.Fill = new SolidColorBrush(System.Windows.Media.Colors.GreenYellow);
                // Only a name containing "IO-Flasher Pro" enables the serial-number, chip-counter,
                // IO-Flasher and erase controls. Any other name disables them, shows the cut icon
                // in both images and shows "--" as the limit.
                if (name.Contains("IO-Flasher Pro"))
                {
                    btn_cpcount.IsEnabled = true;
                    btn_serilno.IsEnabled = true;
                    btnioflasher.IsEnabled = true;
                    mnuErease_io_flasher.IsEnabled = true;
                    Config_Model.IsDisablesnm = true;
                    // SnEnable and LopEnable are compared as strings. "255" shows the camera icon
                    // and "0" shows the cut icon; any other value leaves the current image
                    // unchanged.
                    if (Config_Model.SnEnable == "255") imgSNP.Source = new BitmapImage(new Uri(@"image\camera_test.ico", UriKind.Relative));
                    if (Config_Model.SnEnable == "0") imgSNP.Source = new BitmapImage(new Uri(@"image\cut.ico", UriKind.Relative));
                    if (Config_Model.LopEnable == "255") imgLP.Source = new BitmapImage(new Uri(@"image\camera_test.ico", UriKind.Relative));
                    if (Config_Model.LopEnable == "0") imgLP.Source = new BitmapImage(new Uri(@"image\cut.ico", UriKind.Relative));
                    txbCLimit.Text = Config_Model.Loctxt;
                }
                else
                {
                    btn_cpcount.IsEnabled = false;
                    btn_serilno.IsEnabled = false;
                    btnioflasher.IsEnabled = false;
                    mnuErease_io_flasher.IsEnabled = false;
                    Config_Model.IsDisablesnm = false;
                    imgSNP.Source = new BitmapImage(new Uri(@"image\cut.ico", UriKind.Relative));
                    imgLP.Source = new BitmapImage(new Uri(@"image\cut.ico", UriKind.Relative));
                    txbCLimit.Text = "--";
                }
                // Logs the status text, which is always "Connected" at this point, to both the log
                // view and the log file.
                DateTime mydate = new DateTime();
                mydate = DateTime.Now;
                AddLine("[ " + mydate + " ]     " + txbststus.Text);
                IOFlasher.Common.clsFile.LogWrite("[ " + mydate + " ]     " + txbststus.Text, logfilepath);
            }));
        }

        /// <summary>
        /// Puts the target voltage text into its box one second later, on the UI thread.
        /// </summary>
        public void Update_targetvolt(string sn)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                txbtargetvolt.Text = sn;
           

            }));
        }

        /// <summary>
        /// Puts the chip count text into its box one second later, on the UI thread.
        /// </summary>
        public void Update_chipcount(string sn)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                txbcpcount.Text = sn;


            }));
        }

        /// <summary>
        /// Parses arr into Config_Model with Read_Config_Data, then shows the parsed company,
        /// project, version and file names. datafatch runs last, after logEnable has been cleared.
        /// </summary>
        public void Update_Configdata(byte[] arr)
        {
            Thread.Sleep(TimeSpan.FromSeconds(1));
            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new ThreadStart(() =>
            {
                ConfigurationCMD.Read_Config_Data(arr);
                Config_Model.logEnable = false;
                txbdis_comp_name.Text = Config_Model.Proj_Company;
                txbdis_proj_name.Text = Config_Model.Proj_NAME;
                txbdis_version.Text = Config_Model.Proj_VERSION;
                txbflashfilename.Text = Config_Model.Flash_File_Name;
                txbeepromfilename.Text = Config_Model.EEPROM_File_Name;
                ConfigurationCMD.datafatch();
            }));
        }

        /// <summary>
        /// Publishes this window through the static DB9.GlobleClass.uc_MainWindow once it has
        /// loaded, so other classes can reach it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DB9.GlobleClass.uc_MainWindow = this;
        }     

     

        /// <summary>
        /// Same request sequence as the serial-number button, but with the voltage command id and
        /// ReadVoltageCMD as the stored request kind.
        /// </summary>
        private void btn_tarvolt_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                main_win.IsEnabled = false;
                if (txbsnport.Text != "")
                {
                    if (db9.PortName != txbsnport.Text) db9.PortName = txbsnport.Text;
                    if (db9.OpenPort())
                    {
                        // Set before sending, so the stored request kind matches this frame.
                        State.Special_cmd_State = (int)Special_CMD_Type.ReadVoltageCMD;
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.RD_T_VOLTAGE;

                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                        // The checksum covers only the four header bytes; the checksum and footer
                        // are appended after it.
                        byte CS_check_08 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);

                        FlashBuffer.TX_Serial_Data.Add(CS_check_08);

                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                        db9.Special_cmd = true;
                        // The window stays disabled after a successful send; it is re-enabled only
                        // on an empty port box, a failed open or an exception.
                        db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                    }
                    else main_win.IsEnabled = true;
                }
                else main_win.IsEnabled = true;
            }
            catch (Exception ex)
            {
                main_win.IsEnabled = true;
                System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Same request sequence again, with the counter command id and ReadChipCounterCMD as the
        /// stored request kind.
        /// </summary>
        private void btn_cpcount_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                main_win.IsEnabled = false;
                if (txbsnport.Text != "")
                {
                    if (db9.PortName != txbsnport.Text) db9.PortName = txbsnport.Text;
                    if (db9.OpenPort())
                    {
                        State.Special_cmd_State = (int)Special_CMD_Type.ReadChipCounterCMD;
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.RD_COUNTER;

                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                        // The checksum is over the four header bytes only, as in the other two
                        // requests.
                        byte CS_check_08 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);

                        FlashBuffer.TX_Serial_Data.Add(CS_check_08);

                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                        db9.Special_cmd = true;
                        db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                    }
                    else main_win.IsEnabled = true;
                }
                else main_win.IsEnabled = true;
            }
            catch (Exception ex)
            {
                main_win.IsEnabled = true;
                System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        

       
        /// <summary>
        /// Reads only the Config elements of a project file; flash, EEPROM and option data are left
        /// alone. The hex text is parsed, decrypted and turned back into hex, because the
        /// Data_Update methods take hex strings. For example, the bytes 0A FF become "0A-FF" and
        /// then "0AFF".
        /// </summary>
        public void Read_Config_func(string fn)
        {
            // Create an XmlReader
            using (XmlReader reader = XmlReader.Create(fn))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        string config_file_String;
                        switch (reader.Name.ToString())
                        {
                            case "Config":
                                config_file_String = reader.ReadString();

                                byte[] arr_1 = ConfigurationCMD.StringToByteArray(config_file_String);
                                byte[] config_Project_Buffer = IOFlasher.Common.clsSecurity.Decrypt(arr_1);
                                config_file_String = BitConverter.ToString(config_Project_Buffer);
                                config_file_String = config_file_String.Replace("-", "");
                                // The device family chosen beforehand selects the parser, and STM8
                                // is tested first. A family name containing neither STM8 nor STM32
                                // means the decrypted config is not applied.
                                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                                {
                                    ConfigurationCMD.Data_Update_from_project(config_file_String);
                                }

                                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                                {
                                    ConfigurationCMD.Data_Update_from_project_STM32(config_file_String);
                                }
                                break;
                        }
                    }
                    Console.WriteLine("");
                }
            }
        }
        /// <summary>
        /// Loads a whole project file into Config_Model, decrypting each hex element as it is met.
        /// It also fills the flash and EEPROM checksum boxes and records the stored file names.
        /// </summary>
        public void Openproject_func(string fn)
        {
            // step counts File elements. The first gives the flash file name and the second the
            // EEPROM name; any later one, such as the option-byte element that write_data writes
            // third, is ignored.
            int step = 0;

            // Create an XmlReader
            using (XmlReader reader = XmlReader.Create(fn))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        string config_file_String;
                        switch (reader.Name.ToString())
                        {
                            case "Config":
                                config_file_String = reader.ReadString();

                                byte[] arr_1 = ConfigurationCMD.StringToByteArray(config_file_String);
                                byte[] config_Project_Buffer = IOFlasher.Common.clsSecurity.Decrypt(arr_1);
                                config_file_String = BitConverter.ToString(config_Project_Buffer);
                                config_file_String = config_file_String.Replace("-", "");
                                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                                {
                                    ConfigurationCMD.Data_Update_from_project(config_file_String);
                                }

                                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                                {
                                    ConfigurationCMD.Data_Update_from_project_STM32(config_file_String);
                                }
                                break;

                            // The decrypted flash bytes replace Config_Model.Flash_Buffer.
                            case "Flash":
                                string flash_file_String;
                                flash_file_String = reader.ReadString();

                                byte[] arr_2 = ConfigurationCMD.StringToByteArray(flash_file_String);
                                byte[] Flash_file = IOFlasher.Common.clsSecurity.Decrypt(arr_2);
                                Config_Model.Flash_Buffer = Flash_file;
                                // While default_open is 1, the same bytes are also kept as the
                                // default flash buffer.
                                if (Config_Model.default_open == 1)
                                    Config_Model.PO_Defualt_Flash_Buffer = Flash_file;
                                // The checksum is shown as six uppercase hex digits; for example,
                                // 4660 appears as "0x001234" in both boxes.
                                int i = ConfigurationCMD.CS_Add_main(Config_Model.Flash_Buffer, Config_Model.Flash_Buffer.Length);
                                txbflshmemcheckumhead.Text = "0x" + i.ToString("X6");
                                txbflashcheksumleft.Text = "0x" + i.ToString("X6");
                                break;

                            case "EEPROM":
                                string EEPROM_file_String;
                                EEPROM_file_String = reader.ReadString();

                                byte[] arr_3 = ConfigurationCMD.StringToByteArray(EEPROM_file_String);
                                byte[] EEPROM_file = IOFlasher.Common.clsSecurity.Decrypt(arr_3);
                                Config_Model.EEPROM_Buffer = EEPROM_file;
                                if (Config_Model.default_open == 1)
                                    Config_Model.PO_Defualt_EEPROM_Buffer = EEPROM_file;
                                // Same checksum display for the EEPROM bytes, for example 255
                                // shown as "0x0000FF".
                                int i1 = ConfigurationCMD.CS_Add_main(Config_Model.EEPROM_Buffer, Config_Model.EEPROM_Buffer.Length);
                                txbEEPROmcheckumhead.Text = "0x" + i1.ToString("X6");
                                txbEEpromcheksumleft.Text = "0x" + i1.ToString("X6");
                                break;

                            case "Opt":
                                string Option_Byte_String;

                                Option_Byte_String = reader.ReadString();

                                byte[] arr = ConfigurationCMD.StringToByteArray(Option_Byte_String);
                                byte[] _Option_Byte_File = IOFlasher.Common.clsSecurity.Decrypt(arr);

                                Option_Byte_String = BitConverter.ToString(_Option_Byte_File);

                                Option_Byte_String = Option_Byte_String.Replace("-", "");
                                // Option bytes are kept as uppercase hex text without dashes, not
                                // as a byte array.
                                Config_Model.Option_byte_text_data = Option_Byte_String;
                                if (Config_Model.default_open == 1)
                                {
                                    // write_data writes Opt after Flash and EEPROM, so clearing
                                    // default_open here happens after both default copies are
                                    // taken. If a file had no Opt element, the flag would stay at
                                    // 1.
                                    Config_Model.default_open = 0;
                                    Config_Model.PO_Defualt_Option_byte_text_data = Option_Byte_String;
                                }


                                break;
                            case "File":
                                string config_String;
                                // write_data stores each file name as the namespace URI of its
                                // File element, so the name is read from NamespaceURI rather than
                                // from element text.
                                config_String = reader.NamespaceURI;
                                if (step == 0)
                                {
                                    Config_Model.Flash_File_Name = config_String;
                                    step++;
                                }
                                else if (step == 1)
                                {
                                    Config_Model.EEPROM_File_Name = config_String;
                                    step++;
                                }
                                break;
                        }
                    }
                    Console.WriteLine("");
                }
            }
        }

        /// <summary>
        /// Returns false when the project could not be written, and then says so in the status text.
        /// </summary>
        public bool write_data(string fn, string projname,string projversion, string projpassword)
        {
            try
            {
                // A path not ending in ".ioproj" is treated as a folder. For example, "D:\work"
                // with project "My Proj" becomes "D:\work\MyProj\MyProj.ioproj".
                if (!fn.EndsWith(".ioproj"))
                {
                    // No folder is created here. If the folder does not exist, creating the writer
                    // throws and the method returns false.
                    fn = fn + "\\" + projname.Replace(" ", "") + "\\" + projname.Replace(" ", "") + ".ioproj";
                }
                    

                byte[] config_enc;
                // Config_Buffer is rebuilt only for STM8 or STM32. For any other family, whatever
                // Config_Buffer already holds is saved.
                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                {
                    byte[] config_Buffer = ConfigurationCMD.config_Buffer();
                    Config_Model.Config_Buffer = config_Buffer;
                }
                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                {
                    byte[] config_Buffer1 = ConfigurationCMD.config_Buffer_STM32();
                    Config_Model.Config_Buffer = config_Buffer1;
                }

                
                        
                // Each buffer is encrypted and then written as uppercase hex with BitConverter's
                // dashes removed. Openproject_func reverses this with StringToByteArray and
                // Decrypt.
                config_enc = IOFlasher.Common.clsSecurity.Encrypt(Config_Model.Config_Buffer);
                byte[] flash_enc;
                byte[] EEPROM_enc;

                flash_enc = IOFlasher.Common.clsSecurity.Encrypt(Config_Model.Flash_Buffer);
             
                EEPROM_enc = IOFlasher.Common.clsSecurity.Encrypt(Config_Model.EEPROM_Buffer);

                string config_file_String;
                string Flash_file_String;
                string EEPROM_file_String;

                config_file_String = BitConverter.ToString(config_enc);
                config_file_String = config_file_String.Replace("-", "");

                Flash_file_String = BitConverter.ToString(flash_enc);
                Flash_file_String = Flash_file_String.Replace("-", "");

                EEPROM_file_String = BitConverter.ToString(EEPROM_enc);
                EEPROM_file_String = EEPROM_file_String.Replace("-", "");

                // Name, version and password are stored without spaces, matching the ProjectName
                // element and the folder name built above.
                Config_Model.Proj_NAME =projname.Replace(" ", "");
                Config_Model.Proj_VERSION = projversion.Replace(" ", "");
                Config_Model.Proj_PASSWORD = projpassword.Replace(" ", "");
                // The file names come from the text boxes, so whatever those boxes show is what
                // gets saved in the File elements.
                Config_Model.Flash_File_Name = txbflashfilename.Text;
                Config_Model.EEPROM_File_Name = txbeepromfilename.Text;
                
              
                string Option_byte_String;
                Option_byte_String = Config_Model.Option_byte_text_data;
                // Spaces are removed before the hex is parsed; for example, "0A FF" becomes "0AFF"
                // and then the bytes 0A FF.
                Option_byte_String = Option_byte_String.Replace(" ", "");
                byte[] arr = ConfigurationCMD.StringToByteArray(Option_byte_String);
                byte[] Option_byte_file = IOFlasher.Common.clsSecurity.Encrypt(arr);
                Option_byte_String = BitConverter.ToString(Option_byte_file);
                Option_byte_String = Option_byte_String.Replace("-", "");
               
 

                // With a null encoding, XmlTextWriter writes UTF-8, and it replaces any existing
                // file at fn.
                using (XmlTextWriter writer = new XmlTextWriter(fn, null))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("IOFlasherProject");
                    // The literal newline strings put each element on its own line in the saved
                    // file.
                    writer.WriteString("\n");

                    writer.WriteComment("IOFlasher Project");
                    writer.WriteString("\n");

                    writer.WriteElementString("ProjectName",projname.Replace(" ", ""));                    
                    writer.WriteString("\n");

                    writer.WriteElementString("ProjectType", "ApplicationType");
                    writer.WriteString("\n");

                    writer.WriteElementString("Config", config_file_String);
                    writer.WriteString("\n");

                    // The second argument of WriteStartElement is the namespace, so the flash file
                    // name is carried as this File element's namespace URI.
                    writer.WriteStartElement("File", Config_Model.Flash_File_Name);
                    writer.WriteString("\n");
                    writer.WriteElementString("Flash", Flash_file_String);
                    writer.WriteString("\n");


                    // No end element is written between the File elements, so each File nests
                    // inside the previous one.
                    writer.WriteStartElement("File", Config_Model.EEPROM_File_Name);
                    writer.WriteString("\n");
                    writer.WriteElementString("EEPROM", EEPROM_file_String);
                    writer.WriteString("\n");

                    writer.WriteStartElement("File", "Option Byte");
                    writer.WriteString("\n");
                    writer.WriteElementString("Opt", Option_byte_String);
                    writer.WriteString("\n");

                    // This closes only the innermost File element; WriteEndDocument then closes
                    // the remaining File elements and the root.
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();

                }
            }
            catch
            {
                // Any exception, from building the buffers to writing the XML, is reported only
                // through this status text and the false result. A partly written file may remain
                // on disk.
                txbSavemessage.Text = "Save failed";
                return false;
            }
            return true;
        }
        
      
    }
   
}
