/*
 * Handles the main window's project commands, device commands and tab changes, all working through
 * the static Config_Model, FlashBuffer and State objects and the shared db9 port. Save, exit,
 * close-project and window closing follow one rule: Check_Save marks unsaved changes, _project_loc
 * marks a stored project, and write_data returning false stops the step that called it. Device
 * commands take the port name from txbsnport and open db9. They build a frame in
 * FlashBuffer.TX_Serial_Data from a header, optional block and address bytes, length and password
 * fields, checksum and footer, then send it with Special_cmd set and BufferRX zeroed. Child
 * windows are shown modeless with this window as owner, and the main window is disabled after they
 * open. Switching tabs turns the option-byte editors off and shows only the selected family's
 * option-byte tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Be.Windows.Forms;


using IOFlasher.Common;
using IOFlasher.UI;
using IOFlasher.Properties;



namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Saves the open project only when Check_Save says something changed; with no stored
        /// location it offers to create a project instead. Any exception is swallowed, so a failure
        /// leaves whatever status text was set last.
        /// </summary>
        private void mnuSaveAllfile_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Cleared first so that a failed write_data, which returns early, leaves the
                // status line empty rather than showing an earlier message.
                txbSavemessage.Text = "";

                if (Config_Model._project_loc != null)
                {
                    if (Config_Model.Check_Save)
                    {
                        // On false the handler returns with Check_Save still set, so the next save
                        // or close still offers to save.
                        if (!write_data(Config_Model._project_loc,
                            Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                            return;

                        txbSavemessage.Text = "Item's Saved";
                        // Cleared only after a successful write, so the close and exit handlers
                        // below stop asking to save.
                        Config_Model.Check_Save = false;
                    }

                    else
                    {
                        // Nothing changed since the last save, so nothing is written; the label
                        // only confirms the saved state.
                        txbSavemessage.Text = "Saved";
                    }
                }
                else
                {
                
                    // Only Yes acts; No and Cancel both dismiss the prompt and leave the project
                    // unsaved.
                    MessageBoxResult chkitem = MessageBox.Show("Do you want to create project ?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

                    if (chkitem == MessageBoxResult.Yes)
                    {
                        // When newwin is false, Yes does nothing either. wnNew opens modeless, so
                        // this handler returns before any project exists and nothing is saved
                        // here.
                        if (Config_Model.newwin)
                        {
                            wnNew newcon = new wnNew();
                            newcon.Owner = this;
                            newcon.Show();

                        }
                    }
                    else if (chkitem == MessageBoxResult.No)
                    {
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Packs the configuration into a fixed 50-slot array where each index is a field position
        /// passed to ConfigurationBL.New_Config, so slots must not be renumbered. Slots 4, 7, 12
        /// and 41 to 49 are never assigned and stay null.
        /// </summary>
        private void SaveAll_data()
        {
            #region SaveConf

            // Sized 50 although the highest slot written is 40; the unused tail is passed on as
            // nulls.
            object[] _conf = new object[50];

            //0
            _conf[0] = Config_Model.G_MCU_NAME;

            //1
            _conf[1] = Config_Model.G_DEVICE_FAMILY_NAME;

            //2
            _conf[2] = Config_Model.G_DEVICE_PART_NO;

            //3
            _conf[3] = Config_Model.LopEnable;

            //5
            _conf[5] = Config_Model.Loctxt;

            //6
            _conf[6] = Config_Model.SnEnable;

            //8
            _conf[8] = Config_Model.SnMemAddress;

            //9
            _conf[9] = Config_Model.SnIncrement;

            //10
            _conf[10] = Config_Model.SnSerialBase;

            //11
            _conf[11] = Config_Model.PSEnable;

            //13
            _conf[13] = Config_Model.PSSupplyP;

            //14
            _conf[14] = Config_Model.PSDelayBefore;

            //15
            _conf[15] = Config_Model.PDDealyAfter;

            //16
            _conf[16] = Config_Model.POFlashMem;

            //17
            _conf[17] = Config_Model.POEEPROMMem;

            //18
            _conf[18] = Config_Model.POOptionByte;

            //19
            _conf[19] = Config_Model.PPCEBP;

            //20
            _conf[20] = Config_Model.PPVAP;

            //21
            _conf[21] = Config_Model.PRRBP;

            //22
            _conf[22] = Config_Model.PRSAP;

            //23 Config version
            _conf[23] = "1";

            //24
            _conf[24] = Config_Model.MCUDEVICE;

            //25
            _conf[25] = Config_Model.MCUTYPE;

            //26
            _conf[26] = Config_Model.MCUBLOCKSIZE;

            //27
            _conf[27] = Config_Model.FLASHADDRESS;

            //28
            _conf[28] = Config_Model.FLASHSIZE;

            //29
            _conf[29] = Config_Model.EEPROMADDRESS;

            //30
            _conf[30] = Config_Model.EEPROMSIZE;

            //31
            _conf[31] = Config_Model.OPTIONBYTEADDRESS;

            //32
            _conf[32] = Config_Model.OPTIONSIZE;

            //33
            _conf[33] = Config_Model.PMOnline;

            //34
            _conf[34] = Config_Model.Proj_NAME;

            //35
            _conf[35] = Config_Model.Proj_VERSION;

            //36
            _conf[36] = Config_Model.Proj_PASSWORD;

            //37
            _conf[37] = Config_Model.DEVICEID_DB = "4294967295";

            //38
            _conf[38] = Config_Model.DEVICEID_ADDR_DB = "4294967295";

            //39
            _conf[39] = "0";

            //40
            _conf[40] = Config_Model.G_DEVICE_PART_ID;

            // The assignments for slots 37 and 38 also overwrite Config_Model.DEVICEID_DB and
            // DEVICEID_ADDR_DB with the same fixed string, so calling SaveAll_data changes the
            // model as well as the array. Slot 23 holds the fixed config version "1" and slot 39 a
            // fixed "0".
            ConfigurationBL.New_Config(_conf);

            #endregion
        }

        /// <summary>
        /// With no unsaved changes, or with changes but no stored project location, it calls
        /// Environment.Exit(0), which ends the process at once instead of letting the close finish.
        /// Any exception is swallowed, and the close then goes on with whatever e.Cancel holds.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
            if (Config_Model.Check_Save == false)
            {
                Environment.Exit(0);
            }
            else
            {
                // The prompt below is reached only with unsaved changes and a stored location.
                if (Config_Model._project_loc != null)
                {
                    if (Config_Model.Check_Save)
                    {
                        // When _isConfirmed is already true, no prompt is shown and e.Cancel is
                        // left as it came in, so the close goes ahead without saving here.
                        if (_isConfirmed == false)
                        {
                            MessageBoxResult chkitem = MessageBox.Show("Do you want to save data ?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

                            if (chkitem == MessageBoxResult.Yes)
                            {
                                // A failed write cancels the close, so the user keeps the window
                                // and the unsaved data.
                                if (!write_data(Config_Model._project_loc,
                                    Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                                {
                                    e.Cancel = true;
                                    return;
                                }

                                // On success the dirty flag is cleared and e.Cancel stays unset,
                                // so the window closes normally rather than through
                                // Environment.Exit.
                                txbSavemessage.Text = "Item's Saved";
                                Config_Model.Check_Save = false;
                                Config_Model.IsProjectOpen = true;
                            }
                            else if (chkitem == MessageBoxResult.No)
                            {
                                // No discards changes: the close proceeds and nothing is written.
                                e.Cancel = false;
                            }
                            else if (chkitem == MessageBoxResult.Cancel)
                            {
                                // Cancel keeps the window open with the data still marked unsaved.
                                e.Cancel = true;
                            }
                        }
                    }
                }
                else
                {
                    // Unsaved changes with no project location end the process without a prompt.
                    Environment.Exit(0);
                }
            }
          }
            catch { }
        }

        private void btnct_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Unlike Window_Closing, it prompts whenever there are changes and a stored location, and
        /// only No or a clean state leads to Environment.Exit(0).
        /// </summary>
        private void btnexit_Click(object sender, RoutedEventArgs e)
        {
            if (Config_Model.Check_Save == false)
            {
                Environment.Exit(0);
            }
            else
            {
                if (Config_Model._project_loc != null)
                {
                    MessageBoxResult chkitem = MessageBox.Show("Do you want to save data ?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

                    if (chkitem == MessageBoxResult.Yes)
                    {
                        if (Config_Model.Check_Save)
                        {
                            // A failed write returns with the application still running and the
                            // data still marked unsaved.
                            if (!write_data(Config_Model._project_loc,
                                Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                                return;

                            // After a successful save the handler ends here and the application
                            // keeps running; a second exit then takes the clean-state path.
                            txbSavemessage.Text = "Item's Saved";
                            Config_Model.Check_Save = false;
                        }

                        else
                        {
                            txbSavemessage.Text = "Saved";
                        }
                    }
                    else if (chkitem == MessageBoxResult.No)
                    {
                        // No exits without saving. Cancel matches no branch and leaves everything
                        // as it is.
                        Environment.Exit(0);
                    }
                }
                else
                {
                    // Changes with no stored location end the process without a prompt.
                    Environment.Exit(0);
                }
            }

        }

        /// <summary>
        /// Closes the current project and loads the default one. It acts only when a project
        /// location is stored; with none, the click does nothing. The reset steps are the same in
        /// the Yes, No and clean-state branches, so a change to one copy must be made in all three.
        /// </summary>
        private void btnprojclose_Click(object sender, RoutedEventArgs e)
        {
            if (Config_Model._project_loc != null)
            {
                if (Config_Model.Check_Save)
                {
                    MessageBoxResult chkitem = MessageBox.Show("Do you want to save data ?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

                    // Cancel, the third choice, reaches the empty branch below and keeps the
                    // project open.
                    if (chkitem.Equals(MessageBoxResult.Yes))
                    {
                        // A failed write returns before any reset, so the project stays open with
                        // its changes.
                        if (!write_data(Config_Model._project_loc, Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                            return;

                        Config_Model.Check_Save = false;
                        Config_Model.IsProjectOpen = true;

                        // The option-byte text becomes an all-zero string whose length follows
                        // OPTIONSIZE: "11" gives 18 characters, "8" gives 16 and "4" gives 10. Any
                        // other value, including null or "08" (the comparison is exact string
                        // equality), gives 12. It is set before Open_Project_Defualt and datafatch
                        // run.
                        if (Config_Model.OPTIONSIZE == "11")
                        {
                            Config_Model.Option_byte_text_data = "000000000000000000";
                        }
                        else if (Config_Model.OPTIONSIZE == "8")
                        {
                            Config_Model.Option_byte_text_data = "0000000000000000";
                        }
                        else if (Config_Model.OPTIONSIZE == "4")
                        {
                            Config_Model.Option_byte_text_data = "0000000000";
                        }
                        else 
                        {
                            Config_Model.Option_byte_text_data = "000000000000";
                        }

                        // The company for the default project is SoftwareName, and the password
                        // status goes back to "0".
                        Config_Model.Proj_Company = SoftwareName;
                        Config_Model.Proj_PASSWORD_STATUS = "0";

                        // Runs after the fields above are set and before
                        // ConfigurationCMD.datafatch, in the same order in all three branches.
                        Open_Project_Defualt();

                        ConfigurationCMD.datafatch();


                        // The company, project, version and both data-file boxes are blanked;
                        // nothing in this handler fills them again.
                        txbdis_comp_name.Text = "";
                        txbdis_proj_name.Text = "";
                        txbdis_version.Text = "";
                        txbflashfilename.Text = "";
                        txbeepromfilename.Text = "";

                        // No location is stored, as at start, so Save offers to create a
                        // project for the default one.
                        Config_Model._project_loc = null;
                        main_win.Title = "Default";
                        txbSavemessage.Text = "Ready.";

                    }
                    else if (chkitem.Equals(MessageBoxResult.No))
                    {
                        // No: the same reset as the Yes branch without writing anything, so the
                        // unsaved changes are dropped.
                        if (Config_Model.OPTIONSIZE == "11")
                        {
                            Config_Model.Option_byte_text_data = "000000000000000000";
                        }
                        else if (Config_Model.OPTIONSIZE == "8")
                        {
                            Config_Model.Option_byte_text_data = "0000000000000000";
                        }
                        else if (Config_Model.OPTIONSIZE == "4")
                        {
                            Config_Model.Option_byte_text_data = "0000000000";
                        }
                        else
                        {
                            Config_Model.Option_byte_text_data = "000000000000";
                        }

                        Config_Model.Proj_Company = SoftwareName;
                        Config_Model.Proj_PASSWORD_STATUS = "0";

                        Open_Project_Defualt();

                        ConfigurationCMD.datafatch();


                        txbdis_comp_name.Text = "";
                        txbdis_proj_name.Text = "";
                        txbdis_version.Text = "";
                        txbflashfilename.Text = "";
                        txbeepromfilename.Text = "";

                        Config_Model._project_loc = null;
                        main_win.Title = "Default";
                        txbSavemessage.Text = "Ready.";
                    }
                    else if (chkitem.Equals(MessageBoxResult.Cancel))
                    {
                    }
                }
                else
                {
                    // Clean project: the reset runs at once with no prompt.
                    if (Config_Model.OPTIONSIZE == "11")
                    {
                        Config_Model.Option_byte_text_data = "000000000000000000";
                    }
                    else if (Config_Model.OPTIONSIZE == "8")
                    {
                        Config_Model.Option_byte_text_data = "0000000000000000";
                    }
                    else if (Config_Model.OPTIONSIZE == "4")
                    {
                        Config_Model.Option_byte_text_data = "0000000000";
                    }
                    else
                    {
                        Config_Model.Option_byte_text_data = "000000000000";
                    }

                    Config_Model.Proj_Company = SoftwareName;
                    Config_Model.Proj_PASSWORD_STATUS = "0";

                    Open_Project_Defualt();

                    ConfigurationCMD.datafatch();


                    txbdis_comp_name.Text = "";
                    txbdis_proj_name.Text = "";
                    txbdis_version.Text = "";
                    txbflashfilename.Text = "";
                    txbeepromfilename.Text = "";

                    Config_Model._project_loc = null;
                    main_win.Title = "Default";
                    txbSavemessage.Text = "Ready.";
                }
            }
        }

        /// <summary>
        /// The grid and its border are switched together; checking the box unlocks editing of the
        /// option bytes, and unchecking locks it again.
        /// </summary>
        private void chkoptbox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            //*** enable user change option byte ***
            scrolloptgrid.IsEnabled = true;
            bdrmain.IsEnabled = true;
        }
        private void chkoptbox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            scrolloptgrid.IsEnabled = false;
            bdrmain.IsEnabled = false;
        }

        /// <summary>
        /// Same pairing for the 8l option-byte editor.
        /// </summary>
        private void chkoptbox8l_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            //*** enable user change option byte ***
            scrolloptgrid8l.IsEnabled = true;
            bdrmain8l.IsEnabled = true;
        }
        private void chkoptbox8l_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            scrolloptgrid8l.IsEnabled = false;
            bdrmain8l.IsEnabled = false;
        }

        /// <summary>
        /// About is shown modeless, but the main window is disabled right after, so input goes only
        /// to About; this handler never enables the main window again.
        /// </summary>
        private void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            About info = new IOFlasher.UI.About();
            info.ShowInTaskbar = false;
            info.Owner = this;
            info.Show();
            main_win.IsEnabled = false;
        }

        /// <summary>
        /// Picks the read path by substring of Real_Device_Type: a value containing "STM8" uses the
        /// STM8 frame, one containing "STM32" uses the block-based frame, and anything else does
        /// nothing. A null Real_Device_Type throws inside the try and is swallowed.
        /// </summary>
        private void mnuReadCinfig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Config_Model.Real_Device_Type.Contains("STM8"))
                {
                    Read_Configuration();
                }
                else if (Config_Model.Real_Device_Type.Contains("STM32"))
                {
                    // The progress flag and the block counter are reset before the first request,
                    // so each read starts at block 0.
                    Config_Model.Show_Pprgress_bar = false;
                    FlashBuffer.Block_No_Counter = 0;
                    // Block 0 is requested with used_state 1 before the dialog is created;
                    // ShowDialog then blocks this handler until the dialog closes.
                    Read_Configuration_STM32((byte)FlashBuffer.Block_No_Counter, (byte)1);
                    progressbar _progressbar = new progressbar();
                    _progressbar.ShowDialog();
                }

            }
            catch { }
        }

        /// <summary>
        /// Same dispatch as the menu item: the STM32 path also resets the progress flag and opens
        /// the progress dialog, which DB9's read replies update and close.
        /// </summary>
        private void btnRead_Config_mnu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Config_Model.Real_Device_Type.Contains("STM8"))
                {
                   Read_Configuration();
                }
                else if (Config_Model.Real_Device_Type.Contains("STM32"))
                {
                        Config_Model.Show_Pprgress_bar = false;
                        FlashBuffer.Block_No_Counter = 0;
                        // used_state 1 is stored by Read_Configuration_STM32 in
                        // State.Special_prev_State.
                        Read_Configuration_STM32((byte)FlashBuffer.Block_No_Counter, (byte)1);
                        progressbar _progressbar = new progressbar();
                        _progressbar.ShowDialog();
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds and sends the STM8 read-configuration frame: 4-byte header, 2-byte length,
        /// password, zero terminator, checksum, 0xFF. Nothing is sent when no port name is entered
        /// or the port fails to open. The window is disabled only once the port is open.
        /// </summary>
        public void Read_Configuration()
        {
            // An empty port name makes the method do nothing, and no message is shown.
            if (txbsnport.Text != "")
            {

                // The name is reassigned only when the box differs, so edits to txbsnport apply on
                // the next command.
                if (db9.PortName != txbsnport.Text)
                    db9.PortName = txbsnport.Text;

                if (db9.OpenPort())
                {
                    // Disabled only after the port opens; if OpenPort fails, the window stays
                    // usable and nothing is sent.
                    main_win.IsEnabled = false;

                    // Records the outstanding command in the shared State before the frame is
                    // built and sent.
                    State.Special_cmd_State = (int)Special_CMD_Type.ReadConfigCmd;

                    // Indices 0 to 3 of the shared header buffer are overwritten by every command;
                    // AddRange copies them into TX_Serial_Data right after, so later commands do
                    // not change this frame.
                    FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                    FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                    FlashBuffer.header[2] = DB9.CMDTYPE.CMD_DATA_ONLY;
                    FlashBuffer.header[3] = DB9.CMD_ID.RD_CONF_CMD;

                    // Cleared so no bytes from the previous command remain in the outgoing frame.
                    FlashBuffer.TX_Serial_Data.Clear();
                    FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                    // Two zero bytes reserve the length field at indices 4 and 5; its value is
                    // known only after the password is added.
                    byte[] datationum = new byte[2];

                    FlashBuffer.TX_Serial_Data.AddRange(datationum);

                    // The password is sent as ASCII, so any non-ASCII character goes out as '?'. A
                    // null password throws ArgumentNullException, which reaches the caller's
                    // catch.
                    byte[] passworddata = System.Text.Encoding.ASCII.GetBytes(Config_Model.Proj_PASSWORD);
                    FlashBuffer.TX_Serial_Data.AddRange(passworddata);
                    FlashBuffer.TX_Serial_Data.Add(0x00);

                    // The length counts the password bytes plus the zero terminator. For the
                    // password "abc" that is 3 + 1 = 4, which BitConverter gives as 0x04, 0x00 in
                    // little-endian order on usual PCs, written to indices 4 and 5.
                    // Convert.ToInt16 throws if the password is longer than 32766 bytes.
                    datationum = BitConverter.GetBytes(Convert.ToInt16(passworddata.ToArray().Length+1));
                    FlashBuffer.TX_Serial_Data[4] = datationum[0];
                    FlashBuffer.TX_Serial_Data[5] = datationum[1];
                    
                    // The checksum covers every byte added so far, from the header through the
                    // terminator, and is appended before the footer, so the footer is outside it.
                    byte CC = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                    FlashBuffer.TX_Serial_Data.Add(CC);

                    // For "abc" the whole frame is 4 + 2 + 3 + 1 + 1 + 1 = 12 bytes.
                    FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                    // Special_cmd is set and BufferRX zeroed before sending, so no bytes from an
                    // earlier reply remain in the receive buffer.
                    db9.Special_cmd = true;
                    Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                    db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                }
            }
        }

        /// <summary>
        /// STM32 counterpart of Read_Configuration. The frame uses the address-and-data type and
        /// carries a block number and a three-byte zero address between the header and the length
        /// field, so the length sits at indices 8 and 9 instead of 4 and 5.
        /// </summary>
        public void Read_Configuration_STM32(byte blockno,byte used_state)
        {
            if (txbsnport.Text != "")
            {
                if (db9.PortName != txbsnport.Text)
                    db9.PortName = txbsnport.Text;

                if (db9.OpenPort())
                {
                    main_win.IsEnabled = false;

                    State.Special_cmd_State = (int)Special_CMD_Type.ReadConfigCmd;

                    FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                    FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                    FlashBuffer.header[2] = DB9.CMDTYPE.CMD_ADDR_DATA;
                    FlashBuffer.header[3] = DB9.CMD_ID.RD_CONF_CMD;

                    FlashBuffer.TX_Serial_Data.Clear();
                    FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                    // Index 4 holds blockno; indices 5 to 7 are the zero address.
                    FlashBuffer.TX_Serial_Data.Add(blockno);
                    //zero address
                    FlashBuffer.TX_Serial_Data.Add(0x00);
                    FlashBuffer.TX_Serial_Data.Add(0x00);
                    FlashBuffer.TX_Serial_Data.Add(0x00);
                    //zero add
                    byte[] datationum = new byte[2];

                    FlashBuffer.TX_Serial_Data.AddRange(datationum);

                    byte[] passworddata = System.Text.Encoding.ASCII.GetBytes(Config_Model.Proj_PASSWORD);
                    FlashBuffer.TX_Serial_Data.AddRange(passworddata);
                    FlashBuffer.TX_Serial_Data.Add(0x00);

                    // For the password "abc" the length is again 4, giving 0x04, 0x00 at indices 8
                    // and 9, and the full frame is 4 + 1 + 3 + 2 + 4 + 1 + 1 = 16 bytes.
                    datationum = BitConverter.GetBytes(Convert.ToInt16(passworddata.ToArray().Length + 1));
                    FlashBuffer.TX_Serial_Data[8] = datationum[0];
                    FlashBuffer.TX_Serial_Data[9] = datationum[1];

                    byte CC = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                    FlashBuffer.TX_Serial_Data.Add(CC);
                    FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                    db9.Special_cmd = true;
                    Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                    db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);

                    // After send returns, the shared state moves from ReadConfigCmd to
                    // ClearErrorCmd and the caller's used_state is kept in Special_prev_State;
                    // code reading State afterwards sees these values, not ReadConfigCmd.
                    State.Special_cmd_State = (int)Special_CMD_Type.ClearErrorCmd;
                    State.Special_prev_State = used_state;
                }
            }
        }

        /// <summary>
        /// Same frame layout as Read_Configuration_STM32, but with the erase command id. It takes
        /// the password from Tmp_Config_Model rather than Config_Model.
        /// </summary>
        public void Erase_Configuration_STM32(byte blockno, byte used_state)
        {
            if (txbsnport.Text != "")
            {
                if (db9.PortName != txbsnport.Text)
                    db9.PortName = txbsnport.Text;

                // Unlike the read commands, this leaves the main window enabled.
                if (db9.OpenPort())
                {
                    State.Special_cmd_State = (int)Special_CMD_Type.ErraseIO_FlashCmd;

                    FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                    FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                    FlashBuffer.header[2] = DB9.CMDTYPE.CMD_ADDR_DATA;
                    FlashBuffer.header[3] = DB9.CMD_ID.ERASE_IO_FLASHEF_CMD;

                    FlashBuffer.TX_Serial_Data.Clear();
                    FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                    FlashBuffer.TX_Serial_Data.Add(blockno); //blockno
                    //zero address
                    FlashBuffer.TX_Serial_Data.Add(0x00);
                    FlashBuffer.TX_Serial_Data.Add(0x00);
                    FlashBuffer.TX_Serial_Data.Add(0x00);
                    //zero add
                    byte[] datationum = new byte[2];

                    FlashBuffer.TX_Serial_Data.AddRange(datationum);

                    // Tmp_Config_Model's password is used, so this frame carries that copy's
                    // password even when it differs from Config_Model's.
                    byte[] passworddata = System.Text.Encoding.ASCII.GetBytes(Tmp_Config_Model.Proj_PASSWORD);
                    FlashBuffer.TX_Serial_Data.AddRange(passworddata);
                    FlashBuffer.TX_Serial_Data.Add(0x00);

                    datationum = BitConverter.GetBytes(Convert.ToInt16(passworddata.ToArray().Length + 1));
                    FlashBuffer.TX_Serial_Data[8] = datationum[0];
                    FlashBuffer.TX_Serial_Data[9] = datationum[1];

                    byte CC = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                    FlashBuffer.TX_Serial_Data.Add(CC);
                    FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                    db9.Special_cmd = true;
                    Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                    db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);

                    // As in the read, once the frame is sent the state ends as ClearErrorCmd, with
                    // used_state in Special_prev_State.
                    State.Special_cmd_State = (int)Special_CMD_Type.ClearErrorCmd;
                    State.Special_prev_State = used_state;
                }
            }
        }

        /// <summary>
        /// Sends the shortest frame in this file: four header bytes of the no-address, no-data
        /// type, then checksum and footer, six bytes in all, with no length or password field. The
        /// state is set to ClearErrorCmd before sending, the main window stays enabled, and
        /// failures are swallowed.
        /// </summary>
        private void mnuSimkey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txbsnport.Text != "")
                {

                    if (db9.PortName != txbsnport.Text)
                        db9.PortName = txbsnport.Text;

                    if (db9.OpenPort())
                    {

                        State.Special_cmd_State = (int)Special_CMD_Type.ClearErrorCmd;

                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.KEY_SIMULATION;

                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                        // The checksum here covers only the header bytes.
                        byte CC = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(CC);

                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                        db9.Special_cmd = true;
                        Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                        db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);

                    }
                }
            }
            catch { }

        }

        private void mnuMonitor_Click(object sender, RoutedEventArgs e)
        {
            // The monitor window is owned by this one and kept off the taskbar; the main window is
            // disabled after it is shown, as with About.
            UI.wnMonitor mn = new UI.wnMonitor();
            mn.Owner = this;
            mn.ShowInTaskbar = false;
            mn.Show();
            main_win.IsEnabled = false;
        }

        /// <summary>
        /// Builds the same frame as mnuSimkey_Click; the two handlers need matching changes if
        /// either is altered.
        /// </summary>
        private void btnsimkey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txbsnport.Text != "")
                {

                    if (db9.PortName != txbsnport.Text)
                        db9.PortName = txbsnport.Text;

                    if (db9.OpenPort())
                    {

                        State.Special_cmd_State = (int)Special_CMD_Type.ClearErrorCmd;

                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.KEY_SIMULATION;

                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);

                        byte CC = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(CC);

                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);

                        db9.Special_cmd = true;
                        Array.Clear(db9.BufferRX, 0, db9.BufferRX.Length);
                        db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);

                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Same as mnuMonitor_Click, except that ShowInTaskbar keeps its default and a failure is
        /// swallowed.
        /// </summary>
        private void btnMonitor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UI.wnMonitor mn = new UI.wnMonitor();
                mn.Owner = this;
                mn.Show();
                main_win.IsEnabled = false;
            }
            catch { }
        }

        /// <summary>
        /// Locks the basic option-byte editor when the pointer enters the Flash tab item. If the
        /// box was checked, unchecking it also runs chkoptbox_Unchecked, which disables bdrmain;
        /// the grid is disabled here either way.
        /// </summary>
        private void tbitmFlash_MouseEnter(object sender, MouseButtonEventArgs e)
        {
            chkoptbox.IsChecked = false;
            scrolloptgrid.IsEnabled = false;
        }

        /// <summary>
        /// Each block is a separate if keyed on one tab's IsSelected. Moving to Flash or EEPROM
        /// locks every family's option-byte editor, and selecting an option-byte tab makes it the
        /// only visible one of the seven.
        /// </summary>
        private void maintab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tbitmFlash.IsSelected)
            {
                #region STM8 Conf
                // Option_byte_tab_isselected is cleared and every edit box is unchecked with its
                // grid disabled, so no option-byte editor stays enabled from an earlier visit. For
                // the five family grids, the grid is disabled before its box is unchecked.
                Config_Model.Option_byte_tab_isselected = false;
                chkoptbox.IsChecked = false;
                scrolloptgrid.IsEnabled = false;
                chkoptbox8l.IsChecked = false;
                scrolloptgrid8l.IsEnabled = false;

                scrolloptgrid_STM8AF.IsEnabled = false;
                chkoptbox_STM8AF.IsChecked = false;

                scrolloptgrid_STM32.IsEnabled = false;
                chkoptbox_STM32F4.IsChecked = false;

                scrolloptgrid_STM32G0.IsEnabled = false;
                chkoptbox_STM32G0.IsChecked = false;

                scrolloptgrid_STM32F1.IsEnabled = false;
                chkoptbox_STM32F1.IsChecked = false;

                scrolloptgrid_STM32L4.IsEnabled = false;
                chkoptbox_STM32L4.IsChecked = false;
                #endregion
            }
            if (tbitmEEPROM.IsSelected)
            {
                #region STM8 Conf
                // Same reset as for the Flash tab.
                Config_Model.Option_byte_tab_isselected = false;

                chkoptbox.IsChecked = false;
                scrolloptgrid.IsEnabled = false;
                chkoptbox8l.IsChecked = false;
                scrolloptgrid8l.IsEnabled = false;

                scrolloptgrid_STM8AF.IsEnabled = false;
                chkoptbox_STM8AF.IsChecked = false;

                scrolloptgrid_STM32.IsEnabled = false;
                chkoptbox_STM32F4.IsChecked = false;

                scrolloptgrid_STM32G0.IsEnabled = false;
                chkoptbox_STM32G0.IsChecked = false;

                scrolloptgrid_STM32F1.IsEnabled = false;
                chkoptbox_STM32F1.IsChecked = false;

                scrolloptgrid_STM32L4.IsEnabled = false;
                chkoptbox_STM32L4.IsChecked = false;
                #endregion
            }
            if (tbitmOByte.IsSelected)
            {
                #region STM8 Conf
                // The generic option-byte tab shows itself and collapses the other six; unlike the
                // family tabs below, it does not clear chkenableedit.
                tbitmOByte.Visibility = System.Windows.Visibility.Visible;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Collapsed;
                #endregion
            }
            if (tbitmOByteStm8l.IsSelected)
            {
                #region STM8 Conf
                // Each family tab clears chkenableedit, then shows only itself among the seven
                // option-byte tabs; since every block sets all seven, the order of the blocks does
                // not matter.
                chkenableedit.IsChecked = false;
                tbitmOByte.Visibility = System.Windows.Visibility.Collapsed;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Visible;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Collapsed;
                #endregion
            }
            if (tbitmOByte_STM8AF.IsSelected)
            {
                #region STM8 Conf
                chkenableedit.IsChecked = false;
                tbitmOByte.Visibility = System.Windows.Visibility.Collapsed;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Visible;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Collapsed;
                #endregion
            }
            if (tbitmOByte_STM32F4.IsSelected)
            {
                #region STM8 Conf
                chkenableedit.IsChecked = false;
                tbitmOByte.Visibility = System.Windows.Visibility.Collapsed;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Visible;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Collapsed;
                #endregion
            }
            if (tbitmOByte_STM32F1.IsSelected)
            {
                #region STM8 Conf
                chkenableedit.IsChecked = false;
                tbitmOByte.Visibility = System.Windows.Visibility.Collapsed;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Visible;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Collapsed;
                #endregion
            }
            if (tbitmOByte_STM32G0.IsSelected)
            {
                #region STM8 Conf
                chkenableedit.IsChecked = false;
                tbitmOByte.Visibility = System.Windows.Visibility.Collapsed;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Visible;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Collapsed;
                #endregion
            }
            if (tbitmOByte_STM32L4.IsSelected)
            {
                #region STM8 Conf
                chkenableedit.IsChecked = false;
                tbitmOByte.Visibility = System.Windows.Visibility.Collapsed;
                tbitmOByteStm8l.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM8AF.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F4.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32G0.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32F1.Visibility = System.Windows.Visibility.Collapsed;

                tbitmOByte_STM32L4.Visibility = System.Windows.Visibility.Visible;
                #endregion
            }
        }

        private void txtOpt_TextInput(object sender, TextCompositionEventArgs e)
        {
        }

        /// <summary>
        /// Toolbar button that opens the erase window through Erase_io_flasher; any failure is
        /// swallowed.
        /// </summary>
        private void btnioflasher_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                Erase_io_flasher();
                
                
            }
            catch {
            }

        }

        /// <summary>
        /// Wired to a Checked handler, so the erase window opens when the menu item becomes
        /// checked, not on every click.
        /// </summary>
        private void mnuErease_io_flasher_Checked(object sender, RoutedEventArgs e)
        {
            try
            {

               Erase_io_flasher();
               
              
            }
            catch
            {
            }
        }
        /// <summary>
        /// The erase window is owned by this one and shown modeless; the main window is disabled
        /// after Show, so input goes to the erase window, and nothing here enables it again.
        /// </summary>
        public void Erase_io_flasher()
        {
            EraseWindow _window = new EraseWindow();
            _window.Owner = this;
            _window.Show();
            main_win.IsEnabled = false;
        }

        /// <summary>
        /// Every selection change in cmbRop8l reruns optionByte_Update_STM8L.
        /// </summary>
        private void cmbRop8l_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

    }
}
