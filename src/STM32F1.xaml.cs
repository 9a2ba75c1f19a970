/*
 * Event handlers for the main window's STM32 option-byte, flash address and flash size controls.
 * Most text handlers strip every non-hex character, put the caret back and reset the colour. They
 * then clamp or range-check the value, store it in the static Config_Model fields and re-run an
 * option-byte update for the STM32F1 or STM32G0 family. A valid flash address sets the device's
 * remaining flash size and writes it into the size box, which re-runs the size handler. That
 * handler reloads the hex view and rebuilds the configuration buffer. Accepted addresses are
 * appended to the text file at path and read back into the address combo and the addNum array.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each of the five WRP combo boxes runs the same parameterless STM32F1 option-byte update,
        /// so changing any one of them recomputes from the current state rather than passing the
        /// changed value along.
        /// </summary>
        private void cbWRP4_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP3_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP2_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP1_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP0_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();
        }

        /// <summary>
        /// Assigning Text inside a TextChanged handler raises the event again when the text really
        /// changes, so this handler re-enters once on the filtered or uppercased text and then
        /// finds nothing left to change.
        /// </summary>
        private void txtData0_STM32F1_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // The caret index is saved before the filtered text replaces the old one and restored
            // afterwards, so the caret stays near where the user was typing instead of moving to
            // the start.
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            // An empty box returns before the update, so clearing the field leaves the option-byte
            // state computed from the last non-empty value.
            if (textBox.Text == "") return;
            // Uppercasing means a typed "a5" is stored and shown as "A5" before the STM32F1 update
            // runs.
            txtData0_STM32F1.Text = textBox.Text.ToUpper();
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();
        }

        private void txtData1_STM32F1_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Same filtering, caret and uppercase sequence as the Data0 handler, applied to the
            // second data byte box.
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            if (textBox.Text == "") return;

            txtData1_STM32F1.Text = textBox.Text.ToUpper();
            IOFlasher.BAL.Business.STM32F1.optionByte_Update_STM32F1();

        }

        private void cbflsadrs_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Validates a user-typed flash size against IsOnlySize, the remaining space the address
        /// handler derived from the chosen start address.
        /// </summary>
        private void txtflssize_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;

            // The empty check and parse read txtflssize directly rather than the sender, so this
            // handler expects to be wired only to that box.
            if (txtflssize.Text == "") return;
            // Both values are parsed as hex, so IsOnlySize must already hold a hex string when
            // this runs or int.Parse throws.
            int p = int.Parse(txtflssize.Text, System.Globalization.NumberStyles.HexNumber);
            int q = int.Parse(IsOnlySize, System.Globalization.NumberStyles.HexNumber);
            // A size up to IsOnlySize is accepted, and any size is accepted while IsFlashSize is
            // false; accepting sets the flag, so only that first value skips the check. Example:
            // with IsOnlySize "C000" and the flag set, typing "10000" gives 65536 > 49152 and is
            // rejected.
            if (p <= q || !Config_Model.IsFlashSize)
            {
                Config_Model.IsFlashSize = true;
                txtMsg.Text = "";

                // FLASHSIZE is stored before the hex box reload and the buffer rebuild so that
                // both calls run after the model holds the new size.
                Config_Model.FLASHSIZE = txtflssize.Text;
                ((MainWindow)System.Windows.Application.Current.MainWindow).LoadFileNm(Config_Model.Flash_Buffer, null, 1, ((MainWindow)System.Windows.Application.Current.MainWindow).wpfhexbox0);

                // The configuration buffer is rebuilt from the current model and replaces the
                // stored one on every accepted size.
                byte[] config_B = ConfigurationCMD.config_Buffer_STM32();
                Config_Model.Config_Buffer = config_B;
            }
            else
            {
                // A rejected size is only marked in red with a message; FLASHSIZE, the hex view
                // and the configuration buffer keep their previous values.
                txtMsg.Text = "* Flash Size Out of Range.";
                txtflssize.Foreground = System.Windows.Media.Brushes.Red;
            }
        }

        /// <summary>
        /// Unticking the edit box disables the panel that holds the flash address controls; ticking
        /// it re-enables them.
        /// </summary>
        private void chkenableedit_Unchecked(object sender, RoutedEventArgs e)
        {
            stpFlsadrs.IsEnabled = false;
        }

        private void chkenableedit_Checked(object sender, RoutedEventArgs e)
        {
            stpFlsadrs.IsEnabled = true;
        }



        /// <summary>
        /// Appends an address string as a new line of the file at path unless some line already
        /// equals it exactly or it is already in addNum. A matching line returns from inside the
        /// using block, which still disposes the reader.
        /// </summary>
        private void saveMyFile(string cb)
        {
            using (StreamReader reader = File.OpenText(path))
            {
                string line = "";
                int i = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line == cb)
                    {
                        return;
                    }
                }
                // The reader is closed before AppendText opens the same file for writing, so the
                // file is no longer held open for reading during the append; the later dispose
                // from using has no further effect.
                reader.Close();
                // This second guard also catches values that ReadMyFile loaded into addNum
                // earlier; the match is exact and case-sensitive, so "8000000" and "08000000"
                // count as different entries.
                if (!addNum.Contains(cb))
                {
                    StreamWriter writer = File.AppendText(path);
                    writer.WriteLine(cb);
                    writer.Close();
                }
            }


        }



        /// <summary>
        /// Replaces the combo's items with every non-empty line of the file at path and mirrors
        /// them into addNum. The array is resized to one more than the count after each line, so a
        /// spare trailing slot stays free for the next write.
        /// </summary>
        private void ReadMyFile(ComboBox cb)
        {
            using (StreamReader reader = File.OpenText(path))
            {
                string line = "";
                int i = 0;
                string ptext = cb.Text;
                // Clearing the items can raise SelectionChanged on the combo with SelectedIndex
                // -1, which the combo's selection handler ignores.
                cb.Items.Clear();
                while ((line = reader.ReadLine()) != null)
                {
                    if (line != "")
                    {
                        cb.Items.Add(line);
                        // Writing addNum[i] before the resize needs addNum to have at least one
                        // element on entry. Example: a file with two non-empty lines leaves addNum
                        // with length 3 and a null last slot; a file with no such lines leaves the
                        // array unchanged.
                        addNum[i] = line;
                        i++;
                        Array.Resize(ref addNum, i + 1);
                    }

                }
            }


        }

        /// <summary>
        /// Checks a typed flash start address against the device's flash range and, when it fits,
        /// derives the remaining flash size from it, pushes that into the size box and records the
        /// address in the history file.
        /// </summary>
        private void txtFlashAdrs_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filtering here does not save or restore the caret, so removing a character can move
            // the caret in this box.
            txtFlashAdrs.Text = System.Text.RegularExpressions.Regex.Replace(txtFlashAdrs.Text, "[^0-9a-fA-F]", "");
            DataTable objDT = new DataTable();
            int flsLg = 0;
            int q1 = 0;
            int p1 = 0;
            // The device row is looked up only for families whose name contains "STM32"; for any
            // other family IsValue and IsSize keep whatever an earlier call left in them.
            if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
            {
                objDT = clsAllQuery.InstantaniousDataList(Config_Model.G_DEVICE_FAMILY_NAME);
                int i = 0;
                // Only the first returned row is used, for the flash start address and the flash
                // size, both kept as hex strings.
                if (objDT.Rows != null && objDT.Rows.Count > 0)
                {
                    IsValue = objDT.Rows[i]["Flash_Mem_SAddress"].ToString();
                    IsSize = objDT.Rows[i]["Flash_Size"].ToString();
                }
            }
            if (txtFlashAdrs.Text == "") return;
            flsLg = int.Parse(txtFlashAdrs.Text, System.Globalization.NumberStyles.HexNumber);
            p1 = int.Parse(IsValue, System.Globalization.NumberStyles.HexNumber);
            q1 = int.Parse(IsSize, System.Globalization.NumberStyles.HexNumber);
            // The range is inclusive at both ends, so an address equal to start plus size is
            // accepted and leaves a remaining size of 0.
            if (flsLg >= p1 && flsLg <= (p1 + q1))
            {
                txtMsg.Text = "";
                txtFlashAdrs.Foreground = System.Windows.Media.Brushes.Black;
                Config_Model.FLASHADDRESS = txtFlashAdrs.Text;

                // The remaining size is the flash end minus the chosen address. Example: start
                // 8000000 and size 10000 give an end of 8010000; address 8004000 leaves C000, and
                // that hex string becomes FLASHSIZE, IsOnlySize and the size box text.
                int x = int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber);
                int z = p1 + q1;

                int y = z - x;
                Config_Model.FLASHSIZE = Convert.ToString(y.ToString("X"));
                // IsOnlySize is set before the size box text, because writing that text runs the
                // size handler, which compares against IsOnlySize; equal values pass its p <= q
                // check.
                IsOnlySize = Convert.ToString(y.ToString("X"));
                txtflssize.Text = Convert.ToString(y.ToString("X"));
                // The buffer is rebuilt here even though the size handler may already have rebuilt
                // it, so this handler ends with a buffer built from the address it just stored.
                byte[] config_B = ConfigurationCMD.config_Buffer_STM32();
                Config_Model.Config_Buffer = config_B;


                // The address is saved before the file is read back, so the combo list includes
                // the entry just accepted.
                saveMyFile(Config_Model.FLASHADDRESS);

                ReadMyFile(cbflsadrs);
            }
            else
            {
                // An out-of-range address is marked red and leaves FLASHADDRESS, FLASHSIZE and the
                // size box as they were.
                txtMsg.Text = "* Flash Address Out of Range.";
                txtFlashAdrs.Foreground = System.Windows.Media.Brushes.Red;
            }
        }

        /// <summary>
        /// Choosing a remembered address copies it into the model and into the address box, which
        /// re-runs the address handler to validate it and derive the size; index -1, seen when
        /// items are cleared, is ignored.
        /// </summary>
        private void cbflsadrs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbflsadrs.SelectedIndex > -1)
            {
                // SelectedValue is read with ToString, so the combo's items, which ReadMyFile
                // fills with plain strings, come back as the address text.
                Config_Model.FLASHADDRESS = cbflsadrs.SelectedValue.ToString();

                ((MainWindow)System.Windows.Application.Current.MainWindow).txtFlashAdrs.Text = Config_Model.FLASHADDRESS;
            }
        }

        /// <summary>
        /// Ticking the option box enables both the STM32 option grid and its border panel;
        /// unticking disables them again.
        /// </summary>
        private void chkoptbox_STM32F4_Checked(object sender, RoutedEventArgs e)
        {
            scrolloptgrid_STM32.IsEnabled = true;
            bdrmain_STM32F4.IsEnabled = true;
        }

        private void chkoptbox_STM32F4_Unchecked(object sender, RoutedEventArgs e)
        {
            scrolloptgrid_STM32.IsEnabled = false;
            bdrmain_STM32F4.IsEnabled = false;
        }

        #region STM32G031/ STM32G041/ STM32G070/ STM32G071/ STM32G081/STM32G0B1
        /// <summary>
        /// Ticking the STM32G0 option box enables its option grid and border panel; unticking
        /// disables both.
        /// </summary>
        private void chkoptbox_STM32G0_Checked(object sender, RoutedEventArgs e)
        {
            scrolloptgrid_STM32G0.IsEnabled = true;
            bdrmain_STM32G0.IsEnabled = true;
        }

        private void chkoptbox_STM32G0_Unchecked(object sender, RoutedEventArgs e)
        {
            scrolloptgrid_STM32G0.IsEnabled = false;
            bdrmain_STM32G0.IsEnabled = false;
        }

        /// <summary>
        /// Takes an end page number for the PCROP1A area, clamps it to the last page, checks it
        /// against the start page and shows the matching flash address. FLASHSIZE is a hex byte
        /// count divided into kilobytes, and Page0 is the page size in kilobytes. Example:
        /// FLASHSIZE 20000 is 128 KB; with 2 KB pages that is 64 pages, so maxpageno is 63 (3F).
        /// </summary>
        private void cbPCROP1A_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;
            // FLASHSIZE and Page0 are read before the empty check, so FLASHSIZE must be valid hex
            // and Page0 non-zero whenever this box changes, even when it is cleared.
            int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int onepage = System.Convert.ToInt32(Config_Model.Page0);
            int maxpageno = (maxflashsize / onepage) - 1;

            if (textBox.Text != "")
            {
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                // Clamping writes the smaller value back into the box; with the 64-page example,
                // typing 50 (80 pages) becomes 3F.
                if (p > maxpageno) p = maxpageno;

                cbPCROP1A_END_STM32G0.Text = p.ToString("X");
                PCROP1A_END_msg.Text = "";
                // An empty start box is first filled with the last page, which runs the start
                // handler, so the comparison below always has a start value.
                if (cbPCROP1A_STRT_STM32G0.Text == "") cbPCROP1A_STRT_STM32G0.Text = maxpageno.ToString("X");
                int p1 = int.Parse(cbPCROP1A_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                // An end page below the start page is shown in blue as protection disabled, yet
                // the values are still stored and the update still runs.
                if (p < p1)
                {
                    cbPCROP1A_END_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    PCROP1A_END_msg.Text = "*PCROP1A Protection Disable.";
                    PCROP1A_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }

                // The END field keeps the clamped end page that the start handler parses and falls
                // back to when the end box is empty.
                Config_Model.PCROP1A_END_STM32G0_value = textBox.Text;
                Config_Model.PCROP1A_END_STM32G0 = cbPCROP1A_END_STM32G0.Text;
                int pp = int.Parse(cbPCROP1A_END_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                // The page index becomes an address from the flash base at 0x08000000: page 3F
                // with 2 KB pages gives 0x08000000 + 63 × 2048 = 0x0801F800.
                int pn = startaddrs + (pp * onepage * 1024);
                txtPCROP1A_END_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                PCROP1A_END_msg.Text = "*Enter any value.";
                PCROP1A_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// Start page handler for PCROP1A. It reads the stored end page, so
        /// Config_Model.PCROP1A_END_STM32G0 must already hold hex text before a start value is
        /// typed.
        /// </summary>
        private void cbPCROP1A_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;
            if (textBox.Text != "")
            {
                int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                int pEnd1 = int.Parse(Config_Model.PCROP1A_END_STM32G0, System.Globalization.NumberStyles.HexNumber);
                int onepage = System.Convert.ToInt32(Config_Model.Page0);
                int maxpageno = (maxflashsize / onepage) - 1;
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                // The value 255 (FF) is left unclamped while every other value above the last page
                // is clamped; FF then sits above any end page and is flagged blue. Its address
                // with 2 KB pages is 0x08000000 + 255 × 2048 = 0x0807F800.
                if (p == 255)
                {
                }
                else if (p > maxpageno)
                {
                    p = maxpageno;
                }
                cbPCROP1A_STRT_STM32G0.Text = p.ToString("X");

                PCROP1A_STRT_msg.Text = "";



                // An empty end box is refilled from the stored end page, which runs the end
                // handler, before the two pages are compared.
                if (cbPCROP1A_END_STM32G0.Text == "")
                {
                    cbPCROP1A_END_STM32G0.Text = Config_Model.PCROP1A_END_STM32G0;
                }
                int p1 = int.Parse(cbPCROP1A_END_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);

                // A start page above the end page is shown in blue as protection disabled; the
                // value is still stored, and the update still runs.
                if (p > p1)
                {
                    cbPCROP1A_STRT_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    PCROP1A_END_msg.Text = "*PCROP1A Protection Disable.";
                    PCROP1A_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }

                Config_Model.PCROP1A_STRT_STM32G0_value = textBox.Text;
                int pp = int.Parse(cbPCROP1A_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                int pn = startaddrs + (pp * onepage * 1024);
                txtPCROP1A_STRT_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                PCROP1A_STRT_msg.Text = "*Enter any value.";
                PCROP1A_STRT_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// End page handler for the PCROP1B area, following the same clamp, compare, store and
        /// address steps as the PCROP1A end handler.
        /// </summary>
        private void cbPCROP1B_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;
            int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int onepage = System.Convert.ToInt32(Config_Model.Page0);
            int maxpageno = (maxflashsize / onepage) - 1;

            if (textBox.Text != "")
            {
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (p > maxpageno)
                {
                    p = maxpageno;
                }
                cbPCROP1B_END_STM32G0.Text = p.ToString("X");

                PCROP1B_END_msg.Text = "";

                // As for PCROP1A, an empty start box is seeded with the last page so that the end
                // page can be compared.
                if (cbPCROP1B_STRT_STM32G0.Text == "") cbPCROP1B_STRT_STM32G0.Text = maxpageno.ToString("X");
                int p1 = int.Parse(cbPCROP1B_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                if (p < p1)
                {
                    cbPCROP1B_END_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    PCROP1B_END_msg.Text = "*PCROP1B Protection Disable.";
                    PCROP1B_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                // The clamped end page is kept in Config_Model for the PCROP1B start handler,
                // which parses it on every non-empty input.
                Config_Model.PCROP1B_END_STM32G0_value = textBox.Text;
                Config_Model.PCROP1B_END_STM32G0 = cbPCROP1B_END_STM32G0.Text;
                int pp = int.Parse(cbPCROP1B_END_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                int pn = startaddrs + (pp * onepage * 1024);
                txtPCROP1B_END_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();

            }
            else
            {
                PCROP1B_END_msg.Text = "*Enter any value.";
                PCROP1B_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// Start page handler for PCROP1B; like the PCROP1A start handler, it exempts FF from
        /// clamping.
        /// </summary>
        private void cbPCROP1B_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;
            if (textBox.Text != "")
            {
                int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                int pEnd1 = int.Parse(Config_Model.PCROP1B_END_STM32G0, System.Globalization.NumberStyles.HexNumber);
                int onepage = System.Convert.ToInt32(Config_Model.Page0);
                int maxpageno = (maxflashsize / onepage) - 1;
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (p == 255)
                {
                }
                else if (p > maxpageno)
                {
                    p = maxpageno;
                }

                cbPCROP1B_STRT_STM32G0.Text = p.ToString("X");

                PCROP1B_STRT_msg.Text = "";

                // An empty end box is refilled from the stored PCROP1B end page before comparing,
                // so the stored value must be hex text.
                if (cbPCROP1B_END_STM32G0.Text == "")
                {
                    cbPCROP1B_END_STM32G0.Text = Config_Model.PCROP1B_END_STM32G0;
                }
                int p1 = int.Parse(cbPCROP1B_END_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);

                if (p > p1)
                {
                    cbPCROP1B_STRT_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    PCROP1B_END_msg.Text = "*PCROP1B Protection Disable.";
                    PCROP1B_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }


                Config_Model.PCROP1B_STRT_STM32G0_value = textBox.Text;
                int pp = int.Parse(cbPCROP1B_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                int pn = startaddrs + (pp * onepage * 1024);
                txtPCROP1B_STRT_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();

            }
            else
            {
                PCROP1B_STRT_msg.Text = "*Enter any value.";
                PCROP1B_STRT_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// End page handler for the WRP1A area, with the same clamp, compare, store and address
        /// steps as the PCROP end handlers.
        /// </summary>
        private void cbWRP1A_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;

            int startaddrs = 0x08000000;
            int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int onepage = System.Convert.ToInt32(Config_Model.Page0);
            int maxpageno = (maxflashsize / onepage) - 1;

            if (textBox.Text != "")
            {
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (p > maxpageno) p = maxpageno;

                cbWRP1A_END_STM32G0.Text = p.ToString("X");

                WRP1A_END_msg.Text = "";
                // An empty start box is seeded with the last page, which also runs the WRP1A start
                // handler, before the comparison.
                if (cbWRP1A_STRT_STM32G0.Text == "") cbWRP1A_STRT_STM32G0.Text = maxpageno.ToString("X");
                int p1 = int.Parse(cbWRP1A_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                if (p < p1)
                {
                    cbWRP1A_END_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1A_STRT_msg.Text = "*WRP1A Protection Disable.";
                    WRP1A_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }

                Config_Model.WRP1A_END_STM32G0_value = textBox.Text;
                // The clamped end page stored here is parsed by the WRP1A start handler and used
                // there when its end box is empty.
                Config_Model.WRP1A_END_STM32G0 = cbWRP1A_END_STM32G0.Text;
                int pp = int.Parse(cbWRP1A_END_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                int pn = startaddrs + (pp * onepage * 1024);
                txtWRP1A_END_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();


            }
            else
            {
                WRP1A_END_msg.Text = "*Enter any value.";
                WRP1A_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// Start page handler for WRP1A. Unlike the PCROP start handlers, it clamps every value
        /// above the last page, FF included.
        /// </summary>
        private void cbWRP1A_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;

            if (textBox.Text != "")
            {
                int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                // Parsing the stored end page here means Config_Model.WRP1A_END_STM32G0 must hold
                // hex text before any start value is typed.
                int pEnd1 = int.Parse(Config_Model.WRP1A_END_STM32G0, System.Globalization.NumberStyles.HexNumber);
                int onepage = System.Convert.ToInt32(Config_Model.Page0);
                int maxpageno = (maxflashsize / onepage) - 1;
                if (textBox.Text == "") textBox.Text = Config_Model.WRP1A_END_STM32G0;
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (p > maxpageno) p = maxpageno;
                cbWRP1A_STRT_STM32G0.Text = p.ToString("X");

                WRP1A_STRT_msg.Text = "";
                // An empty end box is compared as the stored clamped end page.
                int p1 = int.Parse(cbWRP1A_END_STM32G0.Text != "" ? cbWRP1A_END_STM32G0.Text : Config_Model.WRP1A_END_STM32G0, System.Globalization.NumberStyles.HexNumber);

                if (p > p1)
                {
                    cbWRP1A_STRT_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1A_STRT_msg.Text = "*WRP1A Protection Disable.";
                    WRP1A_STRT_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                else
                {
                }
                Config_Model.WRP1A_START_STM32G0_value = textBox.Text;
                int pp = int.Parse(cbWRP1A_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                // With 2 KB pages, start page 4 maps to 0x08000000 + 4 × 2048 = 0x08002000.
                int pn = startaddrs + (pp * onepage * 1024);
                txtWRP1A_STRT_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                WRP1A_STRT_msg.Text = "*Enter any value.";
                WRP1A_STRT_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// End page handler for the WRP1B area, matching the WRP1A end handler except for the
        /// fields and labels it uses.
        /// </summary>
        private void cbWRP1B_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;
            int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int onepage = System.Convert.ToInt32(Config_Model.Page0);
            int maxpageno = (maxflashsize / onepage) - 1;

            if (textBox.Text != "")
            {
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (p > maxpageno) p = maxpageno;

                cbWRP1B_END_STM32G0.Text = p.ToString("X");
                WRP1B_END_msg.Text = "";

                if (cbWRP1B_STRT_STM32G0.Text == "") cbWRP1B_STRT_STM32G0.Text = maxpageno.ToString("X");
                int p1 = int.Parse(cbWRP1B_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);

                if (p < p1)
                {
                    cbWRP1B_END_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1B_STRT_msg.Text = "*WRP1B Protection Disable.";
                    WRP1B_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }


                Config_Model.WRP1B_END_STM32G0_value = textBox.Text;
                // The clamped end page is kept in Config_Model for the WRP1B start handler's parse
                // and its empty-box fallback.
                Config_Model.WRP1B_END_STM32G0 = cbWRP1B_END_STM32G0.Text;
                int pp = int.Parse(cbWRP1B_END_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                int pn = startaddrs + (pp * onepage * 1024);
                txtWRP1B_END_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();

            }
            else
            {
                WRP1B_END_msg.Text = "*Enter any value.";
                WRP1B_END_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// Start page handler for WRP1B; every value above the last page, FF included, is clamped.
        /// </summary>
        private void cbWRP1B_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;

            if (textBox.Text != "")
            {
                int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                // The stored WRP1B end page is parsed on each non-empty input, so it must already
                // be hex text.
                int pEnd1 = int.Parse(Config_Model.WRP1B_END_STM32G0, System.Globalization.NumberStyles.HexNumber);
                int onepage = System.Convert.ToInt32(Config_Model.Page0);
                int maxpageno = (maxflashsize / onepage) - 1;
                if (textBox.Text == "") textBox.Text = Config_Model.WRP1B_END_STM32G0;
                int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (p > maxpageno) p = maxpageno;
                cbWRP1B_STRT_STM32G0.Text = p.ToString("X");

                WRP1B_STRT_msg.Text = "";
                // As with WRP1A, an empty end box is compared as the stored clamped end page.
                int p1 = int.Parse(cbWRP1B_END_STM32G0.Text != "" ? cbWRP1B_END_STM32G0.Text : Config_Model.WRP1B_END_STM32G0, System.Globalization.NumberStyles.HexNumber);

                if (p > p1)
                {
                    cbWRP1B_STRT_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1B_STRT_msg.Text = "*WRP1B Protection Disable.";
                    WRP1B_STRT_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }

                Config_Model.WRP1B_START_STM32G0_value = textBox.Text;
                int pp = int.Parse(cbWRP1B_STRT_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
                int pn = startaddrs + (pp * onepage * 1024);
                txtWRP1B_STRT_STM32G0.Text = "0x" + pn.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();

            }
            else
            {
                WRP1B_STRT_msg.Text = "*Enter any value.";
                WRP1B_STRT_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// Sets the secure area size as a page count, clamped to the last page, and shows the
        /// address where that count of pages ends from the flash base.
        /// </summary>
        private void cbSEC_SIZE_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int startIndex = textBox.SelectionStart;
            textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = startIndex;
            textBox.Foreground = System.Windows.Media.Brushes.Black;
            int startaddrs = 0x08000000;
            int maxflashsize = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int onepage = System.Convert.ToInt32(Config_Model.Page0);
            int maxpageno = (maxflashsize / onepage) - 1;


            // An emptied box is refilled from the stored SEC_SIZE value, which runs this handler
            // again; that stored value must be hex text, or the parse below throws.
            if (textBox.Text == "") textBox.Text = Config_Model.SEC_SIZE_STM32G0_value;
            int p = int.Parse(textBox.Text, System.Globalization.NumberStyles.HexNumber);
            // After the clamp p is at most maxpageno, so the first branch below writes the clamped
            // value back. Example: with 64 pages, typing 50 becomes 3F.
            if (p > maxpageno) p = maxpageno;

            if (p <= 0 || p <= maxpageno)
            {
                cbSEC_SIZE_STM32G0.Text = p.ToString("X");
                SEC_SIZE_msg.Text = "";
            }
            else
            {
                cbSEC_SIZE_STM32G0.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                SEC_SIZE_msg.Text = "*SEC_SIZE Disable.";
                SEC_SIZE_msg.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
            }



            // The filtered text is stored as the value the empty-box fallback restores next time.
            Config_Model.SEC_SIZE_STM32G0_value = textBox.Text;
            int p1 = int.Parse(cbSEC_SIZE_STM32G0.Text, System.Globalization.NumberStyles.HexNumber);
            // The page count becomes the end address of the secure area: 4 pages of 2 KB give
            // 0x08000000 + 4 × 2048 = 0x08002000.
            int pn = startaddrs + (p1 * onepage * 1024);
            txtSEC_SIZE_STM32G0.Text = "0x" + pn.ToString("X");
            SOLVONOR.STM32G0.optionByte_Update_STM32G0();
        }

        #endregion

        /// <summary>
        /// Ticking the STM32F1 option box enables its option grid and border panel; unticking
        /// disables both.
        /// </summary>
        private void chkoptbox_STM32F1_Checked(object sender, RoutedEventArgs e)
        {
            scrolloptgrid_STM32F1.IsEnabled = true;
            bdrmain_STM32F1.IsEnabled = true;
        }

        private void chkoptbox_STM32F1_Unchecked(object sender, RoutedEventArgs e)
        {
            scrolloptgrid_STM32F1.IsEnabled = false;
            bdrmain_STM32F1.IsEnabled = false;
        }
    }
}
