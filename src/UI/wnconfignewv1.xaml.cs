/*
 * A WPF dialog that edits the programming settings for one target device and keeps them in the
 * static Config_Model. On opening, the constructor fills the fixed lists and loads manufacturers,
 * then cofigByDefualt copies the stored model back into the controls. Selecting a manufacturer,
 * then a family, then a part cascades through the SelectionChanged handlers, and picking a part
 * copies its memory map, voltages and loader file into the model. Saving runs btnSave_Click, which
 * may derive new addresses, calls Apply_setting and SaveConfigSettings to copy the controls into
 * the model and store them, then writes the default project and an encrypted hex-line file. On/off
 * settings travel as the strings "255" and "0", and a stored "FF" or null is read as not set.
 */
using IOFlasher.Common;
using IOFlasher.Form;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IOFlasher.UI
{
    public partial class wnConfig_STM32 : Window
    {
        /// <summary>
        /// Guard flag shared by load_Family and load_Controller; while it is 1, load_Controller
        /// returns without touching the database or the part list.
        /// </summary>
        private int identer = 0;

        /// <summary>
        /// The fixed combo items are added before cofigByDefualt runs, because it selects several
        /// of them by index. The manufacturers are loaded before cofigByDefualt for the same
        /// reason.
        /// </summary>
        public wnConfig_STM32()
        {
            this.InitializeComponent();
            Config_Model.Check_Save = false;
            Config_Model.IsDevice = true;
            // Apply_setting compares the selected text, so "SWD" must match its check exactly; any
            // other item is saved as protocol "1".
            this.cbCommPro.Items.Add("SWD");
            this.cbCommPro.Items.Add("JTAG");
            // Each speed item pairs with a stored code in Apply_setting and cofigByDefualt: "100
            // KHz" with "64", "500 KHz" with "1F4", and anything else with "3E8". Renaming one of
            // the first two items breaks its match.
            this.cbSpeed.Items.Add("100 KHz");
            this.cbSpeed.Items.Add("500 KHz");
            this.cbSpeed.Items.Add("1000 KHz");
            // The erase choice is stored by position, not text: index 0, 1 and 2 become PPCEBP
            // "0", "1" and "2", and cofigByDefualt selects by the same number, so this order must
            // stay.
            this.cberase.Items.Add("Block Erase");
            this.cberase.Items.Add("Full Erase");
            this.cberase.Items.Add("No Erase");
            // These radio defaults only hold when the stored model value is neither "255" nor "0";
            // otherwise cofigByDefualt overrides them.
            this.rbVDE.IsChecked = true;
            this.rbVDD.IsChecked = false;
            this.rbMFGDisable.IsChecked = false;
            this.rbMFGEnable.IsChecked = true;
            this.rbEncrpEnable.IsChecked = true;
            this.rbEncrpDisable.IsChecked = false;
            // Seventeen items, 0 to 16, so an item's index equals its value; cofigByDefualt relies
            // on that when it sets SelectedIndex from SAVEBLOCKNUMBER.
            for (int i = 0; i <= 16; i++)
            {
                this.cbSBLOKN.Items.Add(i);
            }
            this.cbCommPro.SelectedIndex = 0;
            this.cbSpeed.SelectedIndex = 0;
            this.cberase.SelectedIndex = 0;
            this.cbSBLOKN.SelectedIndex = 0;
            // Index 7 is only a starting pick: cofigByDefualt later selects PSSupplyP by value,
            // and choosing a part rebuilds this list.
            this.cbSupplyfrProgrammer.SelectedIndex = 7;
            // Apply_setting sets IsAdvaEble and re-enables the button after a successful apply, so
            // until then Advance stays off when the flag is false.
            if (!Config_Model.IsAdvaEble)
            {
                this.btnAdvance.IsEnabled = false;
            }
            // Manufacturers must be in the list before cofigByDefualt selects one by value; with
            // no match there, the family and part lists below it are never filled.
            this.load_Manufacturer();
            this.cofigByDefualt();
        }

        /// <summary>
        /// Rebuilds the family list for the new manufacturer. The part list is only refilled once a
        /// family is selected.
        /// </summary>
        private void cbManufacturer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.load_Family();
            Config_Model.Check_Save = false;
        }

        /// <summary>
        /// The part list is cleared first because load_Controller only appends; without the clear,
        /// the previous family's parts would remain.
        /// </summary>
        private void cbDevFemly_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.cbPartNo.Items.Clear();
            this.load_Controller();
            Config_Model.Check_Save = false;
        }

        /// <summary>
        /// Pushes the stored Config_Model values into the controls and replaces stored values of
        /// "FF" or null with defaults. Manufacturer, family and part are selected in that order,
        /// because each selection's handler fills the next list. Several normalised values are
        /// written back to Config_Model, so opening the dialog can change the model even if nothing
        /// is saved. It ends by logging the resulting settings.
        /// </summary>
        private void cofigByDefualt()
        {
            this.cbManufacturer.SelectedValue = Config_Model.G_MCU_NAME;
            // When the stored part number does not contain the stored family name, the family
            // becomes the part's first seven characters; e.g. part "ABCDEFG123" with family "XYZ"
            // gives family "ABCDEFG". A part number shorter than seven characters throws here.
            if (!Config_Model.G_DEVICE_PART_NO.Contains(Config_Model.G_DEVICE_FAMILY_NAME))
            {
                Config_Model.G_DEVICE_FAMILY_NAME = Config_Model.G_DEVICE_PART_NO.Substring(0, 7);
            }
            this.cbDevFemly.SelectedValue = Config_Model.G_DEVICE_FAMILY_NAME;
            this.cbPartNo.SelectedValue = Config_Model.G_DEVICE_PART_NO;
            // Unlike the settings below, a null Verify_Device_ID is not replaced; it matches no
            // branch, and rbVDE keeps its constructor default.
            if (Config_Model.Verify_Device_ID == "FF")
            {
                Config_Model.Verify_Device_ID = "255";
            }
            if (Config_Model.Verify_Device_ID == "255")
            {
                this.rbVDE.IsChecked = true;
            }
            if (Config_Model.Verify_Device_ID == "0")
            {
                this.rbVDD.IsChecked = true;
            }
            if (Config_Model.ICP_DualBuff_Write == "FF" || Config_Model.ICP_DualBuff_Write == null)
            {
                Config_Model.ICP_DualBuff_Write = "255";
            }
            if (Config_Model.ICP_DualBuff_Write == "255")
            {
                this.rbICPDBWE.IsChecked = true;
            }
            if (Config_Model.ICP_DualBuff_Write == "0")
            {
                this.rbICPDBWD.IsChecked = true;
            }
            // After this step "255" matches neither protocol branch, so an unset protocol leaves
            // the combo on index 0 from the constructor.
            if (Config_Model.Comm_Protocol == "FF" || Config_Model.Comm_Protocol == null)
            {
                Config_Model.Comm_Protocol = "255";
            }
            if (Config_Model.Comm_Protocol == "0")
            {
                this.cbCommPro.SelectedIndex = 0;
            }
            if (Config_Model.Comm_Protocol == "1")
            {
                this.cbCommPro.SelectedIndex = 1;
            }
            // An unset speed becomes "64", the code Apply_setting writes for the first item. A
            // code that matches none of the three branches leaves index 0 from the constructor.
            if (Config_Model.Comm_Protocol_Speed == "FF" || Config_Model.Comm_Protocol_Speed == null)
            {
                Config_Model.Comm_Protocol_Speed = "64";
            }
            if (Config_Model.Comm_Protocol_Speed == "64")
            {
                this.cbSpeed.SelectedIndex = 0;
            }
            else if (Config_Model.Comm_Protocol_Speed == "1F4")
            {
                this.cbSpeed.SelectedIndex = 1;
            }
            else if (Config_Model.Comm_Protocol_Speed == "3E8")
            {
                this.cbSpeed.SelectedIndex = 2;
            }
            if (Config_Model.Unprotect_B4_Prog == "FF" || Config_Model.Unprotect_B4_Prog == null)
            {
                Config_Model.Unprotect_B4_Prog = "255";
            }
            if (Config_Model.Unprotect_B4_Prog == "255")
            {
                this.chkUNBP.IsChecked = true;
            }
            if (Config_Model.Unprotect_B4_Prog == "0")
            {
                this.chkUNBP.IsChecked = false;
            }
            // The compared device type includes trailing spaces and must match exactly. For that
            // device the save-block count is forced to "0" and its group is locked; for any other
            // device the stored count is kept.
            if (Config_Model.Real_Device_Type == "IO-Flasher Pro-STM32      ")
            {
                Config_Model.SAVEBLOCKNUMBER = "0";
                this.gpSaveBlock.IsEnabled = false;
            }
            else
            {
                this.gpSaveBlock.IsEnabled = true;
            }
            if (Config_Model.SAVEBLOCKNUMBER == "FF" || Config_Model.SAVEBLOCKNUMBER == null)
            {
                Config_Model.SAVEBLOCKNUMBER = "0";
            }
            // SAVEBLOCKNUMBER doubles as an index because the list holds 0 to 16 in order; e.g.
            // "5" selects the item 5. A non-numeric value throws here.
            this.cbSBLOKN.SelectedIndex = Convert.ToInt16(Config_Model.SAVEBLOCKNUMBER);
            this.txtflsadrs.Text = Config_Model.FLASHADDRESS;
            this.txtEPROMAdrs.Text = Config_Model.EEPROMADDRESS;
            this.txtOBtAdrs.Text = Config_Model.OPTIONBYTEADDRESS;
            // PMOnline, LopEnable, SnEnable and PSEnable are not normalised; any value other than
            // "255" or "0" leaves the radio pair as it was.
            if (Config_Model.PMOnline == "255")
            {
                this.rbMonline.IsChecked = true;
            }
            if (Config_Model.PMOnline == "0")
            {
                this.rbMoffline.IsChecked = true;
            }
            if (Config_Model.LopEnable == "255")
            {
                this.rbLOPEnable.IsChecked = true;
            }
            if (Config_Model.LopEnable == "0")
            {
                this.rbLOPDisable.IsChecked = true;
            }
            this.txtCounterLimit.Text = Config_Model.Loctxt;
            if (Config_Model.SnEnable == "255")
            {
                this.rbSNPEnable.IsChecked = true;
            }
            if (Config_Model.SnEnable == "0")
            {
                this.rbSNPDisable.IsChecked = true;
            }
            this.txtMemAddress.Text = Config_Model.SnMemAddress;
            this.txtIncrementBy.Text = Config_Model.SnIncrement;
            // The serial base is shown as uppercase hex without separators; e.g. bytes 01 and 2A
            // give "01-2A" and then "012A". A null Snbase_Buff throws in BitConverter.ToString.
            string serialBaseHex = BitConverter.ToString(Config_Model.Snbase_Buff);
            this.txtSerialNBase.Text = serialBaseHex.Replace("-", "");
            if (Config_Model.PSEnable == "255")
            {
                this.rbPSSEnable.IsChecked = true;
            }
            if (Config_Model.PSEnable == "0")
            {
                this.rbPSSDisable.IsChecked = true;
            }
            // Selects by value, so PSSupplyP is selected only when it equals one of the formatted
            // voltage items exactly, such as "3.3".
            this.cbSupplyfrProgrammer.SelectedValue = Config_Model.PSSupplyP;
            // A stored delay of exactly "0" is raised to "1", the same rule the delay boxes apply
            // while typing; a value such as "00" is kept.
            if (Config_Model.PDDealyAfter == "0")
            {
                Config_Model.PDDealyAfter = "1";
            }
            if (Config_Model.PSDelayBefore == "0")
            {
                Config_Model.PSDelayBefore = "1";
            }
            this.txtDelayAProgammig.Text = Config_Model.PDDealyAfter;
            this.txtDelayBProgamming.Text = Config_Model.PSDelayBefore;
            byte[] snbase_Buff = Config_Model.Snbase_Buff;
            byte[] mfg_Buff = Config_Model.Mfg_Buff;
            string snMemAddress = Config_Model.SnMemAddress;
            string mfg_Data_Addr = Config_Model.Mfg_Data_Addr;
            string encyptioKey_Addr = Config_Model.EncyptioKey_Addr;
            if (Config_Model.POFlashMem == "255")
            {
                this.chkFlashMemory.IsChecked = true;
            }
            if (Config_Model.POFlashMem == "0")
            {
                this.chkFlashMemory.IsChecked = false;
            }
            // For parts in the cls_mcu_part_no list checked here, the EEPROM flag is forced to "0"
            // before the checks below, so the box ends unchecked and disabled.
            if (cls_mcu_part_no.STM8L101F1.Contains(Config_Model.G_DEVICE_PART_NO))
            {
                Config_Model.POEEPROMMem = "0";
                this.ChkEEPROMemory.IsEnabled = false;
            }
            if (Config_Model.POEEPROMMem == "255")
            {
                this.ChkEEPROMemory.IsChecked = true;
            }
            if (Config_Model.POEEPROMMem == "0")
            {
                this.ChkEEPROMemory.IsChecked = false;
            }
            // The box is Hidden rather than Collapsed, so the layout keeps its space when
            // EEPROMSIZE is "0".
            if (Config_Model.EEPROMSIZE == "0")
            {
                this.ChkEEPROMemory.Visibility = Visibility.Hidden;
            }
            else
            {
                this.ChkEEPROMemory.Visibility = Visibility.Visible;
            }
            if (Config_Model.POOptionByte == "255")
            {
                this.chkOptionByte.IsChecked = true;
            }
            if (Config_Model.POOptionByte == "0")
            {
                this.chkOptionByte.IsChecked = false;
            }
            if (Config_Model.Mem3_Burn_Mem == "255")
            {
                this.chkOtpByte.IsChecked = true;
            }
            if (Config_Model.Mem3_Burn_Mem == "0")
            {
                this.chkOtpByte.IsChecked = false;
            }
            // PPCEBP is used directly as the erase index, matching the 0, 1, 2 mapping in
            // Apply_setting; Convert gives 0 for null and throws for non-numeric text.
            this.cberase.SelectedIndex = Convert.ToInt16(Config_Model.PPCEBP);
            if (Config_Model.PPVAP == "255")
            {
                this.chkVAP.IsChecked = true;
            }
            if (Config_Model.PPVAP == "0")
            {
                this.chkVAP.IsChecked = false;
            }
            if (Config_Model.PRRBP == "255")
            {
                this.chkRRBP.IsChecked = true;
            }
            if (Config_Model.PRRBP == "0")
            {
                this.chkRRBP.IsChecked = false;
            }
            if (Config_Model.PRSAP == "255")
            {
                this.chkRSAP.IsChecked = true;
            }
            if (Config_Model.PRSAP == "0")
            {
                this.chkRSAP.IsChecked = false;
            }
            // These manufacturing-data and key defaults go only into Config_Model; no control here
            // shows them, and SaveConfigSettings passes them on.
            if (Config_Model.Mfg_Data_Enable == "FF" || Config_Model.Mfg_Data_Enable == null)
            {
                Config_Model.Mfg_Data_Enable = "0";
            }
            if (Config_Model.Mfg_Data_Size == "FF" || Config_Model.Mfg_Data_Size == null)
            {
                Config_Model.Mfg_Data_Size = "256";
            }
            if (Config_Model.EncyptioKey_Enable == "FF" || Config_Model.EncyptioKey_Enable == null)
            {
                Config_Model.EncyptioKey_Enable = "0";
            }
            if (Config_Model.EncyptioKey_Size == "FF" || Config_Model.EncyptioKey_Size == null)
            {
                Config_Model.EncyptioKey_Size = "0";
            }
            if (Config_Model.NoOf_EncyptioKey == "FF" || Config_Model.NoOf_EncyptioKey == null)
            {
                Config_Model.NoOf_EncyptioKey = "1";
            }
            // The log takes model values for most fields, but the box text for the counter, memory
            // address and serial base.
            string message = "Default setting :    MCU Name:" + Config_Model.G_MCU_NAME + "    Family :" + Config_Model.G_DEVICE_FAMILY_NAME + "   Part No :" + Config_Model.G_DEVICE_PART_NO + "  Programming Mode :" + Config_Model.PMOnline + " Limit of programming :" + Config_Model.LopEnable + "    Limit Counter :" + this.txtCounterLimit.Text + "    Serial No Enable :" + Config_Model.SnEnable + "    Memory Address :" + this.txtMemAddress.Text + "    Serial No Increase :" + Config_Model.SnIncrement + "    Serial No Base :" + this.txtSerialNBase.Text + "    Power Supply Enable :" + Config_Model.PSEnable + "    Power Supply :" + Config_Model.PSSupplyP + "    Delay After :" + Config_Model.PDDealyAfter + "    Delay Before:" + Config_Model.PSDelayBefore + "    Flash:" + Config_Model.POFlashMem + "    EEPROM:" + Config_Model.POEEPROMMem + "    Option Byte:" + Config_Model.POOptionByte + "    Erase_Before_Prog:" + Config_Model.PPCEBP + "    Verify_Code:" + Config_Model.PPVAP + "    ROP_Disable_B4_Prog:" + Config_Model.PRRBP + "    ROP_Set_After_Prog:" + Config_Model.PRSAP;
            clsFile.LogWrite(message, ((MainWindow)Application.Current.MainWindow).logfilepath);
        }

        /// <summary>
        /// Fills the manufacturer list from the Name column of the first table; a null data set
        /// leaves the list empty. It appends without clearing, and in this class only the
        /// constructor calls it.
        /// </summary>
        private bool load_Manufacturer()
        {
            bool result = true;
            ConfigurationBL configurationBL = new ConfigurationBL();
            System.Data.DataSet dataSet = configurationBL.GetDeviceManufacturer();
            if (dataSet == null)
            {
                this.cbManufacturer.Items.Clear();
                result = true;
            }
            else
            {
                if (dataSet != null)
                {
                    foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        this.cbManufacturer.Items.Add(dataRow["Name"].ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reloads the families for the selected manufacturer. The family names come from a column
        /// named after the manufacturer itself; e.g. manufacturer "M1" reads dataRow["M1"] from
        /// each row.
        /// </summary>
        private bool load_Family()
        {
            bool result = true;
            // identer is 1 after a manufacturer returned no families and while the family list is
            // cleared; load_Controller then skips the lookup.
            this.identer = 0;
            // A null SelectedItem throws here, and no catch surrounds this handler path.
            string manufacturer = this.cbManufacturer.SelectedItem.ToString();
            ConfigurationBL configurationBL = new ConfigurationBL();
            System.Data.DataSet deviceFamilyDetailsByManufacturer = configurationBL.GetDeviceFamilyDetailsByManufacturer(manufacturer);
            if (deviceFamilyDetailsByManufacturer == null)
            {
                // Both lists are emptied, so no part from the previous manufacturer stays
                // selectable.
                this.identer = 1;
                this.cbDevFemly.Items.Clear();
                this.cbPartNo.Items.Clear();
                result = true;
            }
            else
            {
                if (deviceFamilyDetailsByManufacturer != null)
                {
                    this.identer = 1;
                    // The clear can raise cbDevFemly_SelectionChanged while a family is still
                    // selected; with identer at 1, that handler's load_Controller returns before
                    // reading the now null SelectedItem. identer then returns to 0 for the new
                    // list.
                    this.cbDevFemly.Items.Clear();
                    this.identer = 0;
                    foreach (System.Data.DataRow dataRow in deviceFamilyDetailsByManufacturer.Tables[0].Rows)
                    {
                        this.cbDevFemly.Items.Add(dataRow[manufacturer].ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends to cbPartNo the parts of the selected family, read from the Name column of the
        /// first table; the callers clear the list first. Nothing happens while identer is 1.
        /// </summary>
        private bool load_Controller()
        {
            bool result = true;
            if (this.identer != 1)
            {
                // SelectedItem is null when the family list has no selection, and ToString then
                // throws; the identer guard covers the clear inside load_Family.
                string family = this.cbDevFemly.SelectedItem.ToString();
                ConfigurationBL configurationBL = new ConfigurationBL();
                System.Data.DataSet partDetailsByDeviceFamily = configurationBL.GetPartDetailsByDeviceFamily(family);
                if (partDetailsByDeviceFamily == null)
                {
                    this.cbPartNo.Items.Clear();
                    result = true;
                }
                else
                {
                    if (partDetailsByDeviceFamily != null)
                    {
                        foreach (System.Data.DataRow dataRow in partDetailsByDeviceFamily.Tables[0].Rows)
                        {
                            this.cbPartNo.Items.Add(dataRow["Name"].ToString());
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Marks the serial memory valid, which btnSave_Click checks before writing files, then
        /// hands the settings to ConfigurationBL.New_Config as a positional array. The array is
        /// positional: an entry's place, nulls and fixed strings included, is its only
        /// identification, so inserting or moving an entry shifts every later one.
        /// </summary>
        private void SaveConfigSettings()
        {
            // This is set before anything here can throw; if a later call fails, Apply_setting's
            // catch resets it to false.
            Config_Model.serialmem_valid = true;
            // The two DEVICEID entries are assignments: building the array also sets DEVICEID_DB
            // and DEVICEID_ADDR_DB in the model to "4294967295", the largest 32-bit unsigned
            // value, and stores that same string in the array.
            object[] config_buffer = new object[]
            {
            Config_Model.G_MCU_NAME,
            Config_Model.G_DEVICE_FAMILY_NAME,
            Config_Model.G_DEVICE_PART_NO,
            Config_Model.LopEnable,
            null,
            Config_Model.Loctxt,
            Config_Model.SnEnable,
            null,
            Config_Model.SnMemAddress,
            Config_Model.SnIncrement,
            Config_Model.SnSerialBase,
            Config_Model.PSEnable,
            null,
            Config_Model.PSSupplyP,
            Config_Model.PSDelayBefore,
            Config_Model.PDDealyAfter,
            Config_Model.POFlashMem,
            Config_Model.POEEPROMMem,
            Config_Model.POOptionByte,
            Config_Model.PPCEBP,
            Config_Model.PPVAP,
            Config_Model.PRRBP,
            Config_Model.PRSAP,
            "1",
            Config_Model.MCUDEVICE,
            Config_Model.MCUTYPE,
            Config_Model.MCUBLOCKSIZE,
            Config_Model.FLASHADDRESS,
            Config_Model.FLASHSIZE,
            Config_Model.EEPROMADDRESS,
            Config_Model.EEPROMSIZE,
            Config_Model.OPTIONBYTEADDRESS,
            Config_Model.OPTIONSIZE,
            Config_Model.PMOnline,
            Config_Model.Proj_NAME,
            Config_Model.Proj_VERSION,
            Config_Model.Proj_PASSWORD,
            Config_Model.DEVICEID_DB = "4294967295",
            Config_Model.DEVICEID_ADDR_DB = "4294967295",
            "0",
            Config_Model.G_DEVICE_PART_ID,
            Config_Model.RAMADDRESS,
            Config_Model.RAMSIZE,
            Config_Model.Def_FlashAdrs,
            Config_Model.Def_EEPROMAdrs,
            Config_Model.Def_OptionAdrs,
            Config_Model.Def_Flash_size,
            Config_Model.Def_EEPRO_size,
            Config_Model.Def_Option_size,
            Config_Model.Verify_Device_ID,
            Config_Model.Comm_Protocol,
            Config_Model.Comm_Protocol_Speed,
            Config_Model.SAVEBLOCKNUMBER,
            Config_Model.Unprotect_B4_Prog,
            Config_Model.Mfg_Data_Enable,
            Config_Model.Mfg_Data_Addr,
            Config_Model.Mfg_Data_Size,
            Config_Model.EncyptioKey_Enable,
            Config_Model.EncyptioKey_Addr,
            Config_Model.EncyptioKey_Size,
            Config_Model.NoOf_EncyptioKey,
            Config_Model.Page0,
            Config_Model.Equal_Flash_Page_Size,
            Config_Model.Bootloader_version
            };
            // The byte buffer comes from ConfigurationCMD and is stored in
            // Config_Model.Config_Buffer before datafatch and New_Config run.
            byte[] config_Buffer = ConfigurationCMD.config_Buffer_STM32();
            Config_Model.Config_Buffer = config_Buffer;
            ConfigurationCMD.datafatch();
            ConfigurationBL.New_Config(config_buffer);
            StringBuilder strBytes = new StringBuilder();
            strBytes = clsCommon.configBuffer(config_Buffer);
            string buffstring = strBytes.ToString();
        }

        /// <summary>
        /// Copies every control into Config_Model and saves, but only when the three device
        /// selections exist and the counter limit is in range. Any exception, for example a
        /// non-numeric counter or a combo with no selection, is shown in a message box and clears
        /// serialmem_valid.
        /// </summary>
        private void Apply_setting()
        {
            try
            {
                // Without all three selections the method returns silently, and nothing is copied.
                if (this.cbManufacturer.SelectedIndex > -1 && this.cbDevFemly.SelectedIndex > -1 && this.cbPartNo.SelectedIndex > -1)
                {
                    Config_Model.G_MCU_NAME = this.cbManufacturer.SelectedValue.ToString();
                    Config_Model.G_DEVICE_FAMILY_NAME = this.cbDevFemly.SelectedValue.ToString();
                    Config_Model.G_DEVICE_PART_NO = this.cbPartNo.SelectedValue.ToString();
                    // C_DEVICE_PART_NO records the applied part; btnClose_Click restores
                    // G_DEVICE_PART_NO from it.
                    Config_Model.C_DEVICE_PART_NO = this.cbPartNo.SelectedValue.ToString();
                    // Each radio pair sets one of two values; if neither radio is checked, the
                    // model keeps its previous value.
                    if (this.rbVDE.IsChecked == true)
                    {
                        Config_Model.Verify_Device_ID = "255";
                    }
                    if (this.rbVDD.IsChecked == true)
                    {
                        Config_Model.Verify_Device_ID = "0";
                    }
                    if (this.rbICPDBWE.IsChecked == true)
                    {
                        Config_Model.ICP_DualBuff_Write = "255";
                    }
                    if (this.rbICPDBWD.IsChecked == true)
                    {
                        Config_Model.ICP_DualBuff_Write = "0";
                    }
                    // The items are plain strings, so SelectedValue is the item text; any item
                    // other than "SWD" is stored as "1".
                    if (this.cbCommPro.SelectedValue.ToString() == "SWD")
                    {
                        Config_Model.Comm_Protocol = "0";
                    }
                    else
                    {
                        Config_Model.Comm_Protocol = "1";
                    }
                    // The reverse of cofigByDefualt's mapping; the final else takes the third item
                    // and any other text.
                    if (this.cbSpeed.SelectedValue.ToString() == "100 KHz")
                    {
                        Config_Model.Comm_Protocol_Speed = "64";
                    }
                    else if (this.cbSpeed.SelectedValue.ToString() == "500 KHz")
                    {
                        Config_Model.Comm_Protocol_Speed = "1F4";
                    }
                    else
                    {
                        Config_Model.Comm_Protocol_Speed = "3E8";
                    }
                    // The items are the integers 0 to 16, so this stores the number itself, e.g.
                    // "12".
                    Config_Model.SAVEBLOCKNUMBER = this.cbSBLOKN.SelectedValue.ToString();
                    if (this.rbMonline.IsChecked == true)
                    {
                        Config_Model.PMOnline = "255";
                    }
                    if (this.rbMoffline.IsChecked == true)
                    {
                        Config_Model.PMOnline = "0";
                    }
                    if (this.rbLOPEnable.IsChecked == true)
                    {
                        Config_Model.LopEnable = "255";
                    }
                    if (this.rbLOPDisable.IsChecked == true)
                    {
                        Config_Model.LopEnable = "0";
                    }
                    // Counter limit must fit in an unsigned 32-bit value; at or above 4294967295
                    // nothing below is applied and SaveConfigSettings is skipped. An empty or
                    // non-numeric box throws and the catch reports it and drops the whole apply.
                    if (Convert.ToInt64(this.txtCounterLimit.Text) < 4294967295L)
                    {
                        Config_Model.Loctxt = this.txtCounterLimit.Text;
                        uint flashStart = Convert.ToUInt32(int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber));
                        uint flashEnd = flashStart + Convert.ToUInt32(int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber));
                        uint eepromStart = Convert.ToUInt32(int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber));
                        uint eepromEnd = eepromStart + Convert.ToUInt32(int.Parse(Config_Model.EEPROMSIZE, System.Globalization.NumberStyles.HexNumber));
                        uint serialAddress = Convert.ToUInt32(int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber));
                        // The serial address, increment and base are stored as typed; the boxes'
                        // TextChanged handlers have already removed non-digit or non-hex
                        // characters.
                        Config_Model.SnMemAddress = this.txtMemAddress.Text;
                        Config_Model.SnIncrement = this.txtIncrementBy.Text;
                        Config_Model.SnSerialBase = this.txtSerialNBase.Text;
                        if (this.rbPSSEnable.IsChecked == true)
                        {
                            Config_Model.PSEnable = "255";
                        }
                        if (this.rbPSSDisable.IsChecked == true)
                        {
                            Config_Model.PSEnable = "0";
                        }
                        // SelectedValue is null when the supply list has no selection; ToString
                        // then throws into the catch, and the whole apply is dropped.
                        Config_Model.PSSupplyP = this.cbSupplyfrProgrammer.SelectedValue.ToString();
                        // The delays are stored as text; the delay boxes keep them numeric, with a
                        // lone "0" raised to "1", but an empty box is stored as an empty string.
                        Config_Model.PSDelayBefore = this.txtDelayBProgamming.Text;
                        Config_Model.PDDealyAfter = this.txtDelayAProgammig.Text;
                        // The checkboxes are tested for true and for false separately; a null
                        // (indeterminate) state changes nothing.
                        if (this.chkFlashMemory.IsChecked == true)
                        {
                            Config_Model.POFlashMem = "255";
                        }
                        if (this.chkFlashMemory.IsChecked == false)
                        {
                            Config_Model.POFlashMem = "0";
                        }
                        if (this.ChkEEPROMemory.IsChecked == true)
                        {
                            Config_Model.POEEPROMMem = "255";
                        }
                        if (this.ChkEEPROMemory.IsChecked == false)
                        {
                            Config_Model.POEEPROMMem = "0";
                        }
                        if (this.chkOptionByte.IsChecked == true)
                        {
                            Config_Model.POOptionByte = "255";
                        }
                        if (this.chkOptionByte.IsChecked == false)
                        {
                            Config_Model.POOptionByte = "0";
                        }
                        if (this.chkOtpByte.IsChecked == true)
                        {
                            Config_Model.Mem3_Burn_Mem = "255";
                        }
                        if (this.chkOtpByte.IsChecked == false)
                        {
                            Config_Model.Mem3_Burn_Mem = "0";
                        }
                        // The erase choice is saved by index; any other index, including -1, keeps
                        // the previous PPCEBP.
                        if (this.cberase.SelectedIndex == 0)
                        {
                            Config_Model.PPCEBP = "0";
                        }
                        else if (this.cberase.SelectedIndex == 1)
                        {
                            Config_Model.PPCEBP = "1";
                        }
                        else if (this.cberase.SelectedIndex == 2)
                        {
                            Config_Model.PPCEBP = "2";
                        }
                        if (this.chkVAP.IsChecked == true)
                        {
                            Config_Model.PPVAP = "255";
                        }
                        if (this.chkVAP.IsChecked == false)
                        {
                            Config_Model.PPVAP = "0";
                        }
                        if (this.chkRRBP.IsChecked == true)
                        {
                            Config_Model.PRRBP = "255";
                        }
                        if (this.chkRRBP.IsChecked == false)
                        {
                            Config_Model.PRRBP = "0";
                        }
                        if (this.chkRSAP.IsChecked == true)
                        {
                            Config_Model.PRSAP = "255";
                        }
                        if (this.chkRSAP.IsChecked == false)
                        {
                            Config_Model.PRSAP = "0";
                        }
                        if (this.chkUNBP.IsChecked == true)
                        {
                            Config_Model.Unprotect_B4_Prog = "255";
                        }
                        if (this.chkUNBP.IsChecked == false)
                        {
                            Config_Model.Unprotect_B4_Prog = "0";
                        }
                        // These flags change only after SaveConfigSettings returns, so a failure
                        // there leaves the Advance button as it was.
                        Config_Model.IsFlashSize = false;
                        this.SaveConfigSettings();
                        Config_Model.conwin = true;
                        Config_Model.IsAdvaEble = true;
                        this.btnAdvance.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the flag stops btnSave_Click from writing the project and default files
                // after a failed apply.
                Config_Model.serialmem_valid = false;
                MessageBox.Show(ex.Message, "Config", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reacts to a newly picked part. For part numbers containing the checked prefix, it
        /// replaces the main window's DB9 object, makes sure a loader file is found and loaded,
        /// copies the part's first database row into Config_Model, and rebuilds the supply-voltage
        /// list. Any other part closes this dialog and opens wnConfig instead. With no selection,
        /// Save is disabled.
        /// </summary>
        private void cbPartNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cbPartNo.SelectedIndex > -1)
            {
                this.btnSave.IsEnabled = true;
                System.Data.DataTable dt = new System.Data.DataTable();
                List<Config_Model> queryResult = new List<Config_Model>();
                string partNo = this.cbPartNo.SelectedItem.ToString();
                string family = this.cbDevFemly.SelectedItem.ToString();
                string loaderName = partNo;
                // loaderName starts as the part number and is replaced by the result of
                // Bootloader_file_Search.
                if (partNo.Contains("STM32"))
                {
                    ((MainWindow)Application.Current.MainWindow).db9.Close();
                    ((MainWindow)Application.Current.MainWindow).db9 = new DB9(Config_Model.G_DEVICE_FAMILY_NAME);
                    // When the search returns an empty name, Save is disabled and the rest of the
                    // part setup is skipped, so the model keeps the previous part's data.
                    loaderName = clsCommon.Bootloader_file_Search(loaderName);
                    if (loaderName == "")
                    {
                        MessageBox.Show("Bootloder File not avilable", "Bootloader", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        this.btnSave.IsEnabled = false;
                    }
                    else
                    {
                        // A stored version of "FF" becomes "0000" before the comparison, so any
                        // loader reporting another version string is offered as an update.
                        if (Config_Model.BL_Version == "FF")
                        {
                            Config_Model.BL_Version = "0000";
                        }
                        // With a project file open, the loader is replaced only if the user
                        // accepts the other version; without one, the loader file is read anew on
                        // every part change.
                        if (Config_Model.IsFileOpen)
                        {
                            string loaderVersion = clsCommon.Bootloader_file_Verion(loaderName);
                            if (loaderVersion != Config_Model.BL_Version)
                            {
                                MessageBoxResult messageBoxResult = MessageBox.Show(string.Concat(new string[]
                                {
                                            "You have older version [",
                                            Config_Model.BL_Version,
                                            "] flashloader file.",
                                            Environment.NewLine,
                                            " Do you want updated version [",
                                            loaderVersion,
                                            "] flashloader file?"
                                }), "Flashloader file update", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                                if (messageBoxResult == MessageBoxResult.Yes)
                                {
                                    Config_Model.BL_Version = loaderVersion;
                                    loaderName = clsCommon.Bootloader_file_Search(loaderName);
                                    // The file is read from the application folder as the found
                                    // name plus ".iobl"; a missing file throws out of this
                                    // handler, since no try surrounds it.
                                    Config_Model.BOOTLODEFILE_Buff = File.ReadAllBytes(clsCommon.AppPath("STM32\\" + loaderName + ".iobl"));
                                    Config_Model.IsFileOpen = false;
                                }
                            }
                        }
                        else
                        {
                            loaderName = clsCommon.Bootloader_file_Search(loaderName);
                            Config_Model.BOOTLODEFILE_Buff = File.ReadAllBytes(clsCommon.AppPath("STM32\\" + loaderName + ".iobl"));
                        }
                        // Only the first matching row is used; an empty result leaves all part
                        // fields at the previous part's values.
                        dt = clsAllQuery.InstantaniousDataList_Search(family, partNo);
                        int index = 0;
                        if (dt.Rows != null && dt.Rows.Count > 0)
                        {
                            // G_DEVICE_PART_NO changes as soon as a part is picked, before any
                            // save; btnClose_Click rolls it back from C_DEVICE_PART_NO.
                            Config_Model.G_DEVICE_PART_NO = dt.Rows[index]["Name"].ToString();
                            Config_Model.CURRENT_Selected_Part_No = Config_Model.G_DEVICE_PART_NO;
                            Config_Model.MCUTYPE = dt.Rows[index]["Device_Type"].ToString();
                            Config_Model.MCUDEVICE = dt.Rows[index]["Device_Type"].ToString();
                            // Addresses and sizes go both into the working field and into a Def_
                            // field, and SaveConfigSettings passes both, so the part's database
                            // defaults stay on record beside any edited working value.
                            Config_Model.FLASHADDRESS = dt.Rows[index]["Flash_Mem_SAddress"].ToString();
                            Config_Model.Def_FlashAdrs = dt.Rows[index]["Flash_Mem_SAddress"].ToString();
                            Config_Model.FLASHSIZE = dt.Rows[index]["Flash_Size"].ToString();
                            Config_Model.EEPROMADDRESS = dt.Rows[index]["EEPROM_SAddress"].ToString();
                            Config_Model.Def_EEPROMAdrs = dt.Rows[index]["EEPROM_SAddress"].ToString();
                            Config_Model.EEPROMSIZE = dt.Rows[index]["EEPROM_Size"].ToString();
                            Config_Model.RAMADDRESS = dt.Rows[index]["IOF_Used_Address"].ToString();
                            Config_Model.RAMSIZE = dt.Rows[index]["IOF_Used_Size"].ToString();
                            Config_Model.OPTIONBYTEADDRESS = dt.Rows[index]["Option_Byte_SAddress"].ToString();
                            Config_Model.Def_OptionAdrs = dt.Rows[index]["Option_Byte_SAddress"].ToString();
                            Config_Model.OPTIONSIZE = dt.Rows[index]["Option_byte_size_bank1"].ToString();
                            Config_Model.Def_Flash_size = dt.Rows[index]["Flash_Size"].ToString();
                            Config_Model.Def_EEPRO_size = dt.Rows[index]["EEPROM_Size"].ToString();
                            clsSTM32.Equal_Flash_Page_Size = dt.Rows[index]["Equal_Flash_Page_Size"].ToString();
                            Config_Model.G_DEVICE_PART_ID = dt.Rows[index]["Part_id"].ToString();
                            // volt_min comes from Min_Prog_Volt but volt_max from SVDD_Max, so the
                            // supply list runs from the programming minimum to the device maximum.
                            Config_Model.volt_min = dt.Rows[index]["Min_Prog_Volt"].ToString();
                            Config_Model.volt_max = dt.Rows[index]["SVDD_Max"].ToString();
                            string defaultSupply = dt.Rows[index]["VDD_Def"].ToString();
                            Config_Model.NoOfPage2Erase = dt.Rows[index]["Num_of_Page"].ToString();
                            Config_Model.MassEraseTime = dt.Rows[index]["Flash_Mass_Erase_Time"].ToString();
                            Config_Model.Equal_Flash_Page_Size = dt.Rows[index]["Equal_Flash_Page_Size"].ToString();
                            Config_Model.Page0 = dt.Rows[index]["Page0"].ToString();
                            Config_Model.Prog_Volt_Min = dt.Rows[index]["Min_Prog_Volt"].ToString();
                            Config_Model.Device_Volt_Min = dt.Rows[index]["SVDD_Min"].ToString();
                            Config_Model.Device_Volt_Max = dt.Rows[index]["SVDD_Max"].ToString();
                            Config_Model.SFR_RegisterAddr0 = dt.Rows[index]["SRF0_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu0 = dt.Rows[index]["SRF0_Val"].ToString();
                            Config_Model.SFR_RegisterAddr1 = dt.Rows[index]["SRF1_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu1 = dt.Rows[index]["SRF1_Val"].ToString();
                            Config_Model.SFR_RegisterAddr2 = dt.Rows[index]["SRF2_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu2 = dt.Rows[index]["SRF2_Val"].ToString();
                            Config_Model.SFR_RegisterAddr3 = dt.Rows[index]["SRF3_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu3 = dt.Rows[index]["SRF3_Val"].ToString();
                            Config_Model.SFR_RegisterAddr4 = dt.Rows[index]["SRF4_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu4 = dt.Rows[index]["SRF4_Val"].ToString();
                            Config_Model.SFR_RegisterAddr5 = dt.Rows[index]["SRF5_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu5 = dt.Rows[index]["SRF5_Val"].ToString();
                            Config_Model.SFR_RegisterAddr6 = dt.Rows[index]["SRF6_Adrs"].ToString();
                            Config_Model.SFR_RegisterValu6 = dt.Rows[index]["SRF6_Val"].ToString();
                            Config_Model.Clk1_Calib_Type = dt.Rows[index]["No_Of_Clock"].ToString();
                            Config_Model.Clk1_Enable = dt.Rows[index]["Clock_1"].ToString();
                            Config_Model.Clk2_Enable = dt.Rows[index]["Clock_2"].ToString();
                            Config_Model.Clk3_Enable = dt.Rows[index]["Clock_3"].ToString();
                            Config_Model.Clk4_Enable = dt.Rows[index]["Clock_4"].ToString();
                            Config_Model.Clk5_Enable = dt.Rows[index]["Clock_5"].ToString();
                            Config_Model.Clk1_Frequency = dt.Rows[index]["Clk1_Frequency"].ToString();
                            Config_Model.Clk2_Frequency = dt.Rows[index]["Clk2_Frequency"].ToString();
                            Config_Model.Clk3_Frequency = dt.Rows[index]["Clk3_Frequency"].ToString();
                            Config_Model.Clk4_Frequency = dt.Rows[index]["Clk4_Frequency"].ToString();
                            Config_Model.Clk_Value_Address = dt.Rows[index]["Clk_Value_Address"].ToString();
                            Config_Model.OPT_SIZE_BNK1 = dt.Rows[index]["Option_byte_size_bank1"].ToString();
                            Config_Model.Spacial_SFR = dt.Rows[index]["Sprcial_SFR"].ToString();
                            // An empty minimum skips the rebuild and keeps the old supply list and
                            // PSSupplyP; otherwise both voltages must parse as doubles in the
                            // current culture, or Convert throws.
                            if (Config_Model.volt_min != "")
                            {
                                double voltMin = Convert.ToDouble(Config_Model.volt_min);
                                double voltMax = Convert.ToDouble(Config_Model.volt_max);
                                double volt = voltMin;
                                this.cbSupplyfrProgrammer.Items.Clear();
                                // The loop steps by 0.1 from the minimum. The bound is the maximum
                                // plus 0.1, so the list still reaches the maximum when repeated
                                // additions drift slightly above it.
                                while (volt <= voltMax + 0.1)
                                {
                                    // Items use one decimal in the current culture; e.g. 3.3 gives
                                    // "3.3". VDD_Def must be written the same way to be selected.
                                    string item = string.Format("{0:0.0}", volt);
                                    // The list is cleared first, so picking another part
                                    // replaces the voltage range.
                                    this.cbSupplyfrProgrammer.Items.Add(item);
                                    volt += 0.1;
                                }
                                // If VDD_Def matches no item, nothing is selected, and
                                // SelectedItem.ToString on the next line throws.
                                this.cbSupplyfrProgrammer.SelectedValue = defaultSupply;
                                Config_Model.PSSupplyP = this.cbSupplyfrProgrammer.SelectedItem.ToString();
                            }
                        }
                    }
                }
                else
                {
                    // If the closed window reports itself not active, conwin is set, and wnConfig
                    // opens modally with the chosen family and part stored in the model.
                    base.Close();
                    if (!base.IsActive)
                    {
                        Config_Model.conwin = true;
                    }
                    if (Config_Model.conwin)
                    {
                        Config_Model.G_DEVICE_FAMILY_NAME = family;
                        Config_Model.G_DEVICE_PART_NO = partNo;
                        wnConfig wnConfig = new wnConfig();
                        wnConfig.ShowInTaskbar = false;
                        wnConfig.ShowDialog();
                    }
                }
            }
            else
            {
                // Clearing the part list, as cbDevFemly_SelectionChanged does, also lands here and
                // disables Save.
                this.btnSave.IsEnabled = false;
            }
        }

        /// <summary>
        /// Saves the dialog. For a part that differs from the last saved default, it derives the
        /// serial, manufacturing and key addresses and loads per-family defaults. It then applies
        /// the controls, and if serialmem_valid is set, it writes the default project, logs the
        /// settings and rewrites the default file as encrypted hex lines.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The hex editor flags are "1" only when the chosen part is the one last saved as
                // default.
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
                Config_Model.logEnable = false;
                // Addresses are recalculated only when the part differs from the last saved one;
                // DEFAULT_Selected_Part_No is updated just below, so saving the same part again
                // keeps edited addresses.
                if (Config_Model.DEFAULT_Selected_Part_No != Config_Model.G_DEVICE_PART_NO)
                {
                    // The serial address is flash start plus flash size minus 8; the manufacturing
                    // data sits 256 below it and the key area 160 below that, each as eight
                    // uppercase hex digits. E.g. flash "00001000" with size "2000" gives 0x3000 -
                    // 8 = "00002FF8", then "00002EF8", then "00002E58".
                    Config_Model.SnMemAddress = (int.Parse(Config_Model.FLASHADDRESS, NumberStyles.HexNumber) + int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber) - 8).ToString("X").PadLeft(8, '0');
                    Config_Model.Mfg_Data_Addr = (int.Parse(Config_Model.SnMemAddress, NumberStyles.HexNumber) - 256).ToString("X").PadLeft(8, '0');
                    Config_Model.EncyptioKey_Addr = (int.Parse(Config_Model.Mfg_Data_Addr, NumberStyles.HexNumber) - 160).ToString("X").PadLeft(8, '0');
                    // Apply_setting stores the address box, so it is given the new address.
                    this.txtMemAddress.Text = Config_Model.SnMemAddress;
                    // Family defaults load after the new addresses are set; a part number
                    // containing none of the three checked prefixes gets only defualt_option.
                    ConfigurationCMD.defualt_option();
                    if (Config_Model.G_DEVICE_PART_NO.Contains("STM32G0")) {
                        SOLVONOR.STM32G0.Load_database_STM32G0_();
                    }
                    else if (Config_Model.G_DEVICE_PART_NO.Contains("STM32F4"))
                    {
                        SOLVONOR.STN32F4.Load_database_STM23F4_();
                    }
                    else if (Config_Model.G_DEVICE_PART_NO.Contains("STM32L4"))
                    {
                        SOLVONOR.STM32L4.Load_database_STM32L4_();
                    }
                }
                // This is updated before Apply_setting runs, so a failed apply still records this
                // part as the default, and the next save will not recompute its addresses.
                Config_Model.DEFAULT_Selected_Part_No = Config_Model.CURRENT_Selected_Part_No;
                this.Apply_setting();
                // serialmem_valid is only set true inside SaveConfigSettings and is cleared when
                // Apply_setting throws; if Apply_setting bailed out early, the stale value from a
                // previous save decides whether the project file is written.
                if (Config_Model.serialmem_valid)
                {
                    string path = "";
                    path = clsCommon.AppPath("Default\\Default.ioproj");
                    ((MainWindow)Application.Current.MainWindow).write_data_config_default_pro(path, Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD);
                    string message = string.Concat(new string[]
                    {
                                "Device ",
                                Config_Model.G_DEVICE_PART_NO,
                                "Config Setting:    MCU Name:",
                                Config_Model.G_MCU_NAME,
                                "    Family :",
                                Config_Model.G_DEVICE_FAMILY_NAME,
                                "   Part No :",
                                Config_Model.G_DEVICE_PART_NO,
                                "  Programming Mode :",
                                Config_Model.PMOnline,
                                " Limit of programming :",
                                Config_Model.LopEnable,
                                "    Limit Counter :",
                                this.txtCounterLimit.Text,
                                "    Serial No Enable :",
                                Config_Model.SnEnable,
                                "    Memory Address :",
                                this.txtMemAddress.Text,
                                "    Serial No Increase :",
                                Config_Model.SnIncrement,
                                "    Serial No Base :",
                                Config_Model.SnSerialBase,
                                "    Power Supply Enable :",
                                Config_Model.PSEnable,
                                "    Power Supply :",
                                Config_Model.PSSupplyP,
                                "    Delay After :",
                                Config_Model.PDDealyAfter,
                                "    Delay Before:",
                                Config_Model.PSDelayBefore,
                                "    Flash:",
                                Config_Model.POFlashMem,
                                "    EEPROM:",
                                Config_Model.POEEPROMMem,
                                "    Option Byte:",
                                Config_Model.POOptionByte,
                                "    Erase_Before_Prog:",
                                Config_Model.PPCEBP,
                                "    Verify_Code:",
                                Config_Model.PPVAP,
                                "    ROP_Disable_B4_Prog:",
                                Config_Model.PRRBP,
                                "    ROP_Set_After_Prog:",
                                Config_Model.PRSAP
                    });
                    // now is turned into text by the default DateTime format of the current
                    // culture when it is concatenated below.
                    DateTime now = DateTime.Now;
                    Config_Model.logEnable = true;
                    clsFile.LogWrite(message, ((MainWindow)Application.Current.MainWindow).logfilepath);
                    ((MainWindow)Application.Current.MainWindow).AddLine(string.Concat(new object[]
                    {
                                "[ ",
                                now,
                                " ]     Device ",
                                Config_Model.G_DEVICE_PART_NO,
                                " config   setting applyed."
                    }));
                    // Each line of Config_file_tamp_data is ASCII-encoded and encrypted before the
                    // old file is deleted, so an exception from Encrypt leaves the previous file
                    // in place.
                    ArrayList encryptedLines = new ArrayList();
                    ArrayList oneLine = new ArrayList();
                    foreach (string configLine in Config_Model.Config_file_tamp_data)
                    {
                        byte[] encrypted = clsSecurity.Encrypt(Encoding.ASCII.GetBytes(configLine));
                        encryptedLines.Add(encrypted);
                    }
                    // The file is deleted and rebuilt by appending one hex line per encrypted
                    // line; a failure part way through leaves a partial file.
                    if (File.Exists(clsCommon.AppPath(clsCommon.Default_File_name)))
                    {
                        File.Delete(clsCommon.AppPath(clsCommon.Default_File_name));
                    }
                    foreach (object encryptedLine in encryptedLines)
                    {
                        oneLine.Clear();
                        oneLine.Add(encryptedLine);
                        // oneLine holds exactly one array here, so the flatten just yields that
                        // array's bytes.
                        byte[] lineBytes = (from chunk in oneLine.Cast<byte[]>()
                                        from b in chunk
                                        select b).ToArray<byte>();
                        // E.g. bytes 0A and FF give "0A-FF" and then "0AFF"; each line ends with
                        // Environment.NewLine.
                        string lineHex = BitConverter.ToString(lineBytes);
                        lineHex = lineHex.Replace("-", "");
                        File.AppendAllText(clsCommon.AppPath(clsCommon.Default_File_name), lineHex + Environment.NewLine);
                    }
                    string md5 = clsSecurity.CalculateMD5(clsCommon.AppPath(clsCommon.Default_File_name));
                    // The window closes only on a successful save; any exception is reported and
                    // leaves it open.
                    base.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Save", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the file in append mode, creating it if missing, and writes the bytes at its end;
        /// the using block closes the stream even if Write throws.
        /// </summary>
        public static void AppendAllBytes(string path, byte[] bytes)
        {
            using (FileStream fileStream = new FileStream(path, FileMode.Append))
            {
                fileStream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Closing returns G_DEVICE_PART_NO to the last applied part, undoing the change made when
        /// a part was picked, and re-enables the main window's content.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (Config_Model.C_DEVICE_PART_NO != Config_Model.G_DEVICE_PART_NO)
            {
                Config_Model.G_DEVICE_PART_NO = Config_Model.C_DEVICE_PART_NO;
            }
            ((MainWindow)Application.Current.MainWindow).main_win.IsEnabled = true;
            base.Close();
        }

        /// <summary>
        /// Serial numbering unlocks the address, increment and base panels, and the disable handler
        /// locks them again; the model values are written only on apply.
        /// </summary>
        private void rbSNPEnable_Checked(object sender, RoutedEventArgs e)
        {
            this.stkmemadd.IsEnabled = true;
            this.stkincreby.IsEnabled = true;
            this.stkserialbase.IsEnabled = true;
        }

        private void rbSNPDisable_Checked(object sender, RoutedEventArgs e)
        {
            this.stkmemadd.IsEnabled = false;
            this.stkincreby.IsEnabled = false;
            this.stkserialbase.IsEnabled = false;
        }

        public bool IsAlphaNumeric(string strToCheck)
        {
            Regex regex = new Regex("[^a-zA-Z0-9]");
            return regex.IsMatch(strToCheck);
        }

        /// <summary>
        /// The supply, delay-before and delay-after panels follow the power-supply radios in the
        /// same way.
        /// </summary>
        private void rbPSSEnable_Checked(object sender, RoutedEventArgs e)
        {
            this.stksuplyp.IsEnabled = true;
            this.stkdelybfor.IsEnabled = true;
            this.stkdelyaftr.IsEnabled = true;
        }

        private void rbPSSDisable_Checked(object sender, RoutedEventArgs e)
        {
            this.stksuplyp.IsEnabled = false;
            this.stkdelybfor.IsEnabled = false;
            this.stkdelyaftr.IsEnabled = false;
        }

        /// <summary>
        /// The counter box is locked while the programming limit is disabled, but Apply_setting
        /// still range-checks its text.
        /// </summary>
        private void rbLOPEnable_Checked(object sender, RoutedEventArgs e)
        {
            this.stklimitcounter.IsEnabled = true;
        }

        private void rbLOPDisable_Checked(object sender, RoutedEventArgs e)
        {
            this.stklimitcounter.IsEnabled = false;
        }

        /// <summary>
        /// Strips everything but digits; e.g. "12a3" becomes "123". Setting Text raises this
        /// handler again, which then finds nothing to strip, and the caret is put back at its old
        /// index.
        /// </summary>
        private void txtCounterLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9]", "");
            textBox.SelectionStart = selectionStart;
        }

        /// <summary>
        /// Keeps hex digits only, e.g. "0x1F" becomes "01F", and resets the text colour to black on
        /// each edit.
        /// </summary>
        private void txtMemAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
            textBox.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Digits only, the same way as the counter box.
        /// </summary>
        private void txtIncrementBy_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9]", "");
            textBox.SelectionStart = selectionStart;
        }

        /// <summary>
        /// Keeps hex digits only; the dash-free hex that cofigByDefualt puts here passes unchanged.
        /// </summary>
        private void txtSerialNBase_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
        }

        /// <summary>
        /// A lone "0" is replaced by "1", so a zero delay cannot be typed; "05" is kept, and an
        /// empty box stays empty.
        /// </summary>
        private void txtDelayBProgamming_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9]", "");
            textBox.SelectionStart = selectionStart;
            if (this.txtDelayBProgamming.Text == "0")
            {
                this.txtDelayBProgamming.Text = "1";
            }
        }

        /// <summary>
        /// Same rules as the delay-before box: digits only, with a lone "0" raised to "1".
        /// </summary>
        private void txtDelayAProgammig_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9]", "");
            textBox.SelectionStart = selectionStart;
            if (this.txtDelayAProgammig.Text == "0")
            {
                this.txtDelayAProgammig.Text = "1";
            }
        }

        /// <summary>
        /// Opens the advanced settings as a modal child of this window. Afterwards, the memory
        /// address box is refreshed from SnMemAddress, and Apply_setting later stores that box.
        /// conwin is forced true only when this window is not active; otherwise its current value
        /// decides whether the dialog opens.
        /// </summary>
        private void btnAdvance_Click(object sender, RoutedEventArgs e)
        {
            if (!base.IsActive)
            {
                Config_Model.conwin = true;
            }
            if (Config_Model.conwin)
            {
                csAdvancesetting csAdvancesetting = new csAdvancesetting();
                csAdvancesetting.ShowInTaskbar = false;
                csAdvancesetting.Owner = this;
                csAdvancesetting.ShowDialog();
                Config_Model.IsAdvanceEnable = false;
                this.txtMemAddress.Text = Config_Model.SnMemAddress;
            }
        }

        private void txtflsadrs_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void txtEPROMAdrs_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void txtOBtAdrs_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
