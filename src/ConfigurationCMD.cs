using System;
using System.Globalization;
using IOFlasher.Common;

namespace IOFlasher
{
    /// <summary>
    /// The configuration frame: built from Config_Model, sent to the programmer before the
    /// memories, stored there, and kept encrypted in a project's Config element. The readers fill
    /// Config_Model (or Tmp_Config_Model) back from the same layout.
    /// Frame: 49 4F 02 44 lenL lenH data CS FF (CMD_DATA_ONLY, WR_CONF_CMD), len = number of data
    /// bytes, CS = CS_Add_m over every byte before it. An STM8 frame is 245 bytes, because the STM8
    /// reply handler takes at most 255 bytes at once; an STM32 frame is 4731 bytes and carries the
    /// save block number at byte 500, the serial number base, the manufacturing data and the flash
    /// loader as well.
    /// </summary>
    public static partial class ConfigurationCMD
    {
        private const int STM8_Frame_Length = 245;
        private const int STM32_Frame_Length = 4731;
        // STM32 only: 8 bytes of Snbase_Buff, 256 of Mfg_Buff, then the flash loader up to the
        // checksum.
        private const int STM32_Snbase = 504;
        private const int STM32_Mfg = 512;
        private const int STM32_Loader = 768;

        /// <summary>
        /// Frame checksum: the sum of the first length bytes, kept to its low byte.
        /// </summary>
        public static byte CS_Add_m(byte[] data, int length)
        {
            byte cs = 0;
            for (int i = 0; i < length; i++)
                cs += data[i];
            return cs;
        }

        /// <summary>
        /// Image checksum shown as six hex digits: the sum of the first length bytes.
        /// </summary>
        public static int CS_Add_main(byte[] data, int length)
        {
            int cs = 0;
            for (int i = 0; i < length; i++)
                cs += data[i];
            return cs;
        }

        /// <summary>
        /// Hex text as BitConverter writes it without the dashes, "0A1B" gives { 0x0A, 0x1B }.
        /// Text of odd length or with other characters throws FormatException.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Convert.FromHexString(hex);
        }

        public static byte[] ConvertHexStringToByteArray(string hex)
        {
            return StringToByteArray(hex);
        }

        /// <summary>
        /// The STM8 configuration frame. Proj_Create_Date is set to now: the date the
        /// configuration was last built, shown in the list of stored blocks. PRSAP_state takes
        /// PRSAP, so a programming run's option byte step sends the read protection record once.
        /// </summary>
        public static byte[] config_Buffer()
        {
            Config_Model.Proj_Create_Date = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Config_Model.PRSAP_state = Config_Model.PRSAP;
            byte[] frame = new byte[STM8_Frame_Length];
            Put_Common(frame);
            return Close_Frame(frame);
        }

        /// <summary>
        /// The STM32 configuration frame, with the part's flash loader (BOOTLODEFILE_Buff, read by
        /// the caller) in its last part; BOOTLODERLEN tells how much of that part it fills.
        /// </summary>
        public static byte[] config_Buffer_STM32()
        {
            Config_Model.Proj_Create_Date = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            byte[] frame = new byte[STM32_Frame_Length];
            byte[] loader = Config_Model.BOOTLODEFILE_Buff ?? new byte[0];
            int loaderLength = Math.Min(loader.Length, STM32_Frame_Length - 2 - STM32_Loader);
            Config_Model.BOOTLODERLEN = loaderLength.ToString();
            Put_Common(frame);
            Put_STM32(frame);
            Put_Bytes(Config_Model.Snbase_Buff, frame, STM32_Snbase, 8);
            Put_Bytes(Config_Model.Mfg_Buff, frame, STM32_Mfg, 256);
            Put_Bytes(loader, frame, STM32_Loader, loaderLength);
            return Close_Frame(frame);
        }

        /// <summary>
        /// A project's Config (hex text of the decrypted STM8 frame) into Config_Model.
        /// </summary>
        public static void Data_Update_from_project(string config)
        {
            Read_Config_Data(StringToByteArray(config));
        }

