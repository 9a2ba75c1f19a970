/*
 * Holds the application's shared state as static fields and auto-properties: the selected device
 * and part numbers, memory start addresses and sizes, working and default byte buffers, project
 * details, programming options, option-byte region values and UI flags. It has no methods, so
 * there is no call order to keep. Any code reads and writes these members directly, and a value
 * stays until something overwrites it or the process ends. Most device and memory figures are kept
 * as strings, so each reader does its own parsing. Byte buffers start null unless they are given
 * an array here.
 */
namespace IOFlasher
{
    using System.Collections;

    /// <summary>
    /// Every member is static, so an instance of this class carries no data of its own. There is no
    /// locking, so access from more than one thread needs its own coordination.
    /// </summary>
    public class Config_Model
    {
        /// <summary>
        /// A separate flag from IsAdvanceEnable. Both start false, and nothing here keeps them in
        /// step.
        /// </summary>
        public static bool IsAdvaEble;
        //'buffer capacity checking
        public static bool IsFlashSize = true;
        public static bool IsAdvanceEnable = false;
        /// <summary>
        /// Null until assigned, like every buffer here without an initializer. Index into it only
        /// after code has assigned an array.
        /// </summary>
        public static byte[] Config_Buffertest;

        public static byte[] ReadConfig_Buff;

        /// <summary>
        /// Preallocated with 256 zero bytes, so it can be indexed before anything else writes it.
        /// Its length stays 256 unless the field is replaced, and nothing here ties it to the
        /// Mfg_Data_Size string.
        /// </summary>
        public static byte[] Mfg_Buff = new byte[256];

        public static byte[] Updatefirmware_Buff;

        /// <summary>
        /// Preallocated with 8 zero bytes (64 bits). The array is shared, so writing one element
        /// changes it for every reader.
        /// </summary>
        public static byte[] Snbase_Buff = new byte[8];

        public static byte[] BOOTLODEFILE_Buff;

        public static bool IsOk;

        public static string Device { get; set; }

        public static string Spacial_SFR;
        /// <summary>
        /// Has 64 slots, each null until written. Valid indexes run from 0 to 63, and index 64 or
        /// above throws IndexOutOfRangeException.
        /// </summary>
        public static string[] Config_file_tamp_data = new string[64];

        public static bool IsFileOpen = false;

        public static bool IsDevice { get; set; }

        public static bool Show_Pprgress_bar { get; set; }

        public static bool IsProjectOpen { get; set; }

        /// <summary>
        /// A non-generic list that stores its elements as object, so readers must cast each one.
        /// The single instance is created at type initialization and is shared by all code.
        /// </summary>
        public static System.Collections.ArrayList Read_Config_Buff = new System.Collections.ArrayList();

        /// <summary>
        /// Stored apart from the Bootloader_version property, so setting one does not change the
        /// other.
        /// </summary>
        public static string BL_Version;

        public static string Bootloader_version { get; set; }

        public static string temp_selected_device;

        /// <summary>
        /// Default start addresses and sizes for three memory areas, kept as text that each reader
        /// parses in its own way. They are separate from FLASHADDRESS, EEPROMADDRESS,
        /// OPTIONBYTEADDRESS, FLASHSIZE, EEPROMSIZE and OPTIONSIZE further down.
        /// </summary>
        public static string Def_FlashAdrs { get; set; }

        public static string Def_EEPROMAdrs { get; set; }

        public static string Def_OptionAdrs { get; set; }

        public static string Def_Flash_size { get; set; }

        public static string Def_EEPRO_size { get; set; }

        public static string Def_Option_size { get; set; }

        /// <summary>
        /// One default and one current part-number slot. Assigning one leaves the other as it was.
        /// </summary>
        public static string DEFAULT_Selected_Part_No { get; set; }

        public static string CURRENT_Selected_Part_No { get; set; }

        public static bool logEnable;

        public static int default_password_zero; //By default password is set to zero

        public static int default_open;

        public static byte[] PO_Defualt_Flash_Buffer;

        public static byte[] PO_Defualt_EEPROM_Buffer;

        public static string Equal_Flash_Page_Size { get; set; }
        
