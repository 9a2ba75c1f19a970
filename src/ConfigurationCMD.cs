using System;
using System.Globalization;
using System.Reflection;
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
        // Field kinds: 'T' text padded with spaces (trimmed when read), 'P' text kept with its
        // padding (the 16-character password the programmer compares), 'D' decimal number,
        // 'H' hex number, 'V' volts in tenths, 'S' the serial number base (16 hex digits).
        // Numbers are little-endian; text that does not parse is stored as 0.
        private static readonly (string Name, int Loc, int Size, char Kind)[] Common_Layout =
        {
            (nameof(Config_Model.Proj_Company), 6, 16, 'T'),
            (nameof(Config_Model.Proj_NAME), 22, 16, 'T'),
            (nameof(Config_Model.Proj_VERSION), 38, 8, 'T'),
            (nameof(Config_Model.Proj_Create_Date), 46, 20, 'T'),
            (nameof(Config_Model.G_DEVICE_PART_NO), 66, 16, 'T'),
            (nameof(Config_Model.POFlashMem), 82, 1, 'D'),
            (nameof(Config_Model.POEEPROMMem), 83, 1, 'D'),
            (nameof(Config_Model.POOptionByte), 84, 1, 'D'),
            // 85 to 101 are what write_data_config_default_pro clears for the default project.
            (nameof(Config_Model.Proj_PASSWORD_STATUS), 85, 1, 'D'),
            (nameof(Config_Model.Proj_PASSWORD), 86, 16, 'P'),
            (nameof(Config_Model.G_DEVICE_FAMILY_NAME), 102, 16, 'T'),
            (nameof(Config_Model.G_MCU_NAME), 118, 20, 'T'),
            (nameof(Config_Model.PMOnline), 138, 1, 'D'),
            (nameof(Config_Model.LopEnable), 139, 1, 'D'),
            (nameof(Config_Model.Loctxt), 140, 4, 'D'),
            (nameof(Config_Model.SnEnable), 144, 1, 'D'),
            (nameof(Config_Model.SnMemAddress), 145, 4, 'H'),
            (nameof(Config_Model.SnIncrement), 149, 4, 'D'),
            (nameof(Config_Model.SnSerialBase), 153, 8, 'S'),
            (nameof(Config_Model.PSEnable), 161, 1, 'D'),
            (nameof(Config_Model.PSSupplyP), 162, 1, 'V'),
            (nameof(Config_Model.PSDelayBefore), 163, 2, 'D'),
            (nameof(Config_Model.PDDealyAfter), 165, 2, 'D'),
            (nameof(Config_Model.PPCEBP), 167, 1, 'D'),
            (nameof(Config_Model.PPVAP), 168, 1, 'D'),
            (nameof(Config_Model.PRRBP), 169, 1, 'D'),
            (nameof(Config_Model.PRSAP), 170, 1, 'D'),
            (nameof(Config_Model.MCUTYPE), 171, 1, 'D'),
            (nameof(Config_Model.MCUDEVICE), 172, 1, 'D'),
            (nameof(Config_Model.MCUBLOCKSIZE), 173, 2, 'D'),
            (nameof(Config_Model.G_DEVICE_PART_ID), 175, 2, 'D'),
            (nameof(Config_Model.FLASHADDRESS), 177, 4, 'H'),
            (nameof(Config_Model.FLASHSIZE), 181, 4, 'H'),
            (nameof(Config_Model.EEPROMADDRESS), 185, 4, 'H'),
            (nameof(Config_Model.EEPROMSIZE), 189, 4, 'H'),
            (nameof(Config_Model.OPTIONBYTEADDRESS), 193, 4, 'H'),
            (nameof(Config_Model.OPTIONSIZE), 197, 2, 'H'),
            (nameof(Config_Model.RAMADDRESS), 199, 4, 'H'),
            (nameof(Config_Model.RAMSIZE), 203, 4, 'H'),
            (nameof(Config_Model.Def_FlashAdrs), 207, 4, 'H'),
            (nameof(Config_Model.Def_Flash_size), 211, 4, 'H'),
            (nameof(Config_Model.Def_EEPROMAdrs), 215, 4, 'H'),
            (nameof(Config_Model.Def_EEPRO_size), 219, 4, 'H'),
            (nameof(Config_Model.Def_OptionAdrs), 223, 4, 'H'),
            (nameof(Config_Model.Def_Option_size), 227, 4, 'H'),
            (nameof(Config_Model.DEVICEID_DB), 231, 4, 'D'),
            (nameof(Config_Model.DEVICEID_ADDR_DB), 235, 4, 'D'),
            (nameof(Config_Model.PROGSAVE), 239, 1, 'D'),
            (nameof(Config_Model.Verify_Device_ID), 240, 1, 'D'),
            (nameof(Config_Model.Mfg_Data_Enable), 241, 1, 'D'),
            (nameof(Config_Model.EncyptioKey_Enable), 242, 1, 'D'),
        };

        private static readonly (string Name, int Loc, int Size, char Kind)[] STM32_Layout =
        {
            (nameof(Config_Model.Comm_Protocol), 243, 1, 'D'),
            (nameof(Config_Model.Comm_Protocol_Speed), 244, 2, 'H'),
            (nameof(Config_Model.ICP_DualBuff_Write), 246, 1, 'D'),
            (nameof(Config_Model.Unprotect_B4_Prog), 247, 1, 'D'),
            (nameof(Config_Model.Mem3_Burn_Mem), 248, 1, 'D'),
            (nameof(Config_Model.Mfg_Data_Addr), 249, 4, 'H'),
            (nameof(Config_Model.Mfg_Data_Size), 253, 2, 'D'),
            (nameof(Config_Model.EncyptioKey_Addr), 255, 4, 'H'),
            (nameof(Config_Model.EncyptioKey_Size), 259, 1, 'D'),
            (nameof(Config_Model.NoOf_EncyptioKey), 260, 1, 'D'),
            (nameof(Config_Model.Page0), 261, 4, 'D'),
            (nameof(Config_Model.Equal_Flash_Page_Size), 265, 4, 'T'),
            (nameof(Config_Model.BL_Version), 269, 4, 'T'),
            (nameof(Config_Model.NoOfPage2Erase), 273, 2, 'D'),
            (nameof(Config_Model.MassEraseTime), 275, 4, 'D'),
            (nameof(Config_Model.Prog_Volt_Min), 279, 1, 'V'),
            (nameof(Config_Model.Device_Volt_Min), 280, 1, 'V'),
            (nameof(Config_Model.Device_Volt_Max), 281, 1, 'V'),
            (nameof(Config_Model.SFR_RegisterAddr0), 282, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu0), 286, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterAddr1), 290, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu1), 294, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterAddr2), 298, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu2), 302, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterAddr3), 306, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu3), 310, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterAddr4), 314, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu4), 318, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterAddr5), 322, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu5), 326, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterAddr6), 330, 4, 'H'),
            (nameof(Config_Model.SFR_RegisterValu6), 334, 4, 'H'),
            (nameof(Config_Model.Clk1_Calib_Type), 338, 1, 'D'),
            (nameof(Config_Model.Clk1_Enable), 339, 8, 'T'),
            (nameof(Config_Model.Clk2_Enable), 347, 8, 'T'),
            (nameof(Config_Model.Clk3_Enable), 355, 8, 'T'),
            (nameof(Config_Model.Clk4_Enable), 363, 8, 'T'),
            (nameof(Config_Model.Clk5_Enable), 371, 8, 'T'),
            (nameof(Config_Model.Clk1_Frequency), 379, 4, 'D'),
            (nameof(Config_Model.Clk2_Frequency), 383, 4, 'D'),
            (nameof(Config_Model.Clk3_Frequency), 387, 4, 'D'),
            (nameof(Config_Model.Clk4_Frequency), 391, 4, 'D'),
            (nameof(Config_Model.Clk_Value_Address), 395, 4, 'H'),
            (nameof(Config_Model.OPT_SIZE_BNK1), 399, 2, 'H'),
            (nameof(Config_Model.Spacial_SFR), 401, 8, 'T'),
            (nameof(Config_Model.BOOTLODERLEN), 409, 2, 'D'),
            // The erased-block placeholder in DB9 keeps the block number here too.
            (nameof(Config_Model.SAVEBLOCKNUMBER), 500, 1, 'D'),
        };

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
            Put_Fields(frame, Common_Layout);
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
            Put_Fields(frame, Common_Layout);
            Put_Fields(frame, STM32_Layout);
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
            Get_Fields(arr, typeof(Config_Model), Common_Layout);
        }

        /// <summary>
        /// An STM32 frame (a project's, or a block stored in the programmer) into Config_Model.
        /// The flash loader is not taken back: it is read from the STM32 folder before sending.
        /// A shorter frame is an STM8 project's, opened while an STM32 part is set: only its
        /// common part is read, and Openproject_func reads it again by its own family.
        /// </summary>
        public static void Data_Update_from_project_STM32_Byte(byte[] arr)
        {
            Get_Fields(arr, typeof(Config_Model), Common_Layout);
            if (arr.Length < STM32_Frame_Length)
                return;
            Get_Fields(arr, typeof(Config_Model), STM32_Layout);
            Config_Model.Snbase_Buff = clsCommon.fromLoc(arr, STM32_Snbase, 8);
            Config_Model.Mfg_Buff = clsCommon.fromLoc(arr, STM32_Mfg, 256);
        }

        /// <summary>
        /// A stored STM32 block into Tmp_Config_Model only (the fields it holds), for the list of
        /// blocks; Config_Model stays as it is.
        /// </summary>
        public static void Tamp_Data_Update_from_project_STM32_Byte(byte[] arr)
        {
            Get_Fields(arr, typeof(Tmp_Config_Model), Common_Layout);
            Get_Fields(arr, typeof(Tmp_Config_Model), STM32_Layout);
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
                first = "00 FF 5A A5"; other = "00 FF 00 FF"; words = 4;
            }
            else if (part.Contains("STM32F4"))
            {
                // OPTCR, and OPTCR1 on the dual-bank devices.
                first = "0F FF AA ED"; other = "0F FF 00 00";
                words = (device == "22" || device == "23") ? 2 : 1;
            }
            else if (part.Contains("STM32G0"))
            {
                // OPTR, then the PCROP, WRP and securable-area words the device has.
                first = (device == "31" || device == "33") ? "FF FF FE AA" : "FF FF E1 AA"; other = "00 00 00 00";
                words = device == "33" ? 14 : device == "31" ? 8 : 3;
            }
            else if (part.Contains("STM32L4"))
            {
                // OPTR, PCROP1 start and end, WRP1A, WRP1B, and the bank-2 words.
                first = "FF EF F8 AA"; other = "00 00 00 00";
                words = (device == "41" || device == "42") ? 9 : 5;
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
            frame[0] = 0x49;    // DB9.HAEDER_FOOTER.HEADER0
            frame[1] = 0x4F;    // DB9.HAEDER_FOOTER.HEADER1
            frame[2] = 0x02;    // DB9.CMDTYPE.CMD_DATA_ONLY
            frame[3] = 0x44;    // DB9.CMD_ID.WR_CONF_CMD
            BitConverter.GetBytes((ushort)(frame.Length - 8)).CopyTo(frame, 4);
            frame[frame.Length - 2] = CS_Add_m(frame, frame.Length - 2);
            frame[frame.Length - 1] = 0xFF;
            return frame;
        }

        private static void Put_Bytes(byte[] source, byte[] frame, int loc, int size)
        {
            if (source != null)
                Array.Copy(source, 0, frame, loc, Math.Min(source.Length, size));
        }

        private static void Put_Fields(byte[] frame, (string Name, int Loc, int Size, char Kind)[] layout)
        {
            foreach (var f in layout)
            {
                string text = Model_Value(typeof(Config_Model), f.Name);
                if (f.Kind == 'T' || f.Kind == 'P')
                {
                    clsCommon.String2Array((text ?? "").PadRight(f.Size).Substring(0, f.Size), frame, f.Loc);
                    continue;
                }
                ulong n = 0;
                if (f.Kind == 'D')
                    ulong.TryParse(text, out n);
                else if (f.Kind == 'V')
                {
                    double volt;
                    if (double.TryParse(text, out volt))
                        n = (ulong)Math.Round(volt * 10);
                }
                else
                    ulong.TryParse(text, NumberStyles.HexNumber, null, out n);
                for (int i = 0; i < f.Size; i++)
                    frame[f.Loc + i] = (byte)(n >> (8 * i));
            }
        }

        private static void Get_Fields(byte[] arr, Type model, (string Name, int Loc, int Size, char Kind)[] layout)
        {
            foreach (var f in layout)
            {
                string text;
                if (f.Kind == 'T' || f.Kind == 'P')
                {
                    text = clsCommon.fromLoc_byte_to_char(arr, f.Loc, f.Size, false, 1, "");
                    if (f.Kind == 'T')
                        text = text.TrimEnd();
                }
                else if (f.Kind == 'S')
                {
                    text = clsCommon.SnBase(arr, f.Loc, f.Size);
                }
                else
                {
                    ulong n = 0;
                    for (int i = f.Size - 1; i >= 0; i--)
                        n = (n << 8) | arr[f.Loc + i];
                    if (f.Kind == 'D')
                        text = n.ToString();
                    else if (f.Kind == 'H')
                        text = n.ToString("X");
                    else
                        text = string.Format("{0:0.0}", n / 10.0);
                }
                Model_Value(model, f.Name, text);
            }
        }

        // Config_Model holds most values as static properties and a few as static fields;
        // Tmp_Config_Model holds only some of them, and the others are skipped.
        private static string Model_Value(Type model, string name)
        {
            PropertyInfo p = model.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            if (p != null)
                return (string)p.GetValue(null);
            FieldInfo fi = model.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return fi == null ? null : (string)fi.GetValue(null);
        }

        private static void Model_Value(Type model, string name, string value)
        {
            PropertyInfo p = model.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            if (p != null)
                p.SetValue(null, value);
            else
                model.GetField(name, BindingFlags.Public | BindingFlags.Static)?.SetValue(null, value);
        }
    }
}