        /// <summary>
        /// A project's Config (hex text of the decrypted STM32 frame) into Config_Model.
        /// </summary>
        public static void Data_Update_from_project_STM32(string config)
        {
            Data_Update_from_project_STM32_Byte(StringToByteArray(config));
        }

        /// <summary>
        /// The STM8 frame, as read from the programmer or from a project, into Config_Model.
        /// </summary>
        public static void Read_Config_Data(byte[] arr)
        {
            Config_Model.Proj_Company = clsCommon.fromLoc_byte_to_char(arr, 6, 16, false, 1, "").TrimEnd();
            Config_Model.Proj_NAME = clsCommon.fromLoc_byte_to_char(arr, 22, 16, false, 1, "").TrimEnd();
            Config_Model.Proj_VERSION = clsCommon.fromLoc_byte_to_char(arr, 38, 8, false, 1, "").TrimEnd();
            Config_Model.Proj_Create_Date = clsCommon.fromLoc_byte_to_char(arr, 46, 20, false, 1, "").TrimEnd();
            Config_Model.G_DEVICE_PART_NO = clsCommon.fromLoc_byte_to_char(arr, 66, 16, false, 1, "").TrimEnd();
            Config_Model.POFlashMem = Read_Value(arr, 82, 1).ToString();
            Config_Model.POEEPROMMem = Read_Value(arr, 83, 1).ToString();
            Config_Model.POOptionByte = Read_Value(arr, 84, 1).ToString();
            // 85 to 101 are what write_data_config_default_pro clears for the default project.
            Config_Model.Proj_PASSWORD_STATUS = Read_Value(arr, 85, 1).ToString();
            Config_Model.Proj_PASSWORD = clsCommon.fromLoc_byte_to_char(arr, 86, 16, false, 1, "");
            Config_Model.G_DEVICE_FAMILY_NAME = clsCommon.fromLoc_byte_to_char(arr, 102, 16, false, 1, "").TrimEnd();
            Config_Model.G_MCU_NAME = clsCommon.fromLoc_byte_to_char(arr, 118, 20, false, 1, "").TrimEnd();
            Config_Model.PMOnline = Read_Value(arr, 138, 1).ToString();
            Config_Model.LopEnable = Read_Value(arr, 139, 1).ToString();
            Config_Model.Loctxt = Read_Value(arr, 140, 4).ToString();
            Config_Model.SnEnable = Read_Value(arr, 144, 1).ToString();
            Config_Model.SnMemAddress = Read_Value(arr, 145, 4).ToString("X");
            Config_Model.SnIncrement = Read_Value(arr, 149, 4).ToString();
            Config_Model.SnSerialBase = clsCommon.SnBase(arr, 153, 8);
            Config_Model.PSEnable = Read_Value(arr, 161, 1).ToString();
            Config_Model.PSSupplyP = string.Format("{0:0.0}", Read_Value(arr, 162, 1) / 10.0);
            Config_Model.PSDelayBefore = Read_Value(arr, 163, 2).ToString();
            Config_Model.PDDealyAfter = Read_Value(arr, 165, 2).ToString();
            Config_Model.PPCEBP = Read_Value(arr, 167, 1).ToString();
            Config_Model.PPVAP = Read_Value(arr, 168, 1).ToString();
            Config_Model.PRRBP = Read_Value(arr, 169, 1).ToString();
            Config_Model.PRSAP = Read_Value(arr, 170, 1).ToString();
            Config_Model.MCUTYPE = Read_Value(arr, 171, 1).ToString();
            Config_Model.MCUDEVICE = Read_Value(arr, 172, 1).ToString();
            Config_Model.MCUBLOCKSIZE = Read_Value(arr, 173, 2).ToString();
            Config_Model.G_DEVICE_PART_ID = Read_Value(arr, 175, 2).ToString();
            Config_Model.FLASHADDRESS = Read_Value(arr, 177, 4).ToString("X");
            Config_Model.FLASHSIZE = Read_Value(arr, 181, 4).ToString("X");
            Config_Model.EEPROMADDRESS = Read_Value(arr, 185, 4).ToString("X");
            Config_Model.EEPROMSIZE = Read_Value(arr, 189, 4).ToString("X");
            Config_Model.OPTIONBYTEADDRESS = Read_Value(arr, 193, 4).ToString("X");
            Config_Model.OPTIONSIZE = Read_Value(arr, 197, 2).ToString("X");
            Config_Model.RAMADDRESS = Read_Value(arr, 199, 4).ToString("X");
            Config_Model.RAMSIZE = Read_Value(arr, 203, 4).ToString("X");
            Config_Model.Def_FlashAdrs = Read_Value(arr, 207, 4).ToString("X");
            Config_Model.Def_Flash_size = Read_Value(arr, 211, 4).ToString("X");
            Config_Model.Def_EEPROMAdrs = Read_Value(arr, 215, 4).ToString("X");
            Config_Model.Def_EEPRO_size = Read_Value(arr, 219, 4).ToString("X");
            Config_Model.Def_OptionAdrs = Read_Value(arr, 223, 4).ToString("X");
            Config_Model.Def_Option_size = Read_Value(arr, 227, 4).ToString("X");
            Config_Model.DEVICEID_DB = Read_Value(arr, 231, 4).ToString();
            Config_Model.DEVICEID_ADDR_DB = Read_Value(arr, 235, 4).ToString();
            Config_Model.PROGSAVE = Read_Value(arr, 239, 1).ToString();
            Config_Model.Verify_Device_ID = Read_Value(arr, 240, 1).ToString();
            Config_Model.Mfg_Data_Enable = Read_Value(arr, 241, 1).ToString();
            Config_Model.EncyptioKey_Enable = Read_Value(arr, 242, 1).ToString();
        }

