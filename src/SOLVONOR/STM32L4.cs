/*
 * Drives the WPF option-byte editor for STM32L4 devices in two directions: it turns the main
 * window's combo boxes into option-word records, and it turns a stored hex text back into combo
 * selections. Load_database_STM32L4_ fills every combo with its two to five labels and a preset
 * selection. Load_database_STM32L4 fills the same combos but takes each selection from bits of
 * Config_Model.Option_byte_text_data. optionByte_Update_STM32L4 reads the selections and the PCROP
 * and WRP values held in Config_Model, builds a byte buffer of ten-byte address records, and
 * stores that buffer and a spaced hex text in Config_Model. The text it writes has the layout the
 * second loader parses, so the update must run, or the text must be set in that layout, before
 * that loader is called. Config_Model.MCUDEVICE decides which controls and records take part: "41"
 * and "42" add the second-bank controls and four extra records, and "31" and "33" add the
 * shutdown-reset control.
 */
using IOFlasher;
using IOFlasher.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;

namespace SOLVONOR
{
    /// <summary>
    /// Holds only static methods and keeps no fields of its own. All shared state lives in
    /// Config_Model and in the controls of the application's MainWindow, which every method reaches
    /// by casting Application.Current.MainWindow on each access.
    /// </summary>
    class STM32L4
    {
        /// <summary>
        /// Puts the STM32L4 option-byte controls into a preset state without decoding any stored
        /// option bytes. Each combo is cleared, refilled with its fixed labels and given a fixed
        /// index: 1 for most, 0 for BFB2, BOR level, RDP and PCROP_RDP. Panels that depend on the
        /// device are shown or collapsed from Config_Model.MCUDEVICE. Any exception ends the method
        /// early with a generic message box, so controls after the failing step keep their earlier
        /// contents.
        /// </summary>
        public static void Load_database_STM32L4_()
        {
            try
            {
                // Def_Flash_size must be a hex string. An empty, null or non-hex value throws
                // here, before any control is touched, and control passes straight to the catch at
                // the end.
                int Def_Flash_size = int.Parse(Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);
                string r_config_bytes = Config_Model.Option_byte_text_data;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnBOOT0L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.Items.Add("0: nBOOT0=0");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.Items.Add("1: nBOOT0=1");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.SelectedIndex = 1;


                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnSWBOOT0L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.Items.Add("0: BOOT0 taken from the option bit nBOOT0");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.Items.Add("1: BOOT0 taken from PH3/BOOT0 pin ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stSRAM2_RSTL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.Items.Add("0: SRAM2 erased when a system reset occurs");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.Items.Add("1: SRAM2 is not erased when a system reset occurs");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stSRAM2_PEL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.Items.Add("0: SRAM2 parity check enable");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.Items.Add("1: SRAM2 parity check disable ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnBOOT1L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.Items.Add("0: Boot from embedded SRAM1 when BOOT0=1");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.Items.Add("1: Boot from system memory when BOOT0=1");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Items.Clear();
                // The dual-bank choice exists only for devices "41" and "42". There its default
                // index 1 makes optionByte_Update_STM32L4 write 1 into bit 21 of the first option
                // word. On other devices the combo is collapsed and left empty, and the encoder
                // then ignores it and forces that bit to 1.
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Items.Add("0: Single Bank (Bank1) contiguous addresses Flash memory");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Items.Add("1: Dual bank Flash memory mode");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Visibility = Visibility.Collapsed;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Items.Clear();
                // BFB2 follows the same device rule but defaults to index 0. The encoder writes it
                // into bit 20 of the first word, and forces 0 there on devices other than "41" and
                // "42", where this combo stays empty.
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Items.Add("0: Dual-bank boot disable");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Items.Add("1: Dual-bank boot enable");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.SelectedIndex = 0;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Visibility = Visibility.Collapsed;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWWDG_SWL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.Items.Add("0: Hardware window watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.Items.Add("1: Software window watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stIWDG_STDBYL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.Items.Add("0: Independent watchdog counter is frozen in Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.Items.Add("1: Independent watchdog counter is running in Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stIWDG_STOPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.Items.Add("0: Independent watchdog counter is frozen in Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.Items.Add("1: Independent watchdog counter is running in Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stIDWG_SWL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.Items.Add("0: Hardware independent watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.Items.Add("1: Software independent watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.Items.Clear();
                // The shutdown-reset choice is offered only on devices "31" and "33". Elsewhere
                // its combo was just cleared and gets no items, so its SelectedIndex is -1.
                // optionByte_Update_STM32L4 then leaves the matching bit, bit 14 of the first
                // word, at 0 instead of the 1 this default would give.
                if (Config_Model.MCUDEVICE=="31"|| Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnRSTS_SHDW.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.Items.Add("0: Reset generated when entering the Shutdown mode");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.Items.Add("1: No reset generated when entering the Shutdown mode");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.SelectedIndex = 1;

                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnRSTS_SHDW.Visibility = Visibility.Collapsed;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnRST_STDBYL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.Items.Add("0: Reset generated when entering the Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.Items.Add("1: No reset generated when entering the Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnRST_STOPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.Items.Add("1: No reset generated when entering the Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).gbBORL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("000: BOR Level 0. Reset level threshold is around 1.7 V ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("001: BOR Level 1. Reset level threshold is around 2.0 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("010: BOR Level 2. Reset level threshold is around 2.2 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("011: BOR Level 3. Reset level threshold is around 2.5 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("100: BOR Level 4. Reset level threshold is around 2.8 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex = 0;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stRDPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Add("0xAA : Level 0, no protection");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Add("Others : Level 1, read protection ON");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Add("0xCC : Level 2, chip protection ON");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.SelectedIndex = 0;

                ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP1L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stPCROP_RDPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.Items.Add("0: Not erased by the mass erase on RDP change");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.Items.Add("1: Erased by the mass erase on RDP change");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.SelectedIndex = 0;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stPCROP1_ENDL4.Visibility = Visibility.Visible;

                ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite1L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1A_ENDL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1A_STRTL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1B_ENDL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1B_STRTL4.Visibility = Visibility.Visible;
                // The second PCROP group is shown only for devices "41" and "42". These are the
                // same devices for which the encoder appends the PCROP2 start and end records at
                // 0x40022044 and 0x40022048.
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Collapsed;
                }
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Collapsed;
                }
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "41")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;

                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }

                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;

                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }

                // This is the last assignment to gbWrite2L4 in the method. After this step the
                // second write-protection group is visible for devices "41" and "42" and collapsed
                // for every other device.
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;

                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }

            }
            catch (Exception)
            {
                // Every failure shows this one message. The exception detail is dropped and
                // nothing is rethrown, so the caller cannot tell that the setup stopped part way.
                MessageBox.Show("Got an error.....", "Error");
            }
        }
        /// <summary>
        /// Encodes the current option-byte selections into Config_Model.Option_byte_Buffer and
        /// Config_Model.Option_byte_text_data. The buffer is a run of ten-byte records: a four-byte
        /// register address from BitConverter, a byte 4, a byte 0, then the four bytes of one
        /// option word, lowest byte first. Five records, at 0x40022020 to 0x40022030, are always
        /// written; devices "41" and "42" get four more, at 0x40022044 to 0x40022050. The text
        /// repeats the words as space-separated hex pairs and is shown in txtOpt_STM32L4. Nothing
        /// here catches exceptions, so a bad Config_Model value propagates to the caller.
        /// </summary>
        public static void optionByte_Update_STM32L4()
        {
            // Each s-prefixed string ends as a two-character hex pair for the text form. The
            // second-bank ones, PCROP2 and WRP2, are filled and used only when the device is "41"
            // or "42"; otherwise they stay empty.
            string sUser1 = "";
            string sUser2 = "";
            string snRST_BOR = "";
            string sRDP = "";
            string sPCROP_RDP = "";
            string sPCROP1_STRT = "";
            string sPCROP1_END = "";
            string sPCROP2_STRT = "";
            string sPCROP2_END = "";
            string sUser_opt1 = "";
            string sUser_opt2 = "";
            string sPCROP1_STRT_H = "";
            string sPCROP2_STRT_H = "";
            string sPCROP1_END_H = "";
            string sPCROP2_END_H = "";
            string sPCROP2_STRT_opt1 = "";
            string sPCROP2_STRT_opt2 = "";
            string sPCROP2_END_opt1 = "";
            string sPCROP2_END_opt2 = "";
            string sWRP1A_END = "";
            string sWRP1A_START = "";
            string sWRP1B_END = "";
            string sWRP1B_START = "";
            string sWRP2A_END = "";
            string sWRP2A_START = "";
            string sWRP2B_END = "";
            string sWRP2B_START = "";
            string RDP_WRP2A = "";
            string RDP_WR2B_END = "";
            string RDP_WRP2B = "";
            string RDP_WRP2B_END = "";

            // ch_data_buffer collects the records in the order they are built. ch_Opdata_buffer
            // receives a copy at the end, and that copy is the one stored in Config_Model.
            List<byte> ch_data_buffer = new List<byte>();
            List<byte> ch_Opdata_buffer = new List<byte>();

            int rdp_adder = 0;
            int nbank_adder = 4;

            // Check_Save is raised before any parsing, so it stays set even when a later step
            // throws and nothing else in Config_Model has changed.
            Config_Model.Check_Save = true;

            // BitConverter.GetBytes writes the address in the machine's byte order. On
            // little-endian hardware 0x40022020 becomes 20 20 02 40 in the buffer.
            byte[] OPTCR = BitConverter.GetBytes(int.Parse("40022020", System.Globalization.NumberStyles.HexNumber));
            // Def_Flash_size must be valid hex. A bad value throws out of the method at this
            // point, before any record is complete and before Config_Model's buffer or text is
            // touched.
            int Def_Flash_size = int.Parse(Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);
            ch_data_buffer.AddRange(OPTCR);
            // The byte 4 matches the four data bytes added after this pair of header bytes. The
            // condition compares 4 with 0xFF, so it always picks 4. The 0 byte that follows
            // completes the six-byte header shared by every record.
            ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
            ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

            // The four high bits of the User1 byte are constant 1s. Each of these four variables
            // is set to 0 and then at once to 1, and none of them depends on a control.
            string two_four0 = "0";
            two_four0 = "1";
            string nBOOT_SEL = "0";
            nBOOT_SEL = "1";
            string SWBOOT0 = "0";
            SWBOOT0 = "1";
            string SRAM2_RST = "0";
            SRAM2_RST = "1";

            // BIT4, BIT3, BIT2 and BIT1 become bits 3, 2, 1 and 0 of User1. They come from the
            // nBOOT0, SWBOOT0, SRAM2_RST and SRAM2_PE combos in that order. An index of -1, or any
            // index other than 0 or 1, leaves the bit at 0.
            string BIT4 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.SelectedIndex == 0)
                BIT4 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.SelectedIndex == 1)
                BIT4 = "1";

            string BIT3 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.SelectedIndex == 0)
                BIT3 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.SelectedIndex == 1)
                BIT3 = "1";


            string BIT2 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.SelectedIndex == 0)
                BIT2 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.SelectedIndex == 1)
                BIT2 = "1";