        public static string Page0 { get; set; }

        public static string PO_Defualt_Option_byte_text_data { get; set; }
        // Hex editior currently display data
        public static byte[] Config_Buffer;

        //Hex editior for Flash memory
        public static byte[] Flash_Buffer;

        /// <summary>
        /// Held as a string rather than a bool, so readers compare its text. It is null until set.
        /// </summary>
        public static string hexeditor_bydefualt_flag_flash { get; set; }

        //Hex editor for EEprom memory
        public static byte[] EEPROM_Buffer;

        public static string hexeditor_bydefualt_flag_eeprom { get; set; }

        /// <summary>
        /// Both fields are references. Copying one field into the other makes both name the same
        /// array, and edits to the working bytes then also change the default bytes.
        /// </summary>
        public static byte[] Option_byte_Buffer;

        public static byte[] Defualt_Option_byte_Buffer;

        public static string _project_loc { get; set; }

        public static string Real_data_display { get; set; }

        public static string Real_Device_Type { get; set; }

        public static string Real_Version_No { get; set; }

        /// <summary>
        /// G_DEVICE_PART_NO and C_DEVICE_PART_NO are independent properties, and nothing here
        /// copies one into the other.
        /// </summary>
        public static string G_MCU_NAME { get; set; }

        public static string G_DEVICE_FAMILY_NAME { get; set; }

        public static string G_DEVICE_PART_NO { get; set; }

        public static string C_DEVICE_PART_NO { get; set; }

        public static string G_DEVICE_PART_ID { get; set; }

        /// <summary>
        /// These four hold text only; no length or format is checked here.
        /// </summary>
        public static string HEADERFRAME { get; set; }

        public static string CMDTYPE { get; set; }

        public static string CMD { get; set; }

        public static string BYTECOUNT { get; set; }

        public static string Proj_NAME { get; set; }

        public static string Proj_VERSION { get; set; }

        public static bool Proj_Status { get; set; }

        public static string Proj_PASSWORD { get; set; }

        public static string Proj_PASSWORD_STATUS { get; set; }

        public static string Proj_Create_Date { get; set; }

        public static string Proj_Company { get; set; }

        public static string Verify_Device_ID { get; set; }

        public static string FLASH_FILE_SIZE { get; set; }

        public static string DEVICEID_DB { get; set; }

        public static string DeviceID_DB1 { get; set; }

        public static string DEVICEID_DB2 { get; set; }

        public static string DEVICEID_ADDR_DB { get; set; }

        /// <summary>
        /// Each Online/Offline and Enable/Disable pair in this class (PMOnline/PMOffline,
        /// LopEnable/LopDisable, SnEnable/SnDisable, PSEnable/PSDisable) is two independent
        /// strings. Nothing here makes the two sides exclusive, so both can hold the same value.
        /// </summary>
        public static string PMOnline { get; set; }

        public static string PMOffline { get; set; }

        public static string LopEnable { get; set; }

        public static string LopDisable { get; set; }

        public static string Loctxt { get; set; }

        public static string Comm_Protocol { get; set; }

        public static string Comm_Protocol_Speed { get; set; }

        public static string ICP_DualBuff_Write { get; set; }

        public static string SnEnable { get; set; }

        public static string SnDisable { get; set; }

        public static string SnMemAddress { get; set; }

        public static string SnIncrement { get; set; }

        public static string SnSerialBase { get; set; }

        public static string Mfg_Data_Enable { get; set; }

        public static string Mfg_Data_Size { get; set; }

        public static string Mfg_Data_Addr { get; set; }

        public static string POFlashMem { get; set; }

        public static string POEEPROMMem { get; set; }

        public static string POOptionByte { get; set; }

        /// <summary>
        /// Five slots numbered 0 to 4. MemN_Burn_Mem, MemN_Start_Addr and MemN_Size line up only by
        /// the shared digit, so changing the number of slots means adding or removing all three.
        /// </summary>
        public static string Mem0_Burn_Mem { get; set; }

        public static string Mem1_Burn_Mem { get; set; }

        public static string Mem2_Burn_Mem { get; set; }

        public static string Mem3_Burn_Mem { get; set; }