        /// <summary>
        /// An STM32 frame (a project's, or a block stored in the programmer) into Config_Model.
        /// The flash loader is not taken back: it is read from the STM32 folder before sending.
        /// A shorter frame is an STM8 project's, opened while an STM32 part is set: only its
        /// common part is read, and Openproject_func reads it again by its own family.
        /// </summary>
        public static void Data_Update_from_project_STM32_Byte(byte[] arr)
        {
            Read_Config_Data(arr);
            if (arr.Length < STM32_Frame_Length)
                return;
            Config_Model.Comm_Protocol = Read_Value(arr, 243, 1).ToString();
            Config_Model.Comm_Protocol_Speed = Read_Value(arr, 244, 2).ToString("X");
            Config_Model.ICP_DualBuff_Write = Read_Value(arr, 246, 1).ToString();
            Config_Model.Unprotect_B4_Prog = Read_Value(arr, 247, 1).ToString();
            Config_Model.Mem3_Burn_Mem = Read_Value(arr, 248, 1).ToString();
            Config_Model.Mfg_Data_Addr = Read_Value(arr, 249, 4).ToString("X");
            Config_Model.Mfg_Data_Size = Read_Value(arr, 253, 2).ToString();
            Config_Model.EncyptioKey_Addr = Read_Value(arr, 255, 4).ToString("X");
            Config_Model.EncyptioKey_Size = Read_Value(arr, 259, 1).ToString();
            Config_Model.NoOf_EncyptioKey = Read_Value(arr, 260, 1).ToString();
            Config_Model.Page0 = Read_Value(arr, 261, 4).ToString();
            Config_Model.Equal_Flash_Page_Size = clsCommon.fromLoc_byte_to_char(arr, 265, 4, false, 1, "").TrimEnd();
            Config_Model.BL_Version = clsCommon.fromLoc_byte_to_char(arr, 269, 4, false, 1, "").TrimEnd();
            Config_Model.NoOfPage2Erase = Read_Value(arr, 273, 2).ToString();
            Config_Model.MassEraseTime = Read_Value(arr, 275, 4).ToString();
            Config_Model.Prog_Volt_Min = string.Format("{0:0.0}", Read_Value(arr, 279, 1) / 10.0);
            Config_Model.Device_Volt_Min = string.Format("{0:0.0}", Read_Value(arr, 280, 1) / 10.0);
            Config_Model.Device_Volt_Max = string.Format("{0:0.0}", Read_Value(arr, 281, 1) / 10.0);
            Config_Model.SFR_RegisterAddr0 = Read_Value(arr, 282, 4).ToString("X");
            Config_Model.SFR_RegisterValu0 = Read_Value(arr, 286, 4).ToString("X");
            Config_Model.SFR_RegisterAddr1 = Read_Value(arr, 290, 4).ToString("X");
            Config_Model.SFR_RegisterValu1 = Read_Value(arr, 294, 4).ToString("X");
            Config_Model.SFR_RegisterAddr2 = Read_Value(arr, 298, 4).ToString("X");
            Config_Model.SFR_RegisterValu2 = Read_Value(arr, 302, 4).ToString("X");
            Config_Model.SFR_RegisterAddr3 = Read_Value(arr, 306, 4).ToString("X");
            Config_Model.SFR_RegisterValu3 = Read_Value(arr, 310, 4).ToString("X");
            Config_Model.SFR_RegisterAddr4 = Read_Value(arr, 314, 4).ToString("X");
            Config_Model.SFR_RegisterValu4 = Read_Value(arr, 318, 4).ToString("X");
            Config_Model.SFR_RegisterAddr5 = Read_Value(arr, 322, 4).ToString("X");
            Config_Model.SFR_RegisterValu5 = Read_Value(arr, 326, 4).ToString("X");
            Config_Model.SFR_RegisterAddr6 = Read_Value(arr, 330, 4).ToString("X");
            Config_Model.SFR_RegisterValu6 = Read_Value(arr, 334, 4).ToString("X");
            Config_Model.Clk1_Calib_Type = Read_Value(arr, 338, 1).ToString();
            Config_Model.Clk1_Enable = clsCommon.fromLoc_byte_to_char(arr, 339, 8, false, 1, "").TrimEnd();
            Config_Model.Clk2_Enable = clsCommon.fromLoc_byte_to_char(arr, 347, 8, false, 1, "").TrimEnd();
            Config_Model.Clk3_Enable = clsCommon.fromLoc_byte_to_char(arr, 355, 8, false, 1, "").TrimEnd();
            Config_Model.Clk4_Enable = clsCommon.fromLoc_byte_to_char(arr, 363, 8, false, 1, "").TrimEnd();
            Config_Model.Clk5_Enable = clsCommon.fromLoc_byte_to_char(arr, 371, 8, false, 1, "").TrimEnd();
            Config_Model.Clk1_Frequency = Read_Value(arr, 379, 4).ToString();
            Config_Model.Clk2_Frequency = Read_Value(arr, 383, 4).ToString();
            Config_Model.Clk3_Frequency = Read_Value(arr, 387, 4).ToString();
            Config_Model.Clk4_Frequency = Read_Value(arr, 391, 4).ToString();
            Config_Model.Clk_Value_Address = Read_Value(arr, 395, 4).ToString("X");
            Config_Model.OPT_SIZE_BNK1 = Read_Value(arr, 399, 2).ToString("X");
            Config_Model.Spacial_SFR = clsCommon.fromLoc_byte_to_char(arr, 401, 8, false, 1, "").TrimEnd();
            Config_Model.BOOTLODERLEN = Read_Value(arr, 409, 2).ToString();
            // The erased-block placeholder in DB9 keeps the block number here too.
            Config_Model.SAVEBLOCKNUMBER = Read_Value(arr, 500, 1).ToString();
            Config_Model.Snbase_Buff = clsCommon.fromLoc(arr, STM32_Snbase, 8);
            Config_Model.Mfg_Buff = clsCommon.fromLoc(arr, STM32_Mfg, 256);
        }