            string BIT1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.SelectedIndex == 0)
                BIT1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.SelectedIndex == 1)
                BIT1 = "1";

            // The concatenation order fixes the bit positions, because the first character becomes
            // bit 7. With every combo at index 1 the string is 11111111. Setting only nBOOT0 to
            // index 0 gives 11110111.
            sUser1 = two_four0 + nBOOT_SEL + SWBOOT0 + SRAM2_RST + BIT4 + BIT3 + BIT2 + BIT1;

            // Convert.ToInt32 with base 2 reads the string, and the X format gives uppercase hex
            // with no padding. For example, 11110111 becomes F7.
            string result_1 = Convert.ToInt32(sUser1, 2).ToString("X");

            // The top four bits are always 1, so the value is at least 0xF0 and is already two hex
            // digits; the padding never adds anything here.
            sUser1 = result_1.PadLeft(2, '0');
            // The same pair goes both into the text, as sUser1, and into the buffer, as this byte.
            byte bUser1 = Convert.ToByte(sUser1, 16);

            // User2 bit 7 comes from the nBOOT1 combo, and bit 6 is fixed at 1 through R_BIT1.
            // Bits 5 down to 0 follow below.
            string R_BIT0 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.SelectedIndex == 0)
                R_BIT0 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.SelectedIndex == 1)
                R_BIT0 = "1";

            string R_BIT1 = "0";
            R_BIT1 = "1";


            string R_BIT2 = "0";
            // Only devices "41" and "42" read the dual-bank combo for User2 bit 5. Other devices
            // get a fixed 1, because their combo is collapsed and empty.
            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.SelectedIndex == 0)
                    R_BIT2 = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.SelectedIndex == 1)
                    R_BIT2 = "1";
            }
            else
            {
                R_BIT2 = "1";
            }

            string R_BIT3 = "0";
            // User2 bit 4 comes from the BFB2 combo on devices "41" and "42" and is fixed at 0 on
            // all others.
            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.SelectedIndex == 0)
                    R_BIT3 = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.SelectedIndex == 1)
                    R_BIT3 = "1";
            }
            else
            {
                R_BIT3 = "0";
            }



            // R_BIT4 to R_BIT7 become User2 bits 3 to 0. They are taken from the window-watchdog,
            // IWDG-standby, IWDG-stop and IWDG-software combos, and any index other than 1 gives
            // 0.
            string R_BIT4 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.SelectedIndex == 0)
                R_BIT4 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.SelectedIndex == 1)
                R_BIT4 = "1";

            string R_BIT5 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.SelectedIndex == 0)
                R_BIT5 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.SelectedIndex == 1)
                R_BIT5 = "1";

            string R_BIT6 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.SelectedIndex == 0)
                R_BIT6 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.SelectedIndex == 1)
                R_BIT6 = "1";

            string R_BIT7 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.SelectedIndex == 0)
                R_BIT7 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.SelectedIndex == 1)
                R_BIT7 = "1";

            // With the loader defaults this is 1 1 1 0 1 1 1 1, that is EF, on every device. On
            // "41" and "42" the defaults are dual bank 1 and BFB2 0; on others the same two bits
            // are forced to those values.
            sUser2 = R_BIT0 + R_BIT1 + R_BIT2 + R_BIT3 + R_BIT4 + R_BIT5 + R_BIT6 + R_BIT7;

            string rslt_ = Convert.ToInt32(sUser2, 2).ToString("X");

            // Bit 6 is always 1, so the value is at least 0x40 and is already two hex digits
            // before padding.
            sUser2 = rslt_.PadLeft(2, '0');
            byte bUser2 = Convert.ToByte(sUser2, 16);

            // In the BOR byte, bit 7 (R_BIT8) and bit 3 (R_BIT14) are fixed at 1. Bits 6 to 4 come
            // from the shutdown, standby and stop reset combos. Bits 2 to 0 hold the BOR level.
            string R_BIT8 = "0";
            R_BIT8 = "1";   //Reserved, must be kept at reset value

            // When the shutdown combo was left empty, on devices other than "31" and "33", its
            // index is -1 and this bit stays 0.
            string R_BIT11 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.SelectedIndex == 0)
                R_BIT11 = "0";             // When bit is 0, generate reset when entering shutdown mode
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.SelectedIndex == 1)
                R_BIT11 = "1";

            string R_BIT12 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.SelectedIndex == 0)
                R_BIT12 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.SelectedIndex == 1)
                R_BIT12 = "1";

            string R_BIT13 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.SelectedIndex == 0)
                R_BIT13 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.SelectedIndex == 1)
                R_BIT13 = "1";

            string R_BIT14 = "0";
            R_BIT14 = "1";  // Reserved, must be kept at reset value.

            // Index n of the BOR combo maps to the three-bit binary of n, for n from 0 to 4. Any
            // other index, including -1, keeps 000.
            string R_BIT16_17_18 = "000";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex == 0)
                R_BIT16_17_18 = "000";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex == 1)
                R_BIT16_17_18 = "001";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex == 2)
                R_BIT16_17_18 = "010";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex == 3)
                R_BIT16_17_18 = "011";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex == 4)
                R_BIT16_17_18 = "100";

            // Example with the loader defaults: on "31" or "33" the string is 1,1,1,1,1,000, that
            // is 11111000 = F8. On other devices the shutdown bit stays 0, giving 10111000 = B8.
            snRST_BOR = R_BIT8 + R_BIT11 + R_BIT12 + R_BIT13 + R_BIT14 + R_BIT16_17_18;

            string Rslt_BOR = Convert.ToInt32(snRST_BOR, 2).ToString("X");

            snRST_BOR = Rslt_BOR.PadLeft(2, '0');
            byte bnRST_BOR = Convert.ToByte(snRST_BOR, 16);

            //RDP

            string rdp_ = "AA";
            // The selection maps to AA, 55 or CC, and any other index keeps AA (level 0). The
            // "Others" item of level 1 is always written as 55.
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.SelectedIndex == 0)
                rdp_ = "AA";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.SelectedIndex == 1)
                rdp_ = "55";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.SelectedIndex == 2)
                rdp_ = "CC";

            sRDP = rdp_;
            byte bRDP = Convert.ToByte(sRDP, 16);

            // The four data bytes go in lowest first. RDP becomes bits 7 to 0 of the word at
            // 0x40022020, then come the BOR byte and User2, and User1 is bits 31 to 24. With the
            // defaults on device "31" the word is 0xFFEFF8AA.
            ch_data_buffer.Add(bRDP);
            ch_data_buffer.Add(bnRST_BOR);
            ch_data_buffer.Add(bUser2);
            ch_data_buffer.Add(bUser1);

            // Second record, at 0x40022024, with the same six-byte header. Its low half carries
            // the PCROP1 start value.
            byte[] OPTCR1 = BitConverter.GetBytes(int.Parse("40022024", System.Globalization.NumberStyles.HexNumber));
            ch_data_buffer.AddRange(OPTCR1);
            ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
            ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

            // The upper half of this word is fixed: FE in bits 23 to 16 and FF in bits 31 to 24.
            // sUser_opt1 and sUser_opt2 also feed these two pairs into the text.
            sUser_opt1 = "FF";
            byte bUser_opt1 = Convert.ToByte(sUser_opt1, 16);
            sUser_opt2 = "FE";
            byte bUser_opt2 = Convert.ToByte(sUser_opt2, 16);

            //PCROP1A_STRT

            string PCROP1_STRT = (Config_Model.PCROP1_STRT_STM32L4_value);
            // The start value comes from Config_Model, not from the combo. The combo's text is
            // overwritten with it, so any text already in the combo is replaced before encoding.
            sPCROP1_STRT = PCROP1_STRT;
            ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP1_STRT_STM32L4.Text = sPCROP1_STRT;
            // Convert.ToInt16 with base 16 accepts up to four hex digits, reading 8000 to FFFF as
            // negative values, and throws for non-hex or longer input. GetBytes then gives the two
            // bytes in machine order, so on little-endian hardware 1234 becomes 34 12.
            byte[] R_PCROP1_STRT = BitConverter.GetBytes(Convert.ToInt16(sPCROP1_STRT, 16));
            string R_PCROP1_STRT_SWAP = BitConverter.ToString(R_PCROP1_STRT);
            // For the 1234 example BitConverter.ToString gives "34-12". sPCROP1_STRT_H therefore
            // takes characters 0 and 1, "34", and sPCROP1_STRT takes characters 3 and 4, "12". The
            // text lists the start as 34 12.
            sPCROP1_STRT_H = R_PCROP1_STRT_SWAP.Substring(0, 2);
            sPCROP1_STRT = R_PCROP1_STRT_SWAP.Substring(3, 2);

            // The two value bytes fill bits 15 to 0, followed by FE and FF. For the 1234 example
            // the word is 0xFFFE1234.
            ch_data_buffer.Add(R_PCROP1_STRT[0]);
            ch_data_buffer.Add(R_PCROP1_STRT[1]);
            ch_data_buffer.Add(bUser_opt2);
            ch_data_buffer.Add(bUser_opt1);

            // Third record, at 0x40022028. It holds the PCROP1 end value in its low half and the
            // PCROP_RDP choice in its top byte.
            byte[] OPTCR2 = BitConverter.GetBytes(int.Parse("40022028", System.Globalization.NumberStyles.HexNumber));
            ch_data_buffer.AddRange(OPTCR2);
            ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
            ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

            // Only index 1 sets the top bit. Index 0, -1 or any other index counts as 0.
            string PCROP1_ = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.SelectedIndex == 0)
                PCROP1_ = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.SelectedIndex == 1)
                PCROP1_ = "1";

            // Bit 7 carries the PCROP_RDP choice and bits 6 to 0 are fixed 1s. Index 0 gives
            // 01111111 = 7F, and index 1 gives 11111111 = FF; both are already two digits.
            sPCROP_RDP = PCROP1_ + "1111111";
            string r_PCROP_RDP = Convert.ToInt32(sPCROP_RDP, 2).ToString("X");
            sPCROP_RDP = r_PCROP_RDP.PadLeft(2, '0');

            byte bUser_optR = Convert.ToByte(sPCROP_RDP, 16);

            // sUser_opt2 is set to FE again, so the text for this record shows the same FE as the
            // second record.
            sUser_opt2 = "FE";
            byte bUser_optR1 = Convert.ToByte(sUser_opt2, 16);

            //PCROP1A_END
            string PCROP1_END = (Config_Model.PCROP1_END_STM32L4_value);
            sPCROP1_END = PCROP1_END;
            ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP1_END_STM32L4.Text = sPCROP1_END;
            // Same conversion as the start value. The end value's bytes go low first into bits 15
            // to 0, FE into bits 23 to 16, and the PCROP_RDP byte into bits 31 to 24.
            byte[] R_PCROP1_END = BitConverter.GetBytes(Convert.ToInt16(sPCROP1_END, 16));
            string R_PCROP1_STRT_SWAP1 = BitConverter.ToString(R_PCROP1_END);
            sPCROP1_END_H = R_PCROP1_STRT_SWAP1.Substring(0, 2);
            sPCROP1_END = R_PCROP1_STRT_SWAP1.Substring(3, 2);

            ch_data_buffer.Add(R_PCROP1_END[0]);
            ch_data_buffer.Add(R_PCROP1_END[1]);
            ch_data_buffer.Add(bUser_optR1);
            ch_data_buffer.Add(bUser_optR);

            // Fourth record, at 0x4002202C, for the WRP1A area. From high byte to low the word is
            // FF, end, FF, start.
            byte[] OPTCR3 = BitConverter.GetBytes(int.Parse("4002202C", System.Globalization.NumberStyles.HexNumber));
            ch_data_buffer.AddRange(OPTCR3);
            ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
            ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

            // The two FF bytes fill bits 31 to 24 and bits 15 to 8 of the WRP1A word. They appear
            // as FF pairs in the text too.
            string RDP_WRP1A = "FF";
            byte byteRDP_WRP1A = Convert.ToByte(RDP_WRP1A, 16);

            //WRP1A_END
            string WRP1A_END = (Config_Model.WRP1A_END_STM32L4_value);
            sWRP1A_END = WRP1A_END;
            ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1A_END_STM32L4.Text = sWRP1A_END;
            // Convert.ToByte with base 16 throws for non-hex input or anything above FF, so each
            // WRP value in Config_Model must be a single byte.
            byte WRP1A_END_ = Convert.ToByte(sWRP1A_END, 16);

            string RDP_WRP1B_END = "FF";
            byte byteRDP_WRP1B_END = Convert.ToByte(RDP_WRP1B_END, 16);

            // The start value also comes from Config_Model and overwrites the combo's text, the
            // same as for the end value.
            string WRP1A_START = (Config_Model.WRP1A_START_STM32L4_value);
            sWRP1A_START = WRP1A_START;
            ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1A_STRT_STM32L4.Text = sWRP1A_START;
            byte WRP1A_START_ = Convert.ToByte(sWRP1A_START, 16);

            // The bytes go in lowest first, so start is bits 7 to 0 and end is bits 23 to 16. For
            // start 00 and end 0F the word is 0xFF0FFF00, and the text shows FF 0F FF 00.
            ch_data_buffer.Add(WRP1A_START_);
            ch_data_buffer.Add(byteRDP_WRP1B_END);
            ch_data_buffer.Add(WRP1A_END_);
            ch_data_buffer.Add(byteRDP_WRP1A);

            // Fifth record, at 0x40022030, for the WRP1B area. It has the same FF, end, FF, start
            // layout as WRP1A.
            byte[] OPTCR4 = BitConverter.GetBytes(int.Parse("40022030", System.Globalization.NumberStyles.HexNumber));
            ch_data_buffer.AddRange(OPTCR4);
            ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
            ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

            string RDP_WRP1B = "FF";
            byte byteRDP_WRP1B = Convert.ToByte(RDP_WRP1B, 16);

            //WRP1B_END
            string WRP1B_END = (Config_Model.WRP1B_END_STM32L4_value);
            sWRP1B_END = WRP1B_END;
            ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1B_END_STM32L4.Text = sWRP1B_END;
            byte WRP1B_END_ = Convert.ToByte(sWRP1B_END, 16);

            string RDP_WR1B_END = "FF";
            // The value is converted from RDP_WRP1B_END, which holds FF as RDP_WR1B_END does, so
            // the filler byte is FF either way.
            byte byteRDP_WR1B_END = Convert.ToByte(RDP_WRP1B_END, 16);

            string WRP1B_START = (Config_Model.WRP1B_START_STM32L4_value);
            sWRP1B_START = WRP1B_START;
            ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1B_STRT_STM32L4.Text = sWRP1B_START;
            byte WRP1B_START_ = Convert.ToByte(sWRP1B_START, 16);

            // Same byte order as the WRP1A record: start, FF, end, FF, from the lowest byte up.
            ch_data_buffer.Add(WRP1B_START_);
            ch_data_buffer.Add(byteRDP_WR1B_END);
            ch_data_buffer.Add(WRP1B_END_);
            ch_data_buffer.Add(byteRDP_WRP1B);

            // Devices "41" and "42" get four more records after the first five. They come in the
            // order PCROP2 start, PCROP2 end, WRP2A, WRP2B, and the text and Load_database_STM32L4
            // rely on that order.
            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                // Sixth record, at 0x40022044, for the PCROP2 start value.
                byte[] OPTCR5 = BitConverter.GetBytes(int.Parse("40022044", System.Globalization.NumberStyles.HexNumber));
                ch_data_buffer.AddRange(OPTCR5);
                ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
                ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

                // FF and FE fill the upper half, as for PCROP1 start. Here byte_PCROP2_END holds
                // FE and byte_PCROP2_STRT holds FF, matching the order in which they are added
                // below.
                sPCROP2_STRT_opt1 = "FF";
                byte byte_PCROP2_STRT = Convert.ToByte(sPCROP2_STRT_opt1, 16);

                sPCROP2_STRT_opt2 = "FE";
                byte byte_PCROP2_END = Convert.ToByte(sPCROP2_STRT_opt2, 16);

                //PCROP2A_STRT

                string PCROP2_STRT = (Config_Model.PCROP2_STRT_STM32L4_value);
                sPCROP2_STRT = PCROP2_STRT;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP2_STRT_STM32L4.Text = sPCROP2_STRT;
                // Same 16-bit hex conversion as PCROP1: up to four hex digits, low byte first in
                // the buffer, and the same low-then-high split for the text.
                byte[] R_PCROP2_STRT = BitConverter.GetBytes(Convert.ToInt16(sPCROP2_STRT, 16));
                string R_PCROP2_STRT_SWAP = BitConverter.ToString(R_PCROP2_STRT);
                sPCROP2_STRT_H = R_PCROP2_STRT_SWAP.Substring(0, 2);
                sPCROP2_STRT = R_PCROP2_STRT_SWAP.Substring(3, 2);

                ch_data_buffer.Add(R_PCROP2_STRT[0]);
                ch_data_buffer.Add(R_PCROP2_STRT[1]);
                ch_data_buffer.Add(byte_PCROP2_END);
                ch_data_buffer.Add(byte_PCROP2_STRT);
            }

            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                // Seventh record, at 0x40022048, for the PCROP2 end value. Unlike the PCROP1 end
                // word, its top byte is a fixed FF and carries no PCROP_RDP choice.
                byte[] OPTCR6 = BitConverter.GetBytes(int.Parse("40022048", System.Globalization.NumberStyles.HexNumber));
                ch_data_buffer.AddRange(OPTCR6);
                ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
                ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

                sPCROP2_END_opt1 = "FF";
                byte bPCROP2_END_opt1 = Convert.ToByte(sPCROP2_END_opt1, 16);

                sPCROP2_END_opt2 = "FE";
                byte bPCROP2_END_opt2 = Convert.ToByte(sPCROP2_END_opt2, 16);

                //PCROP2B_END
                string PCROP2_END = (Config_Model.PCROP2_END_STM32L4_value);
                sPCROP2_END = PCROP2_END;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP2_END_STM32L4.Text = sPCROP2_END;
                // R_PCROP2_STRT here is a new local of this block that holds the end value's
                // bytes, not the start's.
                byte[] R_PCROP2_STRT = BitConverter.GetBytes(Convert.ToInt16(sPCROP2_END, 16));
                string R_PCROP2_STRT_SWAP = BitConverter.ToString(R_PCROP2_STRT);
                sPCROP2_END_H = R_PCROP2_STRT_SWAP.Substring(0, 2);
                sPCROP2_END = R_PCROP2_STRT_SWAP.Substring(3, 2);

                ch_data_buffer.Add(R_PCROP2_STRT[0]);
                ch_data_buffer.Add(R_PCROP2_STRT[1]);
                ch_data_buffer.Add(bPCROP2_END_opt2);
                ch_data_buffer.Add(bPCROP2_END_opt1);
            }

            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                // Eighth record, at 0x4002204C, for WRP2A, with the FF, end, FF, start layout of
                // WRP1A.
                byte[] OPTCR7 = BitConverter.GetBytes(int.Parse("4002204C", System.Globalization.NumberStyles.HexNumber));
                ch_data_buffer.AddRange(OPTCR7);
                ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
                ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

                RDP_WRP2A = "FF";
                byte byteRDP_WRP2A = Convert.ToByte(RDP_WRP2A, 16);

                //WRP2A_END
                string WRP2A_END = (Config_Model.WRP2A_END_STM32L4_value);
                sWRP2A_END = WRP2A_END;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2A_END_STM32L4.Text = sWRP2A_END;
                byte WRP2A_END_ = Convert.ToByte(sWRP2A_END, 16);

                RDP_WR2B_END = "FF";
                byte byteRDP_WR2B_END = Convert.ToByte(RDP_WR2B_END, 16);

                string WRP2A_START = (Config_Model.WRP2A_START_STM32L4_value);
                sWRP2A_START = WRP2A_START;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2A_STRT_STM32L4.Text = sWRP2A_START;
                byte WRP2A_START_ = Convert.ToByte(sWRP2A_START, 16);
                ch_data_buffer.Add(WRP2A_START_);
                ch_data_buffer.Add(byteRDP_WR2B_END);
                ch_data_buffer.Add(WRP2A_END_);
                ch_data_buffer.Add(byteRDP_WRP2A);
            }



            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                // Ninth record, at 0x40022050, for WRP2B, with the same layout.
                byte[] OPTCR8 = BitConverter.GetBytes(int.Parse("40022050", System.Globalization.NumberStyles.HexNumber));
                ch_data_buffer.AddRange(OPTCR8);
                ch_data_buffer.Add((int.Parse("4", NumberStyles.HexNumber) <= 0xFF) ? (byte)(int.Parse("4", NumberStyles.HexNumber)) : (byte)0xFF);
                ch_data_buffer.Add((byte)Convert.ToByte("0", 16));

                RDP_WRP2B = "FF";
                byte byteRDP_WRP2B = Convert.ToByte(RDP_WRP2B, 16);

                //WRP2B_END
                string WRP2B_END = (Config_Model.WRP2B_END_STM32L4_value);
                sWRP2B_END = WRP2B_END;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2B_END_STM32L4.Text = sWRP2B_END;
                byte WRP2B_END_ = Convert.ToByte(sWRP2B_END, 16);

                RDP_WRP2B_END = "FF";
                byte byteRDP_WRP2B_END = Convert.ToByte(RDP_WRP2B_END, 16);

                string WRP2B_START = (Config_Model.WRP2B_START_STM32L4_value);
                sWRP2B_START = WRP2B_START;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2B_STRT_STM32L4.Text = sWRP2B_START;
                byte WRP2B_START_ = Convert.ToByte(sWRP2B_START, 16);
                ch_data_buffer.Add(WRP2B_START_);
                ch_data_buffer.Add(byteRDP_WRP2B_END);
                ch_data_buffer.Add(WRP2B_END_);
                ch_data_buffer.Add(byteRDP_WRP2B);
            }
            // ch_Opdata_buffer receives a copy of every record: 50 bytes for five records, 90
            // bytes for nine. The working list is then cleared.
            ch_Opdata_buffer.AddRange(ch_data_buffer.ToArray());
            ch_data_buffer.Clear();
            string sOption_buffer = "";

            if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
            {
                // Thirty-six hex pairs, four per record in record order, separated by single
                // spaces. Load_database_STM32L4 strips the spaces and reads them back eight hex
                // characters per word, so the pair order here decides which bits it decodes.
                sOption_buffer = (sUser1.PadLeft(2, '0')) + " " + (sUser2.PadLeft(2, '0')) + " " + (snRST_BOR.PadLeft(2, '0'))
                       + " " + (sRDP.PadLeft(2, '0')) + " " + (sUser_opt1.PadLeft(2, '0')) + " " + (sUser_opt2.PadLeft(2, '0'))
                       + " " + (sPCROP1_STRT_H.PadLeft(2, '0')) + " " + (sPCROP1_STRT.PadLeft(2, '0')) + " " + (sPCROP_RDP.PadLeft(2, '0'))
                       + " " + (sUser_opt2.PadLeft(2, '0')) + " " + (sPCROP1_END_H.PadLeft(2, '0')) + " " + (sPCROP1_END.PadLeft(2, '0'))
                       + " " + (RDP_WRP1A.PadLeft(2, '0')) + " " + (sWRP1A_END.PadLeft(2, '0')) + " " + (RDP_WRP1B_END.PadLeft(2, '0'))
                       + " " + (sWRP1A_START.PadLeft(2, '0')) + " " + (RDP_WRP1B.PadLeft(2, '0')) + " " + (sWRP1B_END.PadLeft(2, '0'))
                       + " " + (RDP_WR1B_END.PadLeft(2, '0')) + " " + (sWRP1B_START.PadLeft(2, '0')) + " " + (sPCROP2_STRT_opt1.PadLeft(2, '0'))
                       + " " + (sPCROP2_STRT_opt2.PadLeft(2, '0')) + " " + (sPCROP2_STRT_H.PadLeft(2, '0')) + " " + (sPCROP2_STRT.PadLeft(2, '0'))
                       + " " + (sPCROP2_END_opt1.PadLeft(2, '0')) + " " + (sPCROP2_END_opt2.PadLeft(2, '0')) + " " + (sPCROP2_END_H.PadLeft(2, '0'))
                       + " " + (sPCROP2_END.PadLeft(2, '0')) + " " + (RDP_WRP2A.PadLeft(2, '0')) + " " + (sWRP2A_END.PadLeft(2, '0'))
                       + " " + (RDP_WR2B_END.PadLeft(2, '0')) + " " + (sWRP2A_START.PadLeft(2, '0')) + " " + (RDP_WRP2B.PadLeft(2, '0'))
                       + " " + (sWRP2B_END.PadLeft(2, '0')) + " " + (RDP_WRP2B_END.PadLeft(2, '0')) + " " + (sWRP2B_START.PadLeft(2, '0'));
            }
            else
            {
                // Twenty pairs covering the five common records. The second-bank strings stay
                // empty and are not part of this text.
                sOption_buffer = (sUser1.PadLeft(2, '0')) + " " + (sUser2.PadLeft(2, '0')) + " " + (snRST_BOR.PadLeft(2, '0'))
                       + " " + (sRDP.PadLeft(2, '0')) + " " + (sUser_opt1.PadLeft(2, '0')) + " " + (sUser_opt2.PadLeft(2, '0'))
                       + " " + (sPCROP1_STRT_H.PadLeft(2, '0')) + " " + (sPCROP1_STRT.PadLeft(2, '0')) + " " + (sPCROP_RDP.PadLeft(2, '0'))
                       + " " + (sUser_opt2.PadLeft(2, '0')) + " " + (sPCROP1_END_H.PadLeft(2, '0')) + " " + (sPCROP1_END.PadLeft(2, '0'))
                       + " " + (RDP_WRP1A.PadLeft(2, '0')) + " " + (sWRP1A_END.PadLeft(2, '0')) + " " + (RDP_WRP1B_END.PadLeft(2, '0'))
                       + " " + (sWRP1A_START.PadLeft(2, '0')) + " " + (RDP_WRP1B.PadLeft(2, '0')) + " " + (sWRP1B_END.PadLeft(2, '0'))
                       + " " + (RDP_WR1B_END.PadLeft(2, '0')) + " " + (sWRP1B_START.PadLeft(2, '0'));
            }

            ((MainWindow)System.Windows.Application.Current.MainWindow).txtOpt_STM32L4.Text = sOption_buffer;


            // The buffer and the text are stored together at the end, so when an earlier step
            // throws, both keep their previous values.
            Config_Model.Option_byte_Buffer = ch_Opdata_buffer.ToArray();
            // The text is read back from the text box that was just set from sOption_buffer, so it
            // holds the same string.
            Config_Model.Option_byte_text_data = ((MainWindow)System.Windows.Application.Current.MainWindow).txtOpt_STM32L4.Text;

            ((MainWindow)System.Windows.Application.Current.MainWindow).logupdater = ((MainWindow)System.Windows.Application.Current.MainWindow).txtOpt_STM32L4.Text.ToString();
            // DateTime.Now is read once, so the window line and the log file carry the same
            // timestamp. The string concatenation formats it with the current culture.
            DateTime n_Time1 = new DateTime();
            n_Time1 = System.DateTime.Now;
            // Logging runs only when logEnable is set. The selected bits then go both to the
            // window, through AddLine, and to the file at logfilepath, through clsFile.LogWrite.
            if (Config_Model.logEnable)
            {
                ((MainWindow)System.Windows.Application.Current.MainWindow).AddLine("[ " + n_Time1 + " ]     Option Byte Selected Bit  :  " + ((MainWindow)System.Windows.Application.Current.MainWindow).logupdater);
                clsFile.LogWrite("[ " + n_Time1 + " ]     Option Byte Selected Bit  :  " + ((MainWindow)System.Windows.Application.Current.MainWindow).logupdater, ((MainWindow)System.Windows.Application.Current.MainWindow).logfilepath);
            }
        }

        /// <summary>
        /// Rebuilds the same combos as Load_database_STM32L4_, but takes each selection from
        /// Config_Model.Option_byte_text_data. The text is cut into 32-character binary strings,
        /// one per eight hex characters, and each is passed through stringReverseString1. The
        /// indices used below then treat character k as bit k of the word, the positions
        /// optionByte_Update_STM32L4 writes. Words are consumed in record order through i. The
        /// first word supplies every user, BOR and RDP choice, and the third only the PCROP_RDP
        /// bit. Any failure is caught and reported with a generic message, leaving the controls
        /// already handled changed.
        /// </summary>
        public static void Load_database_STM32L4()
        {

            try
            {
                // BinaryTable receives one 32-character string of 0s and 1s per option word. i is
                // the index of the next word to consume.
                List<string> BinaryTable = new List<string>();
                int i = 0;

                // Def_Flash_size must be valid hex. A failure here jumps to the catch before any
                // control changes.
                int Def_Flash_size = int.Parse(Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);
                string r_config_bytes = Config_Model.Option_byte_text_data;

                // Spaces are removed so that the hex pairs form one continuous string. A null text
                // throws here and is caught.
                r_config_bytes = r_config_bytes.Replace(" ", "");

                string Binary = string.Empty;
                string HextoDec = string.Empty;
                int count1 = 0;
                // Integer division drops a trailing group shorter than eight characters, so
                // partial words are ignored. For the 20-pair text of a five-record device, the 40
                // characters give five words. An empty text gives none, and the first BinaryTable
                // access below then throws into the catch.
                for (int cnt_1 = 0; cnt_1 < (r_config_bytes.Length / 8); cnt_1++)
                {
                    // count1 advances by 8 per word, so each substring is the next eight hex
                    // characters, that is, one record's four pairs.
                    string s_config_bytes = r_config_bytes.Substring(count1, 8);
                    for (int cnt = 0; cnt < s_config_bytes.Length; cnt++)
                    {
                        HextoDec = s_config_bytes.Substring(cnt, 1);
                        // Each hex digit becomes four binary digits, most significant first: A
                        // becomes 1010 and 3 becomes 0011. A word written as FFEFF8AA therefore
                        // yields 11111111 11101111 11111000 10101010. A non-hex character throws
                        // and is caught.
                        Binary += Convert.ToString(int.Parse(HextoDec, System.Globalization.NumberStyles.HexNumber), 2).PadLeft(4, '0');
                    }
                    count1 = count1 + 8;
                    BinaryTable.Add(Binary);
                    Binary = "";
                }

                // The first word holds User1, User2, BOR and RDP, from the high byte to the low
                // byte.
                string r_cmd_4 = BinaryTable[i];
                i++;

                // After this call the indices below read character 31 as the MSB of User1 and
                // character 0 as bit 0 of RDP. For FFEFF8AA, characters 0 to 7 read 01010101,
                // which is AA backwards.
                r_cmd_4 = IOFlasher.clsCommon.stringReverseString1(r_cmd_4);

                // Character 27 is bit 3 of User1, where the encoder puts the nBOOT0 choice. The
                // digit 0 or 1 becomes the combo index directly.
                string dUser_1 = r_cmd_4.Substring(27, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnBOOT0L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.Items.Add("0: nBOOT0=0");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.Items.Add("1: nBOOT0=1");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT0_STM32L4.SelectedIndex = Convert.ToInt32(dUser_1);

                // Character 26 is bit 2 of User1, the SWBOOT0 choice.
                string dUser_2 = r_cmd_4.Substring(26, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnSWBOOT0L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.Items.Add("0: BOOT0 taken from the option bit nBOOT0");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.Items.Add("1: BOOT0 taken from PH3/BOOT0 pin ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnSWBOOT0_STM32L4.SelectedIndex = Convert.ToInt32(dUser_2);

                // Character 25 is bit 1 of User1, the SRAM2_RST choice.
                string dUser_3 = r_cmd_4.Substring(25, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stSRAM2_RSTL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.Items.Add("0: SRAM2 erased when a system reset occurs");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.Items.Add("1: SRAM2 is not erased when a system reset occurs");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_RST_STM32L4.SelectedIndex = Convert.ToInt32(dUser_3);

                // Character 24 is bit 0 of User1, the SRAM2_PE choice.
                string dUser_4 = r_cmd_4.Substring(24, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stSRAM2_PEL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.Items.Add("0: SRAM2 parity check enable");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.Items.Add("1: SRAM2 parity check disable ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbSRAM2_PE_STM32L4.SelectedIndex = Convert.ToInt32(dUser_4);

                // Character 23 is bit 7 of User2, the nBOOT1 choice. Character 22 is the fixed 1
                // and is skipped.
                string dUser_5 = r_cmd_4.Substring(23, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnBOOT1L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.Items.Add("0: Boot from embedded SRAM1 when BOOT0=1");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.Items.Add("1: Boot from system memory when BOOT0=1");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBOOT1_STM32L4.SelectedIndex = Convert.ToInt32(dUser_5);

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Items.Clear();
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    // Character 21 is the dual-bank bit. It is read only for devices "41" and
                    // "42", the ones whose combo is filled.
                    string dUser_6 = r_cmd_4.Substring(21, 1);
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Items.Add("0: Single Bank (Bank1) contiguous addresses Flash memory");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Items.Add("1: Dual bank Flash memory mode");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.SelectedIndex = Convert.ToInt32(dUser_6);
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbDUAL_BANK_STM32L4.Visibility = Visibility.Collapsed;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Items.Clear();
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    // Character 20 is the BFB2 bit, read only for devices "41" and "42".
                    string dUser_7 = r_cmd_4.Substring(20, 1);
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Items.Add("0: Dual-bank boot disable");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Items.Add("1: Dual-bank boot enable");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.SelectedIndex = Convert.ToInt32(dUser_7);
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbBFB2_STM32L4.Visibility = Visibility.Collapsed;
                }

                // Characters 19 to 16 map to the window-watchdog, IWDG-standby, IWDG-stop and
                // IWDG-software combos, as the encoder wrote User2 bits 3 to 0.
                string dUser_8 = r_cmd_4.Substring(19, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWWDG_SWL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.Items.Add("0: Hardware window watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.Items.Add("1: Software window watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWWDG_SW_STM32L4.SelectedIndex = Convert.ToInt32(dUser_8);

                string dUser_9 = r_cmd_4.Substring(18, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stIWDG_STDBYL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.Items.Add("0: Independent watchdog counter is frozen in Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.Items.Add("1: Independent watchdog counter is running in Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STDBY_STM32L4.SelectedIndex = Convert.ToInt32(dUser_9);

                string dUser_10 = r_cmd_4.Substring(17, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stIWDG_STOPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.Items.Add("0: Independent watchdog counter is frozen in Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.Items.Add("1: Independent watchdog counter is running in Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIWDG_STOP_STM32L4.SelectedIndex = Convert.ToInt32(dUser_10);

                string dUser_11 = r_cmd_4.Substring(16, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stIDWG_SWL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.Items.Add("0: Hardware independent watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.Items.Add("1: Software independent watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbIDWG_SW_STM32L4.SelectedIndex = Convert.ToInt32(dUser_11);

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.Items.Clear();
                if (Config_Model.MCUDEVICE == "31" || Config_Model.MCUDEVICE == "33")
                {
                    // Character 14 is bit 6 of the BOR byte, the shutdown-reset choice, read only
                    // for devices "31" and "33". Character 15 is the fixed 1 and is skipped.
                    string dUser_12 = r_cmd_4.Substring(14, 1);
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnRSTS_SHDW.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.Items.Add("0: Reset generated when entering the Shutdown mode");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.Items.Add("1: No reset generated when entering the Shutdown mode");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRSTS_SHDW_STM32L4.SelectedIndex = Convert.ToInt32(dUser_12);
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnRSTS_SHDW.Visibility = Visibility.Collapsed;
                }

                // Characters 13 and 12 are the standby and stop reset choices. Character 11 is the
                // fixed 1 and is skipped.
                string dUser_13 = r_cmd_4.Substring(13, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnRST_STDBYL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.Items.Add("0: Reset generated when entering the Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.Items.Add("1: No reset generated when entering the Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32L4.SelectedIndex = Convert.ToInt32(dUser_13);

                string dUser_14 = r_cmd_4.Substring(12, 1);
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnRST_STOPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.Items.Add("1: No reset generated when entering the Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32L4.SelectedIndex = Convert.ToInt32(dUser_14);

                // Characters 8 to 10 are the low three bits of the BOR byte, read low bit first.
                // Reversing them restores the most-significant-first code that the encoder wrote.
                string dUser_15 = IOFlasher.clsCommon.stringReverseString1(r_cmd_4.Substring(8, 3));

                // A level code outside 000 to 100, that is 101, 110 or 111, leaves index 3. For a
                // BOR byte of F8, characters 8 to 10 decode to 000 and select level 0.
                int dBOR_ = 3;

                if (dUser_15 == "000")
                    dBOR_ = 0;
                else if (dUser_15 == "001")
                    dBOR_ = 1;
                else if (dUser_15 == "010")
                    dBOR_ = 2;
                else if (dUser_15 == "011")
                    dBOR_ = 3;
                else if (dUser_15 == "100")
                    dBOR_ = 4;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).gbBORL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("000: BOR Level 0. Reset level threshold is around 1.7 V ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("001: BOR Level 1. Reset level threshold is around 2.0 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("010: BOR Level 2. Reset level threshold is around 2.2 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("011: BOR Level 3. Reset level threshold is around 2.5 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.Items.Add("100: BOR Level 4. Reset level threshold is around 2.8 V");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbBORR_LEV_STM32L4.SelectedIndex = dBOR_;


                // RDP is bits 7 to 0. Reversing characters 0 to 7 a second time restores the
                // most-significant-first byte, which Convert and the X format turn into hex such
                // as AA.
                int iVal_RDP = 3;
                string dUser1 = r_cmd_4.Substring(0, 8);

                dUser1 = IOFlasher.clsCommon.stringReverseString1(dUser1);
                dUser1 = Convert.ToInt32(dUser1, 2).ToString("X");
                // Only AA, 55 and CC are recognised, and they select items 0, 1 and 2. The encoder
                // writes 55 for the level-1 item, so every value it produces maps back to the item
                // that produced it.
                if (dUser1 == "AA")
                    iVal_RDP = 0;
                else if (dUser1 == "55")
                    iVal_RDP = 1;
                else if (dUser1 == "CC")
                    iVal_RDP = 2;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stRDPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Add("0xAA : Level 0, no protection");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Add("Others : Level 1, read protection ON");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.Items.Add("0xCC : Level 2, chip protection ON");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32L4.SelectedIndex = iVal_RDP;

                // The second word, PCROP1 start, is taken and reversed. Taking it moves i on so
                // that the next read gets the third word.
                string dPCROP1_STRT = BinaryTable[i];
                i++;

                dPCROP1_STRT = IOFlasher.clsCommon.stringReverseString1(dPCROP1_STRT);

                ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP1L4.Visibility = Visibility.Visible;

                // The PCROP_RDP word is consumed, and its top bit selects the combo below.
                string dPCROP_RDP1 = BinaryTable[i];
                i++;

                // For the byte the encoder built, 7F has a 0 in this position and selects index 0,
                // while FF has a 1 and selects index 1.
                dPCROP_RDP1 = IOFlasher.clsCommon.stringReverseString1(dPCROP_RDP1);

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stPCROP_RDPL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.Items.Add("0: Not erased by the mass erase on RDP change");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.Items.Add("1: Erased by the mass erase on RDP change");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbPCROP_RDP_STM32L4.SelectedIndex = Convert.ToInt32(dPCROP_RDP1.Substring(31, 1));
                ((MainWindow)System.Windows.Application.Current.MainWindow).stPCROP1_ENDL4.Visibility = Visibility.Visible;

                // The fourth and fifth words, WRP1A and WRP1B, are taken in turn so that i ends at
                // 5 after the common records.
                string dWRP1A = BinaryTable[i];
                i++;

                dWRP1A = IOFlasher.clsCommon.stringReverseString1(dWRP1A);

                ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite1L4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1A_ENDL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1A_STRTL4.Visibility = Visibility.Visible;

                string dWRP1B = BinaryTable[i];
                i++;

                dWRP1B = IOFlasher.clsCommon.stringReverseString1(dWRP1B);

                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1B_ENDL4.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1B_STRTL4.Visibility = Visibility.Visible;

                // For "41" and "42" the sixth and seventh words are PCROP2 start and end. Other
                // devices have no such records, so i is not advanced for them.
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    string dPCROP2_STRT = BinaryTable[i];
                    i++;

                    dPCROP2_STRT = IOFlasher.clsCommon.stringReverseString1(dPCROP2_STRT);

                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Collapsed;
                }

                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    string dPCROP2_END = BinaryTable[i];
                    i++;

                    dPCROP2_END = IOFlasher.clsCommon.stringReverseString1(dPCROP2_END);

                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbPCROP2L4.Visibility = Visibility.Collapsed;
                }

                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "41")
                {
                    string dWRP2A = BinaryTable[i];
                    i++;

                    dWRP2A = IOFlasher.clsCommon.stringReverseString1(dWRP2A);

                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    string dWRP2B = BinaryTable[i];
                    i++;

                    dWRP2B = IOFlasher.clsCommon.stringReverseString1(dWRP2B);

                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }
                // This is the last assignment to gbWrite2L4 here, so the second write-protection
                // group ends visible for "41" and "42" and collapsed for every other device.
                if (Config_Model.MCUDEVICE == "41" || Config_Model.MCUDEVICE == "42")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Visible;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).gbWrite2L4.Visibility = Visibility.Collapsed;
                }

            }
            catch (Exception)
            {
                // As in the default loader, every exception ends here with one generic message.
                // Controls set before the failing step keep their new state.
                MessageBox.Show("Got an error.....", "Error");
            }
        }
    }
}
