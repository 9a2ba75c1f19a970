/*
 * Handles user edits to the STM32L4 option-byte panel of MainWindow: text boxes for the PCROP2 end
 * page and for the start and end pages of the WRP1A, WRP1B, WRP2A and WRP2B ranges, plus combo
 * boxes and a checkbox. Each text handler strips non-hex characters and clamps the page number to
 * the last page, which it computes from Config_Model.FLASHSIZE and Config_Model.Page0. It then
 * writes the clamped text back, shows the range in blue as disabled when start exceeds end, stores
 * the text into Config_Model and shows the page's flash address. The start and end boxes of one
 * range read each other's text, and setting a box's Text from code raises its TextChanged again,
 * so handlers can run nested inside one another. Every accepting text handler and every combo-box
 * handler ends by calling STM32L4.optionByte_Update_STM32L4, after any Config_Model writes.
 */
using Be.Windows.Forms;
using SOLVONOR;
using Newtonsoft.Json;
using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO.Ports;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using IOFlasher;
using System.Text.RegularExpressions;
using MessageBox = System.Windows.MessageBox;
using DataFormats = System.Windows.Forms.DataFormats;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using TextBox = System.Windows.Controls.TextBox;

namespace IOFlasher
{
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Validates the PCROP2 end page. The steps are: filter to hex, clamp to Page_Max, write
        /// the text back, compare with the start box, store to Config_Model, show the byte address,
        /// then request an option-byte update.
        /// </summary>
        private void cbPCROP2_END_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The sender is cast without a check, so this handler must be attached only to a
            // TextBox. Removing every character outside 0-9, a-f and A-F keeps the hex int.Parse
            // calls below from rejecting letters or punctuation.
            TextBox filterTextBox = (TextBox)sender;
            // The caret index is saved before Text is replaced and restored right after, so the
            // caret index stays as it was while rejected characters are removed.
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            // Resetting to black on every edit clears a blue warning left by an earlier
            // out-of-order value; blue is applied again below only if the pair is still out of
            // order.
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;

            // Page 0 maps to this base when the address label is computed below.
            int FLASH_BANKS_STRT_L4 = 0x8000000;
            int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int Page0Size = Convert.ToInt32(Config_Model.Page0);
            // Page_Max is the highest valid page index. With FLASHSIZE "20000" (131072),
            // FLASH_size is 128, and with Page0 "2" that gives 128 / 2 = 64 pages, so Page_Max is
            // 63 (0x3F). A Page0 of zero makes the division throw DivideByZeroException.
            int Page_Max = FLASH_size / Page0Size - 1;       //63page 0~63page