        /// <summary>
        /// A stored STM32 block into Tmp_Config_Model only (the fields it holds), for the list of
        /// blocks; Config_Model stays as it is.
        /// </summary>
        public static void Tamp_Data_Update_from_project_STM32_Byte(byte[] arr)
        {
            Tmp_Config_Model.Proj_Company = clsCommon.fromLoc_byte_to_char(arr, 6, 16, false, 1, "").TrimEnd();
            Tmp_Config_Model.Proj_NAME = clsCommon.fromLoc_byte_to_char(arr, 22, 16, false, 1, "").TrimEnd();
            Tmp_Config_Model.Proj_VERSION = clsCommon.fromLoc_byte_to_char(arr, 38, 8, false, 1, "").TrimEnd();
            Tmp_Config_Model.Proj_Create_Date = clsCommon.fromLoc_byte_to_char(arr, 46, 20, false, 1, "").TrimEnd();
            Tmp_Config_Model.G_DEVICE_PART_NO = clsCommon.fromLoc_byte_to_char(arr, 66, 16, false, 1, "").TrimEnd();
            Tmp_Config_Model.Proj_PASSWORD_STATUS = Read_Value(arr, 85, 1).ToString();
            Tmp_Config_Model.Proj_PASSWORD = clsCommon.fromLoc_byte_to_char(arr, 86, 16, false, 1, "");
            Tmp_Config_Model.SAVEBLOCKNUMBER = Read_Value(arr, 500, 1).ToString();
        }