        public static string Mem4_Burn_Mem { get; set; }

        public static string PPCEBP { get; set; }

        public static string PPVAP { get; set; }

        public static string PRRBP { get; set; }

        public static string PRSAP { get; set; }

        public static string PRSAP_state { get; set; }

        public static string PSEnable { get; set; }

        public static string PSDisable { get; set; }

        public static string PSSupplyP { get; set; }

        public static string PSDelayBefore { get; set; }

        public static string PDDealyAfter { get; set; }

        /// <summary>
        /// Separate from Def_FlashAdrs and the other Def_ values above, so setting these does not
        /// update the defaults.
        /// </summary>
        public static string FLASHADDRESS { get; set; }

        public static string EEPROMADDRESS { get; set; }

        public static string OPTIONBYTEADDRESS { get; set; }

        public static string Mem0_Start_Addr { get; set; }

        public static string Mem1_Start_Addr { get; set; }

        public static string Mem2_Start_Addr { get; set; }

        public static string Mem3_Start_Addr { get; set; }

        public static string Mem4_Start_Addr { get; set; }

        public static string RAMADDRESS { get; set; }

        public static string RAMSIZE { get; set; }

        public static string SAVEBLOCKSIZE { get; set; }

        public static string SAVEBLOCKNUMBER { get; set; }

        public static string BOOTLODERLEN { get; set; }

        public static string BOOTLODEFILE { get; set; }

        public static string Mem0_Size { get; set; }

        public static string Mem1_Size { get; set; }

        public static string Mem2_Size { get; set; }

        public static string Mem3_Size { get; set; }

        public static string Mem4_Size { get; set; }

        public static string Full_Chip_Erase { get; set; }

        public static string Verify_Code { get; set; }

        public static string Unprotect_B4_Prog { get; set; }

        public static string ROP_Disable_B4_Prog { get; set; }

        public static string ROP_Set_After_Prog { get; set; }

        public static string EncyptioKey_Enable { get; set; }

        public static string EncyptioKey_Size { get; set; }

        public static string NoOf_EncyptioKey { get; set; }

        public static string EncyptioKey_Addr { get; set; }

        public static string NoOfPage2Erase { get; set; }

        public static string PageEraseTime { get; set; }

        public static string MassEraseTime { get; set; }

        public static string Prog_Volt_Min { get; set; }

        //Min Vdd
        public static string Device_Volt_Min { get; set; }

        //Max Vdd
        public static string Device_Volt_Max { get; set; }

        //'SFR Register
        public static string SFR_RegisterAddr0 { get; set; }

        /// <summary>
        /// Seven address/value pairs, numbered 0 to 6. Each SFR_RegisterAddrN pairs with
        /// SFR_RegisterValuN only through the digit in its name.
        /// </summary>
        public static string SFR_RegisterValu0 { get; set; }

        public static string SFR_RegisterAddr1 { get; set; }

        public static string SFR_RegisterValu1 { get; set; }

        public static string SFR_RegisterAddr2 { get; set; }

        public static string SFR_RegisterValu2 { get; set; }

        public static string SFR_RegisterAddr3 { get; set; }

        public static string SFR_RegisterValu3 { get; set; }

        public static string SFR_RegisterAddr4 { get; set; }

        public static string SFR_RegisterValu4 { get; set; }

        public static string SFR_RegisterAddr5 { get; set; }

        public static string SFR_RegisterValu5 { get; set; }

        public static string SFR_RegisterAddr6 { get; set; }

        public static string SFR_RegisterValu6 { get; set; }

        /// <summary>
        /// Clock settings are strings, including the enable flags, so readers compare text rather
        /// than test a bool.
        /// </summary>
        public static string Clk1_Calib_Type { get; set; }

        public static string Clk1_Enable { get; set; }

        public static string Clk2_Enable { get; set; }

        public static string Clk3_Enable { get; set; }

        public static string Clk4_Enable { get; set; }

        public static string Clk5_Enable { get; set; }

        public static string Clk1_Frequency { get; set; }

        public static string Clk2_Frequency { get; set; }

        public static string Clk3_Frequency { get; set; }

        public static string Clk4_Frequency { get; set; }

