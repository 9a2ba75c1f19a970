/*
 * Drives a device programmer from the main window. Option-byte controls feed optionByte_Update.
 * The programming methods build a configuration buffer, open the serial port named in txbsnport
 * and send that buffer, then leave the chosen memory's start address, length and State value in
 * shared static fields. Project methods read a project file into Config_Model, rebuild the
 * configuration buffer for the device family and refresh the title and labels. LoadFileNm wraps a
 * file or a byte array in a DynamicFileByteProvider for a HexBox and copies the parsed data and
 * its checksum into Config_Model. Static classes hold much of the state, so each method depends on
 * what earlier calls left there.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using IOFlasher;
namespace IOFlasher
{
    public partial class MainWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Every option-byte combo box handler from here down to cbHSECNT does nothing but
        /// recompute through optionByte_Update. Adding a new option-byte control means wiring it to
        /// the same call.
        /// </summary>
        private void cbAFR7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbAFR0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbHSITRIM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbLSI_EN_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbIWGC_HW_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbWWDG_HW_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbWWDG_HALT_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void txtUbc_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = (TextBox)sender;
            // The caret index is saved before the text is replaced, because assigning Text doesn't
            // keep the caret where it was.
            var cursorPos = tb.SelectionStart;
            // Every character that isn't a hex digit is stripped, so typing "3G" after "1" gives
            // "13G", which becomes "13". The assignment raises TextChanged once more, but that
            // pass finds nothing to strip and sets the same text, so it doesn't repeat. As a
            // result, optionByte_Update can run twice for one keystroke.
            tb.Text = Regex.Replace(tb.Text, "[^0-9a-fA-F]", "");
            tb.SelectionStart = cursorPos;

            optionByte_Update();
        }

        private void cbEXCLK_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbCKAWUSEL_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbPRSC_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbBOOTLE_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbWAIT_S_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        private void cbHSECNT_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }

        /// <summary>
        /// Copies flags onto the IsEnabled property of toolbar buttons, menu items and icons, so
        /// that a caller sets the whole enable state in one call. Every parameter is bool, so the
        /// compiler can't catch two swapped arguments, and each call site must follow the parameter
        /// order exactly.
        /// </summary>
        private void Enable_Disable_Button(bool _rdconfig, bool _alltab, bool _alltab_menu, bool _alltab_tooltip, bool _currtab, bool _currtab_menu, bool _currtab_tooltip, bool _rdmontr_menu, bool _rdmontr_tooltip, bool _rdsimkey_menu, bool _rdsimkey_tooltip, bool _rdserialno, bool _rdvolt, bool _rdchipcout, bool _rdioflasher, bool _rdioflasher_mnu, bool _rdconfig_ttip)
        {
            this.btnRead_Config_mnu.IsEnabled = _rdconfig_ttip;
            this.btnAllTb.IsEnabled = _alltab;
            this.program_mnu_alltb.IsEnabled = _alltab_menu;
            this.WriteAllTABicon.IsEnabled = _alltab_tooltip;
            this.btnCurrentTb.IsEnabled = _currtab;
            this.program_mnu_currettb.IsEnabled = _currtab_menu;
            this.WriteCurrentTABiCon.IsEnabled = _currtab_tooltip;
            this.mnuMonitor.IsEnabled = _rdmontr_menu;
            this.btnMonitor.IsEnabled = _rdmontr_tooltip;
            this.mnuSimkey.IsEnabled = _rdsimkey_menu;
            this.btnsimkey.IsEnabled = _rdsimkey_tooltip;
            this.btn_serilno.IsEnabled = _rdserialno;
            this.btn_tarvolt.IsEnabled = _rdvolt;
            this.btn_cpcount.IsEnabled = _rdchipcout;
            this.btnioflasher.IsEnabled = _rdioflasher;
            this.mnuErease_io_flasher.IsEnabled = _rdioflasher_mnu;
        }

        /// <summary>
        /// Starts a run over all memory areas. It resets the counters and the progress bar, opens
        /// the serial port and sends the configuration buffer. It then points FlashBuffer and State
        /// at the first area whose flag is "255", in the order flash, EEPROM, option bytes. The
        /// area data itself isn't sent here; only its address, length and state are prepared.
        /// </summary>
        private void Program_All_Tab()
        {
            try
            {
                //for disable the programmer while ongoing programming
                this.main_win.IsEnabled = false;
                // Prog_Btn_Pressed guards against starting a second programming run while one is
                // in progress. It is set here and cleared in this method only when the run can't
                // start, so otherwise something else must reset it before another run can start.
                if (IOFlasher_Timer.Prog_Btn_Pressed == false)
                {
                    // Counters, tab flags and progress are reset so nothing from a previous run
                    // carries over. All three tab flags become false here, unlike
                    // Program_Current_Tab, which sets exactly one of them.
                    db9.Counter = 0;
                    IOFlasher_Timer.Prog_Btn_Pressed = true;
                    Config_Model.flash_tab = false;
                    Config_Model.EEPROM_tab = false;
                    Config_Model.OptionByte_tab = false;
                    db9.pgbvalue = 0;
                    db9.Special_cmd = false;
                    FlashBuffer.Data_Byte_cntr = 0;
                    ((MainWindow)Application.Current.MainWindow).Pgbar.Minimum = 0;
                    // The progress bar spans the flash size plus one packet. FLASHSIZE is hex, so
                    // "8000" with a Data_Pkt_size of 64 gives a maximum of 32768 + 64 = 32832. A
                    // FLASHSIZE that isn't valid hex throws and lands in the catch.
                    int len = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) + FlashBuffer.Data_Pkt_size;
                    ((MainWindow)Application.Current.MainWindow).Pgbar.Maximum = len;
                    ((MainWindow)Application.Current.MainWindow).Pgbar.Value = db9.pgbvalue;
                    // An empty port box is treated as no programmer connected: the window is
                    // re-enabled and the run guard is cleared.
                    if (txbsnport.Text != "")
                    {
                        // The port name on db9 is reassigned only when the text box holds a
                        // different name.
                        if (db9.PortName != txbsnport.Text)
                            db9.PortName = txbsnport.Text;
                        if (db9.OpenPort() == true)
                        {
                            if (db9.IsOpen == true)
                            {

                                // For STM32 families the flashloader image is loaded before
                                // config_Buffer_STM32 builds the configuration buffer. Any other
                                // family uses config_Buffer.
                                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                                {
                                    string PARTNO = Config_Model.G_DEVICE_PART_NO;
                                    PARTNO = clsCommon.Bootloader_file_Search(PARTNO);

                                    // STM32 parts need a flashloader image from the STM32 folder,
                                    // named after the part number that Bootloader_file_Search
                                    // resolves. ReadAllBytes throws if that file is absent, and
                                    // the catch below shows the error and ends the run.
                                    Config_Model.BOOTLODEFILE_Buff = System.IO.File.ReadAllBytes(clsCommon.AppPath(@"STM32\" + PARTNO + ".iobl"));
                                    Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer_STM32();

                                }
                                else
                                {
                                    Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer();
                                }
                                // The receive check bytes, their count and the receive buffer are
                                // cleared before sending, so bytes from an earlier exchange aren't
                                // taken as the reply to this configuration.
                                Array.Clear(db9.rxtx_Check_byte, 0, db9.rxtx_Check_byte.Length);
                                db9.rxtx_Check_count = 0;
                                Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                                db9.send(Config_Model.Config_Buffer, 0, Config_Model.Config_Buffer.Length);
                                // Previous_State records that the configuration was just sent, and
                                // Current_State names the area to send next. If no area flag is
                                // "255", Current_State keeps the value it already had.
                                State.Previous_State = State.SEND_CONFIG_DATA;
                                if (Config_Model.POFlashMem == "255")
                                {
                                    // The area's start address is parsed as hex, so FLASHADDRESS
                                    // "8000" gives 32768, and the buffer length comes from the
                                    // loaded data.
                                    FlashBuffer.Mem_Adr2Send =
                                        int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber);
                                    FlashBuffer.flshbuffer_length = Config_Model.Flash_Buffer.Length;
                                    State.Current_State = State.SEND_FLASH_DATA;
                                }
                                else if (Config_Model.POEEPROMMem == "255")
                                {
                                    FlashBuffer.Mem_Adr2Send =
                                        int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber);
                                    FlashBuffer.EE_Rom_buffer_length = Config_Model.EEPROM_Buffer.Length;
                                    State.Current_State = State.SEND_EEPROM_DATA;
                                }
                                else if (Config_Model.POOptionByte == "255")
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.OPTIONBYTEADDRESS,
                                        System.Globalization.NumberStyles.HexNumber);
                                    FlashBuffer.Opt_Byte_lenth = Config_Model.Option_byte_Buffer.Length;
                                    State.Current_State = State.SEND_OPTION_BYTE_DATA;
                                }
                            }
                        }
                        else
                        {
                            this.main_win.IsEnabled = true;
                        }
                    }
                    else
                    {
                        this.main_win.IsEnabled = true;
                        IOFlasher_Timer.Prog_Btn_Pressed = false;
                        MessageBox.Show("Programmer not detected, Please re-connect if aleady connected");
                    }
                }
                else
                {
                    // A run already marked as in progress keeps its guard flag set; only the
                    // window is re-enabled.
                    this.main_win.IsEnabled = true;
                    MessageBox.Show("Programmer not detected, Please re-connect if aleady connected");
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a size that isn't valid hex or a missing flashloader
                // file, re-enables the window and clears the guard so that a new run can start.
                this.main_win.IsEnabled = true;
                IOFlasher_Timer.Prog_Btn_Pressed = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Programs only the area whose tab is selected. It sets exactly one of the three tab flags
        /// and sizes the progress bar for that area. It then opens the port and sends the
        /// configuration buffer, as Program_All_Tab does. The area is prepared only if its "255"
        /// flag is also set.
        /// </summary>
        private void Program_Current_Tab()
        {
            this.main_win.IsEnabled = false;
            int len = 0;
            if (((MainWindow)Application.Current.MainWindow).tbitmFlash.IsSelected == true)
            {
                // The flash progress bar counts kilobytes: FLASHSIZE "8000" is 32768 bytes, which
                // gives a maximum of 32. The other tabs are deselected so that only this one stays
                // marked.
                len = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                Config_Model.flash_tab = true;
                Config_Model.EEPROM_tab = false;
                Config_Model.OptionByte_tab = false;
                ((MainWindow)System.Windows.Application.Current.MainWindow).tbitmEEPROM.IsSelected = false;
                ((MainWindow)System.Windows.Application.Current.MainWindow).tbitmOByte.IsSelected = false;

            }
            else if (((MainWindow)Application.Current.MainWindow).tbitmEEPROM.IsSelected == true)
            {
                // For the EEPROM tab len stays 0, so the progress bar maximum is 0 during an
                // EEPROM-only run.
                Config_Model.flash_tab = false;
                Config_Model.EEPROM_tab = true;
                Config_Model.OptionByte_tab = false;
                ((MainWindow)System.Windows.Application.Current.MainWindow).tbitmFlash.IsSelected = false;
                ((MainWindow)System.Windows.Application.Current.MainWindow).tbitmOByte.IsSelected = false;
            }
            else if (((MainWindow)Application.Current.MainWindow).tbitmOByte.IsSelected == true || tbitmOByteStm8l.IsSelected || tbitmOByte_STM8AF.IsSelected
                || tbitmOByte_STM32F1.IsSelected || tbitmOByte_STM32F4.IsSelected || tbitmOByte_STM32G0.IsSelected || tbitmOByte_STM32L4.IsSelected)
            {
                // Any of the family-specific option-byte tabs selects the option-byte area. The
                // bar counts half of OPTIONSIZE, so "80" (128) gives a maximum of 64.
                len = int.Parse(Config_Model.OPTIONSIZE, System.Globalization.NumberStyles.HexNumber) / 2; ;
                Config_Model.flash_tab = false;
                Config_Model.EEPROM_tab = false;
                Config_Model.OptionByte_tab = true;
                ((MainWindow)System.Windows.Application.Current.MainWindow).tbitmFlash.IsSelected = false;
                ((MainWindow)System.Windows.Application.Current.MainWindow).tbitmEEPROM.IsSelected = false;
            }

            // If no tab is selected, the three tab flags keep their previous values and len stays
            // 0.
            try
            {
                if (IOFlasher_Timer.Prog_Btn_Pressed == false)
                {
                    IOFlasher_Timer.Prog_Btn_Pressed = true;
                    db9.Special_cmd = false;
                    FlashBuffer.Mem_Adr2Send = FlashBuffer.startAddress;
                    // Unlike Program_All_Tab, db9.pgbvalue and db9.Counter aren't reset here, so
                    // the bar starts from the value the previous run left behind.
                    FlashBuffer.Data_Byte_cntr = 0;
                    ((MainWindow)Application.Current.MainWindow).Pgbar.Minimum = 0;
                    ((MainWindow)Application.Current.MainWindow).Pgbar.Maximum = len;
                    ((MainWindow)Application.Current.MainWindow).Pgbar.Value = db9.pgbvalue;
                    if (txbsnport.Text != "")
                    {
                        if (db9.PortName != txbsnport.Text)
                            db9.PortName = txbsnport.Text;
                        if (db9.OpenPort() == true)
                        {
                            if (db9.IsOpen == true)
                            {

                                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                                {
                                    string PARTNO = Config_Model.G_DEVICE_PART_NO;
                                    PARTNO = clsCommon.Bootloader_file_Search(PARTNO);

                                    Config_Model.BOOTLODEFILE_Buff = System.IO.File.ReadAllBytes(clsCommon.AppPath(@"STM32\" + PARTNO + ".iobl"));
                                    Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer_STM32();
                                }
                                else
                                {
                                    Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer();
                                }
                                // When PRSAP is "255" and POOptionByte is "0", OPTIONSIZE becomes
                                // "1". This happens after len was taken from OPTIONSIZE and after
                                // the configuration buffer was built, so it affects only later
                                // reads, not this run's progress bar.
                                if (Config_Model.PRSAP == "255" && Config_Model.POOptionByte == "0")
                                {
                                    Config_Model.OPTIONSIZE = "1";
                                }
                                State.Previous_State = State.SEND_CONFIG_DATA;
                                // The branches are tried in order, and each needs both the area's
                                // "255" flag and its tab flag. The first match wins; with no
                                // match, Current_State is unchanged.
                                if (Config_Model.POFlashMem == "255" && Config_Model.flash_tab == true)
                                {
                                    FlashBuffer.Mem_Adr2Send =
                                        int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber);
                                    FlashBuffer.flshbuffer_length = Config_Model.Flash_Buffer.Length;
                                    State.Current_State = State.SEND_FLASH_DATA;
                                }
                                else if (Config_Model.POEEPROMMem == "255" && Config_Model.EEPROM_tab == true)
                                {
                                    FlashBuffer.Mem_Adr2Send =
                                        int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber);
                                    FlashBuffer.EE_Rom_buffer_length = Config_Model.EEPROM_Buffer.Length;
                                    State.Current_State = State.SEND_EEPROM_DATA;
                                }
                                else if (Config_Model.POOptionByte == "255" && Config_Model.OptionByte_tab == true)
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.OPTIONBYTEADDRESS,
                                        System.Globalization.NumberStyles.HexNumber);
                                    FlashBuffer.Opt_Byte_lenth = Config_Model.Option_byte_Buffer.Length;
                                    State.Current_State = State.SEND_OPTION_BYTE_DATA;
                                }
                                // Here the state is set before the receive buffer is cleared and
                                // the configuration sent. rxtx_Check_byte and rxtx_Check_count
                                // aren't reset, unlike in Program_All_Tab.
                                Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                                db9.send(Config_Model.Config_Buffer, 0, Config_Model.Config_Buffer.Length);
                            }
                        }
                        else
                        {
                            this.main_win.IsEnabled = true;
                        }
                    }
                    else
                    {
                        this.main_win.IsEnabled = true;
                        IOFlasher_Timer.Prog_Btn_Pressed = false;
                        MessageBox.Show("Programmer not detected, Please re-connect if aleady connected");
                    }
                }
                else
                {
                    this.main_win.IsEnabled = true;
                    MessageBox.Show("Programmer not detected, Please re-connect if aleady connected");
                }


            }
            catch (Exception ex)
            {
                this.main_win.IsEnabled = true;
                IOFlasher_Timer.Prog_Btn_Pressed = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the project through write_data only when Check_Save is set. If write_data returns
        /// false, the method stops with txbSavemessage left empty. With no project location, the
        /// user is offered a new-project window, shown without blocking and only when newwin is
        /// true. Every exception is swallowed, so a failed save shows nothing.
        /// </summary>
        private void Save_Project()
        {
            try
            {
                txbSavemessage.Text = "";
                if (Config_Model._project_loc != null)
                {
                    if (Config_Model.Check_Save == true)
                    {
                        if (!write_data(Config_Model._project_loc, Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                            return;
                        // Check_Save is cleared after a successful write, so saving again without
                        // changes only shows "Saved".
                        txbSavemessage.Text = "Item's Saved";
                        Config_Model.Check_Save = false;
                        Config_Model.IsProjectOpen = true;
                    }
                    else
                    {
                        txbSavemessage.Text = "Saved";
                    }
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show("No project selected.Do you want to create project ?", "Confirmation", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        if (Config_Model.newwin == true)
                        {
                            IOFlasher.UI.wnNew window = new IOFlasher.UI.wnNew();
                            window.Owner = this;
                            window.Show();
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the default project. It reads the config to learn the password status and, unless
        /// that status is "255", loads the project and replaces company, name and version with
        /// fixed defaults. It then rebuilds the configuration buffer for the device family and sets
        /// the window title.
        /// </summary>
        public void open_project_default(String filename)
        {
            Config_Model.default_open = 1;
            chkoptbox.IsChecked = false;
            Config_Model.Check_poject_name = filename;
            Read_Config_func(Config_Model.Check_poject_name);
            // A password status of "255" sends the load to the password window instead.
            if (Config_Model.Proj_PASSWORD_STATUS != "255")
            {
                Openproject_func(Config_Model.Check_poject_name);
                // Each chained assignment gives the display box and the Config_Model field the
                // same value.
                txbdis_comp_name.Text = Config_Model.Proj_Company = SoftwareName;
                txbdis_proj_name.Text = Config_Model.Proj_NAME = "Default";
                txbdis_version.Text = Config_Model.Proj_VERSION = "v0.0";
                sflsname = "";
                sEPROMname = "";
                // STM8 is checked before STM32, and for STM32 defualt_option runs after the
                // configuration buffer is built. A family name containing neither keeps the old
                // Config_Buffer.
                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                {
                    Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer();
                }
                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                {
                    Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer_STM32();
                    ConfigurationCMD.defualt_option();

                }
                ConfigurationCMD.datafatch();
                // A missing device type or version is replaced with a single space, so the Replace
                // calls in the title can't hit a null. For example, device "STM8 S" and version
                // "2.1" give the title "Default - STM8S 2.1".
                if (Config_Model.Real_Device_Type == null || Config_Model.Real_Version_No == null)
                {
                    Config_Model.Real_Version_No = " ";
                    Config_Model.Real_Device_Type = " ";
                }
                ((MainWindow)Application.Current.MainWindow).Title =
                    Config_Model.Proj_NAME.Replace(" ", "") + " - " +
                    Config_Model.Real_Device_Type.Replace(" ", "") + " " + Config_Model.Real_Version_No;
            }
            else
            {
                // The password window is shown without blocking, and the main window is left
                // disabled when this method returns.
                Config_Model._project_loc = openFileDialog.FileName;
                IOFlasher.UI.passwordwin window = new IOFlasher.UI.passwordwin();
                window.Owner = this;
                window.Show();
                this.main_win.IsEnabled = false;
            }
        }

        /// <summary>
        /// Makes sure the default project exists and opens it. If opening throws, the project files
        /// under the application path are deleted with IOProject_Del, recreated and opened again.
        /// An exception on that second attempt isn't caught and reaches the caller.
        /// </summary>
        private void Open_Project_Defualt()
        {
            try
            {
                string defualt_project = "";
                defualt_project = clsCommon.AppPath(@"Default\Default.ioproj");
                if (!System.IO.File.Exists(defualt_project))
                {
                    IOFlasher.Common.clsFile.CreateIOProject(clsCommon.AppPath(""));
                }

                open_project_default(defualt_project);
            }
            catch
            {
                IOFlasher.Common.clsFile.IOProject_Del(clsCommon.AppPath(""));
                string defualt_project = "";
                defualt_project = clsCommon.AppPath(@"Default\Default.ioproj");
                if (!System.IO.File.Exists(defualt_project))
                {
                    IOFlasher.Common.clsFile.CreateIOProject(clsCommon.AppPath(""));
                }
                open_project_default(defualt_project);
            }


        }
        /// <summary>
        /// Runs only when IsProjectOpen is true. It asks for a project file, reads its config and
        /// checks the password status. It then fills the display boxes, file names and
        /// serial-number address, rebuilds the configuration buffer for the device family, sets the
        /// title and logs the open.
        /// </summary>
        private void Open_Project()
        {
            if (Config_Model.IsProjectOpen == true)
            {
                // Multiselect is turned on, but only FileName, the first selected file, is used.
                openFileDialog.Multiselect = true;
                openFileDialog.Filter = "IOFlasher Files|*.ioproj";
                chkoptbox.IsChecked = false;
                if (openFileDialog.ShowDialog() == true)
                {
                    Config_Model.Check_poject_name = openFileDialog.FileName;

                    Read_Config_func(Config_Model.Check_poject_name);
                    if (Config_Model.Proj_PASSWORD_STATUS != "255")
                    {
                        Openproject_func(Config_Model.Check_poject_name);
                        Config_Model._project_loc = openFileDialog.FileName;
                        // Clearing Check_Save makes Save_Project report "Saved" without writing
                        // until something sets the flag again. Both hex-editor flags are set to
                        // "1".
                        Config_Model.Check_Save = false;
                        Config_Model.hexeditor_bydefualt_flag_flash = "1";
                        Config_Model.hexeditor_bydefualt_flag_eeprom = "1";
                        txbdis_comp_name.Text = Config_Model.Proj_Company;
                        txbdis_proj_name.Text = Config_Model.Proj_NAME;
                        txbdis_version.Text = Config_Model.Proj_VERSION;
                        sflsname = "";
                        sEPROMname = "";
                        // Long file names are shortened to the first 16 characters, then "...",
                        // then the last four characters. For example, a 30-character name becomes
                        // 23 characters. Names of 16 characters or fewer are shown whole.
                        if (Config_Model.Flash_File_Name.Length > 16)
                            sflsname = Config_Model.Flash_File_Name.Substring(0, 16) + "..." +
                                       Config_Model.Flash_File_Name.Substring(Config_Model.Flash_File_Name.Length - 4, 4);
                        else sflsname = Config_Model.Flash_File_Name;
                        txbflashfilename.Text = sflsname;
                        if (Config_Model.EEPROM_File_Name.Length > 16)
                            sEPROMname = Config_Model.EEPROM_File_Name.Substring(0, 16) + "..." +
                                         Config_Model.EEPROM_File_Name.Substring(Config_Model.EEPROM_File_Name.Length - 4, 4);
                        else sEPROMname = Config_Model.EEPROM_File_Name;
                        txbeepromfilename.Text = sEPROMname;
                        // The serial number sits in the last 8 bytes of flash. FLASHADDRESS "8000"
                        // with FLASHSIZE "8000" gives 0x8000 + 0x8000 - 8 = 0xFFF8, stored as
                        // "0000FFF8".
                        Config_Model.SnMemAddress =
                            (int.Parse(Config_Model.FLASHADDRESS,
                                System.Globalization.NumberStyles.HexNumber) +
                                             int.Parse(Config_Model.FLASHSIZE,
                                                 System.Globalization.NumberStyles.HexNumber) - 8).ToString("X").PadLeft(8, '0');
                        if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                        {
                            Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer();
                        }
                        else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                        {
                            // For STM32, the flashloader version stored in the project is compared
                            // with the one Bootloader_file_Verion reports. IsFileOpen stays true
                            // unless the user accepts the update. In that case the new image is
                            // read and BL_Version updated before the configuration buffer is
                            // built.
                            Config_Model.IsFileOpen = true;
                            string PARTNO = Config_Model.G_DEVICE_PART_NO;
                            string Ver = clsCommon.Bootloader_file_Verion(PARTNO);
                            if (Ver != Config_Model.BL_Version)
                            {
                                MessageBoxResult result = MessageBox.Show("You have older version [" + Config_Model.BL_Version + "] flashloader file." + Environment.NewLine + " Do you want updated version [" + Ver + "] flashloader file?", "Flahloader file update", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                                if (result == MessageBoxResult.Yes)
                                {
                                    Config_Model.BL_Version = Ver;
                                    PARTNO = clsCommon.Bootloader_file_Search(PARTNO);
                                    Config_Model.BOOTLODEFILE_Buff = System.IO.File.ReadAllBytes(clsCommon.AppPath(@"STM32\" + PARTNO + ".iobl"));
                                    Config_Model.IsFileOpen = false;
                                }
                            }
                            Config_Model.Config_Buffer = ConfigurationCMD.config_Buffer_STM32();
                            Config_Model.IsFlashSize = false;
                        }
                        ConfigurationCMD.datafatch();
                        if (Config_Model.Real_Device_Type == null || Config_Model.Real_Version_No == null)
                        {
                            Config_Model.Real_Version_No = " ";
                            Config_Model.Real_Device_Type = " ";
                        }
                        ((MainWindow)Application.Current.MainWindow).Title =
                            Config_Model.Proj_NAME.Replace(" ", "") + " - " +
                            Config_Model.Real_Device_Type.Replace(" ", "") + " " + Config_Model.Real_Version_No;
                        // One timestamp is taken, so the log file and the on-screen log show the
                        // same time.
                        var timediff = DateTime.Now;
                        IOFlasher.Common.clsFile.LogWrite("[ " + timediff + " ]     Project Opened :" +
                                                          Config_Model.Proj_NAME + " .ioproj", logfilepath);
                        AddLine("[ " + timediff + " ]     Project Opened :" + Config_Model.Proj_NAME + " .ioproj");
                    }
                    else
                    {
                        // For a password-protected project, the location is stored before the
                        // password window opens, and the main window stays disabled afterwards.
                        Config_Model._project_loc = openFileDialog.FileName;
                        IOFlasher.UI.passwordwin window = new IOFlasher.UI.passwordwin();
                        window.Owner = this;
                        window.Show();
                        this.main_win.IsEnabled = false;
                    }
                }
                else
                {
                    Config_Model.IsProjectOpen = true;
                }

            }
            else
            {
                MessageBoxResult result = MessageBox.Show("Save Changes for this project?", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                if (result == MessageBoxResult.OK)
                {

                }
            }



        }
        /// <summary>
        /// Lets the user pick an S19, Hex or Bin file and loads it into hb through LoadFileNm. id 1
        /// is flash and id 2 is EEPROM; only these two update a file name box and the log.
        /// LoadFileNm passes the dialog's FilterIndex on to the provider.
        /// </summary>
        private void LoadFile(int id, Be.Windows.Forms.HexBox hb)
        {
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = "Motorola Files|*.S19|Intel Files|*.Hex|Binary Files|*.Bin";
            if (openFileDialog.ShowDialog() == true)
            {
                // temp only fills the arr parameter; LoadFileNm reads arr only when fileName is
                // null, and a file name is always given here. fi must be set first, because
                // LoadFileNm reads fi.IsReadOnly.
                byte[] temp = new byte[2];
                fi = new System.IO.FileInfo(openFileDialog.FileName);
                LoadFileNm(temp, openFileDialog.FileName, id, hb);

                int nIndex = openFileDialog.FilterIndex;
                if (id == 1)
                {
                    txbflashfilename.Text += openFileDialog.SafeFileName.ToString();
                }
                if (id == 2)
                txbeepromfilename.Text += openFileDialog.SafeFileName.ToString();
                // The resulting log line looks like "[ time ]     Flash Data File Open   :fw.hex".
                logupdater = " File Open   :" + openFileDialog.SafeFileName.ToString();
                string databuffer = "";
                if (id == 1) databuffer = "Flash Data";
                if (id == 2) databuffer = "EEPROM Data";
                var timediff = DateTime.Now;
                AddLine("[ " + timediff + " ]     " + databuffer + logupdater);
                IOFlasher.Common.clsFile.LogWrite("[ " + timediff + " ]     " + databuffer + logupdater, logfilepath);
            }
        }

        /// <summary>
        /// Shows the provider's length through Util.GetDisplayBytes, or clears the status text when
        /// hb has no provider.
        /// </summary>
        private void UpdateFileSizeStatus(Be.Windows.Forms.HexBox hb)
        {

            if (hb.ByteProvider == null) txbtoolstrip.Text = string.Empty;
            else txbtoolstrip.Text = Util.GetDisplayBytes(hb.ByteProvider.Length);
        }

        /// <summary>
        /// Disposes hb's provider when it implements IDisposable, then detaches it. Clearing
        /// _fileName makes DisplayText show only SoftwareName.
        /// </summary>
        private void CleanUp(Be.Windows.Forms.HexBox hb)
        {

            if (hb.ByteProvider != null)
            {
                System.IDisposable disposable = hb.ByteProvider as System.IDisposable;
                if (disposable != null) disposable.Dispose();
                hb.ByteProvider = null;
            }
            _fileName = null;
            DisplayText(hb);
        }



        /// <summary>
        /// Writes hb's pending edits through ApplyChanges. With no provider it does nothing, and
        /// any error is shown in a message box.
        /// </summary>
        private void SaveFile(Be.Windows.Forms.HexBox hb)
        {
            if (hb.ByteProvider == null) return;


            try
            {
                try
                {
                    // The provider is cast with as, so a provider of another type yields null. The
                    // resulting exception is shown by the catch.
                    Be.Windows.Forms.DynamicFileByteProvider dynamicFileByteProvider = hb.ByteProvider as Be.Windows.Forms.DynamicFileByteProvider;
                    dynamicFileByteProvider.ApplyChanges();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            finally
            {
            }
        }


        /// <summary>
        /// Builds a DynamicFileByteProvider for hb over one memory area's address range and fills
        /// it from fileName or, when fileName is null, from arr. id picks the range: 1 flash, 2
        /// EEPROM, 3 the 8-byte serial number, 4 manufacturing data. The parsed bytes then go into
        /// the matching Config_Model buffer, and flash and EEPROM also get a checksum display.
        /// </summary>
        public void LoadFileNm(byte[] arr, string fileName, int id, Be.Windows.Forms.HexBox hb)
        {

            // A non-null name of a missing file ends the call silently, before CloseFile runs.
            if (fileName != null)
            {
                if (!System.IO.File.Exists(fileName))
                {

                    return;
                }
            }

            // If CloseFile returns Cancel, the load stops here.
            if (CloseFile(hb) == MessageBoxResult.Cancel) return;
            // The dialog's current FilterIndex is passed to the file-based provider below.
            int nIndex = openFileDialog.FilterIndex;
            try

            {


                Be.Windows.Forms.DynamicFileByteProvider dynamicFileByteProvider;
                try
                {
                    // st and end are fields, so an id outside 1 to 4 reuses the previous call's
                    // range. FLASHADDRESS "8000" with FLASHSIZE "2000" gives st 32768 and end
                    // 40960. A zero flash size sets end to 0 instead of leaving it equal to st.
                    if (id == 1)
                    {
                        st = int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber);
                        end = int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber) + int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);
                        if (end == st) end = 0;
                    }
                    if (id == 2)
                    {
                        st = int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber);
                        end = int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber) + int.Parse(Config_Model.EEPROMSIZE, System.Globalization.NumberStyles.HexNumber);
                    }
                    if (id == 3)
                    {
                        //For serial number
                        st = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
                        end = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber) + 8;
                    }
                    if (id == 4)
                    {
                        //For  manufacturing data
                        st = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
                        // Mfg_Data_Size is parsed as decimal, unlike the hex addresses, and "255"
                        // is stored back as "256". So address "4800" with size "255" gives st
                        // 18432 and end 18688.
                        if ((Config_Model.Mfg_Data_Size == "255")) Config_Model.Mfg_Data_Size = "256";
                        end = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber) + Convert.ToInt32(Config_Model.Mfg_Data_Size);
                    }

                    // Group size is 1 for STM32 and 0 for STM8 and for any family matching neither
                    // name.
                    int _group_size = 0;
                    if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8")) _group_size = 0;
                    else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32")) _group_size = 1;
                    dynamicFileByteProvider = new Be.Windows.Forms.DynamicFileByteProvider(st, end, _group_size);
                    if ((id == 3) || (id == 4))
                    {
                        if ((Config_Model.Mfg_Data_Size == "255")) Config_Model.Mfg_Data_Size = "256";
                        string SNDATA = Convert.ToString(Convert.ToInt32(Config_Model.Mfg_Data_Size));
                        dynamicFileByteProvider = new Be.Windows.Forms.DynamicFileByteProvider(SNDATA, "8");
                    }

                    // Without a file, hb shows a buffer of end - st bytes built from arr.
                    if (fileName == null)
                    {
                        byte[] data = new byte[end - st];

                        if (!Config_Model.IsAdvanceEnable)
                        {


                            // Outside advanced mode, arr is used only when its length matches the
                            // range exactly. Otherwise a blank buffer is used, filled with 0xFF on
                            // STM32 and left at zero for other families. A 2-byte arr for the
                            // 8-byte serial range on STM32 therefore gives eight 0xFF bytes.
                            if (data.Length != arr.Length)
                            {
                                data = new byte[end - st];
                                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                                {
                                    for (int i = 0; i < data.Length; i++)
                                    {
                                        data[i] = 0xFF;
                                    }
                                }
                            }
                            else
                            {
                                // data then refers to the caller's array itself.
                                data = arr;
                            }
                        }
                        else if (Config_Model.IsAdvanceEnable)
                        {
                            // In advanced mode every zero byte of arr becomes 0xFF, and so does
                            // every byte past the end of arr, as when the manufacturing data size
                            // is raised.
                            for (int i = 0; i < data.Length; i++)
                            {
                                if (i >= arr.Length || arr[i] == 0)
                                {
                                    data[i] = 0xFF;
                                }
                                else
                                {
                                    data[i] = arr[i];
                                }
                            }

                        }

                        dynamicFileByteProvider = new Be.Windows.Forms.DynamicFileByteProvider(data);
                    }
                    else
                    {
                        // fi.IsReadOnly opens a file marked read-only in read-only mode; fi was
                        // set by LoadFile before this call.
                        dynamicFileByteProvider = new Be.Windows.Forms.DynamicFileByteProvider(fileName, fi.IsReadOnly, nIndex);
                    }
                }
                catch (System.IO.IOException)
                {
                    // If the file is locked for writing, it is reopened read-only. A second
                    // failure is shown and abandons the load.
                    try { dynamicFileByteProvider = new Be.Windows.Forms.DynamicFileByteProvider(fileName, true, nIndex); }

                    catch (System.IO.IOException ex) { MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error); return; }
                }






                // LineInfoOffset = st makes the hex box number its lines from the area's start
                // address instead of zero.
                hb.ByteProvider = dynamicFileByteProvider;
                hb.LineInfoOffset = st;
                if (id == 1)
                {
                    // The buffer and file size are read from static fields of the provider class,
                    // not from dynamicFileByteProvider.
                    Config_Model.Flash_Buffer = Be.Windows.Forms.DynamicFileByteProvider._FileHexData;
                    Config_Model.FLASH_FILE_SIZE = Convert.ToString(Be.Windows.Forms.DynamicFileByteProvider._FileFiloeSize);
                    // The checksum is shown as six hex digits in two places, so a sum of 0x1A2B
                    // appears as 0x001A2B.
                    int checksum = ConfigurationCMD.CS_Add_main(Config_Model.Flash_Buffer, Config_Model.Flash_Buffer.Length);
                    txbflshmemcheckumhead.Text = "0x" + checksum.ToString("X6");
                    txbflashcheksumleft.Text = "0x" + checksum.ToString("X6");
                }
                if (id == 2)
                {
                    Config_Model.EEPROM_Buffer = Be.Windows.Forms.DynamicFileByteProvider._FileHexData;
                    int checksum = ConfigurationCMD.CS_Add_main(Config_Model.EEPROM_Buffer, Config_Model.EEPROM_Buffer.Length);
                    txbEEPROmcheckumhead.Text = "0x" + checksum.ToString("X6");
                    txbEEpromcheksumleft.Text = "0x" + checksum.ToString("X6");
                }
                if (id == 3)
                {
                    Config_Model.Snbase_Buff = Be.Windows.Forms.DynamicFileByteProvider._FileHexData;
                }
                if (id == 4)
                {
                    Config_Model.Mfg_Buff = Be.Windows.Forms.DynamicFileByteProvider._FileHexData;
                }



                // _fileName is set only after a successful load. An array load stores null, so the
                // title shows only SoftwareName.
                _fileName = fileName;
                DisplayText(hb);
                UpdateFileSizeStatus(hb);
            }
            catch (Exception ex)
            {
                // Any other failure, such as an address or size that isn't valid hex, is shown in
                // a message box.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally
            {
            }


        }

        /// <summary>
        /// Sets hb.Text to the file name, a read-only marker and SoftwareName. For example,
        /// "fw.hex" opened read-only gives "fw.hex[read-only] - " followed by SoftwareName.
        /// Whenever _fileName is set, the provider must be a DynamicFileByteProvider, or the cast
        /// throws.
        /// </summary>
        private void DisplayText(Be.Windows.Forms.HexBox hb)
        {
            if (_fileName != null && _fileName.Length > 0)
            {
                const string text = "{0}{1} - {2}";
                string ro = ((Be.Windows.Forms.DynamicFileByteProvider)hb.ByteProvider).ReadOnly ? "[read-only]" : "";
                string name = System.IO.Path.GetFileName(_fileName);
                hb.Text = string.Format(text, name, ro, SoftwareName);
            }
            else hb.Text = SoftwareName;
        }

        /// <summary>
        /// Shows a Yes/No question captioned with SoftwareName and returns the button pressed. It
        /// is static, so it can be called without a window instance.
        /// </summary>
        public static MessageBoxResult ShowQuestion(string text)
        {
            MessageBoxResult result = MessageBox.Show(text, SoftwareName, MessageBoxButton.YesNo, MessageBoxImage.Question);
            return result;
        }
    }
}