        /// <summary>
        /// Option-byte text of the selected STM32 part as it leaves the factory, in the layout its
        /// decoder (Load_database_STM32F1/STM23F4/STM32G0/STM32L4) reads: 32-bit words, highest
        /// byte first, as many as the decoder takes for the part's MCUDEVICE. The first word holds
        /// the read protection and user bits; the decoders only count the others.
        /// </summary>
        public static void defualt_option()
        {
            string part = Config_Model.G_DEVICE_PART_NO ?? "";
            string device = Config_Model.MCUDEVICE;
            string first, other;
            int words;
            if (part.Contains("STM32F1"))
            {
                // nUSER USER nRDP RDP, then data and write protection bytes with their complements.
                first = "00 FF 5A A5";
                other = "00 FF 00 FF";
                words = 4;
            }
            else if (part.Contains("STM32F4"))
            {
                // OPTCR, and OPTCR1 on the dual-bank devices.
                first = "0F FF AA ED";
                other = "0F FF 00 00";
                if (device == "22" || device == "23")
                    words = 2;
                else
                    words = 1;
            }
            else if (part.Contains("STM32G0"))
            {
                // OPTR, then the PCROP, WRP and securable-area words the device has.
                if (device == "31" || device == "33")
                    first = "FF FF FE AA";
                else
                    first = "FF FF E1 AA";
                other = "00 00 00 00";
                if (device == "33")
                    words = 14;
                else if (device == "31")
                    words = 8;
                else
                    words = 3;
            }
            else if (part.Contains("STM32L4"))
            {
                // OPTR, PCROP1 start and end, WRP1A, WRP1B, and the bank-2 words.
                first = "FF EF F8 AA";
                other = "00 00 00 00";
                if (device == "41" || device == "42")
                    words = 9;
                else
                    words = 5;
            }
            else
            {
                return;
            }
            string text = first;
            for (int i = 1; i < words; i++)
                text += " " + other;
            Config_Model.Option_byte_text_data = text;
        }

        private static byte[] Close_Frame(byte[] frame)
        {
            frame[0] = DB9.HAEDER_FOOTER.HEADER0;
            frame[1] = DB9.HAEDER_FOOTER.HEADER1;
            frame[2] = DB9.CMDTYPE.CMD_DATA_ONLY;
            frame[3] = DB9.CMD_ID.WR_CONF_CMD;
            BitConverter.GetBytes((ushort)(frame.Length - 8)).CopyTo(frame, 4);
            frame[frame.Length - 2] = CS_Add_m(frame, frame.Length - 2);
            frame[frame.Length - 1] = DB9.HAEDER_FOOTER.FOOTER;
            return frame;
        }