        public static string Clk_Value_Address { get; set; }

        public static string OPT_SIZE_BNK1 { get; set; }

        /// <summary>
        /// Separate from Def_Flash_size, Def_EEPRO_size and Def_Option_size.
        /// </summary>
        public static string FLASHSIZE { get; set; }

        public static string EEPROMSIZE { get; set; }

        public static string OPTIONSIZE { get; set; }

        public static string MCUTYPE { get; set; }

        public static string MCUBLOCKSIZE { get; set; }

        public static string MCUDEVICE { get; set; }

        public static string PROGSAVE { get; set; }

        public static string Flash_buff_2_DB { get; set; }

        public static string EEPROM_buff_2_DB { get; set; }

        /// <summary>
        /// Plain bools that start false. Nothing here makes them exclusive, so several can be true
        /// at once.
        /// </summary>
        public static bool flash_tab { get; set; }

        public static bool EEPROM_tab { get; set; }

        public static bool OptionByte_tab { get; set; }

        /// <summary>
        /// Kept apart from Device_Volt_Min and Device_Volt_Max, and the two sets are not linked.
        /// </summary>
        public static string volt_min { get; set; }

        public static string volt_max { get; set; }

        /// <summary>
        /// Option-byte check flags, all false until set. Several have a _1SComp partner that is a
        /// separate bool, so turning on a check does not turn on its partner.
        /// </summary>
        public static bool Check_ROP { get; set; }

        public static bool Check_UBC { get; set; }

        public static bool Check_UBC_1SComp { get; set; }

        public static bool Check_AFR { get; set; }

        public static bool Check_AFR_1SComp { get; set; }

        public static bool Check_Mis_Opt { get; set; }

        public static bool Check_Mis_Opt_1SComp { get; set; }

        public static bool Check_Clock_Opt { get; set; }

        public static bool Check_Clock_Opt_1SComp { get; set; }

        public static bool Check_Hes_Cry_Opt { get; set; }

        public static bool Check_Hes_Cry_Opt_1SComp { get; set; }

        public static bool Check_Reserv_Opt { get; set; }

        public static bool Check_Reserv_Opt_1SComp { get; set; }

        public static bool Check_Fls_wait_Opt { get; set; }

        public static bool Check_Fls_wait_Opt_1SComp { get; set; }

        public static bool Check_Boot_Loader_Opt { get; set; }

        public static bool Check_Boot_Loader_Opt_1SComp { get; set; }

        public static bool Check_TMu_Opt { get; set; }

        public static bool Check_TMu_1SComp { get; set; }

        /// <summary>
        /// Nine flags, KEY1 to KEY9, with no _1SComp partners.
        /// </summary>
        public static bool Check_TMU_KEY1_Opt { get; set; }

        public static bool Check_TMU_KEY2_Opt { get; set; }

        public static bool Check_TMU_KEY3_Opt { get; set; }

        public static bool Check_TMU_KEY4_Opt { get; set; }

        public static bool Check_TMU_KEY5_Opt { get; set; }

        public static bool Check_TMU_KEY6_Opt { get; set; }

        public static bool Check_TMU_KEY7_Opt { get; set; }

        public static bool Check_TMU_KEY8_Opt { get; set; }

        public static bool Check_TMU_KEY9_Opt { get; set; }

        public static bool Check_TMU_MAX_Opt { get; set; }

        public static bool Check_TMU_MAX_Opt_1SComp { get; set; }

        public static bool Check_Rev_Zero { get; set; }

        public static string Flash_File_Name { get; set; }

        public static string EEPROM_File_Name { get; set; }

        public static string Option_byte_text_data { get; set; }

        public static bool Check_Save { get; set; }

        public static bool Check_option_data { get; set; }

        public static bool Check_browse_enable { get; set; }

        /// <summary>
        /// Plain fields, unlike the properties around them, and null until assigned.
        /// </summary>
        public static string Check_poject_pass;

        public static string Check_poject_name;

        public static string Check_Erase_pass;

