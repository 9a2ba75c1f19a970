/*
 * Turns the option-byte settings for one device family into combo-box choices on the main window,
 * and turns those choices back into bytes. Load_database_STM23F4 parses the hex text held in
 * Config_Model.Option_byte_text_data into bit strings and selects the matching item in each combo
 * box. Load_database_STM23F4_ fills the same boxes with fixed default selections.
 * optionByte_Update_STM32F4 reads the selected indexes back, packs them into bytes and stores both
 * a byte buffer and a hex text in Config_Model. That text is the input the first loader parses, so
 * a save followed by a load round-trips the selections. One of the loaders has to run before an
 * update, because the update only reads SelectedIndex from boxes the loaders have filled. Which
 * panels appear, and which bits are read or written, depends on Config_Model.MCUDEVICE and on the
 * parsed flash size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IOFlasher;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System.Data.SQLite;

namespace SOLVONOR
{
    /// <summary>
    /// Holds only static methods and keeps no fields of its own. All shared state lives in the
    /// static Config_Model settings and in the named controls of the application's MainWindow,
    /// which every method reaches through Application.Current.MainWindow, so these methods have to
    /// run on the UI thread.
    /// </summary>
    class STN32F4
    {
        
        #region LOAD OPTION BYTE DATABASE
        /// <summary>
        /// Rebuilds every option-byte combo box from the stored text. It splits the text into
        /// 32-bit words, reads single bits or bit groups by position, and uses each value as the
        /// SelectedIndex of a two-, three- or four-item box. Needs Config_Model.FLASHSIZE and
        /// Config_Model.Option_byte_text_data to be hex text. Any exception ends the run, shows a
        /// message box and leaves the boxes processed up to that point filled.
        /// </summary>
        public static void Load_database_STM23F4()
        {
            // A single try wraps the whole parse. A bad hex digit, too short a text or a missing
            // second word all land in the same catch below, and no partial result is rolled back.
            try
            {

                // The parsed flash size gates which sector panels appear. Every threshold below is
                // compared against this value in decimal.
                int Size_16bit;
                // FLASHSIZE is read as hexadecimal without a 0x prefix. For example, "100000"
                // gives 1048576, and text that is not hex throws a FormatException and goes to the
                // catch.
                Size_16bit = int.Parse(Config_Model.FLASHSIZE,
                                  System.Globalization.NumberStyles.HexNumber);

                // Gets one entry per 8-hex-digit word of the input, each a 32-character string of
                // '0' and '1' with the most significant bit first.
                List<string> option_bit_data_text = new List<string>();
                // Index of the next word to take from option_bit_data_text. It is incremented
                // after the first read, so the second read further down takes word 1 and not word
                // 0 again.
                int option_byte_data_length = 0;
                // Spaces are stripped so the text written by the update method, such as "0F FF AA
                // ED", becomes the continuous string "0FFFAAED" that the 8-character slicing below
                // expects.
                string large_opt_text = Config_Model.Option_byte_text_data;// used to hold option byte
                large_opt_text = large_opt_text.Replace(" ", "");
                // Slots indexed by bit number, used for the second word (sectors 12 to 23 of the
                // second set of controls).
                string[] option_bit = new string[32];
                // Slots indexed by bit number, used for the first word. Slot 15 later holds the
                // RDP byte as hex text and slot 4 is reused for the BOR pair.
                string[] option_bit_1 = new string[32];


                string large_opt = string.Empty;
                string large_opt_hex = string.Empty;
                int startindex = 0;
                // Number of complete words. Leftover characters beyond a multiple of 8 are
                // ignored. An empty text gives 0 words, so the list stays empty and the first read
                // below throws.
                int nm = large_opt_text.Length / 8;

                // Each pass slices 8 hex digits starting at startindex and appends their 32-bit
                // binary form to the list.
                for (int i = 0; i < nm; i++)
                {
                    var option_opt = large_opt_text.Substring(startindex, 8);
                    for (int sst = 0; sst < option_opt.Length; sst++)
                    {
                        // Takes one hex digit at a time, so each digit maps to exactly four bits,
                        // independent of the others.
                        large_opt_hex = option_opt.Substring(sst, 1);
                        // Converts the digit to its value and then to base-2 text, padded to 4
                        // places. For example, 'A' becomes 10 and then "1010", and '0' becomes "0"
                        // and is padded to "0000". Without the padding the word would be shorter
                        // than 32 characters and the bit positions below would shift.
                        large_opt += Convert.ToString(Convert.ToInt32(large_opt_hex, 16), 2).PadLeft(4, '0');
                    }
                    // Moves to the next 8-digit group.
                    startindex = startindex + 8;
                    // Stores the finished 32-character word in input order, so word 0 comes from
                    // the first 8 hex digits.
                    option_bit_data_text.Add(large_opt);
                    // Cleared so the next word does not inherit this word's bits.
                    large_opt = "";
                }

                // Word 0 holds the first four option bytes: SPRMOD, the sector bits 0 to 13, RDP,
                // and the reset, watchdog, BFB2 and BOR fields.
                string option_bit_data = option_bit_data_text[option_byte_data_length];
                // Advancing here is what lets the later read take the second word.
                option_byte_data_length = option_byte_data_length + 1;
                // The helper's result is indexed below by bit number counted from the least
                // significant end of the word. Position 31 is the top bit of the first hex pair,
                // and positions 8 to 15 hold the third byte. For "0FFFAAED", position 31 is the
                // top bit of 0F (0) and position 0 is the low bit of ED (1).
                option_bit_data = clsCommon.stringReverseString1(option_bit_data);

                ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.Items.Clear();

                // Device code "21" hides the SPRMOD panel and leaves its combo box empty, which
                // the update method matches by writing 0 for that bit. Every other device shows
                // the panel and takes the selection from bit 31.
                if (Config_Model.MCUDEVICE == "21")
                {
                    ((MainWindow)Application.Current.MainWindow).stPWPCB1.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    // Convert.ToInt32 on "0" or "1" gives 0 or 1, which selects the first or
                    // second item added just below. This only works because the items are added in
                    // value order, 0 then 1.
                    option_bit_1[31] = option_bit_data.Substring(31, 1);
                    ((MainWindow)Application.Current.MainWindow).stPWPCB1.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.Items.Add("0: nWPRi bits used for sector i write protection");
                    ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.Items.Add("1: nWPRi bits used for sector i PCROP protection");
                    ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[31]);
                }

                ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.Items.Clear();
                ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.Items.Clear();

                // Bit 30 is shown under one of two panels. Device "23" shows it as the DB1M bank
                // choice, and other devices with a large enough size show it as the nWRP14 sector
                // pair. Both boxes are cleared first, so the one left hidden has no items and a
                // SelectedIndex of -1.
                if (Config_Model.MCUDEVICE == "23")
                {

                    // Bit 30 selects single bank (0) or dual bank (1) for device "23".
                    option_bit_1[30] = option_bit_data.Substring(30, 1);
                    ((MainWindow)Application.Current.MainWindow).stDB1M.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stnWRP14.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.Items.Add("0: Single Bank (Bank1) contiguous addresses Flash memory");
                    ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.Items.Add("1: Dual bank Flash memory mode");
                    ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[30]);

                     
                }
                else if (Size_16bit >= 1441792 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
                {
                    // 1441792 is 0x160000. The same bit 30 is presented as write or PCROP
                    // protection for sectors 14 and 15, and devices "22" and "23" are excluded
                    // from this branch.
                    option_bit_1[30] = option_bit_data.Substring(30, 1);
                    ((MainWindow)Application.Current.MainWindow).stDB1M.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stnWRP14.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 14 and 15");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 14 and 15 ");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[30]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnWRP14.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stDB1M.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.Items.Clear();
                // 1310720 is 0x140000. Bit 29 is shown as sector 13 only for sizes at or above
                // this and only for devices other than "22" and "23". Otherwise the panel is
                // hidden and its cleared box keeps no items.
                if (Size_16bit >= 1310720 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
                {
                    // Bit 29 sets sector 13: 0 shows the first item, 1 the second.
                    option_bit_1[29] = option_bit_data.Substring(29, 1);
                    ((MainWindow)Application.Current.MainWindow).stnWRP13.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[29]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnWRP13.Visibility = System.Windows.Visibility.Hidden;
                }
                ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.Items.Clear();
                // 1179648 is 0x120000. Bit 28 is shown as sector 12 under the same device
                // exclusion as sector 13.
                if (Size_16bit >= 1179648 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
                {
                    // Bit 28 selects the sector 12 item.
                    option_bit_1[28] = option_bit_data.Substring(28, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP12.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[28]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP12.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.Items.Clear();
                // 1048576 is 0x100000. From sector 11 down, the only gate is size, with no device
                // exclusion. For example, FLASHSIZE "100000" parses to exactly 1048576, so sectors
                // 0 to 11 are shown and sectors 12 and 13 are hidden.
                if (Size_16bit >= 1048576)
                {
                    // Bit 27 selects the sector 11 item.
                    option_bit_1[27] = option_bit_data.Substring(27, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP11.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 11");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 11");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[27]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP11.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.Items.Clear();
                // 917504 is 0xE0000. Bit 26 is shown as sector 10 at or above this size.
                if (Size_16bit >= 917504)
                {
                    // Bit 26 selects the sector 10 item.
                    option_bit_1[26] = option_bit_data.Substring(26, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP10.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 10");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 10");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[26]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP10.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.Items.Clear();
                // 786432 is 0xC0000. Bit 25 is shown as sector 9 at or above this size.
                if (Size_16bit >= 786432)
                {
                    // Bit 25 selects the sector 9 item.
                    option_bit_1[25] = option_bit_data.Substring(25, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP9.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 9");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 9");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[25]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP9.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.Items.Clear();
                // 655360 is 0xA0000. Bit 24 is shown as sector 8 at or above this size.
                if (Size_16bit >= 655360)
                {
                    // Bit 24 selects the sector 8 item.
                    option_bit_1[24] = option_bit_data.Substring(24, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP8.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 8");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 8");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[24]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP8.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.Items.Clear();
                // 524288 is 0x80000. Bit 23 is shown as sector 7 at or above this size. For
                // example, size 0x80000 shows sectors 0 to 7 and hides sectors 8 and up.
                if (Size_16bit >= 524288)
                {
                    // Bit 23 selects the sector 7 item.
                    option_bit_1[23] = option_bit_data.Substring(23, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP7.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 7");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 7");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[23]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP7.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.Items.Clear();
                // 393216 is 0x60000. Bit 22 is shown as sector 6 at or above this size.
                if (Size_16bit >= 393216)
                {
                    // Bit 22 selects the sector 6 item.
                    option_bit_1[22] = option_bit_data.Substring(22, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP6.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 6");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 6");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[22]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP6.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.Items.Clear();
                // 262144 is 0x40000. Bit 21 is shown as sector 5 at or above this size.
                if (Size_16bit >= 262144)
                {
                    // Bit 21 selects the sector 5 item.
                    option_bit_1[21] = option_bit_data.Substring(21, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP5.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 5");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 5");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[21]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP5.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.Items.Clear();
                // 131072 is 0x20000. Bit 20 is shown as sector 4 at or above this size. Below it,
                // only sectors 0 to 3 remain visible.
                if (Size_16bit >= 131072)
                {
                    // Bit 20 selects the sector 4 item.
                    option_bit_1[20] = option_bit_data.Substring(20, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP4.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 4");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 4");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[20]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP4.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.Items.Clear();

                // Sectors 3 to 0 have no size or device gate and are always shown. Their
                // selections come from bits 19, 18, 17 and 16 of the first word.
                option_bit_1[19] = option_bit_data.Substring(19, 1);
                ((MainWindow)Application.Current.MainWindow).stnnWRP3.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 3");
                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 3");
                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[19]);

                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.Items.Clear();

                // Bit 18 selects the sector 2 item.
                option_bit_1[18] = option_bit_data.Substring(18, 1);
                ((MainWindow)Application.Current.MainWindow).stnnWRP2.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 2");
                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 2");
                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[18]);

                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.Items.Clear();

                // Bit 17 selects the sector 1 item.
                option_bit_1[17] = option_bit_data.Substring(17, 1);
                ((MainWindow)Application.Current.MainWindow).stnnWRP1.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 1");
                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 1");
                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[17]);

                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.Items.Clear();

                // Bit 16 selects the sector 0 item, the lowest of the per-sector bits in this
                // word.
                option_bit_1[16] = option_bit_data.Substring(16, 1);
                ((MainWindow)Application.Current.MainWindow).stnnWRP0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 0");
                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 0");
                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[16]);

                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Clear();

                // Default index 0 stays selected when the RDP byte matches none of the three known
                // values, so any other byte is shown as the first item.
                int cbRDP_bit_select_5;
                cbRDP_bit_select_5 = 0;
                // Takes bit positions 8 to 15, which is the third byte of the word, with the
                // lowest bit first.
                option_bit_1[15] = option_bit_data.Substring(8, 8);
                // Putting the bits back in most-significant-first order lets Convert.ToInt32(…, 2)
                // read them as a normal binary number.
                option_bit_1[15] = clsCommon.stringReverseString1(option_bit_1[15]);
                // Binary text becomes an uppercase hex string without padding. For example,
                // "10101010" is 170, which becomes "AA". A byte below 0x10 would give a single
                // digit and match none of the three cases.
                option_bit_1[15] = Convert.ToInt32(option_bit_1[15], 2).ToString("X");

                // The three accepted byte values map to the item order added below: AA to 0, 55 to
                // 1, CC to 2. The update method uses the same index-to-byte mapping in reverse.
                if (option_bit_1[15] == "AA") cbRDP_bit_select_5 = 0;
                else if (option_bit_1[15] == "55") cbRDP_bit_select_5 = 1;
                else if (option_bit_1[15] == "CC") cbRDP_bit_select_5 = 2;



                ((MainWindow)Application.Current.MainWindow).stRDP.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Add("0xAA  : Level 0, no protection");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Add("0x55  : Level 1, chip protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Add("0xCC  : Level 2, read protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.SelectedIndex = cbRDP_bit_select_5;

                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.Items.Clear();

                // Bit 7 selects the Standby reset item.
                option_bit_1[7] = option_bit_data.Substring(7, 1);
                ((MainWindow)Application.Current.MainWindow).stnRST_STDBY.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.Items.Add("0 : Reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.Items.Add("1 : No reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[7]);


                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.Items.Clear();

                // Bit 6 selects the Stop reset item.
                option_bit_1[6] = option_bit_data.Substring(6, 1);
                ((MainWindow)Application.Current.MainWindow).stnRST_STOP.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.Items.Add("1: No reset generated");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[6]);

                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.Items.Clear();

                // Bit 5 selects hardware (0) or software (1) watchdog.
                option_bit_1[5] = option_bit_data.Substring(5, 1);
                ((MainWindow)Application.Current.MainWindow).stWDG_SW.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.Items.Add("0: Hardware watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.Items.Add("1: Software watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[5]);

                ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.Items.Clear();
                // Bit 4 is shown as the BFB2 boot choice only for devices "22" and "23". Otherwise
                // the panel is hidden and the update method writes 0 for that bit.
                if (Config_Model.MCUDEVICE == "22" || Config_Model.MCUDEVICE == "23")
                {
                    // Bit 4 is read into slot 4, which is overwritten just below by the BOR pair.
                    // That is harmless because the selection has already been taken from it.
                    option_bit_1[4] = option_bit_data.Substring(4, 1);
                    ((MainWindow)Application.Current.MainWindow).stBFB2.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.Items.Add("0: Boot from Flash memory bank 1 or system memory depending on boot pin state ");
                    ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.Items.Add("1: Boot always from system memory (Dual bank boot mode)");
                    ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.SelectedIndex = Convert.ToInt32(option_bit_1[4]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBFB2.Visibility = System.Windows.Visibility.Hidden;

                }

                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Clear();

                // Starts at 0 so an unmatched pattern selects the first BOR item.
                int cbBOR_bit_select_4;
                cbBOR_bit_select_4 = 0;
                // Takes bits 2 and 3, lowest first.
                option_bit_1[4] = option_bit_data.Substring(2, 2);
                // After reordering, the higher bit comes first. For example, bit 3 = 1 and bit 2 =
                // 0 give "10", which is index 2. Position 3 in the update method's fourth byte
                // pattern is written from the same index.
                option_bit_1[4] = clsCommon.stringReverseString1(option_bit_1[4]);

                // Each two-bit pattern maps to the index of the same pattern in the item list
                // below: 00 to 0, 01 to 1, 10 to 2, 11 to 3.
                if (option_bit_1[4] == "00") cbBOR_bit_select_4 = 0;
                else if (option_bit_1[4] == "01") cbBOR_bit_select_4 = 1;
                else if (option_bit_1[4] == "10") cbBOR_bit_select_4 = 2;
                else if (option_bit_1[4] == "11") cbBOR_bit_select_4 = 3;


                ((MainWindow)Application.Current.MainWindow).stBOR_LEV.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("00: BOR Level 3 (VBOR3)");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("01: BOR Level 2 (VBOR2)");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("10: BOR Level 1 (VBOR1)");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("11: BOR off");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.SelectedIndex = cbBOR_bit_select_4;

                // Declared but not read anywhere in the method.
                string option_HEX = "0x01";
                // Stays empty unless a second word exists. Every Substring on it then throws, so a
                // device whose size reaches 2097152 needs a two-word text to load without the
                // error box.
                string option_byte_data1 = "";

                // The test succeeds when the list holds at least two words, because
                // option_byte_data_length is 1 here.
                if (option_bit_data_text.Count >= option_byte_data_length + 1)
                {
                    // Word 1 carries the second set of sector bits, written by the update method's
                    // second record for devices "22" and "23".
                    option_byte_data1 = option_bit_data_text[option_byte_data_length];
                    option_byte_data_length = option_byte_data_length + 1;
                    // Same bit-number indexing as word 0, so positions 16 to 27 map to the sector
                    // boxes below.
                    option_byte_data1 = clsCommon.stringReverseString1(option_byte_data1);
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.Items.Clear();
                // 2097152 is 0x200000. Bits 27 to 24 of the second word set sectors 23 to 20, and
                // each is shown only at or above this size.
                if (Size_16bit >= 2097152)
                {
                    // Bit 27 of the second word selects the sector 23 item.
                    option_bit[27] = option_byte_data1.Substring(27, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP23.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 23");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 23");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[27]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP23.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.Items.Clear();
                // Same gate as sector 23. Bit 26 sets sector 22.
                if (Size_16bit >= 2097152)
                {
                    // Bit 26 of the second word selects the sector 22 item.
                    option_bit[26] = option_byte_data1.Substring(26, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP22.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 22");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 22");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[26]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP22.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.Items.Clear();
                // Same gate. Bit 25 sets sector 21.
                if (Size_16bit >= 2097152)
                {
                    // Bit 25 of the second word selects the sector 21 item.
                    option_bit[25] = option_byte_data1.Substring(25, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP21.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 21");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 21");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[25]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP21.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.Items.Clear();
                // Same gate. Bit 24 sets sector 20, the lowest sector bit of this group.
                if (Size_16bit >= 2097152)
                {
                    // Bit 24 of the second word selects the sector 20 item.
                    option_bit[24] = option_byte_data1.Substring(24, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP20.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 20");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 20");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[24]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP20.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.Items.Clear();
                // The combined condition holds exactly when the size is at least 2097152, because
                // any such value also exceeds 1048576. Bits 23 to 16 of the second word then set
                // the sector 19 to 12 boxes of the second set.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 23 of the second word selects the sector 19 item.
                    option_bit[23] = option_byte_data1.Substring(23, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP19.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 19");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 19");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[23]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP19.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.Items.Clear();
                // Same gate. Bit 22 sets sector 18.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 22 selects the sector 18 item.
                    option_bit[22] = option_byte_data1.Substring(22, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP18.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 18");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 18");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[22]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP18.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.Items.Clear();
                // Same gate. Bit 21 sets sector 17.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 21 selects the sector 17 item.
                    option_bit[21] = option_byte_data1.Substring(21, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP17.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 17");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 17");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[21]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP17.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.Items.Clear();
                // Same gate. Bit 20 sets sector 16.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 20 selects the sector 16 item.
                    option_bit[20] = option_byte_data1.Substring(20, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP16.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 16");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 16");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[20]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP16.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.Items.Clear();
                // Same gate. Bit 19 sets sector 15.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 19 selects the sector 15 item.
                    option_bit[19] = option_byte_data1.Substring(19, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP15.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 15");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 15");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[19]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP15.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.Items.Clear();
                // Same gate. Bit 18 sets the second-set sector 14 box, which is a different
                // control from the bit-30 nWRP14 box of the first word.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 18 selects the second-set sector 14 item.
                    option_bit[18] = option_byte_data1.Substring(18, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_14.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 14");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 14");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[18]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_14.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.Items.Clear();
                // Same gate. Bit 17 sets the second-set sector 13 box, which is separate from the
                // first word's bit 29.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 17 selects the second-set sector 13 item.
                    option_bit[17] = option_byte_data1.Substring(17, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_13.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[17]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_13.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.Items.Clear();
                // Same gate. Bit 16 sets the second-set sector 12 box, which is separate from the
                // first word's bit 28.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    // Bit 16 selects the second-set sector 12 item.
                    option_bit[16] = option_byte_data1.Substring(16, 1);
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_12.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.SelectedIndex = Convert.ToInt32(option_bit[16]);
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_12.Visibility = System.Windows.Visibility.Hidden;

                }
            }
            catch (System.Exception)
            {
                // Every failure, whether bad hex, a missing word or a short string, ends here with
                // the same generic text. The exception detail is discarded.
                MessageBox.Show("Got an error.....", "Error");

            }
        }


        #endregion
        #region OPTION BYTE UPDATE
        /// <summary>
        /// Reads the current combo-box selections and builds the option-byte buffer and its hex
        /// text. The buffer always holds a header record of address (4 bytes), length (2 bytes) and
        /// four data bytes. Devices "22" and "23" get a second record with the same layout. Both
        /// results are stored in Config_Model, and the text is also shown in txtOpt_STM32F4.
        /// </summary>
        public static void optionByte_Update_STM32F4()
        {

            // Hex text of the first byte, built from SPRMOD, the bit-30 choice and sectors 13 to
            // 8. It is the first pair in the output text.
            string option_byte1 = "";
            string option_byte2 = "";
            string option_byte3 = "";
            string option_byte4 = "";
            // option_byte5 to option_byte_8 stay empty unless the device is "22" or "23". The
            // output text then ends in four separators with nothing between them.
            string option_byte5 = "";
            string option_byte6 = "";
            string option_byte7 = "";
            string option_byte_8 = "";
            int option_byte_count = 0;

            // Working buffer. Its first six bytes are the address and the length placeholder,
            // patched after the data bytes are appended.
            List<byte> Oby = new List<byte>();
            // Receives a copy of the finished buffer so Oby can be cleared afterwards.
            List<byte> Oby2 = new List<byte>();
            int themessage = 0;
            // Set at the start, before any encoding runs, so it is true even if a later conversion
            // throws.
            Config_Model.Check_Save = true;

            // The configured address is parsed as hex and split into four bytes in the machine's
            // byte order, which is little-endian on usual Windows hosts. These become buffer
            // positions 0 to 3.
            byte[] INTToByteArray = BitConverter.GetBytes(int.Parse(Config_Model.OPTIONBYTEADDRESS,
                                System.Globalization.NumberStyles.HexNumber));
            // This method gates bits on Def_Flash_size, while the loaders gate the panels on
            // FLASHSIZE. A bit is read from a box only when this value reaches that bit's
            // threshold.
            int Size_16bit = int.Parse(Config_Model.Def_Flash_size,
                                 System.Globalization.NumberStyles.HexNumber);


            Oby.AddRange(INTToByteArray);
            // Two zero bytes reserve buffer positions 4 and 5 for the length, which is written
            // once the data bytes are known.
            byte[] bytearray = new byte[2] { 0, 0 };
            Oby.AddRange(bytearray);


            // Top bit of the first byte. It stays 0 unless a combo box selection says otherwise.
            string ssp = "0";//bit 11 spr
            #region bit_11
            // Device "21" never reads the SPRMOD box, matching the loaders, which hide it and
            // leave it empty for that device.
            if (Config_Model.MCUDEVICE == "21")
            {
                ssp = "0";
            }
            else
            {
                // A SelectedIndex of -1, meaning nothing selected, matches neither test, so the
                // bit keeps its default "0". The same holds for every paired test in this method.
                if (((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.SelectedIndex == 0) ssp = "0";
                if (((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.SelectedIndex == 1) ssp = "1";

            }
            #endregion

            // Second bit of the first byte. It is shared by two combo boxes, and which one is read
            // depends on the device and size.
            string sDB1M = "0";//bit 10
            #region bit_10
            // Device "23" reads the bank-mode box. Otherwise a size at or above 1441792 reads the
            // sector-14/15 box. For device "22" that box was cleared and left empty by the
            // loaders, so its index is -1 and the bit stays "0".
            if (Config_Model.MCUDEVICE == "23")
            {
                if (((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.SelectedIndex == 0) sDB1M = "0";
                if (((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.SelectedIndex == 1) sDB1M = "1";
            }
            else if (Size_16bit >= 1441792)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.SelectedIndex == 0) sDB1M = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.SelectedIndex == 1) sDB1M = "1";
            }
            else
            {
                sDB1M = "0";
            }

            #endregion

            string snWRP13 = "0";//bit 9
            #region bit_9
            // Sector 13 is read only under the same size and device conditions the loaders use to
            // show it. In every other case the bit is forced to 0.
            if (Size_16bit >= 1310720 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.SelectedIndex == 0) snWRP13 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.SelectedIndex == 1) snWRP13 = "1";

            }
            else
            {
                snWRP13 = "0";
            }

            #endregion

            string snWRP12 = "0";//bit_8
            #region bit_8
            // Sector 12 follows the loaders' 1179648 gate and the exclusion of devices "22" and
            // "23".
            if (Size_16bit >= 1179648 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.SelectedIndex == 0) snWRP12 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.SelectedIndex == 1) snWRP12 = "1";

            }
            else
            {
                snWRP12 = "0";
            }
            #endregion


            string snWRP11 = "0";//bit 7
            #region bit_7
            // From sector 11 down, only the size gate applies, matching the loaders.
            if (Size_16bit >= 1048576)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.SelectedIndex == 0) snWRP11 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.SelectedIndex == 1) snWRP11 = "1";

            }
            else
            {
                snWRP11 = "0";
            }
            #endregion

            string snWRP10 = "0";//bit_6
            #region bit_6
            // 917504 gate for sector 10.
            if (Size_16bit >= 917504)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.SelectedIndex == 0) snWRP10 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.SelectedIndex == 1) snWRP10 = "1";

            }
            else
            {
                snWRP10 = "0";
            }

            #endregion


            string snWRP9 = "0";// bit_5
            #region bit_5
            // 786432 gate for sector 9.
            if (Size_16bit >= 786432)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.SelectedIndex == 0) snWRP9 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.SelectedIndex == 1) snWRP9 = "1";

            }
            else
            {
                snWRP9 = "0";
            }
            #endregion

            string snWRP8 = "0";// bit_4
            #region bit_4
            // 655360 gate for sector 8, the lowest bit of the first byte.
            if (Size_16bit >= 655360)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.SelectedIndex == 0) snWRP8 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.SelectedIndex == 1) snWRP8 = "1";

            }
            else
            {
                snWRP8 = "0";
            }
            #endregion


            // Concatenates the bits most significant first: SPRMOD, bit 30, then sectors 13 to 8.
            // For example, with a 0x100000 size and sectors 11 to 8 set to 1, the result is
            // "00001111".
            option_byte1 = ssp + sDB1M + snWRP13 + snWRP12 + snWRP11 + snWRP10 + snWRP9 + snWRP8;
            // The base-2 text is parsed and rewritten as uppercase hex, for example "00001111"
            // gives 15 and then "F".
            string hexDec = Convert.ToInt32(option_byte1, 2).ToString("X");
            // Padding to two digits keeps every byte two characters wide. The loader reads 8 hex
            // digits per word and would misalign on a one-digit byte. For example, "F" becomes
            // "0F".
            option_byte1 = hexDec.PadLeft(2, '0');
            // Hex pair to the byte appended last of the four, because the buffer stores the word
            // low byte first.
            byte by_option_byte_1 = Convert.ToByte(option_byte1, 16);





            // 524288 gate for sector 7, the top bit of the second byte.
            string snWRP7 = "0";//bit_3
            #region bit_3
            if (Size_16bit >= 524288)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.SelectedIndex == 0) snWRP7 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.SelectedIndex == 1) snWRP7 = "1";

            }
            else
            {
                snWRP7 = "0";
            }
            #endregion

            string snWRP6 = "0";// bit_2
            #region bit_2
            // 393216 gate for sector 6.
            if (Size_16bit >= 393216)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.SelectedIndex == 0) snWRP6 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.SelectedIndex == 1) snWRP6 = "1";

            }
            else
            {
                snWRP6 = "0";
            }
            #endregion


            string snWRP5 = "0";// bit_1
            #region bit_1
            // 262144 gate for sector 5.
            if (Size_16bit >= 262144)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.SelectedIndex == 0) snWRP5 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.SelectedIndex == 1) snWRP5 = "1";

            }
            else
            {
                snWRP5 = "0";
            }
            #endregion


            string snWRP4 = "0";// bit_0
            #region bit_0
            // This compare value is decimal 20000, lower than the loaders' 131072 for sector 4.
            // When the loader hid the panel its box was cleared, so the index is -1 and the bit
            // stays "0".
            if (Size_16bit >= 20000)
            {
                if (((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.SelectedIndex == 0) snWRP4 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.SelectedIndex == 1) snWRP4 = "1";

            }
            else
            {
                snWRP4 = "0";
            }
            #endregion

            // Sectors 3 to 0 are read unconditionally, as the loaders always show them.
            string snWRP3 = "0";// bit_0
            #region bit_0

            // Sector 3 index 0 or 1 becomes bit "0" or "1".
            if (((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.SelectedIndex == 0) snWRP3 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.SelectedIndex == 1) snWRP3 = "1";

            #endregion

            string snWRP2 = "0";// bit_0
            #region bit_0
            // Sector 2 index 0 or 1 becomes bit "0" or "1".
            if (((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.SelectedIndex == 0) snWRP2 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.SelectedIndex == 1) snWRP2 = "1";

            #endregion

            string snWRP1 = "0";// bit_0
            #region bit_0
            // Sector 1 index 0 or 1 becomes bit "0" or "1".
            if (((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.SelectedIndex == 0) snWRP1 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.SelectedIndex == 1) snWRP1 = "1";

            #endregion

            string snWRP0 = "0";// bit_0
            #region bit_0
            // Sector 0 index 0 or 1 becomes bit "0" or "1".
            if (((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.SelectedIndex == 0) snWRP0 = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.SelectedIndex == 1) snWRP0 = "1";

            #endregion

            // Sectors 7 to 0, most significant first. With all eight set to 1 this gives
            // "11111111", which becomes "FF".
            option_byte2 = snWRP7 + snWRP6 + snWRP5 + snWRP4 + snWRP3 + snWRP2 + snWRP1 + snWRP0;
            // Same binary-to-hex step as the first byte, for example "00000011" gives 3 and then
            // "3".
            string hexDec1 = Convert.ToInt32(option_byte2, 2).ToString("X");
            // Pads to two digits, for example "3" becomes "03".
            option_byte2 = hexDec1.PadLeft(2, '0');
            byte by_option_byte_2 = Convert.ToByte(option_byte2, 16);


            // Default "00" is written if no RDP item is selected, which is a byte the loader does
            // not map to any item.
            string cbRDP = "00";//bit_7_8
            #region bit_7_8
            // Index to byte: 0 gives AA, 1 gives 55, 2 gives CC, the reverse of the loader's
            // mapping. The value is used directly as hex with no bit packing.
            if (((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.SelectedIndex == 0) cbRDP = "AA";
            if (((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.SelectedIndex == 1) cbRDP = "55";
            if (((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.SelectedIndex == 2) cbRDP = "CC";

            option_byte3 = cbRDP;

            // Parses the two hex characters into the byte, for example "AA" becomes 0xAA.
            byte by_option_byte_3 = Convert.ToByte(option_byte3, 16);
            #endregion



            // Bit 7 of the fourth byte.
            string cbnRST_STDBY = "0";// bit_7
            #region bit_7
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.SelectedIndex == 0) cbnRST_STDBY = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.SelectedIndex == 1) cbnRST_STDBY = "1";

            #endregion


            // Bit 6 of the fourth byte.
            string cbnRST_STOP = "0";// bit_6
            #region bit_6
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.SelectedIndex == 0) cbnRST_STOP = "0";
            if (((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.SelectedIndex == 1) cbnRST_STOP = "1";

            #endregion


            // Bit 5 of the fourth byte.
            string cbWDG_SW = "0";//bit_5
            #region bit_5
            if (((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.SelectedIndex == 0) cbWDG_SW = "0";
            if (((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.SelectedIndex == 1) cbWDG_SW = "1";

            #endregion

            // Bit 4 of the fourth byte, although the trailing comment says bit_5. Its position
            // comes from the concatenation order below.
            string cbBFB2 = "0";//bit_5
            #region bit_5
            // Only devices "22" and "23" read the BFB2 box, as only they show it. Every other
            // device writes 0.
            if (Config_Model.MCUDEVICE == "22" || Config_Model.MCUDEVICE == "23")
            {
                if (((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.SelectedIndex == 0) cbBFB2 = "0";
                if (((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.SelectedIndex == 1) cbBFB2 = "1";
            }
            else
            {
                cbBFB2 = "0";
            }

            #endregion


            // The two bits at positions 3 and 2 are copied as text straight from the item index,
            // matching the patterns shown in the BOR item labels.
            string cbBOR_LEV = "00";//bit_3_2
            #region bit_3_2
            // Index 0 to 3 becomes "00", "01", "10" or "11". Index -1 leaves "00".
            if (((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.SelectedIndex == 0) cbBOR_LEV = "00";
            if (((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.SelectedIndex == 1) cbBOR_LEV = "01";
            if (((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.SelectedIndex == 2) cbBOR_LEV = "10";
            if (((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.SelectedIndex == 3) cbBOR_LEV = "11";

            #endregion


            // The lowest two bits are always written as "01" and are not taken from any control.
            string last_two_bit = "01"; // last_bit_1_0
            #region last_bit_1_0



            // Eight bits, most significant first. With defaults (Standby 1, Stop 1, software
            // watchdog 1, BFB2 0, BOR "11") this gives "11101101". The pad call changes nothing
            // here, because "01" is already two characters.
            option_byte4 = cbnRST_STDBY + cbnRST_STOP + cbWDG_SW + cbBFB2 + cbBOR_LEV + last_two_bit.PadLeft(2, '0');
            // "11101101" gives 237 and then "ED".
            string hexDec3 = Convert.ToInt32(option_byte4, 2).ToString("X");
            option_byte4 = hexDec3.PadLeft(2, '0');
            // Hex pair to the lowest byte of the word, which is appended first.
            byte by_option_byte_4 = Convert.ToByte(option_byte4, 16);

            // The bytes are appended lowest first: fourth, third, second, then first. With text
            // "0F FF AA ED" the buffer receives ED AA FF 0F, so the word lands in little-endian
            // order after the header.
            Oby.Add(by_option_byte_4);
            Oby.Add(by_option_byte_3);
            Oby.Add(by_option_byte_2);
            Oby.Add(by_option_byte_1);

            #endregion
            // Counts the data bytes after the six-byte header. At this point the buffer holds 4 +
            // 2 + 4 = 10 bytes, so the result is 4.
            themessage = Oby.Count - 6;
            // The count is turned into text and parsed back as hex, so 4 becomes "4" and then 4.
            // GetBytes on the short gives the two bytes 04 00.
            byte[] bSize = BitConverter.GetBytes(Convert.ToInt16(themessage.ToString(), 16));
            // Patches the reserved length slots at positions 4 and 5, low byte first.
            Oby[4] = bSize[0];
            Oby[5] = bSize[1];

            // Devices "22" and "23" get a second record holding the second-set sector bits. All
            // other devices end with the ten-byte buffer.
            if (Config_Model.MCUDEVICE == "22" || Config_Model.MCUDEVICE == "23")
            {
                // The top four bits of the fifth byte are constant zeros.
                string snBank2_bit7 = "0";
                snBank2_bit7 = "0";
                string snBank2_bit6 = "0";
                snBank2_bit6 = "0";
                string snBank2_bit5 = "0";
                // Reassigning these variables cannot change the first byte, which was already
                // converted and appended above.
                snWRP13 = "0";
                string snBank2_bit4 = "0";
                snWRP12 = "0";
                // Bit 3 of the fifth byte, for sector 23.
                string snWRP23 = "0";//bit_3_bank2
                #region bit_3_bank2
                // 2097152 gate for sector 23, matching the loader.
                if (Size_16bit >= 2097152)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.SelectedIndex == 0) snWRP23 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.SelectedIndex == 1) snWRP23 = "1";
                }
                else
                {
                    snWRP23 = "0";
                }
                #endregion

                // Bit 2 of the fifth byte, for sector 22.
                string snWRP22 = "0";//bit_2_bank2
                #region bit_2_bank2
                // 2097152 gate for sector 22.
                if (Size_16bit >= 2097152)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.SelectedIndex == 0) snWRP22 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.SelectedIndex == 1) snWRP22 = "1";
                }
                else
                {
                    snWRP22 = "0";
                }
                #endregion

                // Bit 1 of the fifth byte, for sector 21.
                string snWRP21 = "0";//bit_1_bank2
                #region bit_1_bank2
                // 2097152 gate for sector 21.
                if (Size_16bit >= 2097152)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.SelectedIndex == 0) snWRP21 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.SelectedIndex == 1) snWRP21 = "1";
                }
                else
                {
                    snWRP21 = "0";
                }
                #endregion

                // Bit 0 of the fifth byte, for sector 20.
                string snWRP20 = "0";//bit_0_bank2
                #region bit_0_bank2
                // Sector 20 uses a 655360 gate here, while the loader shows it only from 2097152.
                // Below that the loader cleared the box, so its index is -1 and the bit stays "0".
                if (Size_16bit >= 655360)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.SelectedIndex == 0) snWRP20 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.SelectedIndex == 1) snWRP20 = "1";
                }
                else
                {
                    snWRP20 = "0";
                }

                #endregion

                // Four zeros then sectors 23 to 20. With all four set to 1 this gives "00001111",
                // which becomes "0F". In the loaded second word these land on bits 27 to 24.
                option_byte5 = snBank2_bit7 + snBank2_bit6 + snBank2_bit5 + snBank2_bit4 + snWRP23 + snWRP22 + snWRP21 + snWRP20;
                // Binary text to unpadded hex, for example "00001111" gives 15 and then "F".
                string hexDec5 = Convert.ToInt32(option_byte5, 2).ToString("X");
                // Padding keeps the fifth pair two characters wide in the output text, for example
                // "F" becomes "0F".
                option_byte5 = hexDec5.PadLeft(2, '0');
                byte by_option_byte_5 = Convert.ToByte(option_byte5, 16);



                // Top bit of the sixth byte, for sector 19.
                string snWRP19 = "0";//bit_3_bank2
                #region bit_10_bank2
                // The combined test holds exactly when the size is at least 2097152. The same
                // holds for sectors 18 to 12 below.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.SelectedIndex == 0) snWRP19 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.SelectedIndex == 1) snWRP19 = "1";
                }
                else
                {
                    snWRP19 = "0";
                }
                #endregion

                string snWRP18 = "0";//bit_9_bank2
                #region bit_9_bank2
                // Sector 18, second bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.SelectedIndex == 0) snWRP18 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.SelectedIndex == 1) snWRP18 = "1";
                }
                else
                {
                    snWRP18 = "0";
                }
                #endregion

                string snWRP17 = "0";//bit_8_bank2
                #region bit_8_bank2
                // Sector 17, third bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.SelectedIndex == 0) snWRP17 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.SelectedIndex == 1) snWRP17 = "1";
                }
                else
                {
                    snWRP17 = "0";
                }

                #endregion

                string snWRP16 = "0";//bit_7_bank2
                #region bit_7_bank2
                // Sector 16, fourth bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.SelectedIndex == 0) snWRP16 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.SelectedIndex == 1) snWRP16 = "1";
                }
                else
                {
                    snWRP16 = "0";
                }

                #endregion

                string snWRP15 = "0";//bit_6_bank2
                #region bit_6_bank2
                // Sector 15, fifth bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.SelectedIndex == 0) snWRP15 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.SelectedIndex == 1) snWRP15 = "1";
                }
                else
                {
                    snWRP15 = "0";
                }

                #endregion

                string snWRP_14 = "0";//bit_5_bank2
                #region bit_5_bank2
                // Second-set sector 14, sixth bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.SelectedIndex == 0) snWRP_14 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.SelectedIndex == 1) snWRP_14 = "1";
                }
                else
                {
                    snWRP_14 = "0";
                }


                #endregion

                string snWRP_13 = "0";//bit_4_bank2
                #region bit_4_bank2
                // Second-set sector 13, seventh bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.SelectedIndex == 0) snWRP_13 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.SelectedIndex == 1) snWRP_13 = "1";
                }
                else
                {
                    snWRP_13 = "0";
                }

                #endregion

                string snWRP_12 = "0";//bit_3_bank2
                #region bit_3_bank2
                // Second-set sector 12, lowest bit of the sixth byte.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.SelectedIndex == 0) snWRP_12 = "0";
                    if (((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.SelectedIndex == 1) snWRP_12 = "1";
                }
                else
                {
                    snWRP_12 = "0";
                }

                // Sectors 19 to 12, most significant first. In the loaded second word these land
                // on bits 23 to 16, which the loader reads back into the same boxes.
                option_byte6 = snWRP19 + snWRP18 + snWRP17 + snWRP16 + snWRP15 + snWRP_14 + snWRP_13 + snWRP_12;
                // Binary text to unpadded hex, for example "11111111" gives 255 and then "FF".
                string hexDec6 = Convert.ToInt32(option_byte6, 2).ToString("X");
                // Pads to two digits so the sixth pair keeps the 8-digit word aligned.
                option_byte6 = hexDec6.PadLeft(2, '0');
                byte by_option_byte_6 = Convert.ToByte(option_byte6, 16);

                #endregion
                // Every bit of the seventh byte is a constant zero. No control feeds it.
                string snWRP_7 = "0";// bit_3
                snWRP_7 = "0";
                string snWRP_6 = "0";// bit_2
                snWRP_6 = "0";
                string snWRP_5 = "0";// bit_1
                snWRP_5 = "0";
                string snWRP_4 = "0";// bit_0
                snWRP_4 = "0";
                string snWRP_3 = "0";// bit_0
                snWRP_3 = "0";
                string snWRP_2 = "0";// bit_0
                snWRP_2 = "0";
                string snWRP_1 = "0";// bit_0
                snWRP_1 = "0";
                string snWRP_0 = "0";// bit_0
                snWRP_0 = "0";


                // Eight zeros give "00000000".
                option_byte7 = snWRP_7 + snWRP_6 + snWRP_5 + snWRP_4 + snWRP_3 + snWRP_2 + snWRP_1 + snWRP_0;
                // "00000000" parses to 0, giving "0".
                string hexDec7 = Convert.ToInt32(option_byte7, 2).ToString("X");
                // Padding gives "00", so the seventh pair still takes two characters.
                option_byte7 = hexDec7.PadLeft(2, '0');
                byte by_option_byte_7 = Convert.ToByte(option_byte7, 16);


                // Every bit of the eighth byte is also a constant zero, even though the names
                // repeat those of the fourth byte's fields.
                string cbnRST_STDBY1 = "0";// bit_7
                cbnRST_STDBY1 = "0";
                string cbnRST_STOP1 = "0";// bit_6
                cbnRST_STOP1 = "0";
                string cbWDG_SW1 = "0";//bit_5
                cbWDG_SW1 = "0";
                string cbBFB21 = "0";//bit_4
                cbBFB21 = "0";
                string cbBOR_LEV1 = "0";//bit_3
                cbBOR_LEV1 = "0";
                string cbBOR_LEV2 = "0";//bit_2
                cbBOR_LEV2 = "0";
                string last_bit_1 = "0";//bit_1
                last_bit_1 = "0";
                string last_bit_0 = "0";//bit_0
                last_bit_0 = "0";



                // Eight zeros, giving the byte 0x00 and the text "00" after padding.
                option_byte_8 = cbnRST_STDBY1 + cbnRST_STOP1 + cbWDG_SW1 + cbBFB21 + cbBOR_LEV1 + cbBOR_LEV2 + last_bit_1 + last_bit_0;
                string hexDec8 = Convert.ToInt32(option_byte_8, 2).ToString("X");
                option_byte_8 = hexDec8.PadLeft(2, '0');
                byte by_option_byte_8 = Convert.ToByte(option_byte_8, 16);




                // The second record's address is a fixed hex constant rather than a Config_Model
                // value. It is split into four bytes in machine order, like the first address.
                byte[] bOPTKEY = BitConverter.GetBytes(int.Parse("40023C18", System.Globalization.NumberStyles.HexNumber));

                // The second record uses the same layout as the first: address, two-byte length,
                // data.
                Oby.AddRange(bOPTKEY);
                // The length is written directly as 04 00 rather than computed, because this
                // record always carries four data bytes.
                Oby.Add(Convert.ToByte(4));
                Oby.Add(Convert.ToByte(0));
                // As with the first record, the lowest byte goes first: eighth, seventh, sixth,
                // fifth. Text "0F FF 00 00" for bytes five to eight becomes 00 00 FF 0F in the
                // buffer.
                Oby.Add(by_option_byte_8);
                Oby.Add(by_option_byte_7);
                Oby.Add(by_option_byte_6);
                Oby.Add(by_option_byte_5);
            }
            // Copies the finished bytes into Oby2 before Oby is emptied.
            Oby2.AddRange(Oby.ToArray());
            // Oby is cleared after its contents have been copied into Oby2, so the stored buffer
            // comes from Oby2.
            Oby.Clear();

            ((MainWindow)Application.Current.MainWindow).txtOpt_STM32F4.Text = option_byte1 + " " + option_byte2 + " " + option_byte3 + " " + option_byte4 + " " + option_byte5 + " " + option_byte6 + " " + option_byte7 + " " + option_byte_8;

            // Stores the buffer that other parts of the program read from Config_Model. Its length
            // is 10 bytes, or 20 for devices "22" and "23".
            Config_Model.Option_byte_Buffer = Oby2.ToArray();
            // Taking the stored text from the text box feeds it to Load_database_STM23F4 on the
            // next load. There the spaces are stripped and one word ("0FFFAAED") or two words come
            // back out, reproducing the same selections.
            Config_Model.Option_byte_text_data = ((MainWindow)Application.Current.MainWindow).txtOpt_STM32F4.Text;
            // Captures the current local time for the log prefix.
            DateTime thetime;
            ((MainWindow)Application.Current.MainWindow).logupdater = ((MainWindow)Application.Current.MainWindow).txtOpt_STM32F4.Text.ToString();
            thetime = new DateTime();
            thetime = DateTime.Now;
            // Logging is optional. When enabled, the same line goes to the window's log view and
            // to the log file path held by the main window.
            if (Config_Model.logEnable)
            {
                ((MainWindow)Application.Current.MainWindow).AddLine("[ " + thetime + " ]     " + "Option Byte Selected Bit  :  " + ((MainWindow)Application.Current.MainWindow).logupdater);
                // The file entry repeats the on-screen line: time in brackets, a label, then the
                // hex text.
                IOFlasher.Common.clsFile.LogWrite("[ " + thetime + " ]     " + "Option Byte Selected Bit  :  " + ((MainWindow)Application.Current.MainWindow).logupdater, ((MainWindow)Application.Current.MainWindow).logfilepath);
            }
        }
        /// <summary>
        /// Fills every option-byte box with fixed defaults instead of parsing stored text. It uses
        /// the same device and size rules as Load_database_STM23F4 for showing or hiding each
        /// panel. Defaults are index 1 for every sector bit and for Standby, Stop and watchdog,
        /// index 0 for SPRMOD, bank mode, RDP and BFB2, and index 3 for BOR. Any exception shows
        /// the same generic error box.
        /// </summary>
        public static void Load_database_STM23F4_()
        {
            // Only the hex size parse and the control updates can fail here, since no option text
            // is parsed.
            try
            {

                int Size_16bit;
                // Same hex parse as the other loader. For example, "200000" gives 2097152, which
                // shows every sector panel.
                Size_16bit = int.Parse(Config_Model.FLASHSIZE,
                                  System.Globalization.NumberStyles.HexNumber);

                ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.Items.Clear();

                // Device "21" hides the SPRMOD panel and leaves its box empty. Others get the two
                // items with index 0 selected.
                if (Config_Model.MCUDEVICE == "21")
                {
                    ((MainWindow)Application.Current.MainWindow).stPWPCB1.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stPWPCB1.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.Items.Add("0: nWPRi bits used for sector i write protection");
                    ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.Items.Add("1: nWPRi bits used for sector i PCROP protection");
                    ((MainWindow)Application.Current.MainWindow).cbSPRMOD_STM32F4.SelectedIndex = 0;
                }

                ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.Items.Clear();
                ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.Items.Clear();

                // Device "23" shows the bank-mode box at index 0, while large single-bank sizes
                // show the sector 14/15 box at index 1. The box that stays hidden keeps no items.
                if (Config_Model.MCUDEVICE == "23")
                {
                    ((MainWindow)Application.Current.MainWindow).stDB1M.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).stnWRP14.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.Items.Add("0: Single Bank (Bank1) contiguous addresses Flash memory");
                    ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.Items.Add("1: Dual bank Flash memory mode");
                    ((MainWindow)Application.Current.MainWindow).cbSDB1M_STM32F4.SelectedIndex = 0;


                }
                else if (Size_16bit >= 1441792 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
                {
                    ((MainWindow)Application.Current.MainWindow).stDB1M.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stnWRP14.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 14 and 15");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 14 and 15 ");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP14_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnWRP14.Visibility = System.Windows.Visibility.Hidden;
                    ((MainWindow)Application.Current.MainWindow).stDB1M.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.Items.Clear();
                // Same 1310720 gate and "22"/"23" exclusion as the other loader. The default is
                // index 1.
                if (Size_16bit >= 1310720 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
                {
                    ((MainWindow)Application.Current.MainWindow).stnWRP13.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP13_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnWRP13.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.Items.Clear();
                // Same 1179648 gate and device exclusion for sector 12, defaulting to index 1.
                if (Size_16bit >= 1179648 && Config_Model.MCUDEVICE != "22" && Config_Model.MCUDEVICE != "23")
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP12.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP12_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP12.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.Items.Clear();
                // 1048576 gate for sector 11, default index 1.
                if (Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP11.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 11");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 11");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP11_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP11.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.Items.Clear();
                // 917504 gate for sector 10, default index 1.
                if (Size_16bit >= 917504)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP10.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 10");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 10");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP10_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP10.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.Items.Clear();
                // 786432 gate for sector 9, default index 1.
                if (Size_16bit >= 786432)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP9.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 9");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 9");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP9_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP9.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.Items.Clear();
                // 655360 gate for sector 8, default index 1.
                if (Size_16bit >= 655360)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP8.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 8");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 8");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP8_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP8.Visibility = System.Windows.Visibility.Hidden;
                }
                ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.Items.Clear();
                // 524288 gate for sector 7, default index 1.
                if (Size_16bit >= 524288)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP7.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 7");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 7");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP7_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP7.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.Items.Clear();
                // 393216 gate for sector 6, default index 1.
                if (Size_16bit >= 393216)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP6.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 6");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 6");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP6_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP6.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.Items.Clear();
                // 262144 gate for sector 5, default index 1.
                if (Size_16bit >= 262144)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP5.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 5");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 5");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP5_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP5.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.Items.Clear();
                // 131072 gate for sector 4, default index 1. Sectors 3 to 0 below are always
                // shown, also at index 1.
                if (Size_16bit >= 131072)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP4.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 4");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 4");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP4_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP4.Visibility = System.Windows.Visibility.Hidden;
                }


                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.Items.Clear();

                ((MainWindow)Application.Current.MainWindow).stnnWRP3.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 3");
                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 3");
                ((MainWindow)Application.Current.MainWindow).cbnWRP3_STM32F4.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.Items.Clear();

                ((MainWindow)Application.Current.MainWindow).stnnWRP2.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 2");
                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 2");
                ((MainWindow)Application.Current.MainWindow).cbnWRP2_STM32F4.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.Items.Clear();

                ((MainWindow)Application.Current.MainWindow).stnnWRP1.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 1");
                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 1");
                ((MainWindow)Application.Current.MainWindow).cbnWRP1_STM32F4.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.Items.Clear();

                ((MainWindow)Application.Current.MainWindow).stnnWRP0.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 0");
                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 0");
                ((MainWindow)Application.Current.MainWindow).cbnWRP0_STM32F4.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Clear();


                ((MainWindow)Application.Current.MainWindow).stRDP.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Add("0xAA  : Level 0, no protection");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Add("0x55  : Level 1, chip protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.Items.Add("0xCC  : Level 2, read protection ON");
                ((MainWindow)Application.Current.MainWindow).cbRDP_STM32F4.SelectedIndex = 0;

                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.Items.Clear();


                ((MainWindow)Application.Current.MainWindow).stnRST_STDBY.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.Items.Add("0 : Reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.Items.Add("1 : No reset generated when entering the Standby mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STDBY_STM32F4.SelectedIndex = 1;


                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.Items.Clear();


                ((MainWindow)Application.Current.MainWindow).stnRST_STOP.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.Items.Add("1: No reset generated");
                ((MainWindow)Application.Current.MainWindow).cbnRST_STOP_STM32F4.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.Items.Clear();


                ((MainWindow)Application.Current.MainWindow).stWDG_SW.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.Items.Add("0: Hardware watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.Items.Add("1: Software watchdog");
                ((MainWindow)Application.Current.MainWindow).cbWDG_SW_STM32F4.SelectedIndex = 1;

                ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.Items.Clear();
                // BFB2 is offered only to devices "22" and "23", defaulting to index 0. Others
                // hide it, and the update method writes 0 for them.
                if (Config_Model.MCUDEVICE == "22" || Config_Model.MCUDEVICE == "23")
                {

                    ((MainWindow)Application.Current.MainWindow).stBFB2.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.Items.Add("0: Boot from Flash memory bank 1 or system memory depending on boot pin state ");
                    ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.Items.Add("1: Boot always from system memory (Dual bank boot mode)");
                    ((MainWindow)Application.Current.MainWindow).cbBFB2_STM32F4.SelectedIndex = 0;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stBFB2.Visibility = System.Windows.Visibility.Hidden;

                }

                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Clear();


                ((MainWindow)Application.Current.MainWindow).stBOR_LEV.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("00: BOR Level 3 (VBOR3)");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("01: BOR Level 2 (VBOR2)");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("10: BOR Level 1 (VBOR1)");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.Items.Add("11: BOR off");
                ((MainWindow)Application.Current.MainWindow).cbBOR_LEV_STM32F4.SelectedIndex = 3;

                // Declared but not read.
                string option_HEX = "0x0";
                ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.Items.Clear();
                // 2097152 gate for the second-set sectors 23 to 20, each defaulting to index 1.
                if (Size_16bit >= 2097152)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP23.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 23");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 23");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP23_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP23.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP22.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 22");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 22");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP22_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP22.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP21.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 21");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 21");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP21_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP21.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP20.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 20");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 20");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP20_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP20.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.Items.Clear();
                // The combined test holds exactly at or above 2097152, so the second-set sectors
                // 19 to 12 all appear together and default to index 1.
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP19.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 19");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 19");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP19_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP19.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP18.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 18");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 18");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP18_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP18.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP17.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 17");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 17");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP17_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP17.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP16.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 16");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 16");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP16_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP16.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP15.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 15");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 15");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP15_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP15.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_14.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 14");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 14");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_14_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_14.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_13.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 13");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_13_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_13.Visibility = System.Windows.Visibility.Hidden;
                }

                ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.Items.Clear();
                if (Size_16bit >= 2097152 && Size_16bit >= 1048576)
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_12.Visibility = System.Windows.Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.Items.Add("0: Write protection Active OR PCROP  Not active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.Items.Add("1: Write protection Not Active OR PCROP  Active on sector 12");
                    ((MainWindow)Application.Current.MainWindow).cbnWRP_12_STM32F4.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)Application.Current.MainWindow).stnnWRP_12.Visibility = System.Windows.Visibility.Hidden;

                }
            }
            catch (System.Exception)
            {
                // Same generic message as the other loader. Panels processed before the failure
                // keep their new state.
                MessageBox.Show("Got an error.....", "Error");

            }
        }
        #endregion
    }
}