        /// <summary>
        /// The fields both frames hold. Text is padded with spaces to its size; numbers are
        /// little-endian, and text that does not parse is stored as 0.
        /// </summary>
        private static void Put_Common(byte[] frame)
        {
            clsCommon.String2Array(Fit_Text(Config_Model.Proj_Company, 16), frame, 6);
            clsCommon.String2Array(Fit_Text(Config_Model.Proj_NAME, 16), frame, 22);
            clsCommon.String2Array(Fit_Text(Config_Model.Proj_VERSION, 8), frame, 38);
            clsCommon.String2Array(Fit_Text(Config_Model.Proj_Create_Date, 20), frame, 46);
            clsCommon.String2Array(Fit_Text(Config_Model.G_DEVICE_PART_NO, 16), frame, 66);
            Write_Value(frame, 82, 1, Dec_Value(Config_Model.POFlashMem));
            Write_Value(frame, 83, 1, Dec_Value(Config_Model.POEEPROMMem));
            Write_Value(frame, 84, 1, Dec_Value(Config_Model.POOptionByte));
            // 85 to 101 are what write_data_config_default_pro clears for the default project.
            Write_Value(frame, 85, 1, Dec_Value(Config_Model.Proj_PASSWORD_STATUS));
            clsCommon.String2Array(Fit_Text(Config_Model.Proj_PASSWORD, 16), frame, 86);
            clsCommon.String2Array(Fit_Text(Config_Model.G_DEVICE_FAMILY_NAME, 16), frame, 102);
            clsCommon.String2Array(Fit_Text(Config_Model.G_MCU_NAME, 20), frame, 118);
            Write_Value(frame, 138, 1, Dec_Value(Config_Model.PMOnline));
            Write_Value(frame, 139, 1, Dec_Value(Config_Model.LopEnable));
            Write_Value(frame, 140, 4, Dec_Value(Config_Model.Loctxt));
            Write_Value(frame, 144, 1, Dec_Value(Config_Model.SnEnable));
            Write_Value(frame, 145, 4, Hex_Value(Config_Model.SnMemAddress));
            Write_Value(frame, 149, 4, Dec_Value(Config_Model.SnIncrement));
            Write_Value(frame, 153, 8, Hex_Value(Config_Model.SnSerialBase));
            Write_Value(frame, 161, 1, Dec_Value(Config_Model.PSEnable));
            Write_Value(frame, 162, 1, Volt_Value(Config_Model.PSSupplyP));
            Write_Value(frame, 163, 2, Dec_Value(Config_Model.PSDelayBefore));
            Write_Value(frame, 165, 2, Dec_Value(Config_Model.PDDealyAfter));
            Write_Value(frame, 167, 1, Dec_Value(Config_Model.PPCEBP));
            Write_Value(frame, 168, 1, Dec_Value(Config_Model.PPVAP));
            Write_Value(frame, 169, 1, Dec_Value(Config_Model.PRRBP));
            Write_Value(frame, 170, 1, Dec_Value(Config_Model.PRSAP));
            Write_Value(frame, 171, 1, Dec_Value(Config_Model.MCUTYPE));
            Write_Value(frame, 172, 1, Dec_Value(Config_Model.MCUDEVICE));
            Write_Value(frame, 173, 2, Dec_Value(Config_Model.MCUBLOCKSIZE));
            Write_Value(frame, 175, 2, Dec_Value(Config_Model.G_DEVICE_PART_ID));
            Write_Value(frame, 177, 4, Hex_Value(Config_Model.FLASHADDRESS));
            Write_Value(frame, 181, 4, Hex_Value(Config_Model.FLASHSIZE));
            Write_Value(frame, 185, 4, Hex_Value(Config_Model.EEPROMADDRESS));
            Write_Value(frame, 189, 4, Hex_Value(Config_Model.EEPROMSIZE));
            Write_Value(frame, 193, 4, Hex_Value(Config_Model.OPTIONBYTEADDRESS));
            Write_Value(frame, 197, 2, Hex_Value(Config_Model.OPTIONSIZE));
            Write_Value(frame, 199, 4, Hex_Value(Config_Model.RAMADDRESS));
            Write_Value(frame, 203, 4, Hex_Value(Config_Model.RAMSIZE));
            Write_Value(frame, 207, 4, Hex_Value(Config_Model.Def_FlashAdrs));
            Write_Value(frame, 211, 4, Hex_Value(Config_Model.Def_Flash_size));
            Write_Value(frame, 215, 4, Hex_Value(Config_Model.Def_EEPROMAdrs));
            Write_Value(frame, 219, 4, Hex_Value(Config_Model.Def_EEPRO_size));
            Write_Value(frame, 223, 4, Hex_Value(Config_Model.Def_OptionAdrs));
            Write_Value(frame, 227, 4, Hex_Value(Config_Model.Def_Option_size));
            Write_Value(frame, 231, 4, Dec_Value(Config_Model.DEVICEID_DB));
            Write_Value(frame, 235, 4, Dec_Value(Config_Model.DEVICEID_ADDR_DB));
            Write_Value(frame, 239, 1, Dec_Value(Config_Model.PROGSAVE));
            Write_Value(frame, 240, 1, Dec_Value(Config_Model.Verify_Device_ID));
            Write_Value(frame, 241, 1, Dec_Value(Config_Model.Mfg_Data_Enable));
            Write_Value(frame, 242, 1, Dec_Value(Config_Model.EncyptioKey_Enable));
        }

