/*
 * Loads and saves a set of option-byte settings between the static Config_Model fields and the
 * controls on the WPF main window. Load_database_STM32G0 parses Config_Model.Option_byte_text_data
 * into 32-bit words and sets each combo box from the bits. Load_database_STM32G0_ fills the same
 * controls with fixed default selections and reads no bits. optionByte_Update_STM32G0 reads the
 * combo selections and the range values in Config_Model, then builds two outputs: a
 * space-separated hex text line and a byte buffer of address, 0x04 0x00 and data records. It
 * writes the text back to Option_byte_text_data, so a later load parses what the update produced.
 * MCUDEVICE "31", "33" or any other value decides which controls are shown and which words exist.
 * One of the load methods must run before the update, because the update reads the items those
 * methods put in the combo boxes.
 */
using IOFlasher;
using IOFlasher.Common;
using SOLVONOR;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace SOLVONOR
{
    /// <summary>
    /// Holds only static methods that work on the single main window through
    /// Application.Current.MainWindow. It keeps no state of its own: all shared data lives in
    /// Config_Model and in the window's controls.
    /// </summary>
    internal class STM32G0
    {
        /// <summary>
        /// Rebuilds every option-byte control from Config_Model.Option_byte_text_data. The text is
        /// split into 32-bit words, and the words are taken in order through the op_count cursor.
        /// Each reversed word is read one bit at a time, so character i is bit i. The word layout
        /// it expects is the one optionByte_Update_STM32G0 writes for the same MCUDEVICE value. If
        /// the text came from another device setting, later words are read at the wrong places or
        /// run out.
        /// </summary>
        public static void Load_database_STM32G0()
        {
            // Any exception in the body ends in the single generic message box at the bottom.
            // Controls already changed before the failure keep their new items and visibility, so
            // the window can show a partly loaded state.
            try
            {
                // Holds one 32-character string of '0' and '1' per word, most significant bit
                // first, in the order the words appear in the text.
                List<string> option_byte_array = new List<string>();
                // Cursor into option_byte_array, advanced each time a word is taken. For MCUDEVICE
                // "31" the words read are 0 main, 1 PCROP1A_STRT, 2 PCROP1A_END, 3 WRP1A, 4 WRP1B,
                // 5 PCROP1B_STRT, 6 PCROP1B_END, 7 BOOT_LOCK/SEC_SIZE. "33" inserts six more
                // before the last one, so that word is index 13. Any other device reads only 0
                // main, 1 WRP1A and 2 WRP1B. Reordering or skipping a read below shifts every
                // later word.
                int op_count = 0;
                // int.Parse throws FormatException on text that is not hex. Because this happens
                // before any control is touched, a bad value leaves the window as it was and shows
                // only the error box.
                int Flash_sixze = int.Parse(IOFlasher.Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);
                String option_text_data = IOFlasher.Config_Model.Option_byte_text_data;
                // The update writes the text as pairs separated by single spaces, such as "FF FF
                // FE AA". Stripping the spaces leaves eight hex characters per 32-bit word, such
                // as "FFFFFEAA".
                option_text_data = option_text_data.Replace(" ", "");
                string Data_str = string.Empty, val = string.Empty;
                // ss is the start index of the next eight-character slice. Integer division drops
                // a trailing part shorter than eight characters: a 20-character text gives opss =
                // 2, and its last four characters are ignored.
                int ss = 0; int opss = option_text_data.Length / 8;

                // One pass per whole word. When the text has fewer than eight characters, nothing
                // is added, and the read at word 0 below throws.
                for (int i = 0; i < opss; i++)
                {
                    // Eight hex characters are one 32-bit word, highest nibble first.
                    string pustr = option_text_data.Substring(ss, 8);
                    for (int mi = 0; mi < pustr.Length; mi++)
                    {
                        val = pustr.Substring(mi, 1);
                        // Each hex digit becomes exactly four binary digits. For example, "E"
                        // parses to 14 and gives "1110", while "1" gives "1" and is padded to
                        // "0001". A non-hex character makes int.Parse throw, which reaches the
                        // catch below.
                        Data_str += Convert.ToString(int.Parse(val, System.Globalization.NumberStyles.HexNumber), 2).PadLeft(4, '0');
                    }
                    ss = ss + 8;
                    // Data_str is reset right after this so that each list entry holds exactly 32
                    // characters.
                    option_byte_array.Add(Data_str);
                    Data_str = "";
                }

                // Word 0 is read for every device. It holds RDP in bits 0–7 and the single-bit and
                // two-bit fields above it.
                String OptionByte_0 = option_byte_array[op_count]; op_count++;
                // After the reversal, character i holds bit i of the word. With "FFFFFEAA", for
                // example, the string ends in ...10101010 before reversal, so index 0 is bit 0,
                // which is 0. The Substring indexes below are therefore bit numbers.
                OptionByte_0 = IOFlasher.clsCommon.stringReverseString1(OptionByte_0);

                ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.Items.Clear();
                // Only devices "31" and "33" show this row and fill the combo. For other devices
                // the combo stays cleared and empty, so the update writes a fixed bit instead of
                // reading it.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Bit 29. The character "0" or "1" becomes SelectedIndex 0 or 1, which matches
                    // the item order added below.
                    string cbIRHEN = OptionByte_0.Substring(29, 1);
                    ((MainWindow)Application.Current.MainWindow).stIRHEN.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.Items.Add("0:Internal resets are propagated as simple pulse on NRST pin");
                    ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.Items.Add("1:Write protection Not Active OR PCROP  Active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.SelectedIndex = Convert.ToInt32(cbIRHEN);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stIRHEN.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Starts at 3. The four cases below cover every two-character binary value, so
                    // this value only stands when the slice holds something else.
                    int cbNRST = 3;
                    // Substring(27, 2) yields bit 27 then bit 28. Reversing it gives "bit28
                    // bit27", which is the order the update writes (b72) and the order of the item
                    // labels. For example, bit 28 = 0 and bit 27 = 1 give "01" and index 1.
                    string cbNRSTval = IOFlasher.clsCommon.stringReverseString1(OptionByte_0.Substring(27, 2));
                    if (cbNRSTval == "00") cbNRST = 0;
                    else if (cbNRSTval == "01") cbNRST = 1;
                    else if (cbNRSTval == "10") cbNRST = 2;
                    else if (cbNRSTval == "11") cbNRST = 3;

                    ((MainWindow)Application.Current.MainWindow).stNRST_MODE.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("00: Reserved");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("01: NRST pin as Reset Input only");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("10: NRST pin as standard GPIO");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("11: NRST pin as Bidirectional rese ");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.SelectedIndex = cbNRST;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stNRST_MODE.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.Items.Clear();
                // Bit 26. It is shown for every device, so the update always reads this combo.
                string cbnBOOT0 = OptionByte_0.Substring(26, 1);
                ((MainWindow)Application.Current.MainWindow).stnBOOT0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.Items.Add("0: nBOOT0=0");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.Items.Add("1: nBOOT0=1");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.SelectedIndex = Convert.ToInt32(cbnBOOT0);

                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.Items.Clear();
                // Bit 25, shown for every device.
                string cbnBOOT1 = OptionByte_0.Substring(25, 1);
                ((MainWindow)Application.Current.MainWindow).stnBOOT1.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.Items.Add("0: nBOOT1=0");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.Items.Add("1: nBOOT1=1");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.SelectedIndex = Convert.ToInt32(cbnBOOT1);

                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.Items.Clear();
                // Bit 24, shown for every device.
                string cbnBOOT_SEL = OptionByte_0.Substring(24, 1);
                ((MainWindow)Application.Current.MainWindow).stnBOOT_SEL.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.Items.Add("0: BOOT0 signal is defined by BOOT0 pin value (legacy mode)");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.Items.Add("1: BOOT0 signal is defined by nBOOT0 option bit ");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.SelectedIndex = Convert.ToInt32(cbnBOOT_SEL);

                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.Items.Clear();
                // Bit 22. Bit 23 has no control: the update always writes it as 1 (c9).
                string cbRAM_PARITY_CHECK = OptionByte_0.Substring(22, 1);
                ((MainWindow)Application.Current.MainWindow).stRAM_PARITY_CHECK.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.Items.Add("0: SRAM parity check enable");
                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.Items.Add("1: SRAM parity check disable");
                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.SelectedIndex = Convert.ToInt32(cbRAM_PARITY_CHECK);

                ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.Items.Clear();
                // Bit 21. It is read for every device but only applied when the row is shown for
                // "31" and "33".
                string cbDUAL_BANK = OptionByte_0.Substring(21, 1);
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stDUAL_BANK.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.Items.Add("0: 256 Kbytes/512 Kbytes single-bank Flash memory.");
                    ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.Items.Add("1: 256 Kbytes/512 Kbytes dual-bank Flash memory ");
                    ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.SelectedIndex = Convert.ToInt32(cbDUAL_BANK);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stDUAL_BANK.Visibility = System.Windows.Visibility.Hidden;
                }
                ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.Items.Clear();
                // Bit 20, applied only for "31" and "33".
                string cbSWAP_BANK = OptionByte_0.Substring(20, 1);
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stSWAP_BANK.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.Items.Add("0: Empty check boot configuration on BANK1");
                    ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.Items.Add("1: Empty check boot configuration on BANK2");
                    ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.SelectedIndex = Convert.ToInt32(cbSWAP_BANK);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stSWAP_BANK.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.Items.Clear();
                // Bit 19, shown for every device.
                string cbWWDG_SW = OptionByte_0.Substring(19, 1);
                ((MainWindow)Application.Current.MainWindow).stWWDG_SW.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.Items.Add("0: Hardware window watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.Items.Add("1: Software window watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.SelectedIndex = Convert.ToInt32(cbWWDG_SW);

                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.Items.Clear();
                // Bit 18, shown for every device.
                string cbIWDG_STDBY = OptionByte_0.Substring(18, 1);
                ((MainWindow)Application.Current.MainWindow).stIWDG_STDBY.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.Items.Add("0: Independent watchdog counter is frozen in Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.Items.Add("1: Independent watchdog counter is running in Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.SelectedIndex = Convert.ToInt32(cbIWDG_STDBY);

                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.Items.Clear();
                // Bit 17, shown for every device.
                string cbIWDG_STOP = OptionByte_0.Substring(17, 1);
                ((MainWindow)Application.Current.MainWindow).stIWDG_STOP.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.Items.Add("0: Independent watchdog counter is frozen in Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.Items.Add("1: Independent watchdog counter is running in Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.SelectedIndex = Convert.ToInt32(cbIWDG_STOP);

                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.Items.Clear();
                // Bit 16, the lowest bit of the third byte from the bottom (text2 in the update).
                string cbIDWG_SW = OptionByte_0.Substring(16, 1);
                ((MainWindow)Application.Current.MainWindow).stIDWG_SW.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.Items.Add("0: Hardware independent watchdog");
                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.Items.Add("1: Software independent watchdog");
                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.SelectedIndex = Convert.ToInt32(cbIDWG_SW);

                ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.Items.Clear();
                // The row is shown only for "31" and "33". For other devices the update writes bit
                // 15 as 1.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Bit 15, the top bit of the byte the update builds as text3.
                    string cbnRSTS_SHDW = OptionByte_0.Substring(15, 1);
                    ((MainWindow)Application.Current.MainWindow).stnRSTS_SHDW.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.Items.Add("0: Reset generated when entering the Shutdown mode");
                    ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.Items.Add("1: No reset generated when entering the Shutdown mode");
                    ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.SelectedIndex = Convert.ToInt32(cbnRSTS_SHDW);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnRSTS_SHDW.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.Items.Clear();
                // Bit 14, shown for every device.
                string cbnRST_STDBY = OptionByte_0.Substring(14, 1);
                ((MainWindow)Application.Current.MainWindow).stnRST_STDBYG0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.Items.Add("0: Reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.Items.Add("1: No reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.SelectedIndex = Convert.ToInt32(cbnRST_STDBY);

                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.Items.Clear();
                // Bit 13, shown for every device.
                string cbnRST_STOP = OptionByte_0.Substring(13, 1);
                ((MainWindow)Application.Current.MainWindow).stnRST_STOPG0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.Items.Add("1: No reset generated when entering the Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.SelectedIndex = Convert.ToInt32(cbnRST_STOP);

                ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Clear();
                // Default index 3. The four cases below cover every two-digit binary value.
                int cbBORR_LEV = 3;
                // Characters 11 and 12 of the reversed word, put back in bit 12, bit 11 order.
                string cbBORR_LEVval = IOFlasher.clsCommon.stringReverseString1(OptionByte_0.Substring(11, 2));
                // Maps the two-bit field straight to the item index. For example, bit 12 = 1 and
                // bit 11 = 0 give "10", which selects index 2, the third label.
                if (cbBORR_LEVval == "00") cbBORR_LEV = 0;
                else if (cbBORR_LEVval == "01") cbBORR_LEV = 1;
                else if (cbBORR_LEVval == "10") cbBORR_LEV = 2;
                else if (cbBORR_LEVval == "11") cbBORR_LEV = 3;
                string cbBOR = OptionByte_0.Substring(12, 2);

                // gbBOR, the group around the level rows, is shown or hidden only here, with the
                // rising-level row.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stBORR_LEV.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).gbBOR.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("00: BOR rising level 1 with threshold around 2.1 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("01: BOR rising level 2 with threshold around 2.3 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("10: BOR rising level 3 with threshold around 2.6 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("11: BOR rising level 4 with threshold around 2.9 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.SelectedIndex = cbBORR_LEV;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBORR_LEV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).gbBOR.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Clear();
                // Default index 3, chosen the same way as BORR_LEV above.
                int cbBORF_LEV = 3;
                // Characters 9 and 10 of the reversed word, put back in bit 10, bit 9 order.
                string cbBORF_LEVval = IOFlasher.clsCommon.stringReverseString1(OptionByte_0.Substring(9, 2));
                // Bits 10 and 9, mapped to the index the same way. For example, "01" selects index
                // 1.
                if (cbBORF_LEVval == "00") cbBORF_LEV = 0;
                else if (cbBORF_LEVval == "01") cbBORF_LEV = 1;
                else if (cbBORF_LEVval == "10") cbBORF_LEV = 2;
                else if (cbBORF_LEVval == "11") cbBORF_LEV = 3;
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stBORF_LEV.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("00: BOR falling level 1 with threshold around 2.0 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("01: BOR falling level 2 with threshold around 2.2 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("10: BOR falling level 3 with threshold around 2.5 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("11: BOR falling level 4 with threshold around 2.8 V ");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.SelectedIndex = cbBORF_LEV;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBORF_LEV.Visibility = System.Windows.Visibility.Hidden;

                }

                ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.Items.Clear();
                // Bit 8, the lowest bit of the text3 byte in the update.
                string cbBOR_EN = OptionByte_0.Substring(8, 1);
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stBOR_EN.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.Items.Add("0: Configurable brown out reset disabled");
                    ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.Items.Add("1: Configurable brown out reset enabled");
                    ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.SelectedIndex = Convert.ToInt32(cbBOR_EN);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBOR_EN.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Clear();
                // Index 1 is the "Others" item. It stays selected for any RDP byte that matches
                // neither of the two tests below.
                int cbRDP = 1;
                // Bits 0 to 7 in bit-0-first order. The reversal below puts them back highest bit
                // first so they can be parsed as one binary number.
                string cbRDPval = OptionByte_0.Substring(0, 8);
                cbRDPval = IOFlasher.clsCommon.stringReverseString1(cbRDPval);
                // The result is uppercase hex with no padding. For example, bits "10101010" give
                // 170 and then "AA". A value below 0x10 comes out as a single character and so
                // matches none of the tests.
                cbRDPval = Convert.ToInt32(cbRDPval, 2).ToString("X");
                // Every byte other than AA and CC selects index 1. The update writes index 1 as
                // 0x55, so a loaded RDP byte such as 0xBB becomes 0x55 on the next update.
                if (cbRDPval == "AA") cbRDP = 0;
                else if (cbRDPval == "55") cbRDP = 1;
                else if (cbRDPval == "CC") cbRDP = 2;


                ((MainWindow)Application.Current.MainWindow).stRDPG0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Add("0xAA : Level 0, no protection");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Add("Others : Level 1, read protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Add("0xCC : Level 2, chip protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.SelectedIndex = cbRDP;

                ((MainWindow)Application.Current.MainWindow).cbPCROP1A_STRT_STM32G0.Clear();
                // The PCROP1A start row exists only for "31" and "33". Its text box is cleared
                // above, and the update later fills it from Config_Model.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 1 for "31" and "33". Taking it here keeps op_count in step with
                    // the layout the update writes, so that every later read lands on its own
                    // word.
                    String OptionByte_1 = option_byte_array[op_count]; op_count++;
                    OptionByte_1 = IOFlasher.clsCommon.stringReverseString1(OptionByte_1);
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_STRT.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.Items.Clear();
                // Word index 2 for "31" and "33". It carries PCROP_RDP in its top bit, and the
                // update also places PCROP1A_END in its lowest byte.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Same as above: the cursor advances past this word. PCROP_RDP is its top bit,
                    // index 31 of the reversed word.
                    String OptionByte_2 = option_byte_array[op_count]; op_count++;
                    OptionByte_2 = IOFlasher.clsCommon.stringReverseString1(OptionByte_2);
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stPCROP_RDP.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.Items.Add("0: Not erased by the mass erase on RDP change");
                    ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.Items.Add("1: Erased by the mass erase on RDP change");
                    ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.SelectedIndex = Convert.ToInt32(OptionByte_2.Substring(31, 1));
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP_RDP.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP1A_END_STM32G0.Clear();
                // gbblockJ is set again under the same condition as in the section above, so both
                // settings agree and either one alone would give the same result.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_END.Visibility = System.Windows.Visibility.Hidden;
                }

                // The WRP1A word is read for every device: index 3 for "31" and "33", and index 1
                // for others because the two PCROP1A reads were skipped.
                String OptionByte_3 = option_byte_array[op_count]; op_count++;
                OptionByte_3 = IOFlasher.clsCommon.stringReverseString1(OptionByte_3);
                ((MainWindow)Application.Current.MainWindow).gbblockM.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).stWRP1A_END.Visibility = System.Windows.Visibility.Visible;

                ((MainWindow)Application.Current.MainWindow).gbblockM.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).stWRP1A_STRT.Visibility = System.Windows.Visibility.Visible;

                // The WRP1B word: index 4 for "31" and "33", and index 2 for other devices, where
                // it is the last word read.
                String OptionByte_4 = option_byte_array[op_count]; op_count++;
                OptionByte_4 = IOFlasher.clsCommon.stringReverseString1(OptionByte_4);
                ((MainWindow)Application.Current.MainWindow).stWRP1B_END.Visibility = System.Windows.Visibility.Visible;

                ((MainWindow)Application.Current.MainWindow).stWRP1B_STRT.Visibility = System.Windows.Visibility.Visible;

                ((MainWindow)Application.Current.MainWindow).cbPCROP1B_STRT_STM32G0.Clear();
                // For devices other than "31" and "33", gbblockS is hidden here. In this file it
                // is only ever set to Hidden.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 5, present only for "31" and "33".
                    String OptionByte_5 = option_byte_array[op_count]; op_count++;
                    OptionByte_5 = IOFlasher.clsCommon.stringReverseString1(OptionByte_5);
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockS.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbPCROP1B_END_STM32G0.Clear();
                // For other devices gbblockV is hidden here. Every assignment to gbblockV in this
                // file is Hidden, and they all come from the else branches.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 6 for "31" and "33". For "31" the next word read is the BOOT_LOCK
                    // word at index 7.
                    String OptionByte_6 = option_byte_array[op_count]; op_count++;
                    OptionByte_6 = IOFlasher.clsCommon.stringReverseString1(OptionByte_6);
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP2A_STRT_STM32G0.Clear();
                // The second PCROP and WRP bank rows below exist only for "33", so device "31"
                // skips all of their word reads.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 7, present only for "33".
                    String OptionByte_7 = option_byte_array[op_count]; op_count++;
                    OptionByte_7 = IOFlasher.clsCommon.stringReverseString1(OptionByte_7);
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbPCROP2A_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 8, "33" only.
                    String OptionByte_8 = option_byte_array[op_count]; op_count++;
                    OptionByte_8 = IOFlasher.clsCommon.stringReverseString1(OptionByte_8);
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWRP2A_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 9, "33" only. It holds both WRP2A_END and WRP2A_STRT, so the
                    // WRP2A_STRT section below reads no word of its own.
                    String OptionByte_9 = option_byte_array[op_count]; op_count++;
                    OptionByte_9 = IOFlasher.clsCommon.stringReverseString1(OptionByte_9);
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWRP2A_STRT_STM32G0.Clear();
                // This row shares the word read just above, so op_count is not advanced here.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbWRP2B_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 10, "33" only. It holds both WRP2B_END and WRP2B_STRT, and the
                    // STRT section below reads no word.
                    String OptionByte_10 = option_byte_array[op_count]; op_count++;
                    OptionByte_10 = IOFlasher.clsCommon.stringReverseString1(OptionByte_10);
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWRP2B_STRT_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_STRT.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP2B_STRT_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 11, "33" only.
                    String OptionByte_11 = option_byte_array[op_count]; op_count++;
                    OptionByte_11 = IOFlasher.clsCommon.stringReverseString1(OptionByte_11);
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // Word index 12, "33" only. For "33" the BOOT_LOCK word read later is index
                    // 13.
                    String OptionByte_12 = option_byte_array[op_count]; op_count++;
                    OptionByte_12 = IOFlasher.clsCommon.stringReverseString1(OptionByte_12);
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_END.Visibility = System.Windows.Visibility.Hidden;
                }

                // gbblockY is written again by the two sections below, and the last write wins.
                // For "31" it is hidden here, then shown again by the BOOT_LOCK section. For any
                // other device every write hides it.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE2.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE2.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.Items.Clear();
                // BOOT_LOCK exists for "31" and "33". Its word is the last one read: index 7 for
                // "31" and index 13 for "33".
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    // This word is not reversed, unlike the others. Its characters stay highest
                    // bit first, so index k is bit 31 − k.
                    String OptionByte_13 = option_byte_array[op_count]; op_count++;
                    // Index 16 of the unreversed string is bit 15. That is the top bit of the
                    // second-lowest byte, where the update writes the BOOT_LOCK digit followed by
                    // seven zeros. For example, a word of "00000000 00000000 10000000 00000000"
                    // gives "1".
                    String cbBOOT_LOCK = OptionByte_13.Substring(16, 1);
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stBOOT_LOCK.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.Items.Add("0: Boot based on the pad/option bit configuration");
                    ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.Items.Add("1: Boot forced from Main Flash memory ");
                    ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.SelectedIndex = Convert.ToInt32(cbBOOT_LOCK);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stBOOT_LOCK.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbSEC_SIZE_STM32G0.Clear();
                // This is the last write to gbblockY, under the same condition as the BOOT_LOCK
                // section, so for "31" and "33" the group ends up visible.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE.Visibility = System.Windows.Visibility.Hidden;
                }

            }
            catch (Exception e)
            {
                // The exception is not shown or logged; the user sees only this fixed message.
                System.Windows.MessageBox.Show("Got an error.....", "Error");
            }
        }

        /// <summary>
        /// Builds the option-byte output from the window and from Config_Model. Combo selections
        /// become the bits of the first word, and the range values in Config_Model become whole
        /// bytes of the other words. The result goes to three places: a byte buffer in
        /// Config_Model.Option_byte_Buffer, a hex text line in txtOpt_STM32G0, and the same text in
        /// Option_byte_text_data. There is no try block, so a bad hex value in Config_Model throws
        /// out to the caller, and at that point neither output has been stored.
        /// </summary>
        public static void optionByte_Update_STM32G0()
        {
            // text1 to text4 hold the four bytes of the first word as hex pairs, from the top byte
            // (text1) down to the RDP byte (text4).
            string text1 = "";
            string text2 = "";
            string text3 = "";
            string text4 = "";

            // These hold the PCROP1A_STRT word (text9, 10, 11, 13), the PCROP1A_END word (text14,
            // 15, 16, 18), the WRP1A word (text19, 21, 22, 24) and part of the WRP1B word (text25,
            // 27). Each word is listed highest byte first. text12, 17, 20, 23 and 26 are
            // intermediate copies.
            string text9 = "";
            string text10 = "";
            string text11 = "";
            string text12 = "";
            string text13 = "";
            string text14 = "";
            string text15 = "";
            string text16 = "";
            string text17 = "";
            string text18 = "";
            string text19 = "";
            string text20 = "";
            string text21 = "";
            string text22 = "";
            string text23 = "";
            string text24 = "";
            string text25 = "";
            string text26 = "";
            string text27 = "";

            // Second-bank words for "33": PCROP2A_STRT (text28, 29, 30, 32) and PCROP2A_END
            // (text33, 34, 35, text_32). The underscore names continue with WRP2A (text_33,
            // text_35, text_36, text41).
            String text28 = "";
            String text29 = "";
            String text30 = "";
            String text31 = "";
            String text32 = "";
            String text33 = "";
            String text34 = "";
            String text35 = "";
            String text_31 = "";
            String text_32 = "";
            String text_33 = "";
            String text_34 = "";
            String text_35 = "";
            String text_36 = "";
            String text_37 = "";

            // WRP2B (text42, 44, 45, 47), PCROP2B_STRT (text48, 49, 50, 52) and PCROP2B_END
            // (text53, 54, 55, 70). text_4 is the intermediate copy for the last one.
            String text_4 = "";
            String text41 = "";
            String text42 = "";
            String text43 = "";
            String text44 = "";
            String text45 = "";
            String text46 = "";
            String text47 = "";
            String text48 = "";
            String text49 = "";
            String text50 = "";
            String text51 = "";
            String text52 = "";
            String text53 = "";
            String text54 = "";
            String text55 = "";

            // text71, 73, 74 and text110 form the BOOT_LOCK/SEC_SIZE word, highest byte first.
            String text70 = "";
            String text71 = "";
            String text72 = "";
            String text73 = "";
            String text74 = "";

            // text96 and 98 complete the WRP1B word. text99–103 form the PCROP1B_STRT word and
            // text104–108 the PCROP1B_END word.
            String text96 = "";
            String text97 = "";
            String text98 = "";
            String text99 = "";
            String text100 = "";
            String text101 = "";
            String text102 = "";
            String text103 = "";
            String text104 = "";
            String text105 = "";
            String text106 = "";
            String text107 = "";
            String text108 = "";
            String text109 = "";
            String text110 = "";

            // Collects records of ten bytes each: a four-byte address, 0x04, 0x00, and then the
            // four data bytes lowest first. Device "31" gives 8 records (80 bytes), "33" gives 14
            // (140 bytes), and any other device gives 3 (30 bytes).
            System.Collections.Generic.List<byte> _entry_list = new System.Collections.Generic.List<byte>();
            // Receives a copy of the finished records. This copy is what goes to
            // Config_Model.Option_byte_Buffer.
            System.Collections.Generic.List<byte> _entry_list_ = new System.Collections.Generic.List<byte>();

            int add = 0x00;
            int size = 4;

            // Set first, so it stays true even if a later conversion throws.
            IOFlasher.Config_Model.Check_Save = true;
            // BitConverter uses the host byte order, which is little-endian on Windows PCs.
            // 0x40022020 is therefore stored as 20 20 02 40.
            byte[] check_txt_w = BitConverter.GetBytes(int.Parse("40022020", System.Globalization.NumberStyles.HexNumber));
            // Throws FormatException if Def_Flash_size is not hex. Here nothing catches it, so the
            // exception goes to the caller.
            int Flash_sixze = int.Parse(IOFlasher.Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);
            _entry_list.AddRange(check_txt_w);
            // Every record puts these two bytes, 0x04 then 0x00, between the address and the four
            // data bytes.
            _entry_list.Add(0x04);
            _entry_list.Add(0x00);

            // The top two bits of the word (31 and 30) are always written as 1. The initial "0" is
            // replaced at once.
            string b70 = "0";
            b70 = "1";
            string b60 = "0";
            b60 = "1";
            string b71_ = "0";
            // Bit 29 is read from the combo only for "31" and "33". A SelectedIndex of −1 (no
            // item) leaves the "0" set above.
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.SelectedIndex == 0) b71_ = "0";
                if (((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.SelectedIndex == 1) b71_ = "1";
            }
            else
            {
                // For other devices the load methods leave this combo empty, so the bit is fixed
                // at 1 instead of being read.
                b71_ = "1";
            }


            // The two-character string goes into bits 28 and 27 in the same order as the item
            // labels. For example, index 2 gives "10".
            string b72  = "00";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.SelectedIndex == 0) b72 = "00";
                if (((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.SelectedIndex == 1) b72 = "01";
                if (((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.SelectedIndex == 2) b72 = "10";
                if (((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.SelectedIndex == 3) b72 = "11";
            }
            else
            {
                // Fixed at "11" for devices other than "31" and "33", whose combo is empty.
                b72 = "11";
            }

            // Bit 26. This combo is filled for every device. With no selection the bit is 0.
            string c6 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.SelectedIndex == 0) c6 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.SelectedIndex == 1) c6 = "1";

            // Bit 25. With no selection the bit is 0.
            string c7 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.SelectedIndex == 0) c7 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.SelectedIndex == 1) c7 = "1";

            // Bit 24. With no selection the bit is 0.
            string c8 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.SelectedIndex == 0) c8 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.SelectedIndex == 1) c8 = "1";

            // Eight binary digits, bit 31 down to bit 24: 1, 1, IRHEN, NRST_MODE (two digits),
            // nBOOT0, nBOOT1, nBOOT_SEL. For example, indexes 0, 1, 0, 1, 1 give "11001011", which
            // is 0xCB.
            text1 = b70 + b60 + b71_ + b72 + c6 + c7 + c8;
            string g12 = Convert.ToInt32(text1, 2).ToString("X");
            // Because bits 31 and 30 are always 1, this byte is at least 0xC0 and already has two
            // digits. The padding only matters for smaller bytes, such as text3.
            text1 = g12.PadLeft(2, '0'); byte bytes_c = Convert.ToByte(text1, 16);

            // Bit 23 is always written as 1. The load methods have no control for it.
            string c9  = "0";
            c9  = "1";
            string c10 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.SelectedIndex == 0) c10 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.SelectedIndex == 1) c10 = "1";

            string c11 = "0";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.SelectedIndex == 0) c11 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.SelectedIndex == 1) c11 = "1";
            }
            else
            {
               // Fixed at 1 for other devices, whose combo is left empty.
               c11 = "1";
            }

            string c12 = "0";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.SelectedIndex == 0) c12 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.SelectedIndex == 1) c12 = "1";
            }
            else
            {
                // Fixed at 1 for other devices.
                c12 = "1";
            }

            string c13 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.SelectedIndex == 0) c13 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.SelectedIndex == 1) c13 = "1";

            string c14 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.SelectedIndex == 0) c14 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.SelectedIndex == 1) c14 = "1";

            string c15 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.SelectedIndex == 0) c15 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.SelectedIndex == 1) c15 = "1";

            string c16 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.SelectedIndex == 0) c16 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.SelectedIndex == 1) c16 = "1";

            // Bits 23 to 16: the fixed 1, RAM parity, DUAL_BANK, SWAP_BANK, WWDG_SW, IWDG_STDBY,
            // IWDG_STOP and IDWG_SW. With every combo at index 1 this gives "11111111", which is
            // 0xFF.
            text2 = c9 + c10 + c11 + c12 + c13 + c14 + c15 + c16;
            string g13 = Convert.ToInt32(text2, 2).ToString("X");
            text2 = g13.PadLeft(2, '0'); byte bytes_b = Convert.ToByte(text2, 16);

            string c17 = "0";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.SelectedIndex == 0) c17 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.SelectedIndex == 1) c17 = "1";
            }
            else
            {
                // Bit 15 is fixed at 1 for other devices.
                c17 = "1";
            }

            string c18 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.SelectedIndex == 0) c18 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.SelectedIndex == 1) c18 = "1";

            string c19 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.SelectedIndex == 0) c19 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.SelectedIndex == 1) c19 = "1";

            // Bits 12 and 11, in item-label order. For example, index 3 gives "11".
            string c20 = "00";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.SelectedIndex == 0) c20 = "00";
                if (((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.SelectedIndex == 1) c20 = "01";
                if (((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.SelectedIndex == 2) c20 = "10";
                if (((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.SelectedIndex == 3) c20 = "11";
            }
            else
            {
                // Both level fields are written as zero for devices other than "31" and "33".
                c20 = "00";
            }

            // Bits 10 and 9, built the same way from the falling-level combo.
            string c21 = "00";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {

                if (((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.SelectedIndex == 0) c21 = "00";
                if (((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.SelectedIndex == 1) c21 = "01";
                if (((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.SelectedIndex == 2) c21 = "10";
                if (((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.SelectedIndex == 3) c21 = "11";
            }
            else
            {
                c21 = "00";
            }

            // Bit 8. It is fixed at 1 for other devices.
            string c22 = "0";
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                if (((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.SelectedIndex == 0) c22 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.SelectedIndex == 1) c22 = "1";
            }
            else
            {
                c22 = "1";
            }
            // Bits 15 to 8: nRSTS_SHDW, nRST_STDBY, nRST_STOP, BORR_LEV (two digits), BORF_LEV
            // (two digits) and BOR_EN. The defaults of Load_database_STM32G0_ give "11111110",
            // which is 0xFE. For other devices the fixed values give "111" + "00" + "00" + "1",
            // which is 0xE1.
            text3 = c17 + c18 + c19 + c20 + c21 + c22;
            string g14 = Convert.ToInt32(text3, 2).ToString("X");
            // The padding is needed here. For example, all zeros give "00000000", then 0, then
            // "0", and PadLeft turns that into "00".
            text3 = g14.PadLeft(2, '0'); byte bytes_d = Convert.ToByte(text3, 16);
            // If no RDP item is selected, "AA" (level 0) is written.
            string rdp_val = "AA";

            if (((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.SelectedIndex == 0) rdp_val = "AA";

            // Index 1 always writes 0x55, whatever RDP byte the load read.
            if (((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.SelectedIndex == 1) rdp_val = "55";

            if (((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.SelectedIndex == 2) rdp_val = "CC";

            text4 = rdp_val;
            byte bytes_e = Convert.ToByte(text4, 16);

            // The data bytes go in lowest first: RDP, then bits 8–15, 16–23 and 24–31. With the
            // defaults the record is 20 20 02 40 04 00 AA FE FF FF, and the text shows "FF FF FE
            // AA".
            _entry_list.Add(bytes_e);
            _entry_list.Add(bytes_d);
            _entry_list.Add(bytes_b);
            _entry_list.Add(bytes_c);
            // The 0x40022024 record exists only for "31" and "33". Its top three bytes are always
            // zero, and its lowest byte is PCROP1A_STRT.
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt2 = BitConverter.GetBytes(int.Parse("40022024", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt2);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text9 = "00";
                byte bytes_2 = Convert.ToByte(text9, 16);

                text10 = "00";
                byte bytes_3 = Convert.ToByte(text10, 16);

                text11 = "00";
                byte bytes_4 = Convert.ToByte(text11, 16);


                // The value comes from Config_Model, not from the text box. The box is overwritten
                // with it, so whatever the user typed there is not used.
                text12 = IOFlasher.Config_Model.PCROP1A_STRT_STM32G0_value;
                text13 = text12;
                ((MainWindow)Application.Current.MainWindow).cbPCROP1A_STRT_STM32G0.Text = text13;
                // The value must be one or two hex digits (00–FF). Anything else makes
                // Convert.ToByte throw, and no records or text are stored.
                byte bytes_5 = Convert.ToByte(text13, 16);

                // Lowest byte first, so PCROP1A_STRT ends up in bits 0–7 of the word.
                _entry_list.Add(bytes_5);
                _entry_list.Add(bytes_4);
                _entry_list.Add(bytes_3);
                _entry_list.Add(bytes_2);
            }

            // The 0x40022028 record, for "31" and "33" only. It carries PCROP_RDP in bit 31 and
            // PCROP1A_END in bits 0–7.
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt3 = BitConverter.GetBytes(int.Parse("40022028", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt3);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                string cbPCROP_RDP = "0";
                if (((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.SelectedIndex == 0) cbPCROP_RDP = "0";
                if (((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.SelectedIndex == 1) cbPCROP_RDP = "1";

                // The PCROP_RDP digit followed by seven zeros makes the top byte. For example, "1"
                // gives "10000000", which is 0x80. This is bit 31, which the load reads at index
                // 31 of the reversed word.
                text14 = cbPCROP_RDP + "0000000";
                string cte = Convert.ToInt32(text14, 2).ToString("X");
                text14 = cte.PadLeft(2, '0');
                byte bytes_6 = Convert.ToByte(text14, 16);

                text15 = "00";
                byte bytes_7 = Convert.ToByte(text15, 16);

                text16 = "00";
                byte bytes_8 = Convert.ToByte(text16, 16);

                // Comes from Config_Model and is echoed into the text box. It must be a hex byte,
                // or the conversion throws.
                text17 = IOFlasher.Config_Model.PCROP1A_END_STM32G0_value;
                text18 = text17;
                ((MainWindow)Application.Current.MainWindow).cbPCROP1A_END_STM32G0.Text = text18;
                byte bytes_9 = Convert.ToByte(text18, 16);

                _entry_list.Add(bytes_9);
                _entry_list.Add(bytes_8);
                _entry_list.Add(bytes_7);
                _entry_list.Add(bytes_6);
            }

            // The 0x4002202C record is written for every device, so it is always the second word
            // in the text.
            byte[] check_txt5 = BitConverter.GetBytes(int.Parse("4002202C", System.Globalization.NumberStyles.HexNumber));

            _entry_list.AddRange(check_txt5);
            _entry_list.Add(0x04);
            _entry_list.Add(0x00);

            text19 = "00";
            byte bytes_10 = Convert.ToByte(text19, 16);

            // WRP1A_END goes into bits 16–23 and WRP1A_START into bits 0–7. The bytes above each
            // of them are zero.
            text20 = IOFlasher.Config_Model.WRP1A_END_STM32G0_value;
            text21 = text20;
            ((MainWindow)Application.Current.MainWindow).cbWRP1A_END_STM32G0.Text = text21;
            byte bytes_11 = Convert.ToByte(text21, 16);

            text22 = "00";
            byte bytes_12 = Convert.ToByte(text22, 16);

            text23 = IOFlasher.Config_Model.WRP1A_START_STM32G0_value;
            text24 = text23;
            ((MainWindow)Application.Current.MainWindow).cbWRP1A_STRT_STM32G0.Text = text24;
            byte bytes_13 = Convert.ToByte(text24, 16);

            // Lowest first: START, 00, END, 00. The text lists the same word as "00 END 00 START".
            _entry_list.Add(bytes_13);
            _entry_list.Add(bytes_12);
            _entry_list.Add(bytes_11);
            _entry_list.Add(bytes_10);

            // The 0x40022030 record, written for every device. It has the same layout as WRP1A.
            byte[] check_txt6 = BitConverter.GetBytes(int.Parse("40022030", System.Globalization.NumberStyles.HexNumber));

            _entry_list.AddRange(check_txt6);
            _entry_list.Add(0x04);
            _entry_list.Add(0x00);
            text25 = "00";
            byte bytes_14 = Convert.ToByte(text25, 16);

            text26 = IOFlasher.Config_Model.WRP1B_END_STM32G0_value;
            text27 = text26;
            ((MainWindow)Application.Current.MainWindow).cbWRP1B_END_STM32G0.Text = text27;
            byte bytes_15 = Convert.ToByte(text27, 16);

            // The zero byte between WRP1B_END and WRP1B_START, bits 8–15.
            text96 = "00";
            byte bytes_16 = Convert.ToByte(text96, 16);

            text97 = IOFlasher.Config_Model.WRP1B_START_STM32G0_value;
            text98 = text97;
            ((MainWindow)Application.Current.MainWindow).cbWRP1B_STRT_STM32G0.Text = text98;
            byte bytes_17 = Convert.ToByte(text98, 16);

            _entry_list.Add(bytes_17);
            _entry_list.Add(bytes_16);
            _entry_list.Add(bytes_15);
            _entry_list.Add(bytes_14);


            // The 0x40022034 record for "31" and "33", with PCROP1B_STRT in bits 0–7 and zero
            // above.
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt7 = BitConverter.GetBytes(int.Parse("40022034", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt7);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);
                text99 = "00";
                byte bytes_18 = Convert.ToByte(text99, 16);

                text100 = "00";
                byte bytes_19 = Convert.ToByte(text100, 16);

                text101 = "00";
                byte bytes_20 = Convert.ToByte(text101, 16);

                // Taken from Config_Model and echoed into the text box. It must be a valid hex
                // byte.
                text102 = IOFlasher.Config_Model.PCROP1B_STRT_STM32G0_value;
                text103 = text102;
                ((MainWindow)Application.Current.MainWindow).cbPCROP1B_STRT_STM32G0.Text = text103;
                byte bytes_21 = Convert.ToByte(text103, 16);

                _entry_list.Add(bytes_21);
                _entry_list.Add(bytes_20);
                _entry_list.Add(bytes_19);
                _entry_list.Add(bytes_18);
            }
            // The 0x40022038 record for "31" and "33", with PCROP1B_END in bits 0–7.
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt8 = BitConverter.GetBytes(int.Parse("40022038", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt8);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text104 = "00";
                // These three bytes are converted from text99, text100 and text101, not from
                // text104–106. All six strings are "00" here, because the previous block runs
                // under the same condition, so the bytes are zero either way.
                byte bytes_22 = Convert.ToByte(text99, 16);

                text105 = "00";
                byte bytes_23 = Convert.ToByte(text100, 16);

                text106 = "00";
                byte bytes_24 = Convert.ToByte(text101, 16);

                text107 = IOFlasher.Config_Model.PCROP1B_END_STM32G0_value;
                text108 = text107;
                ((MainWindow)Application.Current.MainWindow).cbPCROP1B_END_STM32G0.Text = text108;
                byte bytes_25 = Convert.ToByte(text108, 16);

                _entry_list.Add(bytes_25);
                _entry_list.Add(bytes_24);
                _entry_list.Add(bytes_23);
                _entry_list.Add(bytes_22);
            }
            // "33" only. The records jump from 0x40022038 to 0x40022044 and continue in steps of 4
            // up to 0x40022058.
            if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt9 = BitConverter.GetBytes(int.Parse("40022044", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt9);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text28 = "00";
                byte bytes_26 = Convert.ToByte(text28, 16);

                text29 = "00";
                byte bytes_27 = Convert.ToByte(text29, 16);

                text30 = "00";
                byte bytes_28 = Convert.ToByte(text30, 16);

                // PCROP2A_STRT from Config_Model goes into bits 0–7. It must be a hex byte.
                text31 = IOFlasher.Config_Model.PCROP2A_STRT_STM32G0_value;
                text32 = text31;
                ((MainWindow)Application.Current.MainWindow).cbPCROP2A_STRT_STM32G0.Text = text32;
                byte bytes_29 = Convert.ToByte(text32, 16);

                _entry_list.Add(bytes_29);
                _entry_list.Add(bytes_28);
                _entry_list.Add(bytes_27);
                _entry_list.Add(bytes_26);
            }
            // The 0x40022048 record, "33" only, with PCROP2A_END in bits 0–7.
            if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt10 = BitConverter.GetBytes(int.Parse("40022048", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt10);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text33 = "00";
                byte bytes_30 = Convert.ToByte(text33, 16);

                text34 = "00";
                byte bytes_31 = Convert.ToByte(text34, 16);

                text35 = "00";
                byte bytes_32 = Convert.ToByte(text35, 16);

                text_31 = IOFlasher.Config_Model.PCROP2A_END_STM32G0_value;
                text_32 = text_31;
                ((MainWindow)Application.Current.MainWindow).cbPCROP2A_END_STM32G0.Text = text_32;
                byte bytes_33 = Convert.ToByte(text_32, 16);

                _entry_list.Add(bytes_33);
                _entry_list.Add(bytes_32);
                _entry_list.Add(bytes_31);
                _entry_list.Add(bytes_30);
            }

            // The 0x4002204C record, "33" only. It uses the WRP layout: END in bits 16–23 and
            // START in bits 0–7.
            if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt11 = BitConverter.GetBytes(int.Parse("4002204C", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt11);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text_33 = "00";
                byte bytes_34 = Convert.ToByte(text_33, 16);

                text_34 = IOFlasher.Config_Model.WRP2A_END_STM32G0_value;
                text_35 = text_34;
                ((MainWindow)Application.Current.MainWindow).cbWRP2A_END_STM32G0.Text = text_35;
                byte bytes_35 = Convert.ToByte(text_35, 16);

                text_36 = "00";
                byte bytes_36 = Convert.ToByte(text_36, 16);

                text_37 = IOFlasher.Config_Model.WRP2A_START_STM32G0_value;
                text41 = text_37;
                ((MainWindow)Application.Current.MainWindow).cbWRP2A_STRT_STM32G0.Text = text41;
                byte bytes_37 = Convert.ToByte(text41, 16);

                _entry_list.Add(bytes_37);
                _entry_list.Add(bytes_36);
                _entry_list.Add(bytes_35);
                _entry_list.Add(bytes_34);
            }

            // The 0x40022050 record, "33" only. It has the same WRP layout for WRP2B.
            if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt12 = BitConverter.GetBytes(int.Parse("40022050", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt12);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text42 = "00";
                byte bytes_38 = Convert.ToByte(text42, 16);

                text43 = IOFlasher.Config_Model.WRP2B_END_STM32G0_value;
                text44 = text43;
                ((MainWindow)Application.Current.MainWindow).cbWRP2B_END_STM32G0.Text = text44;
                byte bytes_39 = Convert.ToByte(text44, 16);

                text45 = "00";
                byte bytes_40 = Convert.ToByte(text45, 16);

                text46 = IOFlasher.Config_Model.WRP2B_START_STM32G0_value;
                text47 = text46;
                ((MainWindow)Application.Current.MainWindow).cbWRP2B_STRT_STM32G0.Text = text47;
                byte bytes_41 = Convert.ToByte(text47, 16);

                _entry_list.Add(bytes_41);
                _entry_list.Add(bytes_40);
                _entry_list.Add(bytes_39);
                _entry_list.Add(bytes_38);
            }

            // The 0x40022054 record, "33" only, with PCROP2B_STRT in bits 0–7.
            if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt13 = BitConverter.GetBytes(int.Parse("40022054", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt13);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text48 = "00";
                byte bytes_42 = Convert.ToByte(text48, 16);

                text49 = "00";
                byte bytes_43 = Convert.ToByte(text49, 16);

                text50 = "00";
                byte bytes_44 = Convert.ToByte(text50, 16);

                text51 = IOFlasher.Config_Model.PCROP2B_STRT_STM32G0_value;
                text52 = text51;
                ((MainWindow)Application.Current.MainWindow).cbPCROP2B_STRT_STM32G0.Text = text52;
                byte bytes_45 = Convert.ToByte(text52, 16);

                _entry_list.Add(bytes_45);
                _entry_list.Add(bytes_44);
                _entry_list.Add(bytes_43);
                _entry_list.Add(bytes_42);
            }

            // The 0x40022058 record, "33" only, with PCROP2B_END in bits 0–7.
            if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt14 = BitConverter.GetBytes(int.Parse("40022058", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt14);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text53 = "00";
                byte bytes_46 = Convert.ToByte(text53, 16);

                text54 = "00";
                byte bytes_47 = Convert.ToByte(text54, 16);

                text55 = "00";
                byte bytes_48 = Convert.ToByte(text55, 16);

                text_4 = IOFlasher.Config_Model.PCROP2B_END_STM32G0_value;
                text70 = text_4;
                ((MainWindow)Application.Current.MainWindow).cbPCROP2B_END_STM32G0.Text = text70;
                byte bytes_49 = Convert.ToByte(text70, 16);

                _entry_list.Add(bytes_49);
                _entry_list.Add(bytes_48);
                _entry_list.Add(bytes_47);
                _entry_list.Add(bytes_46);
            }

            // The 0x40022080 record for "31" and "33". Its bytes from the top are 00, SEC_SIZE2,
            // the BOOT_LOCK byte and SEC_SIZE.
            if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
            {
                byte[] check_txt15 = BitConverter.GetBytes(int.Parse("40022080", System.Globalization.NumberStyles.HexNumber));

                _entry_list.AddRange(check_txt15);
                _entry_list.Add(0x04);
                _entry_list.Add(0x00);

                text71 = "00";
                byte bytes_50 = Convert.ToByte(text71, 16);

                // SEC_SIZE2 is taken only for "33". For "31" the byte is written as "00", and its
                // text box is left as it is.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    text72 = IOFlasher.Config_Model.SEC_SIZE2_STM32G0_value;
                    text73 = text72;
                    ((MainWindow)Application.Current.MainWindow).cbSEC_SIZE2_STM32G0.Text = text73;
                }
                else
                {
                    text73 = "00";
                }

                byte bytes_51 = Convert.ToByte(text73, 16);

                string c23 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.SelectedIndex == 0) c23 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.SelectedIndex == 1) c23 = "1";

                // BOOT_LOCK is the top bit of its byte, bit 15 of the word. For example, index 1
                // gives "10000000", which is 0x80. The load reads it at index 16 of the unreversed
                // word.
                text74 = c23 + "0000000";
                string cte2 = Convert.ToInt32(text74, 2).ToString("X");
                text74 = cte2.PadLeft(2, '0');
                byte bytes_52 = Convert.ToByte(text74, 16);

                // SEC_SIZE from Config_Model goes into bits 0–7. It must be a hex byte, or the
                // conversion throws.
                text109 = IOFlasher.Config_Model.SEC_SIZE_STM32G0_value;
                text110 = text109;
                ((MainWindow)Application.Current.MainWindow).cbSEC_SIZE_STM32G0.Text = text110;
                byte bytes_53 = Convert.ToByte(text110, 16);

                // Lowest first: SEC_SIZE, BOOT_LOCK byte, SEC_SIZE2, 00. The text lists this word
                // as "00 SEC_SIZE2 BOOT_LOCK SEC_SIZE".
                _entry_list.Add(bytes_53);
                _entry_list.Add(bytes_52);
                _entry_list.Add(bytes_51);
                _entry_list.Add(bytes_50);
            }
            // The buffer handed out is this copy. _entry_list is cleared just after.
            _entry_list_.AddRange(_entry_list.ToArray());
            _entry_list.Clear();

            // The text lists every written word highest byte first, in the same order as the
            // records. This is the order Load_database_STM32G0 expects when it advances op_count.
            string option_text = "";
            // Eight words, 32 pairs: main, PCROP1A_STRT, PCROP1A_END, WRP1A, WRP1B, PCROP1B_STRT,
            // PCROP1B_END and the BOOT_LOCK/SEC_SIZE word.
            if (IOFlasher.Config_Model.MCUDEVICE == "31")
            {
                option_text = text1.PadLeft(2, '0') + " " + text2.PadLeft(2, '0') + " " + text3.PadLeft(2, '0') + " " + text4.PadLeft(2, '0') + " " +
                        text9.PadLeft(2, '0') + " " + text10.PadLeft(2, '0') + " " + text11.PadLeft(2, '0') + " " + text13.PadLeft(2, '0') + " " +
                        text14.PadLeft(2, '0') + " " + text15.PadLeft(2, '0') + " " + text16.PadLeft(2, '0') + " " + text18.PadLeft(2, '0') + " " +
                        text19.PadLeft(2, '0') + " " + text21.PadLeft(2, '0') + " " + text22.PadLeft(2, '0') + " " + text24.PadLeft(2, '0') + " " +
                        text25.PadLeft(2, '0') + " " + text27.PadLeft(2, '0') + " " + text96.PadLeft(2, '0') + " " + text98.PadLeft(2, '0') + " " +
                        text99.PadLeft(2, '0') + " " + text100.PadLeft(2, '0') + " " + text101.PadLeft(2, '0') + " " + text103.PadLeft(2, '0') + " " +
                        text104.PadLeft(2, '0') + " " + text105.PadLeft(2, '0') + " " + text106.PadLeft(2, '0') + " " + text108.PadLeft(2, '0') + " " +
                        text71.PadLeft(2, '0') + " " + text73.PadLeft(2, '0') + " " + text74.PadLeft(2, '0') + " " + text110.PadLeft(2, '0');
            }
            else if (IOFlasher.Config_Model.MCUDEVICE == "33")
            {

                // Fourteen words: the eight of "31" with the six second-bank words inserted before
                // the BOOT_LOCK/SEC_SIZE word.
                option_text = text1.PadLeft(2, '0') + " " + text2.PadLeft(2, '0') + " " + text3.PadLeft(2, '0') + " " + text4.PadLeft(2, '0') + " " +
                        text9.PadLeft(2, '0') + " " + text10.PadLeft(2, '0') + " " + text11.PadLeft(2, '0') + " " + text13.PadLeft(2, '0') + " " +
                        text14.PadLeft(2, '0') + " " + text15.PadLeft(2, '0') + " " + text16.PadLeft(2, '0') + " " + text18.PadLeft(2, '0') + " " +
                        text19.PadLeft(2, '0') + " " + text21.PadLeft(2, '0') + " " + text22.PadLeft(2, '0') + " " + text24.PadLeft(2, '0') + " " +
                        text25.PadLeft(2, '0') + " " + text27.PadLeft(2, '0') + " " + text96.PadLeft(2, '0') + " " + text98.PadLeft(2, '0') + " " +
                        text99.PadLeft(2, '0') + " " + text100.PadLeft(2, '0') + " " + text101.PadLeft(2, '0') + " " + text103.PadLeft(2, '0') + " " +
                        text104.PadLeft(2, '0') + " " + text105.PadLeft(2, '0') + " " + text106.PadLeft(2, '0') + " " + text108.PadLeft(2, '0') + " " +
                        text28.PadLeft(2, '0') + " " + text29.PadLeft(2, '0') + " " + text30.PadLeft(2, '0') + " " + text32.PadLeft(2, '0') + " " +
                        text33.PadLeft(2, '0') + " " + text34.PadLeft(2, '0') + " " + text35.PadLeft(2, '0') + " " + text_32.PadLeft(2, '0') + " " +
                        text_33.PadLeft(2, '0') + " " + text_35.PadLeft(2, '0') + " " + text_36.PadLeft(2, '0') + " " + text41.PadLeft(2, '0') + " " +
                        text42.PadLeft(2, '0') + " " + text44.PadLeft(2, '0') + " " + text45.PadLeft(2, '0') + " " + text47.PadLeft(2, '0') + " " +
                        text48.PadLeft(2, '0') + " " + text49.PadLeft(2, '0') + " " + text50.PadLeft(2, '0') + " " + text52.PadLeft(2, '0') + " " +
                        text53.PadLeft(2, '0') + " " + text54.PadLeft(2, '0') + " " + text55.PadLeft(2, '0') + " " + text70.PadLeft(2, '0') + " " +
                        text71.PadLeft(2, '0') + " " + text73.PadLeft(2, '0') + " " + text74.PadLeft(2, '0') + " " + text110.PadLeft(2, '0');
            }
            else
            {
                // Three words for any other device: main, WRP1A and WRP1B. This matches the three
                // words the load reads in that case.
                option_text = text1.PadLeft(2, '0') + " " + text2.PadLeft(2, '0') + " " + text3.PadLeft(2, '0') + " " + text4.PadLeft(2, '0') + " " +
                    text19.PadLeft(2, '0') + " " + text21.PadLeft(2, '0') + " " + text22.PadLeft(2, '0') + " " + text24.PadLeft(2, '0') + " " +
                    text25.PadLeft(2, '0') + " " + text27.PadLeft(2, '0') + " " + text96.PadLeft(2, '0') + " " + text98.PadLeft(2, '0');
            }

            ((MainWindow)Application.Current.MainWindow).txtOpt_STM32G0.Text = option_text;
            // The records, from the copy taken above.
            IOFlasher.Config_Model.Option_byte_Buffer = _entry_list_.ToArray();
            // Stored back as the option text, so the next Load_database_STM32G0 parses exactly the
            // words just built. Spaces are stripped there.
            IOFlasher.Config_Model.Option_byte_text_data = ((MainWindow)Application.Current.MainWindow).txtOpt_STM32G0.Text;

            //logs
            ((MainWindow)Application.Current.MainWindow).logupdater = ((MainWindow)Application.Current.MainWindow).txtOpt_STM32G0.Text.ToString();

            DateTime dt = new DateTime();
            // Captured once, so the window line and the file line carry the same time, in the
            // current culture's default format.
            dt = DateTime.Now;

            // When logging is off, the text is still stored in logupdater, but nothing is written.
            if (IOFlasher.Config_Model.logEnable)
            {
                ((MainWindow)Application.Current.MainWindow).AddLine("[ " + dt + " ]     Option Byte Selected Bit  :  " + ((MainWindow)Application.Current.MainWindow).logupdater + "");
                // The same line that was added to the window is appended to the file at
                // logfilepath.
                clsFile.LogWrite("[ " + dt + " ]     Option Byte Selected Bit  :  " + ((MainWindow)Application.Current.MainWindow).logupdater + "", ((MainWindow)Application.Current.MainWindow).logfilepath);
            }
        }
        /// <summary>
        /// Fills the same controls as Load_database_STM32G0, with the same items and device rules,
        /// but selects fixed defaults instead of parsing text. With these selections,
        /// optionByte_Update_STM32G0 on a "31" or "33" device writes the first word as "FF FF FE
        /// AA". It reads no words and keeps no op_count, and it clears all range text boxes,
        /// including SEC_SIZE2.
        /// </summary>
        public static void Load_database_STM32G0_()
        {
            // Any exception ends in the same generic message. Controls handled before the failure
            // keep their new state.
            try
            {
                // A non-hex Def_Flash_size throws here, before any control is touched.
                int Flash_sixze = int.Parse(IOFlasher.Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);
                String Oppdate = IOFlasher.Config_Model.Option_byte_text_data;

                ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.Items.Clear();
                // IRHEN defaults to index 1, so bit 29 is written as 1.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stIRHEN.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.Items.Add("0:Internal resets are propagated as simple pulse on NRST pin");
                    ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.Items.Add("1:Write protection Not Active OR PCROP  Active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbIRHEN_STM32G0.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stIRHEN.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Clear();
                // NRST_MODE defaults to index 3, so bits 28–27 are written as "11".
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stNRST_MODE.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("00: Reserved");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("01: NRST pin as Reset Input only");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("10: NRST pin as standard GPIO");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.Items.Add("11: NRST pin as Bidirectional rese ");
                    ((MainWindow)Application.Current.MainWindow).cbNRST_MODE_STM32G0.SelectedIndex = 3;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stNRST_MODE.Visibility = System.Windows.Visibility.Hidden;
                }
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.Items.Clear();
                
                ((MainWindow)Application.Current.MainWindow).stnBOOT0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.Items.Add("0: nBOOT0=0");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.Items.Add("1: nBOOT0=1");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT0_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.Items.Clear();
                ((MainWindow)Application.Current.MainWindow).stnBOOT1.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.Items.Add("0: nBOOT1=0");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.Items.Add("1: nBOOT1=1");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT1_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.Items.Clear();
               
                ((MainWindow)Application.Current.MainWindow).stnBOOT_SEL.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.Items.Add("0: BOOT0 signal is defined by BOOT0 pin value (legacy mode)");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.Items.Add("1: BOOT0 signal is defined by nBOOT0 option bit ");
                ((MainWindow)Application.Current.MainWindow).cbnBOOT_SEL_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.Items.Clear();
               
                ((MainWindow)Application.Current.MainWindow).stRAM_PARITY_CHECK.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.Items.Add("0: SRAM parity check enable");
                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.Items.Add("1: SRAM parity check disable");
                ((MainWindow)Application.Current.MainWindow).cbRAM_PARITY_CHECK_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.Items.Clear();
                
                // DUAL_BANK and SWAP_BANK default to index 1 for "31" and "33". For other devices
                // the update writes both as 1 anyway.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stDUAL_BANK.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.Items.Add("0: 256 Kbytes/512 Kbytes single-bank Flash memory.");
                    ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.Items.Add("1: 256 Kbytes/512 Kbytes dual-bank Flash memory ");
                    ((MainWindow)Application.Current.MainWindow).cbDUAL_BANK_STM32G0.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stDUAL_BANK.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.Items.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stSWAP_BANK.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.Items.Add("0: Empty check boot configuration on BANK1");
                    ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.Items.Add("1: Empty check boot configuration on BANK2");
                    ((MainWindow)Application.Current.MainWindow).cbSWAP_BANK_STM32G0.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stSWAP_BANK.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.Items.Clear();
               
                ((MainWindow)Application.Current.MainWindow).stWWDG_SW.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.Items.Add("0: Hardware window watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.Items.Add("1: Software window watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWWDG_SW_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.Items.Clear();
               
                ((MainWindow)Application.Current.MainWindow).stIWDG_STDBY.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.Items.Add("0: Independent watchdog counter is frozen in Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.Items.Add("1: Independent watchdog counter is running in Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STDBY_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.Items.Clear();
                
                ((MainWindow)Application.Current.MainWindow).stIWDG_STOP.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.Items.Add("0: Independent watchdog counter is frozen in Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.Items.Add("1: Independent watchdog counter is running in Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbIWDG_STOP_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.Items.Clear();
                
                ((MainWindow)Application.Current.MainWindow).stIDWG_SW.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.Items.Add("0: Hardware independent watchdog");
                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.Items.Add("1: Software independent watchdog");
                ((MainWindow)Application.Current.MainWindow).cbIDWG_SW_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.Items.Clear();
                // nRSTS_SHDW defaults to 1. Together with nRST_STDBY and nRST_STOP it makes the
                // top three bits of the third byte "111".
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    
                    ((MainWindow)Application.Current.MainWindow).stnRSTS_SHDW.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.Items.Add("0: Reset generated when entering the Shutdown mode");
                    ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.Items.Add("1: No reset generated when entering the Shutdown mode");
                    ((MainWindow)Application.Current.MainWindow).cbnRSTS_SHDW_STM32G0.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnRSTS_SHDW.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.Items.Clear();
                
                ((MainWindow)Application.Current.MainWindow).stnRST_STDBYG0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.Items.Add("0: Reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.Items.Add("1: No reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.Items.Clear();
               
                ((MainWindow)Application.Current.MainWindow).stnRST_STOPG0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.Items.Add("1: No reset generated when entering the Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32G0.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Clear();
                // Rising level defaults to index 3 ("11"). gbBOR is shown or hidden together with
                // this row.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stBORR_LEV.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).gbBOR.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("00: BOR rising level 1 with threshold around 2.1 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("01: BOR rising level 2 with threshold around 2.3 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("10: BOR rising level 3 with threshold around 2.6 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.Items.Add("11: BOR rising level 4 with threshold around 2.9 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORR_LEV_STM32G0.SelectedIndex = 3;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBORR_LEV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).gbBOR.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Clear();
                // Falling level defaults to index 3 ("11").
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stBORF_LEV.Visibility = System.Windows.Visibility.Visible;

                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("00: BOR falling level 1 with threshold around 2.0 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("01: BOR falling level 2 with threshold around 2.2 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("10: BOR falling level 3 with threshold around 2.5 V");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.Items.Add("11: BOR falling level 4 with threshold around 2.8 V ");
                    ((MainWindow)Application.Current.MainWindow).cbBORF_LEV_STM32G0.SelectedIndex = 3;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBORF_LEV.Visibility = System.Windows.Visibility.Hidden;

                }

                ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.Items.Clear();
                
                // BOR_EN defaults to index 0. This is the one 0 in the default third byte:
                // "11111110", which is 0xFE.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stBOR_EN.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.Items.Add("0: Configurable brown out reset disabled");
                    ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.Items.Add("1: Configurable brown out reset enabled");
                    ((MainWindow)Application.Current.MainWindow).cbBOR_EN_STM32G0.SelectedIndex = 0;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBOR_EN.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Clear();
               
                ((MainWindow)Application.Current.MainWindow).stRDPG0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Add("0xAA : Level 0, no protection");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Add("Others : Level 1, read protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.Items.Add("0xCC : Level 2, chip protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32G0.SelectedIndex = 0;

                ((MainWindow)Application.Current.MainWindow).cbPCROP1A_STRT_STM32G0.Clear();
                // Only the row visibility is set. The text box was cleared just above, and the
                // update later fills it from Config_Model.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_STRT.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_STRT.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.Items.Clear();
                // PCROP_RDP defaults to index 0, so the update writes bit 31 of the PCROP1A_END
                // word as 0.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stPCROP_RDP.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.Items.Add("0: Not erased by the mass erase on RDP change");
                    ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.Items.Add("1: Erased by the mass erase on RDP change");
                    ((MainWindow)Application.Current.MainWindow).cbPCROP_RDP_STM32G0.SelectedIndex = 0;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP_RDP.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP1A_END_STM32G0.Clear();
                // gbblockJ is set again under the same condition as the PCROP_RDP section, so the
                // result is the same.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_END.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockJ.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1A_END.Visibility = System.Windows.Visibility.Hidden;
                }
                
                ((MainWindow)Application.Current.MainWindow).gbblockM.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).stWRP1A_END.Visibility = System.Windows.Visibility.Visible;
              

                ((MainWindow)Application.Current.MainWindow).gbblockM.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).stWRP1A_STRT.Visibility = System.Windows.Visibility.Visible;
               

                ((MainWindow)Application.Current.MainWindow).stWRP1B_END.Visibility = System.Windows.Visibility.Visible;
               

                ((MainWindow)Application.Current.MainWindow).stWRP1B_STRT.Visibility = System.Windows.Visibility.Visible;
            

                ((MainWindow)Application.Current.MainWindow).cbPCROP1B_STRT_STM32G0.Clear();
                // For other devices this hides gbblockS, as the parsing load does.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_STRT.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockS.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbPCROP1B_END_STM32G0.Clear();
                // As in the parsing load, gbblockV is only ever hidden, here and in the "33"
                // sections below.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_END.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP1B_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP2A_STRT_STM32G0.Clear();
                // The second-bank rows from here on are shown only for "33".
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_STRT.Visibility = System.Windows.Visibility.Visible;
                
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbPCROP2A_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_END.Visibility = System.Windows.Visibility.Visible;
             
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2A_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWRP2A_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_END.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWRP2A_STRT_STM32G0.Clear();
                // WRP2A_STRT shares its word with WRP2A_END, so this row has the same condition.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_STRT.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2A_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbWRP2B_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_END.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbWRP2B_STRT_STM32G0.Clear();
                // WRP2B_STRT shares its word with WRP2B_END.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_STRT.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stWRP2B_STRT.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbPCROP2B_STRT_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_STRT.Visibility = System.Windows.Visibility.Visible;
                  
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_STRT.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbPCROP2B_END_STM32G0.Clear();
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_END.Visibility = System.Windows.Visibility.Visible;
                   
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockV.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stPCROP2B_END.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbSEC_SIZE2_STM32G0.Clear();
                // Unlike the parsing load, this method also clears the SEC_SIZE2 text box.
                // gbblockY is hidden here for "31", but the next two sections show it again.
                if (IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE2.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE2.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.Items.Clear();
                // BOOT_LOCK defaults to index 0, so bit 15 of the 0x40022080 record is written as
                // 0.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stBOOT_LOCK.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.Items.Add("0: Boot based on the pad/option bit configuration");
                    ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.Items.Add("1: Boot forced from Main Flash memory ");
                    ((MainWindow)Application.Current.MainWindow).cbBOOT_LOCK_STM32G0.SelectedIndex = 0;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stBOOT_LOCK.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbSEC_SIZE_STM32G0.Clear();
                // This is the last write to gbblockY, so for "31" and "33" the group ends up
                // visible, and for any other device it ends up hidden.
                if (IOFlasher.Config_Model.MCUDEVICE == "31" || IOFlasher.Config_Model.MCUDEVICE == "33")
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE.Visibility = System.Windows.Visibility.Visible;
                   
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).gbblockY.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stSEC_SIZE.Visibility = System.Windows.Visibility.Hidden;
                }

            }
            catch (Exception e)
            {
                // Only this fixed text is shown; the exception itself is dropped.
                System.Windows.MessageBox.Show("Got an error.....", "Error");
            }
        }
    }
}