            // An emptied box is not parsed or stored. Only the red prompt is shown, Config_Model
            // keeps its previous values, and no option-byte update is requested.
            if (filterTextBox.Text != "")
            {
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                // Values past the last page are clamped, e.g. typing 50 (80) with Page_Max 0x3F
                // yields 3F.
                if (value > Page_Max)
                    value = Page_Max;
                // Only the stored PCROP2 end value is zero-padded to four digits; the box shows
                // plain "X" like the WRP boxes. This write-back re-raises the handler only when the
                // text changes.
                cbPCROP2_END_STM32L4.Text = value.ToString("X");

                PCROP2_END_msgL4.Text = "";
                // An empty start box is seeded with Page_Max, e.g. 3F, so any end below the last
                // page then shows as disabled until a start is entered. Setting that box's Text
                // raises its TextChanged event.
                if (cbPCROP2_STRT_STM32L4.Text == "")
                    cbPCROP2_STRT_STM32L4.Text = Page_Max.ToString("X");
                int nPCROP2_STRT = int.Parse(cbPCROP2_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // An end below the start is shown in blue as disabled protection, but the values
                // are still stored and the update still runs, so an inverted pair is accepted as a
                // setting, not rejected.
                if (value < nPCROP2_STRT)
                {
                    cbPCROP2_END_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    PCROP2_END_msgL4.Text = "*PCROP2 Protection Disable.";
                    PCROP2_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                Config_Model.PCROP2_END_STM32L4_value = filterTextBox.Text;
                // For example a clamped 3F is stored as "003F", while the _value field above keeps
                // the box text as typed after filtering.
                Config_Model.PCROP2_END_STM32L4 = cbPCROP2_END_STM32L4.Text.PadLeft(4, '0');

                // The address is computed from the box text, which now holds the clamped page,
                // e.g. page 0x3F with Page0 2 gives 0x8000000 + 63 * 2048 = 0x801F800.
                int PCROP2_END = int.Parse(cbPCROP2_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                int PCROP2_END_ADDRESS = FLASH_BANKS_STRT_L4 + PCROP2_END * Page0Size * 1024;
                txtPCROP2_END_STM32L4.Text = "0x" + PCROP2_END_ADDRESS.ToString("X");
                // Runs only after Config_Model holds this edit's values.
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                // The red prompt is the only effect of an empty box; the address label keeps its
                // old text.
                PCROP2_END_msgL4.Text = "*Enter any value.";
                PCROP2_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP1A end page with the same filter, clamp, compare, store and address
        /// steps as the PCROP2 end handler, but stores the end text unpadded.
        /// </summary>
        private void cbWRP1A_END_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;


            int FLASH_BANKS_STRT_L4 = 0x8000000;
            int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int Page0Size = Convert.ToInt32(Config_Model.Page0);
            int Page_Max = FLASH_size / Page0Size - 1;       //63page 0~63page

            if (filterTextBox.Text != "")
            {
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // Writing back normalises case and leading zeros, e.g. "0a" becomes "A". When that
                // changes the text, this handler runs again nested on the normalised text,
                // including its update call, before the rest of this call continues.
                cbWRP1A_END_STM32L4.Text = value.ToString("X");

                WRP1A_END_msgL4.Text = "";
                // As for PCROP2, an empty start box is seeded with Page_Max, so a freshly entered
                // end below the last page reads as disabled.
                if (cbWRP1A_STRT_STM32L4.Text == "")
                    cbWRP1A_STRT_STM32L4.Text = Page_Max.ToString("X");
                int nWRP1A_STRT = int.Parse(cbWRP1A_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // End below start is the same inverted-range condition the start handler tests
                // from its side as start above end.
                if (value < nWRP1A_STRT)
                {
                    cbWRP1A_END_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1A_STRT_msgL4.Text = "*WRP1A Protection Disable.";
                    WRP1A_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                Config_Model.WRP1A_END_STM32L4_value = filterTextBox.Text;
                // The end handlers write both the _value field and the plain field, while the
                // start handlers in this file write only the _value start field.
                Config_Model.WRP1A_END_STM32L4 = cbWRP1A_END_STM32L4.Text;

                int WRP1A_END = int.Parse(cbWRP1A_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // E.g. page 0x20 with Page0 2 gives 0x8000000 + 32 * 2048 = 0x8010000.
                int WRP1A_END_ADDRESS = FLASH_BANKS_STRT_L4 + WRP1A_END * Page0Size * 1024;
                txtWRP1A_END_STM32L4.Text = "0x" + WRP1A_END_ADDRESS.ToString("X");
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP1A_END_msgL4.Text = "*Enter any value.";
                WRP1A_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP1A start page. It clamps to Page_Max, compares with the end box, and
        /// shows the pair as disabled in blue when start exceeds end.
        /// </summary>
        private void cbWRP1A_STRT_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;
            int FLASH_BANKS_STRT_L4 = 0x8000000;

            if (filterTextBox.Text != "")
            {
                // Unlike the end handlers, the flash geometry is read only for non-empty input, so
                // an empty box never parses Config_Model here.
                int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                int WRP1A_END = int.Parse(Config_Model.WRP1A_END_STM32L4, System.Globalization.NumberStyles.HexNumber);
                int Page0Size = Convert.ToInt32(Config_Model.Page0);

                int Page_Max = FLASH_size / Page0Size - 1; //63page 0~63page
                if (filterTextBox.Text == "")
                    filterTextBox.Text = Config_Model.WRP1A_END_STM32L4;
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // The clamped start is written back to its own box; if the text changes, this
                // handler re-enters before the address below is computed.
                cbWRP1A_STRT_STM32L4.Text = value.ToString("X");
                WRP1A_STRT_msgL4.Text = "";
                // The end value is read from the end box, not from the model. An empty end box
                // is treated as equal to the start.
                int _valueEnd = cbWRP1A_END_STM32L4.Text == "" ? value : int.Parse(cbWRP1A_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // E.g. start 20 with end 10 is flagged, while equal values form a one-page range
                // and are not flagged.
                if (value > _valueEnd)
                {
                    cbWRP1A_STRT_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1A_STRT_msgL4.Text = "*WRP1A Protection Disable.";
                    WRP1A_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                // Stores the filtered box text; no plain or padded start field is written here.
                Config_Model.WRP1A_START_STM32L4_value = filterTextBox.Text;

                int WRP1A_STRT = int.Parse(cbWRP1A_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // Address of the first protected page, e.g. page 0x10 with Page0 2 gives 0x8000000
                // + 16 * 2048 = 0x8008000.
                int WRP1A_STRT_ADDRESS = FLASH_BANKS_STRT_L4 + WRP1A_STRT * Page0Size * 1024;
                txtWRP1A_STRT_STM32L4.Text = "0x" + WRP1A_STRT_ADDRESS.ToString("X");
                // Requested only after the start text is stored in Config_Model.
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP1A_STRT_msgL4.Text = "*Enter any value.";
                WRP1A_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP1B end page with the same steps and the same empty-start seeding as the
        /// WRP1A end handler.
        /// </summary>
        private void cbWRP1B_END_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;

            int FLASH_BANKS_STRT_L4 = 0x8000000;
            int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int Page0Size = Convert.ToInt32(Config_Model.Page0);
            int Page_Max = FLASH_size / Page0Size - 1;       //63page 0~63page

            if (filterTextBox.Text != "")
            {
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // Clamped and normalised text is written back, which re-raises TextChanged when it
                // differs from what was typed.
                cbWRP1B_END_STM32L4.Text = value.ToString("X");

                WRP1B_END_msgL4.Text = "";
                if (cbWRP1B_STRT_STM32L4.Text == "")
                    cbWRP1B_STRT_STM32L4.Text = Page_Max.ToString("X");
                int nWRP1B_STRT = int.Parse(cbWRP1B_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                if (value < nWRP1B_STRT)
                {
                    cbWRP1B_END_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1B_STRT_msgL4.Text = "*WRP1B Protection Disable.";
                    WRP1B_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                Config_Model.WRP1B_END_STM32L4_value = filterTextBox.Text;
                // Stored unpadded, like the WRP1A end value.
                Config_Model.WRP1B_END_STM32L4 = cbWRP1B_END_STM32L4.Text;

                int WRP1B_END = int.Parse(cbWRP1B_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // Byte address of the last protected page: base plus page index times Page0 KB.
                int WRP1B_END_ADDRESS = FLASH_BANKS_STRT_L4 + WRP1B_END * Page0Size * 1024;
                txtWRP1B_END_STM32L4.Text = "0x" + WRP1B_END_ADDRESS.ToString("X");
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP1B_END_msgL4.Text = "*Enter any value.";
                WRP1B_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP1B start page, mirroring the WRP1A start handler: clamp to Page_Max,
        /// write back, compare with the end box, store and show the address.
        /// </summary>
        private void cbWRP1B_STRT_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;
            int FLASH_BANKS_STRT_L4 = 0x8000000;

            if (filterTextBox.Text != "")
            {
                int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                int WRP1B_END = int.Parse(Config_Model.WRP1B_END_STM32L4, System.Globalization.NumberStyles.HexNumber);
                int Page0Size = Convert.ToInt32(Config_Model.Page0);

                int Page_Max = FLASH_size / Page0Size - 1; //63page 0~63page
                if (filterTextBox.Text == "")
                    filterTextBox.Text = Config_Model.WRP1B_END_STM32L4;
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // Writing the clamped value back can re-enter this handler when the text changes,
                // e.g. "0f" becomes "F".
                cbWRP1B_STRT_STM32L4.Text = value.ToString("X");
                WRP1B_STRT_msgL4.Text = "";
                int _valueEnd = cbWRP1B_END_STM32L4.Text == "" ? value : int.Parse(cbWRP1B_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // A start above the end disables WRP1B. The end is read from the box; an empty box
                // is treated as equal to the start.
                if (value > _valueEnd)
                {
                    cbWRP1B_STRT_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP1B_STRT_msgL4.Text = "*WRP1B Protection Disable.";
                    WRP1B_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                // Only the _value start field is written, as in the other start handlers.
                Config_Model.WRP1B_START_STM32L4_value = filterTextBox.Text;

                int WRP1B_STRT = int.Parse(cbWRP1B_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                int WRP1B_STRT_ADDRESS = FLASH_BANKS_STRT_L4 + WRP1B_STRT * Page0Size * 1024;
                txtWRP1B_STRT_STM32L4.Text = "0x" + WRP1B_STRT_ADDRESS.ToString("X");
                // The update runs after the store above, on every accepted edit.
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP1B_STRT_msgL4.Text = "*Enter any value.";
                WRP1B_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP2A end page. Unlike the other end handlers, it seeds an empty start box
        /// from the stored start text rather than from Page_Max.
        /// </summary>
        private void cbWRP2A_END_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;


            int FLASH_BANKS_STRT_L4 = 0x8000000;
            int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int Page0Size = Convert.ToInt32(Config_Model.Page0);
            int Page_Max = FLASH_size / Page0Size - 1;       //63page 0~63page

            if (filterTextBox.Text != "")
            {
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                cbWRP2A_END_STM32L4.Text = value.ToString("X");

                WRP2A_END_msgL4.Text = "";
                if (cbWRP2A_STRT_STM32L4.Text == "")
                {
                    // The seed is Config_Model.WRP2A_START_STM32L4_value, which is parsed as hex
                    // on the next line.
                    cbWRP2A_STRT_STM32L4.Text = Config_Model.WRP2A_START_STM32L4_value;
                }
                int nWRP2A_STRT = int.Parse(cbWRP2A_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // End below start shows the pair as disabled, the same rule as in the other
                // ranges.
                if (value < nWRP2A_STRT)
                {
                    cbWRP2A_END_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP2A_STRT_msgL4.Text = "*WRP2A Protection Disable.";
                    WRP2A_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                Config_Model.WRP2A_END_STM32L4_value = filterTextBox.Text;
                // The end is stored as the clamped box text; the _value field above holds the
                // filtered text of the sender.
                Config_Model.WRP2A_END_STM32L4 = cbWRP2A_END_STM32L4.Text;

                int WRP2A_END = int.Parse(cbWRP2A_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                int WRP2A_END_ADDRESS = FLASH_BANKS_STRT_L4 + WRP2A_END * Page0Size * 1024;
                txtWRP2A_END_STM32L4.Text = "0x" + WRP2A_END_ADDRESS.ToString("X");
                // Requested after both end fields are stored.
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP2A_END_msgL4.Text = "*Enter any value.";
                WRP2A_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP2A start page with the same clamp, compare, store and address steps as
        /// the other start handlers.
        /// </summary>
        private void cbWRP2A_STRT_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;
            int FLASH_BANKS_STRT_L4 = 0x8000000;

            if (filterTextBox.Text != "")
            {
                int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                int WRP2A_END = int.Parse(Config_Model.WRP2A_END_STM32L4, System.Globalization.NumberStyles.HexNumber);
                int Page0Size = Convert.ToInt32(Config_Model.Page0);

                int Page_Max = FLASH_size / Page0Size - 1; //63page 0~63page
                // The box is known to be non-empty here, so the hex parse gets at least one valid
                // digit.
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // Written back after clamping, e.g. 80 with Page_Max 0x3F becomes 3F.
                cbWRP2A_STRT_STM32L4.Text = value.ToString("X");
                WRP2A_STRT_msgL4.Text = "";
                // A start above the end marks WRP2A as disabled. An empty end box is treated as
                // equal to the start.
                int _valueEnd = cbWRP2A_END_STM32L4.Text == "" ? value : int.Parse(cbWRP2A_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > _valueEnd)
                {
                    cbWRP2A_STRT_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP2A_STRT_msgL4.Text = "*WRP2A Protection Disable.";
                    WRP2A_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                // This stored text is what the WRP2A end handler uses to seed an empty start box.
                Config_Model.WRP2A_START_STM32L4_value = filterTextBox.Text;

                int WRP2A_STRT = int.Parse(cbWRP2A_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                int WRP2A_STRT_ADDRESS = FLASH_BANKS_STRT_L4 + WRP2A_STRT * Page0Size * 1024;
                txtWRP2A_STRT_STM32L4.Text = "0x" + WRP2A_STRT_ADDRESS.ToString("X");
                // Requested only after the start text is stored.
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP2A_STRT_msgL4.Text = "*Enter any value.";
                WRP2A_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }

        /// <summary>
        /// Validates the WRP2B end page, seeding an empty start box with Page_Max like the WRP1A
        /// and WRP1B end handlers.
        /// </summary>
        private void cbWRP2B_END_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;

            int FLASH_BANKS_STRT_L4 = 0x8000000;
            int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
            int Page0Size = Convert.ToInt32(Config_Model.Page0);
            int Page_Max = FLASH_size / Page0Size - 1;       //63page 0~63page

            if (filterTextBox.Text != "")
            {
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // Write-back of the clamped value, which re-raises TextChanged only when the text
                // differs.
                cbWRP2B_END_STM32L4.Text = value.ToString("X");

                WRP2B_END_msgL4.Text = "";
                if (cbWRP2B_STRT_STM32L4.Text == "")
                    cbWRP2B_STRT_STM32L4.Text = Page_Max.ToString("X");
                int nWRP2B_STRT = int.Parse(cbWRP2B_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                if (value < nWRP2B_STRT)
                {
                    cbWRP2B_END_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP2B_STRT_msgL4.Text = "*WRP2B Protection Disable.";
                    WRP2B_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                Config_Model.WRP2B_END_STM32L4_value = filterTextBox.Text;
                // Stored unpadded, unlike the PCROP2 end value.
                Config_Model.WRP2B_END_STM32L4 = cbWRP2B_END_STM32L4.Text;

                int WRP2B_END = int.Parse(cbWRP2B_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                int WRP2B_END_ADDRESS = FLASH_BANKS_STRT_L4 + WRP2B_END * Page0Size * 1024;
                txtWRP2B_END_STM32L4.Text = "0x" + WRP2B_END_ADDRESS.ToString("X");
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP2B_END_msgL4.Text = "*Enter any value.";
                WRP2B_END_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// Validates the WRP2B start page in the same way as the other start handlers.
        /// </summary>
        private void cbWRP2B_STRT_STM32L4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox filterTextBox = (TextBox)sender;
            int c = filterTextBox.SelectionStart;
            filterTextBox.Text = System.Text.RegularExpressions.Regex.Replace(filterTextBox.Text, "[^0-9a-fA-F]", "");
            filterTextBox.SelectionStart = c;
            filterTextBox.Foreground = System.Windows.Media.Brushes.Black;
            int FLASH_BANKS_STRT_L4 = 0x8000000;

            if (filterTextBox.Text != "")
            {
                int FLASH_size = int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) / 1024;
                int WRP2B_END = int.Parse(Config_Model.WRP2B_END_STM32L4, System.Globalization.NumberStyles.HexNumber);
                int Page0Size = Convert.ToInt32(Config_Model.Page0);

                int Page_Max = FLASH_size / Page0Size - 1; //63page 0~63page
                if (filterTextBox.Text == "")
                    filterTextBox.Text = Config_Model.WRP2B_END_STM32L4;
                int value = int.Parse(filterTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                if (value > Page_Max)
                    value = Page_Max;
                // The clamped start replaces the typed text; a changed text re-enters this handler
                // first.
                cbWRP2B_STRT_STM32L4.Text = value.ToString("X");
                WRP2B_STRT_msgL4.Text = "";
                int _valueEnd = cbWRP2B_END_STM32L4.Text == "" ? value : int.Parse(cbWRP2B_END_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                // A start above the end marks WRP2B as disabled; an empty end box counts as equal.
                if (value > _valueEnd)
                {
                    cbWRP2B_STRT_STM32L4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    WRP2B_STRT_msgL4.Text = "*WRP2B Protection Disable.";
                    WRP2B_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                // Only the _value start field is stored for WRP2B as well.
                Config_Model.WRP2B_START_STM32L4_value = filterTextBox.Text;

                int WRP2B_STRT = int.Parse(cbWRP2B_STRT_STM32L4.Text, System.Globalization.NumberStyles.HexNumber);
                int WRP2B_STRT_ADDRESS = FLASH_BANKS_STRT_L4 + WRP2B_STRT * Page0Size * 1024;
                // E.g. page 0x3F with Page0 2 gives 0x801F800.
                txtWRP2B_STRT_STM32L4.Text = "0x" + WRP2B_STRT_ADDRESS.ToString("X");
                STM32L4.optionByte_Update_STM32L4();
            }
            else
            {
                WRP2B_STRT_msgL4.Text = "*Enter any value.";
                WRP2B_STRT_msgL4.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }
        /// <summary>
        /// The option combo-box handlers here do no validation of their own. Each one calls
        /// STM32L4.optionByte_Update_STM32L4 with no arguments and never reads the new selection
        /// itself.
        /// </summary>
        private void cbRDP_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        
        //optionbyte box for STM32L4
        private void chkoptbox_STM32L4_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box enables both the option scroll grid and its border, so their child
            // controls accept input.
            scrolloptgrid_STM32L4.IsEnabled = true;
            bdrmain_STM32L4.IsEnabled = true;
        }
        private void chkoptbox_STM32L4_Unloaded(object sender, RoutedEventArgs e)
        {
            // Disables the same two elements that the Checked handler enables, when the checkbox
            // raises Unloaded.
            scrolloptgrid_STM32L4.IsEnabled = false;
            bdrmain_STM32L4.IsEnabled = false;
        }
        private void cbnBOOT0_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbnSWBOOT0_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbSRAM2_RST_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbSRAM2_PE_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbnBOOT1_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        /// <summary>
        /// Changing the dual-bank selection does not recompute Page_Max or any address label; the
        /// labels change only when a page box is edited.
        /// </summary>
        private void cbDUAL_BANK_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbBFB2_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbWWDG_SW_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbIWDG_STDBY_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbIWDG_STOP_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbIDWG_SW_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbnRSTS_SHDW_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbnRST_STDBY_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbnRST_STOP_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbBORR_LEV_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            STM32L4.optionByte_Update_STM32L4();
        }
        private void cbPCROP_RDP_STM32L4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // As with every selection handler above, the update also runs when code sets the
            // selection, because SelectionChanged is raised for those changes too.
            STM32L4.optionByte_Update_STM32L4();
        }

    }
}