        /// <summary>
        /// The fields only an STM32 frame holds.
        /// </summary>
        private static void Put_STM32(byte[] frame)
        {
            Write_Value(frame, 243, 1, Dec_Value(Config_Model.Comm_Protocol));
            Write_Value(frame, 244, 2, Hex_Value(Config_Model.Comm_Protocol_Speed));
            Write_Value(frame, 246, 1, Dec_Value(Config_Model.ICP_DualBuff_Write));
            Write_Value(frame, 247, 1, Dec_Value(Config_Model.Unprotect_B4_Prog));
            Write_Value(frame, 248, 1, Dec_Value(Config_Model.Mem3_Burn_Mem));
            Write_Value(frame, 249, 4, Hex_Value(Config_Model.Mfg_Data_Addr));
            Write_Value(frame, 253, 2, Dec_Value(Config_Model.Mfg_Data_Size));
            Write_Value(frame, 255, 4, Hex_Value(Config_Model.EncyptioKey_Addr));
            Write_Value(frame, 259, 1, Dec_Value(Config_Model.EncyptioKey_Size));
            Write_Value(frame, 260, 1, Dec_Value(Config_Model.NoOf_EncyptioKey));
            Write_Value(frame, 261, 4, Dec_Value(Config_Model.Page0));
            clsCommon.String2Array(Fit_Text(Config_Model.Equal_Flash_Page_Size, 4), frame, 265);
            clsCommon.String2Array(Fit_Text(Config_Model.BL_Version, 4), frame, 269);
            Write_Value(frame, 273, 2, Dec_Value(Config_Model.NoOfPage2Erase));
            Write_Value(frame, 275, 4, Dec_Value(Config_Model.MassEraseTime));
            Write_Value(frame, 279, 1, Volt_Value(Config_Model.Prog_Volt_Min));
            Write_Value(frame, 280, 1, Volt_Value(Config_Model.Device_Volt_Min));
            Write_Value(frame, 281, 1, Volt_Value(Config_Model.Device_Volt_Max));
            Write_Value(frame, 282, 4, Hex_Value(Config_Model.SFR_RegisterAddr0));
            Write_Value(frame, 286, 4, Hex_Value(Config_Model.SFR_RegisterValu0));
            Write_Value(frame, 290, 4, Hex_Value(Config_Model.SFR_RegisterAddr1));
            Write_Value(frame, 294, 4, Hex_Value(Config_Model.SFR_RegisterValu1));
            Write_Value(frame, 298, 4, Hex_Value(Config_Model.SFR_RegisterAddr2));
            Write_Value(frame, 302, 4, Hex_Value(Config_Model.SFR_RegisterValu2));
            Write_Value(frame, 306, 4, Hex_Value(Config_Model.SFR_RegisterAddr3));
            Write_Value(frame, 310, 4, Hex_Value(Config_Model.SFR_RegisterValu3));
            Write_Value(frame, 314, 4, Hex_Value(Config_Model.SFR_RegisterAddr4));
            Write_Value(frame, 318, 4, Hex_Value(Config_Model.SFR_RegisterValu4));
            Write_Value(frame, 322, 4, Hex_Value(Config_Model.SFR_RegisterAddr5));
            Write_Value(frame, 326, 4, Hex_Value(Config_Model.SFR_RegisterValu5));
            Write_Value(frame, 330, 4, Hex_Value(Config_Model.SFR_RegisterAddr6));
            Write_Value(frame, 334, 4, Hex_Value(Config_Model.SFR_RegisterValu6));
            Write_Value(frame, 338, 1, Dec_Value(Config_Model.Clk1_Calib_Type));
            clsCommon.String2Array(Fit_Text(Config_Model.Clk1_Enable, 8), frame, 339);
            clsCommon.String2Array(Fit_Text(Config_Model.Clk2_Enable, 8), frame, 347);
            clsCommon.String2Array(Fit_Text(Config_Model.Clk3_Enable, 8), frame, 355);
            clsCommon.String2Array(Fit_Text(Config_Model.Clk4_Enable, 8), frame, 363);
            clsCommon.String2Array(Fit_Text(Config_Model.Clk5_Enable, 8), frame, 371);
            Write_Value(frame, 379, 4, Dec_Value(Config_Model.Clk1_Frequency));
            Write_Value(frame, 383, 4, Dec_Value(Config_Model.Clk2_Frequency));
            Write_Value(frame, 387, 4, Dec_Value(Config_Model.Clk3_Frequency));
            Write_Value(frame, 391, 4, Dec_Value(Config_Model.Clk4_Frequency));
            Write_Value(frame, 395, 4, Hex_Value(Config_Model.Clk_Value_Address));
            Write_Value(frame, 399, 2, Hex_Value(Config_Model.OPT_SIZE_BNK1));
            clsCommon.String2Array(Fit_Text(Config_Model.Spacial_SFR, 8), frame, 401);
            Write_Value(frame, 409, 2, Dec_Value(Config_Model.BOOTLODERLEN));
            // The erased-block placeholder in DB9 keeps the block number here too.
            Write_Value(frame, 500, 1, Dec_Value(Config_Model.SAVEBLOCKNUMBER));
        }

