/*
 * Lets the user choose a manufacturer, device family and part number, shows and edits the
 * programming options kept in the static Config_Model, and saves them. The constructor fills the
 * manufacturer list and then copies Config_Model into the controls. Selecting a manufacturer fills
 * the families, and selecting a family fills the parts. Selecting an STM8 part reads that part's
 * memory ranges and voltage range into Config_Model and the controls, while an STM32 part closes
 * this window and opens wnConfig_STM32. Save runs Apply_setting, which copies the controls back
 * into Config_Model and calls SaveConfigSettings, then writes the project, log and encrypted
 * default file only if serialmem_valid is still true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using IOFlasher.Common;
using IOFlasher.UI;
using IOFlasher.Form;
using System.Security;
using System.Security.Cryptography;
using System.ComponentModel;

namespace IOFlasher.Form
{
    public partial class wnConfig : Window
    {
        /// <summary>
        /// Assigned from the stored family name each time an STM8 part is selected.
        /// </summary>
        public DB9 db9;
        /// <summary>
        /// Save starts disabled and is enabled by cbPartNo_SelectionChanged once a part is
        /// selected.
        /// </summary>
        public wnConfig()
        {
            InitializeComponent();
            btnSave.IsEnabled = false;
           
            // The manufacturer list is filled before cofigByDefualt assigns
            // cbManufacturer.SelectedValue, so that assignment can match an item. The family and
            // part lists are filled by the selection-changed handlers of the list above them.
            load_Manufacturer();

            cofigByDefualt();
            // Reset the shared window flags. conwin becomes true again when settings are applied
            // or the window closes, and Check_Save is cleared whenever the manufacturer or family
            // changes.
            Config_Model.IsAdvaEble = false;
            ((MainWindow)Application.Current.MainWindow).tbitmFlash.IsSelected = true;
            Config_Model.conwin = false;
            Config_Model.Check_Save = false;
        }

        #region load_Manufacturer

        /// <summary>
        /// Returns true on every path. A null DataSet leaves the list empty, otherwise the "Name"
        /// column of the first table's rows is added. The list is not cleared first, so the method
        /// relies on being called once, from the constructor.
        /// </summary>
        private bool load_Manufacturer()
        {
            bool a = true;
            ConfigurationBL objConfigBL = new ConfigurationBL();
            DataSet dsLoad = objConfigBL.GetDeviceManufacturer();
            if (dsLoad == null)
            {
                cbManufacturer.Items.Clear();
                return a;
            }
            else
            {
                if (dsLoad != null)
                {
                    foreach (DataRow row in dsLoad.Tables[0].Rows)
                    {
                        cbManufacturer.Items.Add(row["Name"].ToString());
                    }
                }
            }

            return a;
        }


        #endregion

        #region cofigByDefualt

        /// <summary>
        /// Pushes the saved Config_Model values into the controls and logs them. A device type
        /// containing "IO-Flasher Pro" enables the limit and serial-number panels and picks one
        /// icon, and any other device type disables them and picks the other icon.
        /// </summary>
        private void cofigByDefualt()
        {
            if (Config_Model.Real_Device_Type.Contains("IO-Flasher Pro"))
            {
                stklimitpro.IsEnabled = true;
                stkserialnopro.IsEnabled = true;

                // SNP Logo Change
                ((MainWindow)Application.Current.MainWindow).imgSNP.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"image\camera_test.ico", UriKind.Relative));

            }
            else
            {
                stklimitpro.IsEnabled = false;
                stkserialnopro.IsEnabled = false;

                // SNP Logo Change
                ((MainWindow)Application.Current.MainWindow).imgSNP.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"image\cut.ico", UriKind.Relative));
            }

            // Selection runs top-down because each list is filled from the selection in the list
            // above it.
            cbManufacturer.SelectedValue = Config_Model.G_MCU_NAME;
            cbDevFemly.SelectedValue = Config_Model.G_DEVICE_FAMILY_NAME;
            cbPartNo.SelectedValue = Config_Model.G_DEVICE_PART_NO;

            // On/off settings are kept as the strings "255" (on) and "0" (off). Any other value
            // leaves the control as it was.
            if (Config_Model.PMOnline == "255")
                rbMonline.IsChecked = true;
            if (Config_Model.PMOnline == "0")
                rbMoffline.IsChecked = true;

            if (Config_Model.LopEnable == "255")
                rbLOPEnable.IsChecked = true;
            if (Config_Model.LopEnable == "0")
                rbLOPDisable.IsChecked = true;

            txtCounterLimit.Text = Config_Model.Loctxt;

            if (Config_Model.SnEnable == "255")
                rbSNPEnable.IsChecked = true;
            if (Config_Model.SnEnable == "0")
                rbSNPDisable.IsChecked = true;

            // The serial number address defaults to eight bytes below the end of flash and is
            // rendered as eight hex digits. For example, FLASHADDRESS "8000" and FLASHSIZE "2000"
            // give 0x8000 + 0x2000 - 8 = 0x9FF8, shown as "00009FF8". Any stored SnMemAddress is
            // replaced.
            Config_Model.SnMemAddress = ((int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber)) + (int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber)) - 8).ToString("X").PadLeft(8, '0');

            txtMemAddress.Text = Config_Model.SnMemAddress;
            txtIncrementBy.Text = Config_Model.SnIncrement;
            txtSerialNBase.Text = Config_Model.SnSerialBase;

            if (Config_Model.PSEnable == "255")
                rbPSSEnable.IsChecked = true;
            if (Config_Model.PSEnable == "0")
                rbPSSDisable.IsChecked = true;

            cbSupplyfrProgrammer.SelectedValue = Config_Model.PSSupplyP;

            // A stored delay of "0" is raised to "1" before it is shown, matching the delay
            // TextChanged handlers, which also rewrite "0" as "1".
            if (Config_Model.PDDealyAfter == "0")
                Config_Model.PDDealyAfter = "1";

            if (Config_Model.PSDelayBefore == "0")
                Config_Model.PSDelayBefore = "1";

            txtDelayAProgammig.Text = Config_Model.PDDealyAfter;
            txtDelayBProgamming.Text = Config_Model.PSDelayBefore;

            if (Config_Model.POFlashMem == "255")
                chkFlashMemory.IsChecked = true;
            if (Config_Model.POFlashMem == "0")
                chkFlashMemory.IsChecked = false;

            // Parts listed in cls_mcu_part_no.STM8L101F1 get EEPROM programming forced off and
            // disabled. This runs before the POEEPROMMem check below so that the box ends up
            // unchecked.
            if (cls_mcu_part_no.STM8L101F1.Contains(Config_Model.G_DEVICE_PART_NO))
            {
                Config_Model.POEEPROMMem = "0";
                ChkEEPROMemory.IsEnabled = false;
            }

            if (Config_Model.POEEPROMMem == "255")
                ChkEEPROMemory.IsChecked = true;
            if (Config_Model.POEEPROMMem == "0")
                ChkEEPROMemory.IsChecked = false;

            if (Config_Model.POOptionByte == "255")
                chkOptionByte.IsChecked = true;
            if (Config_Model.POOptionByte == "0")
                chkOptionByte.IsChecked = false;

            if (Config_Model.PPCEBP == "255")
                chkCEBP.IsChecked = true;
            if (Config_Model.PPCEBP == "0")
                chkCEBP.IsChecked = false;

            if (Config_Model.PPVAP == "255")
                chkVAP.IsChecked = true;
            if (Config_Model.PPVAP == "0")
                chkVAP.IsChecked = false;

            if (Config_Model.PRRBP == "255")
                chkRRBP.IsChecked = true;
            if (Config_Model.PRRBP == "0")
                chkRRBP.IsChecked = false;

            if (Config_Model.PRSAP == "255")
                chkRSAP.IsChecked = true;
            if (Config_Model.PRSAP == "0")
                chkRSAP.IsChecked = false;

            // The counter, address and serial base are read from the text boxes just filled, and
            // the other fields come from Config_Model.
            string def = "Default setting :    MCU Name:" + Config_Model.G_MCU_NAME + "    Family :" + Config_Model.G_DEVICE_FAMILY_NAME
                + "   Part No :" + Config_Model.G_DEVICE_PART_NO + "  Programming Mode :" + Config_Model.PMOnline + " Limit of programming :" + Config_Model.LopEnable
                + "    Limit Counter :" + txtCounterLimit.Text + "    Serial No Enable :" + Config_Model.SnEnable + "    Memory Address :" + txtMemAddress.Text
                + "    Serial No Increase :" + Config_Model.SnIncrement + "    Serial No Base :" + txtSerialNBase.Text
                + "    Power Supply Enable :" + Config_Model.PSEnable + "    Power Supply :" + Config_Model.PSSupplyP + "    Delay After :" + Config_Model.PDDealyAfter + "    Delay Before:" + Config_Model.PSDelayBefore
                + "    Flash:" + Config_Model.POFlashMem + "    EEPROM:" + Config_Model.POEEPROMMem + "    Option Byte:" + Config_Model.POOptionByte
                + "    Erase_Before_Prog:" + Config_Model.PPCEBP + "    Verify_Code:" + Config_Model.PPVAP
                + "    ROP_Disable_B4_Prog:" + Config_Model.PRRBP + "    ROP_Set_After_Prog:" + Config_Model.PRSAP;
            IOFlasher.Common.clsFile.LogWrite(def, (((MainWindow)Application.Current.MainWindow).logfilepath));
        }

        #endregion

        #region load_Family

        /// <summary>
        /// Fills the family list for the selected manufacturer and sets identer: 0 when families
        /// were found, 1 when the DataSet was null. When it is 1, the family and part lists are
        /// both cleared. Each family is read from the column named after the manufacturer itself.
        /// Returns true on every path.
        /// </summary>
        private bool load_Family()
        {
            bool a = true;
            // Reset first so an earlier empty result does not block load_Controller for this
            // manufacturer.
            identer = 0;
            string DeviceManufacturer = cbManufacturer.SelectedItem.ToString();
            ConfigurationBL objConfigBL = new ConfigurationBL();
            DataSet dsLoad = objConfigBL.GetDeviceFamilyDetailsByManufacturer(DeviceManufacturer);
            if (dsLoad == null)
            {
                identer = 1;
                cbDevFemly.Items.Clear();
                cbPartNo.Items.Clear();
                return a;
            }
            else
            {
                if (dsLoad != null)
                {
                    cbDevFemly.Items.Clear();
                    foreach (DataRow row in dsLoad.Tables[0].Rows)
                    {
                        cbDevFemly.Items.Add(row[DeviceManufacturer].ToString());
                    }
                }
            }
            return a;
        }

        #endregion

        #region load_Controller

        /// <summary>
        /// Shared by load_Family and load_Controller. A value of 1 means the last manufacturer had
        /// no families, so no parts are looked up.
        /// </summary>
        int identer = 0;
        /// <summary>
        /// Appends the parts of the selected family to cbPartNo. It does nothing when identer is 1
        /// or no family is selected. Items are not cleared here on success, so
        /// cbDevFemly_SelectionChanged clears the list before calling it. Returns true on every
        /// path.
        /// </summary>
        private bool load_Controller()
        {
            bool a = true;
            if (identer != 1 && cbDevFemly.SelectedItem != null)
            {
                string SelDevFam = cbDevFemly.SelectedItem.ToString();

                ConfigurationBL objConfigBL = new ConfigurationBL();
                DataSet dsLoad = objConfigBL.GetPartDetailsByDeviceFamily(SelDevFam);
                if (dsLoad == null)
                {
                    cbPartNo.Items.Clear();
                    return a;
                }
                if (dsLoad != null)
                {
                    foreach (DataRow row in dsLoad.Tables[0].Rows)
                    {
                        cbPartNo.Items.Add(row["Name"].ToString());
                    }
                }

            }

            return a;
        }

        #endregion

        #region SaveConfigSettings

        /// <summary>
        /// Copies Config_Model into a 64-slot array for ConfigurationBL.New_Config_8. Slots 4, 7,
        /// 12 and 52 to 63 are left null. It is called from Apply_setting only after every control
        /// value has been copied into Config_Model.
        /// </summary>
        private void SaveConfigSettings()
        {
            // Set before anything is saved so a later out-of-range address check, or an exception
            // that Apply_setting catches, is all that can leave it false.
            Config_Model.serialmem_valid = true;
            object[] values = new object[64];
            values[0] = Config_Model.G_MCU_NAME;
            values[1] = Config_Model.G_DEVICE_FAMILY_NAME;
            values[2] = Config_Model.G_DEVICE_PART_NO;
            values[3] = Config_Model.LopEnable;
            values[5] = Config_Model.Loctxt;
            values[6] = Config_Model.SnEnable;
            values[8] = Config_Model.SnMemAddress;
            values[9] = Config_Model.SnIncrement;

            values[10] = Config_Model.SnSerialBase;
            values[11] = Config_Model.PSEnable;
            values[13] = Config_Model.PSSupplyP;
            values[14] = Config_Model.PSDelayBefore;
            values[15] = Config_Model.PDDealyAfter;
            values[16] = Config_Model.POFlashMem;
            values[17] = Config_Model.POEEPROMMem;
            values[18] = Config_Model.POOptionByte;
            values[19] = Config_Model.PPCEBP;
            values[20] = Config_Model.PPVAP;
            values[21] = Config_Model.PRRBP;
            values[22] = Config_Model.PRSAP;
            
            // Slot 23 is always "1" and slot 39 is always "0". Neither is taken from the controls.
            values[23] = "1";
            values[24] = Config_Model.MCUDEVICE;
            
            values[25] = Config_Model.MCUTYPE;
            values[26] = Config_Model.MCUBLOCKSIZE;
            
            values[27] = Config_Model.FLASHADDRESS;
            values[28] = Config_Model.FLASHSIZE;
            values[29] = Config_Model.EEPROMADDRESS;
            values[30] = Config_Model.EEPROMSIZE;
            values[31] = Config_Model.OPTIONBYTEADDRESS;
            values[32] = Config_Model.OPTIONSIZE;

            values[33] = Config_Model.PMOnline;
            

            //Project save
            values[34] = Config_Model.Proj_NAME;
            values[35] = Config_Model.Proj_VERSION;
            values[36] = Config_Model.Proj_PASSWORD;
            // These assignments also overwrite DEVICEID_DB and DEVICEID_ADDR_DB in Config_Model
            // with "4294967295", as well as storing it in the array.
            values[37] = Config_Model.DEVICEID_DB = "4294967295";
            values[38] = Config_Model.DEVICEID_ADDR_DB = "4294967295";
            values[39] = "0";


            // Slots 40 to 51 hold the part id, RAM range, default memory addresses and sizes, and
            // the device-id, encryption and manufacturing-data switches.
            values[40] = Config_Model.G_DEVICE_PART_ID;
            values[41] = Config_Model.RAMADDRESS;
            values[42] = Config_Model.RAMSIZE;
            values[43] = Config_Model.Def_FlashAdrs;
            values[44] = Config_Model.Def_EEPROMAdrs;
            values[45] = Config_Model.Def_OptionAdrs;
            values[46] = Config_Model.Def_Flash_size;
            values[47] = Config_Model.Def_EEPRO_size;
            values[48] = Config_Model.Def_Option_size;

            values[49] = Config_Model.Verify_Device_ID;

            values[50] = Config_Model.EncyptioKey_Enable;
            values[51] = Config_Model.Mfg_Data_Enable;

            //Config Buffer
            byte[] buff = ConfigurationCMD.config_Buffer();
            // The buffer is stored in Config_Model and converted to text below.
            Config_Model.Config_Buffer = buff;

            // When the part differs from the default part, the option byte text is reset to zeros.
            // It uses nine byte pairs when OPTIONSIZE is "11" and six otherwise, and is shown in
            // the main window's txtOpt box.
            if (Config_Model.CURRENT_Selected_Part_No != Config_Model.DEFAULT_Selected_Part_No)
            {
                if (Config_Model.OPTIONSIZE == "11")
                {
                    Config_Model.Option_byte_text_data = "00 00 00 00 00 00 00 00 00";
                    ((MainWindow)Application.Current.MainWindow).txtOpt.Text = Config_Model.Option_byte_text_data;
                }
                else
                {
                    Config_Model.Option_byte_text_data = "00 00 00 00 00 00";
                    ((MainWindow)Application.Current.MainWindow).txtOpt.Text = Config_Model.Option_byte_text_data;
                }
            }
            ConfigurationCMD.datafatch();

            //Current Config Live Save In File
            ConfigurationBL.New_Config_8(values);

            //Config Buffer Print

            StringBuilder stCBuffer = new StringBuilder();
            stCBuffer = clsCommon.configBuffer(buff);
            String strCBuffer = stCBuffer.ToString();

        }

        #endregion

        #region Events

        /// <summary>
        /// A new manufacturer refills the family list and marks the settings as not saved.
        /// </summary>
        private void cbManufacturer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            load_Family();
            Config_Model.Check_Save = false;
        }

        /// <summary>
        /// Cleared here because load_Controller only appends.
        /// </summary>
        private void cbDevFemly_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cbPartNo.Items.Clear();
            load_Controller();
            Config_Model.Check_Save = false;

        }

        /// <summary>
        /// Applies the settings, and only when serialmem_valid is still true afterwards does it
        /// save the project, log the settings, write the encrypted default file and close. Any
        /// exception is swallowed, and the window then stays open.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The hex editor flags are "1" when the selected part is still the default part,
                // and empty when the part has changed.
                if (Config_Model.CURRENT_Selected_Part_No == Config_Model.DEFAULT_Selected_Part_No)
                {
                    Config_Model.hexeditor_bydefualt_flag_flash = "1";
                    Config_Model.hexeditor_bydefualt_flag_eeprom = "1";
                }
                else
                {
                    Config_Model.hexeditor_bydefualt_flag_flash = "";
                    Config_Model.hexeditor_bydefualt_flag_eeprom = "";
                }
                // Logging is turned off while Apply_setting runs and turned back on just before
                // the settings line is written below.
                Config_Model.logEnable = false;
                Apply_setting();

                // False here means Apply_setting rejected the serial address or caught an
                // exception.
                if (Config_Model.serialmem_valid == true)
                {
                    // The applied part becomes the default, so a later save of the same part sets
                    // the hex editor flags to "1".
                    Config_Model.DEFAULT_Selected_Part_No = Config_Model.CURRENT_Selected_Part_No;
                    
                    string path = "";
                    path = clsCommon.AppPath(@"Default\Default.ioproj");
                    ((MainWindow)Application.Current.MainWindow).write_data_config_default_pro(path, Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD);
                    string def = "Device " + Config_Model.G_DEVICE_PART_NO + "Config Setting:    MCU Name:" + Config_Model.G_MCU_NAME + "    Family :" + Config_Model.G_DEVICE_FAMILY_NAME
                        + "   Part No :" + Config_Model.G_DEVICE_PART_NO + "  Programming Mode :" + Config_Model.PMOnline + " Limit of programming :" + Config_Model.LopEnable
                        + "    Limit Counter :" + txtCounterLimit.Text + "    Serial No Enable :" + Config_Model.SnEnable + "    Memory Address :" + txtMemAddress.Text
                        + "    Serial No Increase :" + Config_Model.SnIncrement + "    Serial No Base :" + Config_Model.SnSerialBase
                        + "    Power Supply Enable :" + Config_Model.PSEnable + "    Power Supply :" + Config_Model.PSSupplyP + "    Delay After :" + Config_Model.PDDealyAfter + "    Delay Before:" + Config_Model.PSDelayBefore
                        + "    Flash:" + Config_Model.POFlashMem + "    EEPROM:" + Config_Model.POEEPROMMem + "    Option Byte:" + Config_Model.POOptionByte
                        + "    Erase_Before_Prog:" + Config_Model.PPCEBP + "    Verify_Code:" + Config_Model.PPVAP
                        + "    ROP_Disable_B4_Prog:" + Config_Model.PRRBP + "    ROP_Set_After_Prog:" + Config_Model.PRSAP;


                    // Captured once, so the log line shows when the settings were applied.
                    DateTime dttimestamp = new DateTime();
                    dttimestamp = DateTime.Now;
                    Config_Model.logEnable = true;
                    IOFlasher.Common.clsFile.LogWrite(def, (((MainWindow)Application.Current.MainWindow).logfilepath));
                    ((MainWindow)Application.Current.MainWindow).AddLine("[ " + dttimestamp + " ]     " + "Device " + Config_Model.G_DEVICE_PART_NO + " config " + "  setting applyed.");


                    // lstInput is not filled. Each string in Config_file_tamp_data is
                    // ASCII-encoded and encrypted on its own, giving one encrypted block per
                    // string.
                    List<string> lstInput = new List<string>();
                    List<Byte[]> lstOutput = new List<Byte[]>();
                    foreach (string sub in Config_Model.Config_file_tamp_data)
                    {
                        byte[] bytes = IOFlasher.Common.clsSecurity.Encrypt(System.Text.Encoding.ASCII.GetBytes(sub));
                        lstOutput.Add(bytes);
                    }
                    // The old file is removed because each block is appended below.
                    if (File.Exists(clsCommon.AppPath(clsCommon.Default_File_name)))
                        File.Delete(clsCommon.AppPath(clsCommon.Default_File_name));
                    
                    // Writes each encrypted block as one line of uppercase hex digits.
                    foreach (object obj in lstOutput)
                    {
                        ArrayList objectList = new ArrayList();
                        objectList.Clear();
                        objectList.Add(obj);
                        // Flatten the list of byte arrays to one byte array
                        var all = objectList.Cast<Byte[]>().SelectMany(a => a).ToArray();
                        // BitConverter gives dash-separated pairs, and the dashes are removed. For
                        // example, bytes 0x0A 0xFF give "0A-FF", which becomes "0AFF".
                        string all1 = BitConverter.ToString(all);
                        all1 = all1.Replace("-", "");
                        File.AppendAllText(clsCommon.AppPath(clsCommon.Default_File_name), all1 + Environment.NewLine);
                    }
                    // The window closes only on success, so a rejected address stays visible in
                    // red for correction.
                    Close();
                }

            }
            catch { }
        }

        #endregion

        #region Apply_setting

        /// <summary>
        /// Copies the controls into Config_Model and then saves. Nothing happens unless a
        /// manufacturer, a family and a part are all selected. Any exception clears
        /// serialmem_valid.
        /// </summary>
        private void Apply_setting()
        {
            try
            {
                if (cbManufacturer.SelectedIndex > -1 && cbDevFemly.SelectedIndex > -1 && cbPartNo.SelectedIndex > -1)
                {
                    //Add config data in list
                    Config_Model.G_MCU_NAME = cbManufacturer.SelectedValue.ToString();
                    Config_Model.G_DEVICE_FAMILY_NAME = cbDevFemly.SelectedValue.ToString();
                    Config_Model.G_DEVICE_PART_NO = cbPartNo.SelectedValue.ToString();

                    // For each radio pair, the stored value stays unchanged if neither button is
                    // checked.
                    if (rbMonline.IsChecked == true)
                        Config_Model.PMOnline = "255";
                    if (rbMoffline.IsChecked == true)
                        Config_Model.PMOnline = "0";
                    if (rbLOPEnable.IsChecked == true)
                        Config_Model.LopEnable = "255";
                    if (rbLOPDisable.IsChecked == true)
                        Config_Model.LopEnable = "0";

                    // The counter must stay below 4294967295, the largest 32-bit unsigned value.
                    // Larger input returns early without saving and without clearing
                    // serialmem_valid. An empty box makes Convert.ToInt64 throw, and the outer
                    // catch clears serialmem_valid.
                    if (Convert.ToInt64(txtCounterLimit.Text) < 4294967295)
                        Config_Model.Loctxt = txtCounterLimit.Text;
                    else
                        return;

                    // Serial number enable must be stored before the address check below, because
                    // that check applies only when it is "255".
                    if (rbSNPEnable.IsChecked == true)
                        Config_Model.SnEnable = "255";
                    if (rbSNPDisable.IsChecked == true)
                        Config_Model.SnEnable = "0";

                    // Flash and EEPROM ranges are built from the hex address and size strings, and
                    // the end is start plus size. For example, flash "8000" with size "2000" gives
                    // 0x8000 to 0xA000. The comparison below is inclusive at both ends, so the
                    // default 0x9FF8 lies inside.
                    uint validStartFlash = Convert.ToUInt32((int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber)));
                    uint validEndFlash = validStartFlash + Convert.ToUInt32((int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber)));

                    uint validStartEEPROM = Convert.ToUInt32((int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber)));
                    uint validEndEEPROM = validStartEEPROM + Convert.ToUInt32((int.Parse(Config_Model.EEPROMSIZE, System.Globalization.NumberStyles.HexNumber)));

                    // The text box accepts only hex digits. An empty box makes int.Parse throw,
                    // and the outer catch handles it.
                    uint serialAddress = Convert.ToUInt32((int.Parse(txtMemAddress.Text, System.Globalization.NumberStyles.HexNumber)));
                    if (Config_Model.SnEnable == "255")
                    {
                        // The address is also accepted regardless of range whenever IsDisablesnm
                        // is false.
                        if (((serialAddress >= validStartFlash) && (serialAddress <= (validEndFlash))) || ((serialAddress >= validStartEEPROM) && (serialAddress <= (validEndEEPROM))) || (Config_Model.IsDisablesnm == false))
                        {
                            Config_Model.SnMemAddress = txtMemAddress.Text;
                        }
                        else
                        {
                            // A rejected address turns the text red, and txtMemAddress_TextChanged
                            // turns it black again on the next edit. Nothing is saved and the
                            // window stays open.
                            Config_Model.serialmem_valid = false;
                            txtMemAddress.Foreground = System.Windows.Media.Brushes.Red;
                            IOFlasher.Common.clsFile.LogWrite("[" + txtMemAddress.Text + "]" + " Memory address value out of range.", (((MainWindow)Application.Current.MainWindow).logfilepath));
                            ((MainWindow)Application.Current.MainWindow).AddLine("[" + txtMemAddress.Text + "]" + " Memory address value out of range.");
                            return;
                        }
                    }
                    else
                    {
                        Config_Model.SnMemAddress = txtMemAddress.Text;
                    }
                    Config_Model.SnIncrement = txtIncrementBy.Text;
                    // The serial base is left-padded to 16 characters. For example, "1A" becomes
                    // "000000000000001A".
                    Config_Model.SnSerialBase = txtSerialNBase.Text.PadLeft(16, '0');

                    if (rbPSSEnable.IsChecked == true)
                        Config_Model.PSEnable = "255";
                    if (rbPSSDisable.IsChecked == true)
                        Config_Model.PSEnable = "0";

                    // This throws if no supply voltage is selected, which clears serialmem_valid
                    // through the catch.
                    Config_Model.PSSupplyP = cbSupplyfrProgrammer.SelectedValue.ToString();
                    Config_Model.PSDelayBefore = txtDelayBProgamming.Text;
                    Config_Model.PDDealyAfter = txtDelayAProgammig.Text;

                    // Both the true and false tests are needed, because a null IsChecked leaves
                    // the stored value unchanged.
                    if (chkFlashMemory.IsChecked == true)
                        Config_Model.POFlashMem = "255";
                    if (chkFlashMemory.IsChecked == false)
                        Config_Model.POFlashMem = "0";
                    if (ChkEEPROMemory.IsChecked == true)
                        Config_Model.POEEPROMMem = "255";
                    if (ChkEEPROMemory.IsChecked == false)
                        Config_Model.POEEPROMMem = "0";
                    if (chkOptionByte.IsChecked == true)
                        Config_Model.POOptionByte = "255";
                    if (chkOptionByte.IsChecked == false)
                        Config_Model.POOptionByte = "0";
                    if (chkCEBP.IsChecked == true)
                        Config_Model.PPCEBP = "255";
                    if (chkCEBP.IsChecked == false)
                        Config_Model.PPCEBP = "0";
                    if (chkVAP.IsChecked == true)
                        Config_Model.PPVAP = "255";
                    if (chkVAP.IsChecked == false)
                        Config_Model.PPVAP = "0";
                    if (chkRRBP.IsChecked == true)
                        Config_Model.PRRBP = "255";
                    if (chkRRBP.IsChecked == false)
                        Config_Model.PRRBP = "0";
                    if (chkRSAP.IsChecked == true)
                        Config_Model.PRSAP = "255";
                    if (chkRSAP.IsChecked == false)
                        Config_Model.PRSAP = "0";

                    // Runs only after every field above is stored, because SaveConfigSettings
                    // reads them from Config_Model.
                    SaveConfigSettings();

                    Config_Model.conwin = true;
                }
            }
            catch { Config_Model.serialmem_valid = false; }
        }

        #endregion

        #region Closing
        /// <summary>
        /// Every way of closing marks the configuration window as done and re-enables the main
        /// window. Errors while re-enabling are ignored.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {

            Config_Model.conwin = true;
            try
            {
                ((MainWindow)Application.Current.MainWindow).main_win.IsEnabled = true;
            }
            catch { }

        }

        #endregion

        #region cbPartNo_SelectionChanged

        /// <summary>
        /// Save is enabled only while a part is selected. The part name decides whether the STM8
        /// branch loads part data here or the STM32 branch hands over to wnConfig_STM32.
        /// </summary>
        private void cbPartNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbPartNo.SelectedIndex > -1)
            {
                btnSave.IsEnabled = true;

                DataTable dtPartType = new DataTable();
                List<Config_Model> PartNoList = new List<Config_Model>();
                string SelectedPartNo = cbPartNo.SelectedItem.ToString();

                String SelectedDevFam = cbDevFemly.SelectedItem.ToString();

                #region STM8Controller

                // Reads the part data from the first row of the "STM8Controller" query, since i
                // stays 0. The part number taken from the combo box is then replaced by that row's
                // "Name".
                if (SelectedPartNo.Contains("STM8"))
                {
                    db9 = new DB9(Config_Model.G_DEVICE_FAMILY_NAME);
                    Config_Model.G_DEVICE_PART_NO = cbPartNo.SelectedItem.ToString();
                    dtPartType = clsAllQuery.InstantaniousDataList("STM8Controller");
                    int i = 0;
                    if (dtPartType.Rows != null && dtPartType.Rows.Count > 0)
                    {
                        Config_Model.G_DEVICE_PART_NO = dtPartType.Rows[i]["Name"].ToString();
                        Config_Model.CURRENT_Selected_Part_No = Config_Model.G_DEVICE_PART_NO;
                        // MCUTYPE and MCUDEVICE are both taken from the "Device Type" column.
                        Config_Model.MCUTYPE = dtPartType.Rows[i]["Device Type"].ToString();
                        Config_Model.MCUBLOCKSIZE = dtPartType.Rows[i]["STM8 Blocksize"].ToString();
                        Config_Model.MCUDEVICE = dtPartType.Rows[i]["Device Type"].ToString();

                        Config_Model.FLASHADDRESS = dtPartType.Rows[i]["Address"].ToString();
                        Config_Model.FLASHSIZE = dtPartType.Rows[i]["Size"].ToString();
                        Config_Model.EEPROMADDRESS = dtPartType.Rows[i]["Address2"].ToString();
                        Config_Model.EEPROMSIZE = dtPartType.Rows[i]["Size3"].ToString();
                        Config_Model.OPTIONBYTEADDRESS = dtPartType.Rows[i]["Address4"].ToString();
                        Config_Model.OPTIONSIZE = dtPartType.Rows[i]["Size5"].ToString();
                        Config_Model.G_DEVICE_PART_ID = dtPartType.Rows[i]["Part_id"].ToString();

                        Config_Model.volt_min = dtPartType.Rows[i]["SVMIN"].ToString();
                        Config_Model.volt_max = dtPartType.Rows[i]["SVMAX"].ToString();
                        // Same derivation as in cofigByDefualt: eight bytes below the end of
                        // flash, padded to eight hex digits.
                        Config_Model.SnMemAddress = ((int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber)) + (int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber)) - 8).ToString("X").PadLeft(8, '0');

                        txtMemAddress.Text = Config_Model.SnMemAddress;

                        // When a minimum voltage is given, the supply list is rebuilt from minimum
                        // to maximum in steps of 0.1, each shown with one decimal.
                        if (Config_Model.volt_min != "")
                        {
                            double minv = Convert.ToDouble(Config_Model.volt_min);
                            double maxv = Convert.ToDouble(Config_Model.volt_max);
                            double incv = 0;
                            incv = minv;
                            cbSupplyfrProgrammer.Items.Clear();
                            while (incv <= maxv)
                            {
                                string currVal = string.Format("{0:0.0}", incv);
                                cbSupplyfrProgrammer.Items.Add(currVal);
                                incv = incv + 0.1;
                            }
                            int cmbcnt = cbSupplyfrProgrammer.Items.Count;

                            // Device types "4" to "7" default to the third-from-last voltage and
                            // all others to the last. For example, with a list ending 3.4, 3.5,
                            // 3.6, the choice is 3.4 for those types and 3.6 otherwise.
                            if ((Config_Model.MCUTYPE == "5" || Config_Model.MCUTYPE == "4" || Config_Model.MCUTYPE == "6") || Config_Model.MCUTYPE == "7")
                            {
                                cbSupplyfrProgrammer.SelectedIndex = cmbcnt - 3;
                            }
                            else
                            {
                                cbSupplyfrProgrammer.SelectedIndex = cmbcnt - 1;
                            }
                        }

                    }

                    // Parts in the STM8L101F1 list get EEPROM unchecked and disabled, and every
                    // other STM8 part gets it checked and enabled again.
                    if (cls_mcu_part_no.STM8L101F1.Contains(Config_Model.G_DEVICE_PART_NO))
                    {
                        ChkEEPROMemory.IsChecked = false;
                        Config_Model.POEEPROMMem = "0";
                        ChkEEPROMemory.IsEnabled = false;
                    }
                    else
                    {
                        ChkEEPROMemory.IsChecked = true;
                        Config_Model.POEEPROMMem = "255";
                        ChkEEPROMemory.IsEnabled = true;
                    }
                }
                #endregion

                #region STM32Controller
                else if (SelectedPartNo.Contains("STM32"))
                {
                    // This window is closed first, which sets conwin true through Window_Closing,
                    // and then the STM32 window opens modally with the chosen family and part.
                    this.Close();
                    if (this.IsActive == false)
                        Config_Model.conwin = true;
                    if (Config_Model.conwin == true)
                    {
                        Config_Model.G_DEVICE_FAMILY_NAME = SelectedDevFam;
                        Config_Model.G_DEVICE_PART_NO = SelectedPartNo;
                        wnConfig_STM32 wn_stm = new wnConfig_STM32();
                        wn_stm.ShowInTaskbar = false;
                        wn_stm.ShowDialog();
                    }

                }
                #endregion

            }
            else
            {
                btnSave.IsEnabled = false;
            }
        }

        #endregion

        #region Checked

        /// <summary>
        /// Serial number address, increment and base can be edited only while serial numbering is
        /// enabled.
        /// </summary>
        private void rbSNPEnable_Checked(object sender, RoutedEventArgs e)
        {
            stkmemadd.IsEnabled = true;
            stkincreby.IsEnabled = true;
            stkserialbase.IsEnabled = true;
        }

        private void rbSNPDisable_Checked(object sender, RoutedEventArgs e)
        {
            stkmemadd.IsEnabled = false;
            stkincreby.IsEnabled = false;
            stkserialbase.IsEnabled = false;
        }

        /// <summary>
        /// Returns true when the string contains any character other than an ASCII letter or digit.
        /// For example, "AB12" gives false and "AB-12" gives true.
        /// </summary>
        public bool IsAlphaNumeric(string strToCheck)
        {
            Regex objAlphaNumericPattern = new Regex("[^a-zA-Z0-9]");
            return objAlphaNumericPattern.IsMatch(strToCheck);
        }

        /// <summary>
        /// Supply voltage and both delays can be edited only while the power supply is enabled.
        /// </summary>
        private void rbPSSEnable_Checked(object sender, RoutedEventArgs e)
        {
            stksuplyp.IsEnabled = true;
            stkdelybfor.IsEnabled = true;
            stkdelyaftr.IsEnabled = true;

        }

        private void rbPSSDisable_Checked(object sender, RoutedEventArgs e)
        {
            stksuplyp.IsEnabled = false;
            stkdelybfor.IsEnabled = false;
            stkdelyaftr.IsEnabled = false;
        }

        /// <summary>
        /// The counter box can be edited only while the programming limit is enabled.
        /// </summary>
        private void rbLOPEnable_Checked(object sender, RoutedEventArgs e)
        {
            stklimitcounter.IsEnabled = true;
        }

        private void rbLOPDisable_Checked(object sender, RoutedEventArgs e)
        {
            stklimitcounter.IsEnabled = false;
        }

        #endregion

        #region btnClose_Click

        /// <summary>
        /// Closing also runs Window_Closing, which re-enables the main window again.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).main_win.IsEnabled = true;
            this.Close();
        }

        #endregion

        #region TextChanged

        /// <summary>
        /// Removes every non-digit and puts the caret back where it was. Setting Text raises this
        /// handler again, but that second pass changes nothing.
        /// </summary>
        private void txtCounterLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int x = box.SelectionStart;
            box.Text = Regex.Replace(box.Text, @"[^0-9]", "");
            box.SelectionStart = x;
        }

        /// <summary>
        /// Keeps only hex digits and restores the black text after an address was shown in red as
        /// out of range.
        /// </summary>
        private void txtMemAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int x = box.SelectionStart;
            box.Text = Regex.Replace(box.Text, @"[^0-9a-fA-F]", "");
            box.SelectionStart = x;
            box.Foreground = System.Windows.Media.Brushes.Black;
        }

        /// <summary>
        /// The increment accepts only decimal digits.
        /// </summary>
        private void txtIncrementBy_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int x = box.SelectionStart;
            box.Text = Regex.Replace(box.Text, @"[^0-9]", "");
            box.SelectionStart = x;
        }

        /// <summary>
        /// The serial base accepts hex digits. Apply_setting later pads it to 16 characters.
        /// </summary>
        private void txtSerialNBase_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int x = box.SelectionStart;
            box.Text = Regex.Replace(box.Text, @"[^0-9a-fA-F]", "");
            box.SelectionStart = x;
        }

        /// <summary>
        /// Only an exact "0" is rewritten to "1", so "00" is kept.
        /// </summary>
        private void txtDelayBProgamming_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int x = box.SelectionStart;
            box.Text = Regex.Replace(box.Text, @"[^0-9]", "");
            box.SelectionStart = x;
            if (txtDelayBProgamming.Text == "0")
                txtDelayBProgamming.Text = "1";
        }

        /// <summary>
        /// Same rule as the before-programming delay: digits only, and a lone "0" becomes "1".
        /// </summary>
        private void txtDelayAProgammig_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int x = box.SelectionStart;
            box.Text = Regex.Replace(box.Text, @"[^0-9]", "");
            box.SelectionStart = x;
            if (txtDelayAProgammig.Text == "0")
                txtDelayAProgammig.Text = "1";
        }
        #endregion
    }
}