        /// <summary>
        /// STM32G0 values. PCROP1A, PCROP1B, PCROP2A and PCROP2B each have a start and an end, as
        /// do WRP1A, WRP1B, WRP2A and WRP2B, and there are also SEC_SIZE and SEC_SIZE2. Every end
        /// and size value starts as "00".
        /// </summary>
        public static string PCROP1A_STRT_STM32G0_value = "";
        public static string PCROP1A_END_STM32G0_value = "00";
        public static string PCROP1B_STRT_STM32G0_value = "";
        public static string PCROP1B_END_STM32G0_value = "00";
        public static string PCROP2A_STRT_STM32G0_value = "";
        public static string PCROP2A_END_STM32G0_value = "00";
        public static string PCROP2B_STRT_STM32G0_value = "";
        public static string PCROP2B_END_STM32G0_value = "00";
        public static string WRP1A_END_STM32G0_value = "00";
        public static string WRP1A_START_STM32G0_value = "";
        public static string WRP1B_END_STM32G0_value = "00";
        public static string WRP1B_START_STM32G0_value = "";
        public static string WRP2A_END_STM32G0_value = "00";
        public static string WRP2A_START_STM32G0_value = "";
        public static string WRP2B_END_STM32G0_value = "00";
        public static string WRP2B_START_STM32G0_value = "";
        public static string SEC_SIZE_STM32G0_value = "00";
        public static string SEC_SIZE2_STM32G0_value = "00";
        /// <summary>
        /// STM32L4 values. The PCROP starts and ends begin as four-character strings and the WRP
        /// values as two-character strings, so code that parses them must handle both widths.
        /// </summary>
        public static string PCROP1_STRT_STM32L4_value = "FFFF";
        public static string PCROP1_END_STM32L4_value = "0000";
        public static string PCROP2_STRT_STM32L4_value = "FFFF";
        public static string PCROP2_END_STM32L4_value = "0000";
        public static string WRP1A_END_STM32L4_value = "00";
        public static string WRP1A_START_STM32L4_value = "00";
        public static string WRP1B_END_STM32L4_value = "00";
        public static string WRP1B_START_STM32L4_value = "00";
        public static string WRP2A_END_STM32L4_value = "00";
        public static string WRP2A_START_STM32L4_value = "00";
        public static string WRP2B_END_STM32L4_value = "00";
        public static string WRP2B_START_STM32L4_value = "00";

        //for configuration tab booleans
        public static bool conwin = true;

        public static bool newwin = true;

        /// <summary>
        /// The field is not readonly, so any code can replace the array or overwrite its three
        /// entries, and every reader then sees the change.
        /// </summary>
        public static string[] Part_id_opt = new string[] { "24", "22", "25" };

        public static bool STMSL_LES_STB = true;

        public static bool STMSL_HES_STB = true;

        public static bool Option_byte_tab_isselected = false;

        public static bool optionbyte_refill = false;

        /// <summary>
        /// A second set of end values without the _value suffix, starting with the same text as
        /// their _value counterparts above. They are separate fields, so assigning one set leaves
        /// the other unchanged.
        /// </summary>
        public static string PCROP1A_END_STM32G0 = "00";
        public static string PCROP1B_END_STM32G0 = "00";
        public static string WRP1A_END_STM32G0 = "00";
        public static string WRP1B_END_STM32G0 = "00";
        public static string PCROP2A_END_STM32G0 = "00";
        public static string PCROP2B_END_STM32G0 = "00";
        public static string WRP2A_END_STM32G0 = "00";
        public static string WRP2B_END_STM32G0 = "00";
        public static string PCROP1_END_STM32L4 = "0000";
        public static string PCROP2_END_STM32L4 = "0000";
        public static string WRP1A_END_STM32L4 = "00";
        public static string WRP1B_END_STM32L4 = "00";
        public static string WRP2A_END_STM32L4 = "00";
        public static string WRP2B_END_STM32L4 = "00";

        public static bool isMainEnanle = true;

        public static bool serialmem_valid = true;

        public static bool IsDisablesnm = false;

        /// <summary>
        /// The default progress range is 0 to 50, a span of 50. Both are plain mutable ints, so
        /// nothing here stops min from being set above max.
        /// </summary>
        public static int progress_min_val = 0;

        public static int progress_max_val = 50;
    }
}