        private static void Put_Bytes(byte[] source, byte[] frame, int loc, int size)
        {
            if (source != null)
                Array.Copy(source, 0, frame, loc, Math.Min(source.Length, size));
        }

        // Text cut or padded with spaces to the size of its field.
        private static string Fit_Text(string text, int size)
        {
            return (text ?? "").PadRight(size).Substring(0, size);
        }

        private static ulong Dec_Value(string text)
        {
            ulong n = 0;
            ulong.TryParse(text, out n);
            return n;
        }

        private static ulong Hex_Value(string text)
        {
            ulong n = 0;
            ulong.TryParse(text, NumberStyles.HexNumber, null, out n);
            return n;
        }

        // Volts are kept in tenths: "3.3" is 33.
        private static ulong Volt_Value(string text)
        {
            double volt;
            if (double.TryParse(text, out volt))
                return (ulong)Math.Round(volt * 10);
            return 0;
        }

        private static void Write_Value(byte[] frame, int loc, int size, ulong n)
        {
            for (int i = 0; i < size; i++)
                frame[loc + i] = (byte)(n >> (8 * i));
        }

        // Read as stored: clsCommon.fromLoc would read an all-ones value (DEVICEID_DB's
        // 4294967295) as 0.
        private static ulong Read_Value(byte[] arr, int loc, int size)
        {
            ulong n = 0;
            for (int i = size - 1; i >= 0; i--)
                n = (n << 8) | arr[loc + i];
            return n;
        }
    }
}
