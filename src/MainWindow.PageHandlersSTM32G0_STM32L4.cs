/*
 * Cleans, clamps and converts the hexadecimal page numbers typed into the protection-range boxes
 * on the STM32G0 and STM32L4 tabs. Each handler strips non-hex characters and finds the last page:
 * Config_Model.FLASHSIZE is read as hex bytes, divided by 1024 for kilobytes, divided by
 * Config_Model.Page0 and reduced by one. The entry is clamped to that page and written back as
 * uppercase hex. The start and end handlers of one range read each other's box, or a value in
 * Config_Model when that box is empty, and mark a start after the end in blue. The page becomes an
 * address (0x08000000 + page × Page0 × 1024) shown in a label, and the chip's optionByte_Update
 * routine is called last. An empty box gets a red prompt and changes nothing stored, except in the
 * SEC_SIZE2 handler, which refills it from the stored value.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Media;

namespace IOFlasher
{
    public partial class MainWindow : Window
    {
        
        /// <summary>
        /// Handles the PCROP2A start page on the STM32G0 tab. It cleans and clamps the page, checks
        /// it against the PCROP2A end box, stores it in Config_Model.PCROP2A_STRT_STM32G0_value,
        /// shows the page's address and refreshes the STM32G0 option bytes.
        /// </summary>
        private void cbPCROP2A_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
 {           TextBox textBox = (TextBox)sender;
            // The caret index is saved before the Text assignment below replaces the contents, so
            // that it can be put back afterwards.
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            // Restores the saved caret index after the text was replaced, so editing continues
            // near where the user typed. If the cleanup removed characters, the assignment above
            // has already raised TextChanged once more with the cleaned text.
            textBox.SelectionStart = selectionStart;

            // Resets the colour on every pass; a start-after-end conflict found below turns the
            // box blue again.
            textBox.Foreground = Brushes.Black;

            // Despite its name, Flash_size here is the base address that page offsets are added
            // to, and Flash_Size below holds the flash size. The end handlers use the opposite
            // spellings.
            int Flash_size = 0x08000000;
            if (textBox.Text != "")
            {
                // FLASHSIZE is hex bytes, so a value of 20000 is 131072 bytes, which becomes 128
                // KB after the division.
                int Flash_Size = int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber);
                Flash_Size = Flash_Size / 1024;

                int uint_PCROP1_STRT = int.Parse(Config_Model.PCROP2A_END_STM32G0, NumberStyles.HexNumber);

                // Page0 is a page size in kilobytes: the address formula below multiplies it by
                // 1024.
                int Page0Size = Convert.ToInt32(Config_Model.Page0);
                // Index of the last page. With 128 KB and 2 KB pages it is 128 / 2 - 1 = 63, shown
                // as 3F. Integer division drops any partial page.
                int HighNumber = (Flash_Size / Page0Size) - 1;

                int PCROP1_STRT = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // Pages up to the last page pass unchanged, and so does exactly 0xFF, even when it
                // lies past the last page. Any other larger value is clamped, so 50 becomes 3F in
                // the example above.
                if (PCROP1_STRT == 255 || PCROP1_STRT <= HighNumber)
                {
                }
                else if (PCROP1_STRT > HighNumber)
                {
                    PCROP1_STRT = HighNumber;
                }
                // Writes the page back without leading zeros, so "003f" becomes "3F". When this
                // differs from the current text, WPF raises TextChanged again; that pass yields
                // the same string and stops.
                cbPCROP2A_STRT_STM32G0.Text = PCROP1_STRT.ToString("X");
                // Clears only the start label; the conflict notice below is written to the end
                // label.
                PCROP2A_STRT_msg.Text = "";
                // An empty end box is filled from the end page that the end handler stores in
                // Config_Model.PCROP2A_END_STM32G0, so the comparison has a number to use.
                if (cbPCROP2A_END_STM32G0.Text == "")
                    cbPCROP2A_END_STM32G0.Text = Config_Model.PCROP2A_END_STM32G0;
                int End_PCROP2A = int.Parse(cbPCROP2A_END_STM32G0.Text, NumberStyles.HexNumber);
                // Example: start 20 with end 10 turns the start box blue and shows the disable
                // notice under the end box. The start value is still stored and the option bytes
                // still refreshed.
                if (PCROP1_STRT > End_PCROP2A)
                {
                    cbPCROP2A_STRT_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP2A_END_msg.Text = "*PCROP2A Protection Disable.";
                    PCROP2A_END_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }

                    // When the sender is this box, the write-back above has already turned its
                    // text into the clamped hex string, so that is what gets stored.
                    Config_Model.PCROP2A_STRT_STM32G0_value = textBox.Text;
                int Start_PCROP2A = int.Parse(cbPCROP2A_STRT_STM32G0.Text, NumberStyles.HexNumber);
                // With 2 KB pages, start page 10 (16) gives 0x08000000 + 16 × 2048 = 0x08008000.
                int Start_Address_PCROP2A = Flash_size + Start_PCROP2A * Page0Size * 1024;
                txtPCROP2A_STRT_STM32G0.Text = "0x" + Start_Address_PCROP2A.ToString("X");
                // Called last, after the stored value and the address label have changed.
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                // Nothing is stored and the option bytes are not refreshed, so Config_Model keeps
                // the previous PCROP2A start.
                PCROP2A_STRT_msg.Text = "*Enter any value.";
                PCROP2A_STRT_msg.Foreground = new SolidColorBrush(Colors.Red);
            }

        }
        /// <summary>
        /// Handles the PCROP2A end page on the STM32G0 tab. It clamps the page, checks it against
        /// the start box and stores both the raw entry and the shown page in Config_Model. It then
        /// shows the end page's address and refreshes the STM32G0 option bytes.
        /// </summary>
        private void cbPCROP2A_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
            textBox.Foreground = Brushes.Black;

            // In the end handlers Flash_Size is the base address and Flash_size the flash size,
            // the reverse of the start handlers.
            int Flash_Size = 0x08000000;

            // Convert from hexadecimal to decimal
            int Flash_size = int.Parse( Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // Convert to kilobytes
            Flash_size = Flash_size / 1024;
            int Pag0Size = Convert.ToInt32(Config_Model.Page0);
            // This is computed before the empty check, so FLASHSIZE and Page0 are parsed even when
            // the box is empty.
            int HighNumber = (Flash_size / Pag0Size) - 1;
            if (textBox.Text != "")
            {
                
                int PCROP2A_END = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // There is no 0xFF exemption here: every value above the last page is clamped.
                if (PCROP2A_END > HighNumber)
                    PCROP2A_END = HighNumber;
                
                cbPCROP2A_END_STM32G0.Text = PCROP2A_END.ToString("X");
                
                PCROP2A_END_msg.Text = "";
                // An empty start box is set to the last page, so any end below it is flagged. With
                // a last page of 3F, an end of 10 gets the disable notice.
                if (cbPCROP2A_STRT_STM32G0.Text == "")
                    cbPCROP2A_STRT_STM32G0.Text = HighNumber.ToString("X");
                int Start_PCROP2A = int.Parse(cbPCROP2A_STRT_STM32G0.Text, NumberStyles.HexNumber);
                // An end equal to the start is accepted; only an end before the start is flagged.
                if (PCROP2A_END < Start_PCROP2A)
                {
                    cbPCROP2A_END_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP2A_END_msg.Text = "*PCROP2A Protection Disable.";
                    PCROP2A_END_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }

                Config_Model.PCROP2A_END_STM32G0_value = textBox.Text;
                // The PCROP2A start handler uses this stored page to fill an empty end box.
                Config_Model.PCROP2A_END_STM32G0 = cbPCROP2A_END_STM32G0.Text;
                PCROP2A_END = int.Parse(cbPCROP2A_END_STM32G0.Text, NumberStyles.HexNumber);
                // This is the first byte of the end page: page 3F with 2 KB pages gives 0x08000000
                // + 63 × 2048 = 0x0801F800.
                int End_Address_PCROP2A = Flash_Size + PCROP2A_END * Pag0Size * 1024;
                txtPCROP2A_END_STM32G0.Text = "0x" + End_Address_PCROP2A.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                // The PCROP2A end values in Config_Model keep their previous contents while the
                // box is empty.
                PCROP2A_END_msg.Text = "*Enter any value.";
                PCROP2A_END_msg.Foreground = new SolidColorBrush(Colors.Red);

            }
        }
        /// <summary>
        /// Handles the PCROP2B start page on the STM32G0 tab with the same steps as the PCROP2A
        /// start handler, using the PCROP2B boxes, labels and Config_Model fields.
        /// </summary>
        private void cbPCROP2B_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
             TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;

            textBox.Foreground = Brushes.Black;

            int Flash_size = 0x08000000;
            if (textBox.Text != "")
            {
                int Flash_Size = int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber);
                Flash_Size = Flash_Size / 1024;

                int uint_PCROP1_STRT = int.Parse(Config_Model.PCROP2B_END_STM32G0, NumberStyles.HexNumber);

                int Page0Size = Convert.ToInt32(Config_Model.Page0);
                int HighNumber = (Flash_Size / Page0Size) - 1;

                int PCROP2B_STRT = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // As for PCROP2A, exactly 0xFF is kept even when it is past the last page.
                if (PCROP2B_STRT == 255 || PCROP2B_STRT <= HighNumber)
                {
                }
                else if (PCROP2B_STRT > HighNumber)
                {
                    PCROP2B_STRT = HighNumber;
                }
                cbPCROP2B_STRT_STM32G0.Text = PCROP2B_STRT.ToString("X");
                PCROP2B_STRT_msg.Text = "";
                // Falls back to Config_Model.PCROP2B_END_STM32G0, which the PCROP2B end handler
                // writes.
                if (cbPCROP2B_END_STM32G0.Text == "")
                    cbPCROP2B_END_STM32G0.Text = Config_Model.PCROP2B_END_STM32G0;
                int End_PCROP2B = int.Parse(cbPCROP2B_END_STM32G0.Text, NumberStyles.HexNumber);
                // The notice goes to the end label, which this handler never clears.
                if (PCROP2B_STRT > End_PCROP2B)
                {
                    cbPCROP2B_STRT_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP2B_END_msg.Text = "*PCROP2B Protection Disable.";
                    PCROP2B_END_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }

                Config_Model.PCROP2B_STRT_STM32G0_value = textBox.Text;
                int Start_PCROP2B = int.Parse(cbPCROP2B_STRT_STM32G0.Text, NumberStyles.HexNumber);
                // Here Flash_size is the base address: page 8 with 2 KB pages gives 0x08004000.
                int Start_Address_PCROP2B = Flash_size + Start_PCROP2B * Page0Size * 1024;
                txtPCROP2B_STRT_STM32G0.Text = "0x" + Start_Address_PCROP2B.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                // The stored PCROP2B start is left as it was.
                PCROP2B_STRT_msg.Text = "*Enter any value.";
                PCROP2B_STRT_msg.Foreground = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// Handles the PCROP2B end page on the STM32G0 tab, mirroring the PCROP2A end handler with
        /// the PCROP2B controls and Config_Model fields.
        /// </summary>
        private void cbPCROP2B_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
            textBox.Foreground = Brushes.Black;

            int Flash_Size = 0x08000000;

            // Convert from hexadecimal to decimal
            int Flash_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // Convert to kilobytes
            Flash_size = Flash_size / 1024;
            int Pag0Size = Convert.ToInt32(Config_Model.Page0);
            int HighNumber = (Flash_size / Pag0Size) - 1;
            if (textBox.Text != "")
            {

                int PCROP2B_END = int.Parse(textBox.Text, NumberStyles.HexNumber);
                if (PCROP2B_END > HighNumber)
                {
                    PCROP2B_END = HighNumber;
                }
                cbPCROP2B_END_STM32G0.Text = PCROP2B_END.ToString("X");
                PCROP2B_END_msg.Text = "";
                // An empty start box is set to the last page, so any lower end is flagged as
                // disabling the range.
                if (cbPCROP2B_STRT_STM32G0.Text == "")
                    cbPCROP2B_STRT_STM32G0.Text = HighNumber.ToString("X");
                int Start_PCROP2B = int.Parse(cbPCROP2B_STRT_STM32G0.Text, NumberStyles.HexNumber);
                if (PCROP2B_END < Start_PCROP2B)
                {
                    cbPCROP2B_END_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP2B_END_msg.Text = "*PCROP2B Protection Disable.";
                    PCROP2B_END_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }

                Config_Model.PCROP2B_END_STM32G0_value = textBox.Text;
                // The PCROP2B start handler uses this stored page to fill an empty end box.
                Config_Model.PCROP2B_END_STM32G0 = cbPCROP2B_END_STM32G0.Text;
                PCROP2B_END = int.Parse(cbPCROP2B_END_STM32G0.Text, NumberStyles.HexNumber);
                // Flash_Size is the base address in this handler; the result is the first byte of
                // the end page.
                int End_Address_PCROP2B = Flash_Size + PCROP2B_END * Pag0Size * 1024;
                txtPCROP2B_END_STM32G0.Text = "0x" + End_Address_PCROP2B.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                PCROP2B_END_msg.Text = "*Enter any value.";
                PCROP2B_END_msg.Foreground = new SolidColorBrush(Colors.Red);

            }
        }
        /// <summary>
        /// Handles the WRP2A end page on the STM32G0 tab. It clamps the page, compares it with the
        /// WRP2A start box, stores the entry, shows the end page's address and refreshes the
        /// STM32G0 option bytes.
        /// </summary>
        private void cbWRP2A_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
            textBox.Foreground = Brushes.Black;

            int Flash_Size = 0x08000000;

            // Convert from hexadecimal to decimal
            int Flash_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // Convert to kilobytes
            Flash_size = Flash_size / 1024;
            int Pag0Size = Convert.ToInt32(Config_Model.Page0);
            int HighNumber = (Flash_size / Pag0Size) - 1;
            if (textBox.Text != "")
            {

                int WRP2A_END = int.Parse(textBox.Text, NumberStyles.HexNumber);
                if (WRP2A_END > HighNumber)
                    WRP2A_END = HighNumber;

                cbWRP2A_END_STM32G0.Text = WRP2A_END.ToString("X");

                WRP2A_END_msg.Text = "";
                // Unlike the PCROP end handlers, an empty start box is filled from the start value
                // the WRP2A start handler stored, not from the last page.
                if (cbWRP2A_STRT_STM32G0.Text == "")
                {
                    cbWRP2A_STRT_STM32G0.Text = Config_Model.WRP2A_START_STM32G0_value;
                }
                int Start_WRP2A = int.Parse(cbWRP2A_STRT_STM32G0.Text, NumberStyles.HexNumber);
                // An end before the start turns this box blue and puts the disable notice in the
                // start label.
                if (WRP2A_END < Start_WRP2A)
                {
                    cbWRP2A_END_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
             
                    WRP2A_STRT_msg.Text = "*WRP2A Protection Disable.";
                    WRP2A_END_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }
                Config_Model.WRP2A_END_STM32G0_value = textBox.Text;
                // The WRP2A start handler compares against this stored page when the end box is
                // empty.
                Config_Model.WRP2A_END_STM32G0 = cbWRP2A_END_STM32G0.Text;

                WRP2A_END = int.Parse(cbWRP2A_END_STM32G0.Text, NumberStyles.HexNumber);
                // Example: end page 20 with 2 KB pages gives 0x08000000 + 32 × 2048 = 0x08010000.
                int End_Address_WRP2A = Flash_Size + WRP2A_END * Pag0Size * 1024;
                txtWRP2A_END_STM32G0.Text = "0x" + End_Address_WRP2A.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                WRP2A_END_msg.Text = "*Enter any value.";
                WRP2A_END_msg.Foreground = new SolidColorBrush(Colors.Red);

            }
        }
        /// <summary>
        /// Handles the WRP2A start page on the STM32G0 tab. It clamps every value above the last
        /// page, with no 0xFF exception, and stores the entry for the WRP2A end handler's fallback.
        /// </summary>
        private void cbWRP2A_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;

            textBox.Foreground = Brushes.Black;

            int Flash_size = 0x08000000;
            if (textBox.Text != "")
            {
                int Flash_Size = int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber);
                Flash_Size = Flash_Size / 1024;

                int uint_PCROP1_STRT = int.Parse(Config_Model.WRP2A_END_STM32G0, NumberStyles.HexNumber);

                int Page0Size = Convert.ToInt32(Config_Model.Page0);
                int HighNumber = (Flash_Size / Page0Size) - 1;

                int PCROP1_STRT = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // With a last page of 3F, typing 45 leaves 3F in the box.
                if (PCROP1_STRT > HighNumber)
                {
                    PCROP1_STRT = HighNumber;
                }
                cbWRP2A_STRT_STM32G0.Text = PCROP1_STRT.ToString("X");
                WRP2A_STRT_msg.Text = "";
                
                // An empty end field is compared as the stored end page.
                int End_WRP2A = int.Parse(cbWRP2A_END_STM32G0.Text != "" ? cbWRP2A_END_STM32G0.Text : Config_Model.WRP2A_END_STM32G0, NumberStyles.HexNumber);
                // The notice here goes to the start label, unlike the PCROP start handlers.
                if (PCROP1_STRT > End_WRP2A)
                {
                    cbWRP2A_STRT_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
                   
                    WRP2A_STRT_msg.Text = "*WRP2A Protection Disable.";
                    WRP2A_STRT_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }
                // The WRP2A end handler reads this when its start box is empty.
                Config_Model.WRP2A_START_STM32G0_value = textBox.Text;
                int Start_WRP2A = int.Parse(cbWRP2A_STRT_STM32G0.Text, NumberStyles.HexNumber);
                // Flash_size is the base address in the start handlers.
                int Start_Address_WRP2A = Flash_size + Start_WRP2A * Page0Size * 1024;
                txtWRP2A_STRT_STM32G0.Text = "0x" + Start_Address_WRP2A.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                WRP2A_STRT_msg.Text = "*Enter any value.";
                WRP2A_STRT_msg.Foreground = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// Handles the WRP2B end page on the STM32G0 tab, mirroring the WRP2A end handler with the
        /// WRP2B controls and Config_Model fields.
        /// </summary>
        private void cbWRP2B_END_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
            textBox.Foreground = Brushes.Black;

            int Flash_Size = 0x08000000;

            // Convert from hexadecimal to decimal
            int Flash_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // Convert to kilobytes
            Flash_size = Flash_size / 1024;
            int Pag0Size = Convert.ToInt32(Config_Model.Page0);
            int HighNumber = (Flash_size / Pag0Size) - 1;
            if (textBox.Text != "")
            {

                int WRP2B_END = int.Parse(textBox.Text, NumberStyles.HexNumber);
                if (WRP2B_END > HighNumber)
                    WRP2B_END = HighNumber;

                cbWRP2B_END_STM32G0.Text = WRP2B_END.ToString("X");
                
                WRP2B_END_msg.Text = "";
                // An empty start box takes the start value stored by the WRP2B start handler.
                if (cbWRP2B_STRT_STM32G0.Text == "")
                    cbWRP2B_STRT_STM32G0.Text = Config_Model.WRP2B_START_STM32G0_value;
                int Start_WRP2B = int.Parse(cbWRP2B_STRT_STM32G0.Text, NumberStyles.HexNumber);
                if (WRP2B_END < Start_WRP2B)
                {
                    cbWRP2B_END_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);

                    WRP2B_STRT_msg.Text = "*WRP2B Protection Disable.";
                    WRP2B_END_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }
                Config_Model.WRP2B_END_STM32G0_value = textBox.Text;
                // The WRP2B start handler compares against this stored page when the end box is
                // empty.
                Config_Model.WRP2B_END_STM32G0 = cbWRP2B_END_STM32G0.Text;
                WRP2B_END = int.Parse(cbWRP2B_END_STM32G0.Text, NumberStyles.HexNumber);
                int End_Address_WRP2B = Flash_Size + WRP2B_END * Pag0Size * 1024;
                txtWRP2B_END_STM32G0.Text = "0x" + End_Address_WRP2B.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                WRP2B_END_msg.Text = "*Enter any value.";
                WRP2B_END_msg.Foreground = new SolidColorBrush(Colors.Red);

            }
        }
        /// <summary>
        /// Handles the WRP2B start page on the STM32G0 tab, mirroring the WRP2A start handler with
        /// the WRP2B controls and Config_Model fields.
        /// </summary>
        private void cbWRP2B_STRT_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;

            textBox.Foreground = Brushes.Black;

            int Flash_size = 0x08000000;
            if (textBox.Text != "")
            {
                int Flash_Size = int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber);
                Flash_Size = Flash_Size / 1024;

                int uint_PCROP1_STRT = int.Parse(Config_Model.WRP2B_END_STM32G0, NumberStyles.HexNumber);

                int Page0Size = Convert.ToInt32(Config_Model.Page0);
                int HighNumber = (Flash_Size / Page0Size) - 1;
                if(textBox.Text == "")
                    textBox.Text = Config_Model.WRP2B_END_STM32G0;
                int PCROP1_STRT = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // No 0xFF exemption: anything above the last page becomes the last page.
                if (PCROP1_STRT > HighNumber)
                {
                    PCROP1_STRT = HighNumber;
                }
                cbWRP2B_STRT_STM32G0.Text = PCROP1_STRT.ToString("X");
             
                WRP2B_STRT_msg.Text = "";
                // An empty end box is compared as the stored WRP2B end page.
                int End_WRP2B = int.Parse(cbWRP2B_END_STM32G0.Text != "" ? cbWRP2B_END_STM32G0.Text : Config_Model.WRP2B_END_STM32G0, NumberStyles.HexNumber);
                if (PCROP1_STRT > End_WRP2B)
                {
                    cbWRP2B_STRT_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
            
                    WRP2B_STRT_msg.Text = "*WRP2B Protection Disable.";
                    WRP2B_STRT_msg.Foreground = new SolidColorBrush(Colors.Blue);
                }

                // The WRP2B end handler reads this when its start box is empty.
                Config_Model.WRP2B_START_STM32G0_value = textBox.Text;
                int Start_WRP2B = int.Parse(cbWRP2B_STRT_STM32G0.Text, NumberStyles.HexNumber);
                int Start_Address_WRP2B = Flash_size + Start_WRP2B * Page0Size * 1024;
                txtWRP2B_STRT_STM32G0.Text = "0x" + Start_Address_WRP2B.ToString("X");
                SOLVONOR.STM32G0.optionByte_Update_STM32G0();
            }
            else
            {
                WRP2B_STRT_msg.Text = "*Enter any value.";
                WRP2B_STRT_msg.Foreground = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// Handles the SEC_SIZE2 page count on the STM32G0 tab. It has no empty prompt: empty text
        /// is refilled from the stored value, then clamped to the last page, stored, turned into an
        /// address and passed on by refreshing the option bytes.
        /// </summary>
        private void cbSEC_SIZE2_STM32G0_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;
            textBox.Foreground = Brushes.Black;

            int Flash_Size = 0x08000000;

            // Convert from hexadecimal to decimal
            int Flash_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // Convert to kilobytes
            Flash_size = Flash_size / 1024;
            int Pag0Size = Convert.ToInt32(Config_Model.Page0);
            int HighNumber = (Flash_size / Pag0Size) - 1;
            // Clearing the box brings back the last stored value, and that assignment raises
            // TextChanged again with the refilled text.
            if (textBox.Text == "")
                textBox.Text = Config_Model.SEC_SIZE2_STM32G0_value;
            int SEC_SIZE = int.Parse(textBox.Text, NumberStyles.HexNumber);
            // With a last page of 3F, an entry of 80 becomes 3F.
            if (SEC_SIZE > HighNumber)
            {
                SEC_SIZE = HighNumber;
            }
            if (SEC_SIZE <= 0 || SEC_SIZE <= HighNumber)
            {
                // Writes the count back as plain uppercase hex, dropping leading zeros.
                cbSEC_SIZE2_STM32G0.Text = SEC_SIZE.ToString("X");
          
                SEC_SIZE2_msg.Text = "";
            }
            else
            {
                cbSEC_SIZE2_STM32G0.Foreground = new SolidColorBrush(Colors.Blue);
                SEC_SIZE2_msg.Text = "*SEC_SIZE Disable.";
                SEC_SIZE2_msg.Foreground = new SolidColorBrush(Colors.Blue);
            }

            // The stored text is the next refill source when the box is emptied.
            Config_Model.SEC_SIZE2_STM32G0_value = textBox.Text;
            SEC_SIZE = int.Parse(cbSEC_SIZE2_STM32G0.Text, NumberStyles.HexNumber);
            // Gives the address SEC_SIZE pages past the base: 8 pages of 2 KB give 0x08000000 + 8
            // × 2048 = 0x08004000.
            int Flash2_Address_END = Flash_Size + SEC_SIZE * Pag0Size * 1024;
            txtSEC_SIZE2_STM32G0.Text = "0x" + Flash2_Address_END.ToString("X");
            // Called last, after the stored value and the label have changed.
            SOLVONOR.STM32G0.optionByte_Update_STM32G0();
        }
        /// <summary>
        /// Handles the PCROP1 start page on the STM32L4 tab. Values are shown as plain hex, and
        /// the STM32L4 option bytes are refreshed.
        /// </summary>
        private void cbPCROP1_STRT_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;

            textBox.Foreground = Brushes.Black;

            int Flash_size = 0x08000000;
            if (textBox.Text != "")
            {
                // FLASHSIZE and Page0 are shared with the G0 handlers, so the L4 tab uses the same
                // last-page rule.
                int Flash_Size = int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber);
                Flash_Size = Flash_Size / 1024;

                int uint_PCROP1_STRT = int.Parse(Config_Model.PCROP1_END_STM32L4, NumberStyles.HexNumber);

                int Page0Size = Convert.ToInt32(Config_Model.Page0);
                int HighNumber = (Flash_Size / Page0Size) - 1;

                int PCROP1_STRT = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // Unlike the PCROP2 start handler, 0xFF gets no exemption here.
                if (PCROP1_STRT > HighNumber)
                {
                    PCROP1_STRT = HighNumber;
                }
                // The box shows plain "X", so this write-back re-raises the handler only when the
                // text changes.
                cbPCROP1_STRT_STM32L4.Text = PCROP1_STRT.ToString("X");
                PCROP1_STRT_msgL4.Text = "";
                // An empty end field is filled from the stored L4 end, padded to four digits.
                if (cbPCROP1_END_STM32L4.Text == "")
                    cbPCROP1_END_STM32L4.Text = Config_Model.PCROP1_END_STM32L4.PadLeft(4, '0');
                int END_PCROP1 = int.Parse(cbPCROP1_END_STM32L4.Text, NumberStyles.HexNumber);
                // A start after the end turns this box blue and puts the disable notice under the
                // end box.
                if (PCROP1_STRT > END_PCROP1)
                {
                    cbPCROP1_STRT_STM32L4.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP1_END_msgL4.Text = "*PCROP1 Protection Disable.";
                    PCROP1_END_msgL4.Foreground = new SolidColorBrush(Colors.Blue);
                }

                // Stores the start entry for the L4 option byte refresh below.
                Config_Model.PCROP1_STRT_STM32L4_value = textBox.Text;
                int Start_PCROP1_STRT = int.Parse(cbPCROP1_STRT_STM32L4.Text, NumberStyles.HexNumber);
                // Example: page 10 with 2 KB pages gives 0x08000000 + 16 × 2048 = 0x08008000.
                int Start_Address_PCROP1_STRT = Flash_size + Start_PCROP1_STRT * Page0Size * 1024;
                txtPCROP1_STRT_STM32L4.Text = "0x" + Start_Address_PCROP1_STRT.ToString("X");
                // The L4 tab refreshes through the STM32L4 routine instead of the G0 one.
                SOLVONOR.STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                PCROP1_STRT_msgL4.Text = "*Enter any value.";
                PCROP1_STRT_msgL4.Foreground = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Handles the PCROP1 end page on the STM32L4 tab. Padded start and stored values are four
        /// hex digits, which int.Parse reads the same as unpadded ones.
        /// </summary>
        private void cbPCROP1_END_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {

            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.Foreground = Brushes.Black;

            int Flash_Size = 0x08000000;

            // Convert from hexadecimal to decimal
            int Flash_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // Convert to kilobytes
            Flash_size = Flash_size / 1024;
            int Pag0Size = Convert.ToInt32(Config_Model.Page0);
            // The last page is computed before the empty check, as in the G0 end handlers.
            int HighNumber = (Flash_size / Pag0Size) - 1;
            if (textBox.Text != "")
            {

                int PCROP1_END = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // Every value above the last page is clamped, with no 0xFF exemption.
                if (PCROP1_END > HighNumber)
                    PCROP1_END = HighNumber;

                // Writing the clamped text back re-raises this handler only when the text
                // changes; it parses to the same page, so it settles on the next pass.
                cbPCROP1_END_STM32L4.Text = PCROP1_END.ToString("X");
                PCROP1_END_msgL4.Text = "";
                // An empty start box becomes the last page padded to four digits, so 3F is written
                // as "003F" and any lower end is flagged.
                if (cbPCROP1_STRT_STM32L4.Text == "")
                    cbPCROP1_STRT_STM32L4.Text = HighNumber.ToString("X").PadLeft(4, '0');
                int Start_PCROP1_END = int.Parse(cbPCROP1_STRT_STM32L4.Text, NumberStyles.HexNumber);
                // An equal start and end is accepted; only an end before the start is flagged.
                if (PCROP1_END < Start_PCROP1_END)
                {
                    cbPCROP1_END_STM32L4.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP1_END_msgL4.Text = "*PCROP1 Protection Disable.";
                    PCROP1_END_msgL4.Foreground = new SolidColorBrush(Colors.Blue);
                }

                Config_Model.PCROP1_END_STM32L4_value = textBox.Text;
                // This stores the end value, padded, that the PCROP1 start handler uses as its
                // fallback.
                Config_Model.PCROP1_END_STM32L4 = cbPCROP1_END_STM32L4.Text.PadLeft(4, '0');
                PCROP1_END = int.Parse(cbPCROP1_END_STM32L4.Text, NumberStyles.HexNumber);
                // This is the first byte of the end page: page 3F with 2 KB pages gives
                // 0x0801F800.
                int End_Address_PCROP1_End = Flash_Size + PCROP1_END * Pag0Size * 1024;
                txtPCROP1_END_STM32L4.Text = "0x" + End_Address_PCROP1_End.ToString("X");
                // Called after Config_Model holds both the raw and the padded end value.
                SOLVONOR.STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                // Config_Model keeps its previous PCROP1 end values while the box is empty.
                PCROP1_END_msgL4.Text = "*Enter any value.";
                PCROP1_END_msgL4.Foreground = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// Handles the PCROP2 start page on the STM32L4 tab with the same steps as the G0 PCROP
        /// start handlers, refreshing the STM32L4 option bytes instead.
        /// </summary>
        private void cbPCROP2_STRT_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Remove any non-hexadecimal characters
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-fA-F]", "");
            textBox.SelectionStart = selectionStart;

            textBox.Foreground = Brushes.Black;

            int Flash_size = 0x08000000;
            if (textBox.Text != "")
            {
                int Flash_Size = int.Parse(Config_Model.FLASHSIZE, NumberStyles.HexNumber);
                Flash_Size = Flash_Size / 1024;

                int uint_PCROP1_STRT = int.Parse(Config_Model.PCROP2_END_STM32L4, NumberStyles.HexNumber);

                int Page0Size = Convert.ToInt32(Config_Model.Page0);
                int HighNumber = (Flash_Size / Page0Size) - 1;

                int PCROP1_STRT = int.Parse(textBox.Text, NumberStyles.HexNumber);
                // Exactly 0xFF passes unchanged even past the last page; other larger values are
                // clamped.
                if (PCROP1_STRT == 255 || PCROP1_STRT <= HighNumber)
                {
                }
                else if (PCROP1_STRT > HighNumber)
                {
                    PCROP1_STRT = HighNumber;
                }
                cbPCROP2_STRT_STM32L4.Text = PCROP1_STRT.ToString("X");
                PCROP2_STRT_msgL4.Text = "";
                // Unlike PCROP1, this fallback is written without padding, straight from
                // Config_Model.PCROP2_END_STM32L4.
                if (cbPCROP2_END_STM32L4.Text == "")
                    cbPCROP2_END_STM32L4.Text = Config_Model.PCROP2_END_STM32L4;
                int End_PCROP1 = int.Parse(cbPCROP2_END_STM32L4.Text, NumberStyles.HexNumber);
                if (PCROP1_STRT > End_PCROP1)
                {
                    cbPCROP2_STRT_STM32L4.Foreground = new SolidColorBrush(Colors.Blue);
                    PCROP2_END_msgL4.Text = "*PCROP2 Protection Disable.";
                    PCROP2_END_msgL4.Foreground = new SolidColorBrush(Colors.Blue);
                }

                // Stored before the address and option bytes are refreshed.
                Config_Model.PCROP2_STRT_STM32L4_value = textBox.Text;
                int Start_PCROP1_STRT = int.Parse(cbPCROP2_STRT_STM32L4.Text, NumberStyles.HexNumber);
                int Start_Address_PCROP1_STRT = Flash_size + Start_PCROP1_STRT * Page0Size * 1024;
                txtPCROP2_STRT_STM32L4.Text = "0x" + Start_Address_PCROP1_STRT.ToString("X");
                // Called last, after the stored value and the address label have changed.
                SOLVONOR.STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                PCROP2_STRT_msgL4.Text = "*Enter any value.";
                PCROP2_STRT_msgL4.Foreground = new SolidColorBrush(Colors.Red);
            }
        }
    }
}
