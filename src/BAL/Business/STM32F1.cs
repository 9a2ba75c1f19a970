/*
 * Builds the STM32F1 option-byte editor on the main window and turns the user's choices into a
 * 40-byte buffer and a hex display string. Load_database_STM32F1 fills each combo box with a "0:"
 * item and a "1:" item, then shows or collapses its panel according to Config_Model.MCUDEVICE.
 * optionByte_Update_STM32F1 later reads each combo's SelectedIndex back as one bit and packs the
 * bits into bytes, each followed by its complement. Load must run first, because the update reads
 * lists that only Load fills and depends on Load's defaults. The results go to Config_Model, to
 * txtOpt_STM32F1 and, when enabled, to the log.
 */
using IOFlasher.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;


namespace IOFlasher.BAL.Business
{
    /// <summary>
    /// The class holds only static methods and no fields of its own. Everything the two methods
    /// share passes through the MainWindow controls and the static Config_Model members. Both
    /// methods read and write WPF controls, so they must run on the UI thread that owns the window.
    /// WPF throws InvalidOperationException when another thread touches those controls.
    /// </summary>
    class STM32F1
    {
        #region STM32F1 Load Option Byte Fields

        /// <summary>
        /// Resets every option-byte combo box and sets the visibility of its panel for the current
        /// device code. Each combo is cleared before the branch on MCUDEVICE, so a combo whose
        /// panel ends up collapsed is left empty with SelectedIndex -1. optionByte_Update_STM32F1
        /// never reads such a combo, because for the same device codes it forces the matching bit
        /// to 1. The lists are cleared first, so calling this again after the device code changes
        /// rebuilds them instead of adding duplicate items.
        /// </summary>
        public static void Load_database_STM32F1()
        {
            // Any exception thrown below, including one from the flash-size parse, is caught at
            // the end and reported with a generic message. Controls updated before the failure
            // keep their new items, and controls after it keep whatever they held before, so the
            // window can end up partly rebuilt.
            try
            {

                // Def_Flash_size is read as plain hexadecimal digits, so "80" would give 128. A
                // null string throws ArgumentNullException and a non-hex string throws
                // FormatException. Either one jumps straight to the catch before a single control
                // has been changed.
                int intFlashsize = int.Parse(Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBFB2_STM32F1.Items.Clear();
                // Only device code "63" gets the bank-boot choice, with index 1 preselected; for
                // every other code the panel is collapsed and the combo left empty. The update
                // turns index 0 into 0 and index 1 into 1 at bit 3 of the user byte. The
                // reset-on-Standby, reset-on-Stop and watchdog rows that follow are shown for
                // every code with index 1 preselected. The read-protection row also stays visible
                // but starts at index 0. The two data text-box panels are made visible
                // unconditionally.
                if (Config_Model.MCUDEVICE == "63")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stBFB2.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBFB2_STM32F1.Items.Add("0: Boot from BANK 1 or BANK 2");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBFB2_STM32F1.Items.Add("1: Boot from BANK 1 only  ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbnBFB2_STM32F1.SelectedIndex = 1;

                }
                else { ((MainWindow)System.Windows.Application.Current.MainWindow).stBFB2.Visibility = Visibility.Collapsed; }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32F1.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnRST_STDBYF1.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32F1.Items.Add("0: Reset generated when entering the Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32F1.Items.Add("1: No reset generated when entering the Standby mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32F1.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32F1.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stnRST_STOPF1.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32F1.Items.Add("0: Reset generated when entering the Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32F1.Items.Add("1: No reset generated when entering the Stop mode");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32F1.SelectedIndex = 1;

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnWWDG_SW_STM32F1.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stWWDG_SWF1.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnWWDG_SW_STM32F1.Items.Add("0: Hardware window watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnWWDG_SW_STM32F1.Items.Add("1: Software window watchdog");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbnWWDG_SW_STM32F1.SelectedIndex = 1;



                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32F1.Items.Clear();
                ((MainWindow)System.Windows.Application.Current.MainWindow).stRDPF1.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32F1.Items.Add("0xA5   :RDP Disabled ");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32F1.Items.Add("Others : RDP Enabled");
                ((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32F1.SelectedIndex = 0;

                ((MainWindow)System.Windows.Application.Current.MainWindow).stData1F1.Visibility = Visibility.Visible;
                ((MainWindow)System.Windows.Application.Current.MainWindow).stData0F1.Visibility = Visibility.Visible;



                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.Items.Clear();
                // WRP15 down to WRP8 share one three-way pattern. Code "61" lists a four-page
                // range, code "60" collapses the panel and leaves its combo empty, and every other
                // code, "62" and "63" included, lists a two-page range. In each list index 0 reads
                // "protection active" and index 1 "not active", and index 1 is preselected, so an
                // untouched row packs as bit value 1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP15F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.Items.Add("0: Write protection Active on Page 60 to 63");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.Items.Add("1: Write protection Not Active on Page 60 to 63 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP15F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP15F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.Items.Add("0: Write protection Active on Page 30 & 31");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.Items.Add("1: Write protection Not Active on Page 30 & 31");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.SelectedIndex = 1;
                }



                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.Items.Clear();
                // WRP14 follows the same pattern: "61" shows pages 56 to 59, "60" hides the row,
                // and other codes show pages 28 & 29. Stepping down one bit lowers the four-page
                // start by four and the two-page start by two, and that rule produces the rest of
                // the labels in this run.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP14F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.Items.Add("0: Write protection Active on Page 56 to 59");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.Items.Add("1: Write protection Not Active on Page 56 to 59");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP14F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP14F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.Items.Add("0: Write protection Active on Page 28 & 29");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.Items.Add("1: Write protection Not Active on Page 28 & 29");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.Items.Clear();
                // For WRP13 the four-page label starts at 4 × 13 = 52, giving pages 52 to 55. The
                // two-page label starts at 2 × 13 = 26, giving pages 26 & 27. Only the label text
                // differs from the neighbouring blocks; the item order and the preselected index
                // are the same.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP13F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.Items.Add("0: Write protection Active on Page 52 to 55");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.Items.Add("1: Write protection Not Active on Page 52 to 55");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP13F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP13F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.Items.Add("0: Write protection Active on Page 26 & 27");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.Items.Add("1: Write protection Not Active on Page 26 & 27 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.Items.Clear();
                // WRP12 gives 4 × 12 = 48 for pages 48 to 51 and 2 × 12 = 24 for pages 24 & 25.
                // The update reads this combo exactly like the others: index 0 becomes 0 and index
                // 1 becomes 1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP12F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.Items.Add("0: Write protection Active on Page 48 to 51");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.Items.Add("1: Write protection Not Active on Page 48 to 51");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP12F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP12F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.Items.Add("0: Write protection Active on Page 24 & 25");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.Items.Add("1: Write protection Not Active on Page 24 & 25 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.Items.Clear();
                // WRP11 lists pages 44 to 47 for "61" and pages 22 & 23 for codes other than "60".
                // For "60" its panel collapses and its combo stays empty.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP11F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.Items.Add("0: Write protection Active on Page 44 to 47");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.Items.Add("1: Write protection Not Active on Page 44 to 47");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP11F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP11F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.Items.Add("0: Write protection Active on Page 22 & 23");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.Items.Add("1: Write protection Not Active on Page 22 & 23 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.Items.Clear();
                // WRP10 lists pages 40 to 43 for "61" and 20 & 21 otherwise. For "60" the combo
                // stays empty, and the update writes a fixed 1 for this bit instead of reading it.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP10F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.Items.Add("0: Write protection Active on Page 40 to 43");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.Items.Add("1: Write protection Not Active on Page 40 to 43");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP10F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP10F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.Items.Add("0: Write protection Active on Page 20 & 21");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.Items.Add("1: Write protection Not Active on Page 20 & 21 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.Items.Clear();
                // WRP9 lists pages 36 to 39 for "61" and 18 & 19 for the two-page codes. Like its
                // neighbours, it is hidden for "60".
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP9F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.Items.Add("0: Write protection Active on Page 36 to 39");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.Items.Add("1: Write protection Not Active on Page 36 to 39");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP9F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP9F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.Items.Add("0: Write protection Active on Page 18 & 19");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.Items.Add("1: Write protection Not Active on Page 18 & 19");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.Items.Clear();
                // WRP8 is the lowest bit that uses the three-way pattern in this run. Together
                // with WRP9 to WRP15 it forms the second WRP byte, which the update packs with
                // WRP15 as the most significant bit and WRP8 as the least significant.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP8F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.Items.Add("0: Write protection Active on Page 32 to 35");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.Items.Add("1: Write protection Not Active on Page 32 to 35");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP8F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP8F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.Items.Add("0: Write protection Active on Page 16 & 17");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.Items.Add("1: Write protection Not Active on Page 16 & 17 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.Items.Clear();
                // From WRP7 down to WRP0 the panel is visible for every device code, so these
                // combos are always populated and the update reads them for every code. Codes "61"
                // and "60" share the four-page labels, so 4 × 7 = 28 gives pages 28 to 31. All
                // other codes get two-page labels, here pages 14 & 15.
                if (  Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP7F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.Items.Add("0: Write protection Active on Page 28 to 31");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.Items.Add("1: Write protection Not Active on Page 28 to 31");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP7F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.Items.Add("0: Write protection Active on Page 14 & 15");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.Items.Add("1: Write protection Not Active on Page 14 & 15 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.Items.Clear();
                // WRP6 lists pages 24 to 27 for "61" and "60", and pages 12 & 13 for every other
                // code.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP6F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.Items.Add("0: Write protection Active on Page 24 to 27");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.Items.Add("1: Write protection Not Active on Page 24 to 27");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP6F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.Items.Add("0: Write protection Active on Page 12 & 13");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.Items.Add("1: Write protection Not Active on Page 12 & 13 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.SelectedIndex = 1;
                }


                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.Items.Clear();
                // WRP5 lists pages 20 to 23 (4 × 5 = 20) or pages 10 & 11 (2 × 5 = 10), depending
                // on whether the code is one of the two four-page codes.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP5F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.Items.Add("0: Write protection Active on Page 20 to 23");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.Items.Add("1: Write protection Not Active on Page 20 to 23");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP5F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.Items.Add("0: Write protection Active on Page 10 & 11");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.Items.Add("1: Write protection Not Active on Page 10 & 11 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.Items.Clear();
                // WRP4 lists pages 16 to 19 or pages 8 & 9. Index 1 is preselected, so a row left
                // untouched contributes a 1 bit.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP4F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.Items.Add("0: Write protection Active on Page 16 to 19");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.Items.Add("1: Write protection Not Active on Page 16 to 19");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP4F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.Items.Add("0: Write protection Active on Page 8 & 9");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.Items.Add("1: Write protection Not Active on Page 8 & 9 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.Items.Clear();
                // WRP3 lists pages 12 to 15 for the four-page codes and pages 6 & 7 for the rest.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP3F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.Items.Add("0: Write protection Active on Page 12 to 15");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.Items.Add("1: Write protection Not Active on Page 12 to 15");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP3F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.Items.Add("0: Write protection Active on Page 6 & 7");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.Items.Add("1: Write protection Not Active on Page 6 & 7 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.Items.Clear();
                // WRP2 lists pages 8 to 11 or pages 4 & 5 under the same rule of four times or
                // twice the bit number.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP2F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.Items.Add("0: Write protection Active on Page 8 to 11");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.Items.Add("1: Write protection Not Active on Page 8 to 11");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP2F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.Items.Add("0: Write protection Active on Page 4 & 5");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.Items.Add("1: Write protection Not Active on Page 4 & 5 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.Items.Clear();
                // WRP1 lists pages 4 to 7 or pages 2 & 3.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.Items.Add("0: Write protection Active on Page 4 to 7");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.Items.Add("1: Write protection Not Active on Page 4 to 7");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP1F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.Items.Add("0: Write protection Active on Page 2 & 3");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.Items.Add("1: Write protection Not Active on Page 2 & 3 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.Items.Clear();
                // WRP0 covers the lowest pages and becomes the least significant bit of the first
                // WRP byte. If every WRP7 to WRP0 row is left at index 1, that byte packs as
                // 11111111, which is 0xFF.
                if (Config_Model.MCUDEVICE == "61" || Config_Model.MCUDEVICE == "60")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP0F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.Items.Add("0: Write protection Active on Page 0 to 3");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.Items.Add("1: Write protection Not Active on Page 0 to 3");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP0F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.Items.Add("0: Write protection Active on Page 0 & 1");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.Items.Add("1: Write protection Not Active on Page 0 & 1 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Clear();
                // WRP31 is the only row with five branches. Code "61" keeps the four-page rule (4
                // × 31 = 124, pages 124 to 127), "60" collapses the row, and "62", "63" and any
                // other code each get their own wording for a range starting at page 62. The
                // update mirrors these branches but reads the combo the same way in every visible
                // case.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP31F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("0: Write protection Active on Page 124 to 127");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("1: Write protection Not Active on Page 124 to 127 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP31F1.Visibility = Visibility.Collapsed; }
                else if (Config_Model.MCUDEVICE == "62") {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP31F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("0: Write protection Active on Page 62 to 255");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("1: Write protection Not Active on Page 62 to 255 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "63") {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP31F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("0: Write protection Active on Page 62 to 511");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("1: Write protection Not Active on Page 62 to 511 ");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex = 1;
                }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP31F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("0: Write protection Active on Page 62 & 127");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.Items.Add("1: Write protection Not Active on Page 62 & 127");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex = 1;
                }

                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.Items.Clear();
                // WRP30 follows the three-way pattern, with pages 120 to 123 for "61" and pages 60
                // & 61 for the others. Its panel field is stnWRP30F1: from WRP30 down to WRP16 the
                // even-numbered rows use the stn prefix and the odd ones use st. Any rename has to
                // match the window's field names exactly.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP30F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.Items.Add("0: Write protection Active on Page 120 to 123");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.Items.Add("1: Write protection Not Active on Page 120 to 123");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP30F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP30F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.Items.Add("0: Write protection Active on Page 60 & 61");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.Items.Add("1: Write protection Not Active on Page 60 & 61");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.Items.Clear();
                // WRP29 lists pages 116 to 119 for "61" and pages 58 & 59 otherwise. It is
                // collapsed for "60" through stWRP29F1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP29F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.Items.Add("0: Write protection Active on Page 116 to 119");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.Items.Add("1: Write protection Not Active on Page 116 to 119");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP29F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP29F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.Items.Add("0: Write protection Active on Page 58 & 59");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.Items.Add("1: Write protection Not Active on Page 58 & 59");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.SelectedIndex = 1;
                }





                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.Items.Clear();
                // WRP28 lists pages 112 to 115 or pages 56 & 57. Its panel is stnWRP28F1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP28F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.Items.Add("0: Write protection Active on Page 112 to 115");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.Items.Add("1: Write protection Not Active on Page 112 to 115");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP28F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP28F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.Items.Add("0: Write protection Active on Page 56 & 57");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.Items.Add("1: Write protection Not Active on Page 56 & 57");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.SelectedIndex = 1;
                }





                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.Items.Clear();
                // WRP27 lists pages 108 to 111 or pages 54 & 55, and is hidden for "60".
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP27F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.Items.Add("0: Write protection Active on Page 108 to 111");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.Items.Add("1: Write protection Not Active on Page 108 to 111");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP27F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP27F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.Items.Add("0: Write protection Active on Page 54 & 55");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.Items.Add("1: Write protection Not Active on Page 54 & 55");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.Items.Clear();
                // WRP26 lists pages 104 to 107 or pages 52 & 53. Its panel is stnWRP26F1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP26F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.Items.Add("0: Write protection Active on Page 104 to 107");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.Items.Add("1: Write protection Not Active on Page 104 to 107");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP26F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP26F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.Items.Add("0: Write protection Active on Page 52 & 53");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.Items.Add("1: Write protection Not Active on Page 52 & 53");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.Items.Clear();
                // WRP25 lists pages 100 to 103 or pages 50 & 51.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP25F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.Items.Add("0: Write protection Active on Page 100 to 103");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.Items.Add("1: Write protection Not Active on Page 100 to 103");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP25F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP25F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.Items.Add("0: Write protection Active on Page 50 & 51");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.Items.Add("1: Write protection Not Active on Page 50 & 51");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.Items.Clear();
                // WRP24 is the least significant bit of the fourth WRP byte, which the update
                // packs from WRP31 down to WRP24. It lists pages 96 to 99 for "61" and pages 48 &
                // 49 for the two-page codes.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP24F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.Items.Add("0: Write protection Active on Page 96 to 99");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.Items.Add("1: Write protection Not Active on Page 96 to 99");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP24F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP24F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.Items.Add("0: Write protection Active on Page 48 & 49");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.Items.Add("1: Write protection Not Active on Page 48 & 49");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.SelectedIndex = 1;
                }





                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.Items.Clear();
                // WRP23 starts the third WRP byte, which runs from WRP23 down to WRP16. For "60"
                // its panel collapses like the rest of WRP8 to WRP31, and codes other than "61"
                // see pages 46 & 47.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP23F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.Items.Add("0: Write protection Active on Page 92 to 96");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.Items.Add("1: Write protection Not Active on Page 92 to 96");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP23F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP23F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.Items.Add("0: Write protection Active on Page 46 & 47");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.Items.Add("1: Write protection Not Active on Page 46 & 47");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.Items.Clear();
                // WRP22 lists pages 88 to 91 for "61" or pages 44 & 45 for the others. Its panel
                // is stnWRP22F1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP22F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.Items.Add("0: Write protection Active on Page 88 to 91");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.Items.Add("1: Write protection Not Active on Page 88 to 91");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP22F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP22F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.Items.Add("0: Write protection Active on Page 44 & 45");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.Items.Add("1: Write protection Not Active on Page 44 & 45");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.Items.Clear();
                // WRP21 lists pages 84 to 87 or pages 42 & 43.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP21F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.Items.Add("0: Write protection Active on Page 84 to 87");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.Items.Add("1: Write protection Not Active on Page 84 to 87");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP21F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP21F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.Items.Add("0: Write protection Active on Page 42 & 43");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.Items.Add("1: Write protection Not Active on Page 42 & 43");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.Items.Clear();
                // WRP20 lists pages 80 to 83 or pages 40 & 41, and its panel is stnWRP20F1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP20F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.Items.Add("0: Write protection Active on Page 80 to 83");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.Items.Add("1: Write protection Not Active on Page 80 to 83");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP20F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP20F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.Items.Add("0: Write protection Active on Page 40 & 41");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.Items.Add("1: Write protection Not Active on Page 40 & 41");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.Items.Clear();
                // WRP19 lists pages 76 to 79 or pages 38 & 39.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP19F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.Items.Add("0: Write protection Active on Page 76 to 79");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.Items.Add("1: Write protection Not Active on Page 76 to 79");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP19F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP19F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.Items.Add("0: Write protection Active on Page 38 & 39");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.Items.Add("1: Write protection Not Active on Page 38 & 39");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.SelectedIndex = 1;
                }





                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.Items.Clear();
                // WRP18 lists pages 72 to 75 or pages 36 & 37, and its panel is stnWRP18F1.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP18F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.Items.Add("0: Write protection Active on Page 72 to 75");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.Items.Add("1: Write protection Not Active on Page 72 to 75");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP18F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP18F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.Items.Add("0: Write protection Active on Page 36 & 37");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.Items.Add("1: Write protection Not Active on Page 36 & 37");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.Items.Clear();
                // WRP17 lists pages 68 to 71 or pages 34 & 35.
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP17F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.Items.Add("0: Write protection Active on Page 68 to 71");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.Items.Add("1: Write protection Not Active on Page 68 to 71");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP17F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stWRP17F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.Items.Add("0: Write protection Active on Page 34 & 35");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.Items.Add("1: Write protection Not Active on Page 34 & 35");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.SelectedIndex = 1;
                }




                ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.Items.Clear();
                // WRP16 is the least significant bit of the third WRP byte. It lists pages 64 to
                // 67 for "61" or pages 32 & 33 for the two-page codes, and it is hidden for "60".
                if (Config_Model.MCUDEVICE == "61")
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP16F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.Items.Add("0: Write protection Active on Page 64 to 67");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.Items.Add("1: Write protection Not Active on Page 64 to 67");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.SelectedIndex = 1;
                }
                else if (Config_Model.MCUDEVICE == "60")
                { ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP16F1.Visibility = Visibility.Collapsed; }
                else
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).stnWRP16F1.Visibility = Visibility.Visible;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.Items.Add("0: Write protection Active on Page 32 & 33");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.Items.Add("1: Write protection Not Active on Page 32 & 33");
                    ((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.SelectedIndex = 1;
                }







            }
            catch (Exception exp)
            {
                // The caught exception is not shown, so the message carries no detail about which
                // step failed. After the dialog closes the method returns normally, and the caller
                // cannot tell that loading stopped part way.
                MessageBox.Show("Got an error.....", "Error");
            }
        }
        #endregion

        #region optionByte Value calc STM32F1

        /// <summary>
        /// Reads the selections prepared by Load_database_STM32F1 and packs them into four 10-byte
        /// records. Each record holds a 4-byte address, the bytes 4 and 0, then two
        /// value-and-complement byte pairs. Record 1 carries the read-protection byte and the user
        /// byte, record 2 the two data bytes from the text boxes, and records 3 and 4 the four
        /// write-protection bytes. Nothing here catches exceptions, so bad input in the data text
        /// boxes propagates to the caller after Check_Save has already been set.
        /// </summary>
        public static void optionByte_Update_STM32F1()
        {
            // First holds the user byte as an 8-character bit string. It is then reused for that
            // byte's complement as two hex digits, which is the first field of the display text.
            String strbin = "";
            // Complement of the second WRP byte (WRP15 to WRP8), as two hex digits.
            String strhex = "";
            // The read-protection byte as hex text: "A5" for combo index 0, "55" for index 1. It
            // stays "0" when nothing is selected, and the display pads that to "00".
            String strCheckhex = "";
            // Complement of the Data1 byte, as two hex digits.
            String strhexdata = "";
            // Complement of the Data0 byte, as two hex digits.
            String strbindata = "";
            // Holds the user byte's bit string first, then the same byte as two hex digits.
            String strtext = "";
            // Data1 exactly as typed. The display shows this raw text, padded to two characters
            // but otherwise unchanged, so letter case is kept.
            String strTxtData1 = "";
            // Data0 exactly as typed, and shown in the display the same way as Data1.
            String strTxtData0 = "";
            // Complement of the fourth WRP byte (WRP31 to WRP24), as two hex digits.
            string strDataCheck = "";
            // Holds the WRP15 to WRP8 bit string, then the same byte as two hex digits.
            String strWRPByte1 = "";
            // Complement of the first WRP byte (WRP7 to WRP0).
            String strnWRPByte0 = "";
            // Holds the WRP7 to WRP0 bit string, then its hex form.
            String strWRPByte0 = "";
            // Holds the WRP31 to WRP24 bit string, then its hex form.
            String strWRPByte3 = "";
            // Complement of the third WRP byte (WRP23 to WRP16).
            String strnWRPByte2 = "";
            // Holds the WRP23 to WRP16 bit string, then its hex form.
            String strWRPByte2 = "";

            // Complement of the read-protection byte, as two hex digits.
            String str = "";
            // Collects all four records in order: 40 bytes once the method completes.
            List<byte> DataBuffer = new List<byte> { };
            // Receives a copy of DataBuffer's bytes. That copy is what
            // Config_Model.Option_byte_Buffer ends up with.
            List<byte> DataBuffer_text = new List<byte> { };

            // Set before the null check below, so the flag is already true even when the method
            // returns early or later throws.
            Config_Model.Check_Save = true;

            // "1FFFF800" parsed as hex fits in an int because it is below 0x7FFFFFFF.
            // BitConverter.GetBytes writes its four bytes in the machine's byte order, least
            // significant first on little-endian hosts such as x86 and x64, so on those hosts the
            // record starts 00 F8 FF 1F.
            byte[] ccc = BitConverter.GetBytes(int.Parse("1FFFF800", System.Globalization.NumberStyles.HexNumber));

            // With no flash size the method stops before touching any output. Option_byte_Buffer,
            // Option_byte_text_data and txtOpt_STM32F1 keep whatever they held before.
            if (Config_Model.Def_Flash_size == null)
                return;

            // A value that is not hex throws FormatException here. That exception escapes to the
            // caller, because this method has no try/catch.
            int intFlashsize = int.Parse(Config_Model.Def_Flash_size, System.Globalization.NumberStyles.HexNumber);

            // The address always comes first in each record.
            DataBuffer.AddRange(ccc);
            // The bytes 4 and 0 follow every address, and exactly four data bytes follow them.
            // Each record is therefore 4 + 2 + 4 = 10 bytes, and the four records make 40.
            DataBuffer.Add(4);
            DataBuffer.Add(0);

            // Bit 7 of the user byte is fixed at 1; no control feeds it.
            string VDD = "1";

            // Bit 6 of the user byte is fixed at 1.
            string strSecurity = "1";

            // Bit 5 of the user byte is fixed at 1.
            string strBootMode = "1";

            // Bit 4 is fixed at 1 whatever the bank-boot combo says; that combo feeds strbank2
            // (bit 3) instead.
            string BFB2 = "1";

            // Bit 3 of the user byte. It starts at 0 so that code "63" with no selection (index
            // -1) yields 0.
            string strbank2 = "0";
            // The combo is read only for "63". Every other code forces 1, matching
            // Load_database_STM32F1, which leaves that combo empty and hidden for those codes.
            if (Config_Model.MCUDEVICE == "63")
            {
                // Index 0 is the "Boot from BANK 1 or BANK 2" item and gives 0.
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnBFB2_STM32F1.SelectedIndex == 0)
                    strbank2 = "0";
                // Index 1 is the item Load preselects, so an untouched "63" device gets a 1 here.
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnBFB2_STM32F1.SelectedIndex == 1)
                    strbank2 = "1";
            }
            else { strbank2 = "1"; }

            // Bit 2 of the user byte. Index 0 gives 0 and index 1 gives 1; with no selection the
            // initial "0" stays.
            string strRST_STDBY1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32F1.SelectedIndex == 0)
                strRST_STDBY1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STDBY_STM32F1.SelectedIndex == 1)
                strRST_STDBY1 = "1";

            // Bit 1 of the user byte, mapped from the Stop-mode combo in the same way.
            string strRST_STOP1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32F1.SelectedIndex == 0)
                strRST_STOP1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnRST_STOP_STM32F1.SelectedIndex == 1)
                strRST_STOP1 = "1";

            // Bit 0 of the user byte, taken from the watchdog combo: index 0 gives 0 and index 1
            // gives 1.
            string strWWDG_SW1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnWWDG_SW_STM32F1.SelectedIndex == 0)
                strWWDG_SW1 = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbnWWDG_SW_STM32F1.SelectedIndex == 1)
                strWWDG_SW1 = "1";


            // The concatenation order fixes the bit positions: VDD becomes bit 7 and strWWDG_SW1
            // bit 0. With Load's defaults (every index 1) on a code other than "63", the string is
            // 11111111, i.e. 0xFF; a "63" device with the bank combo at index 0 gives 11110111,
            // i.e. 0xF7.
            strtext = (VDD + strSecurity + strBootMode + BFB2 + strbank2 + strRST_STDBY1 + strRST_STOP1 + strWWDG_SW1);
            // Base-2 parsing followed by "X" formatting gives upper-case hex without leading
            // zeros, so 0x08 comes out as "8". Eight bits never exceed FF, so padding to two
            // characters always yields a full byte.
            String strto = Convert.ToInt32(strtext, 2).ToString("X");
            strtext = strto.PadLeft(2, '0');
            // data2 is the user byte itself, the third data byte of record 1.
            byte data2 = Convert.ToByte(strtext, 16);

            // The same eight bits are rebuilt in strbin so that their complement can be computed
            // separately.
            strbin = (VDD + strSecurity + strBootMode + BFB2 + strbank2 + strRST_STDBY1 + strRST_STOP1 + strWWDG_SW1);
            int readbin = Convert.ToInt32(strbin, 2);
            // Bitwise NOT on a 32-bit int also sets all the upper bits. For 0xF7 the result is
            // 0xFFFFFF08, and for 0xFF it is 0xFFFFFF00.
            readbin = ~readbin;
            // In the default unchecked context the sbyte cast keeps only the low 8 bits, and
            // formatting an sbyte as "X" prints those 8 bits as two's-complement hex. 0xFFFFFF08
            // therefore becomes 8 and then "8", padded to "08"; 0xFFFFFF00 becomes "0", padded to
            // "00".
            sbyte nn = (sbyte)readbin;
            strbin = nn.ToString("X").PadLeft(2, '0');
            // data1 is the complement of the user byte, the last data byte of record 1.
            byte data1 = Convert.ToByte(strbin, 16);

            // Index 0, the item Load preselects, selects A5 and index 1 selects 55. Any other
            // index leaves "0", which still converts to a byte of 0.
            string strRDP = "0";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32F1.SelectedIndex == 0)
                strRDP = "A5";
            if (((MainWindow)System.Windows.Application.Current.MainWindow).cbRDP_STM32F1.SelectedIndex == 1)
                strRDP = "55";


            strCheckhex = strRDP;
            // data4 is the read-protection byte, the first data byte of record 1.
            byte data4 = Convert.ToByte(strCheckhex, 16);

            // The same NOT-then-sbyte trick produces the complement. A5 becomes 5A and 55 becomes
            // AA; for example, 0x55 = 85, ~85 = -86, and -86 as an sbyte prints as "AA".
            Int32 intValue = int.Parse(strCheckhex, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            str = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            // data3 is the complement of the read-protection byte.
            byte data3 = Convert.ToByte(str, 16);

            // Record 1 data order: protection byte, its complement, user byte, its complement.
            DataBuffer.Add(data4);
            DataBuffer.Add(data3);
            DataBuffer.Add(data2);
            DataBuffer.Add(data1);

            // Record 2 begins with an address four higher than record 1's, written in the same
            // byte order.
            byte[] ddd = BitConverter.GetBytes(int.Parse("1FFFF804", System.Globalization.NumberStyles.HexNumber));
            DataBuffer.AddRange(ddd);
            DataBuffer.Add(4);
            DataBuffer.Add(0);

            // Data0 comes straight from the text box. An empty entry or one that is not hex
            // throws, and a value above FF throws OverflowException, so the user must enter one or
            // two hex digits.
            strTxtData0 = ((MainWindow)System.Windows.Application.Current.MainWindow).txtData0_STM32F1.Text;
            byte data5 = Convert.ToByte(strTxtData0, 16);

            // Complement of Data0, using the same approach as the protection byte: "3C" gives
            // 0xC3.
            intValue = int.Parse(strTxtData0, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            strbindata = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            byte data6 = Convert.ToByte(strbindata, 16);

            // Data1 is read and converted like Data0 and fails on the same kinds of input.
            strTxtData1 = ((MainWindow)System.Windows.Application.Current.MainWindow).txtData1_STM32F1.Text;
            byte data7 = Convert.ToByte(strTxtData1, 16);

            // Complement of Data1. For example, "00" gives "FF", because ~0 is -1 and -1 as an
            // sbyte prints as FF.
            intValue = int.Parse(strTxtData1, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            strhexdata = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            byte data8 = Convert.ToByte(strhexdata, 16);


            // Record 2 data order: Data0, its complement, Data1, its complement.
            DataBuffer.Add(data5);
            DataBuffer.Add(data6);
            DataBuffer.Add(data7);
            DataBuffer.Add(data8);

            // Record 3 begins with the next address, again four higher, in the same byte order.
            byte[] ddddd = BitConverter.GetBytes(int.Parse("1FFFF808", System.Globalization.NumberStyles.HexNumber));
            DataBuffer.AddRange(ddddd);
            DataBuffer.Add(4);
            DataBuffer.Add(0);



            // WRP15 starts at 0, so a visible combo with nothing selected packs as 0. Code "60"
            // forces 1 because Load left this combo empty and hidden for it. Code "61" and all
            // other codes read index 0 as 0 and index 1 as 1.
            string strWRP15_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.SelectedIndex == 0)
                    strWRP15_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.SelectedIndex == 1)
                    strWRP15_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP15_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.SelectedIndex == 0)
                    strWRP15_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP15_STM32F1.SelectedIndex == 1)
                    strWRP15_ = "1";
            }

            // WRP14 is handled the same way: the combo is read for every code except "60", which
            // is fixed at 1.
            string strWRP14_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.SelectedIndex == 0)
                    strWRP14_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.SelectedIndex == 1)
                    strWRP14_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP14_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.SelectedIndex == 0)
                    strWRP14_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP14_STM32F1.SelectedIndex == 1)
                    strWRP14_ = "1";
            }

            // WRP13 has the same three branches. The "61" branch and the fallback branch read the
            // combo identically and differ only in which label set Load showed.
            string strWRP13_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.SelectedIndex == 0)
                    strWRP13_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.SelectedIndex == 1)
                    strWRP13_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP13_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.SelectedIndex == 0)
                    strWRP13_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP13_STM32F1.SelectedIndex == 1)
                    strWRP13_ = "1";
            }

            // WRP12 is read from its combo, except for "60", which is fixed at 1.
            string strWRP12_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.SelectedIndex == 0)
                    strWRP12_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.SelectedIndex == 1)
                    strWRP12_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP12_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.SelectedIndex == 0)
                    strWRP12_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP12_STM32F1.SelectedIndex == 1)
                    strWRP12_ = "1";
            }

            // WRP11 follows the same rule as WRP15 to WRP12.
            string strWRP11_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.SelectedIndex == 0)
                    strWRP11_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.SelectedIndex == 1)
                    strWRP11_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP11_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.SelectedIndex == 0)
                    strWRP11_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP11_STM32F1.SelectedIndex == 1)
                    strWRP11_ = "1";
            }

            // WRP10 is fixed at 1 for "60" and read from its combo otherwise.
            string strWRP10_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.SelectedIndex == 0)
                    strWRP10_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.SelectedIndex == 1)
                    strWRP10_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP10_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.SelectedIndex == 0)
                    strWRP10_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP10_STM32F1.SelectedIndex == 1)
                    strWRP10_ = "1";
            }


            // WRP9 follows the same rule, ahead of WRP8, the last bit of this byte.
            string strWRP9_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.SelectedIndex == 0)
                    strWRP9_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.SelectedIndex == 1)
                    strWRP9_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP9_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.SelectedIndex == 0)
                    strWRP9_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP9_STM32F1.SelectedIndex == 1)
                    strWRP9_ = "1";
            }



            // WRP8 becomes bit 0 of the second WRP byte.
            string strWRP8_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.SelectedIndex == 0)
                    strWRP8_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.SelectedIndex == 1)
                    strWRP8_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP8_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.SelectedIndex == 0)
                    strWRP8_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP8_STM32F1.SelectedIndex == 1)
                    strWRP8_ = "1";
            }






            // The eight bits are packed with WRP15 as bit 7 and WRP8 as bit 0. If only WRP15 is
            // set to index 0, the string is 01111111, which is 0x7F; its complement, computed
            // below, is 0x80.
            strWRPByte1 = (strWRP15_ + strWRP14_ + strWRP13_ + strWRP12_ + strWRP11_ + strWRP10_ + strWRP9_ + strWRP8_);
            // The bits become upper-case hex, which is padded to two characters on the next line.
            strto = Convert.ToInt32(strWRPByte1, 2).ToString("X");
            strWRPByte1 = strto.PadLeft(2, '0');
            // data10 is the second WRP byte, the third data byte of record 3.
            byte data10 = Convert.ToByte(strWRPByte1, 16);

            // Complement of the second WRP byte, by the same NOT-then-sbyte method: FF becomes 00
            // and 7F becomes 80.
            intValue = int.Parse(strWRPByte1, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            strhex = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            // data9 is that complement, the last data byte of record 3.
            byte data9 = Convert.ToByte(strhex, 16);


            // Both branches read the combo in the same way, so for WRP7 to WRP0 the device code
            // makes no difference to the bit. Load fills these combos for every code.
            string strWRP7_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.SelectedIndex == 0)
                    strWRP7_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.SelectedIndex == 1)
                    strWRP7_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.SelectedIndex == 0)
                    strWRP7_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP7_STM32F1.SelectedIndex == 1)
                    strWRP7_ = "1";

            }

            // WRP6 is read exactly like WRP7: index 0 gives 0, index 1 gives 1, and no selection
            // keeps the initial 0.
            string strWRP6_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.SelectedIndex == 0)
                    strWRP6_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.SelectedIndex == 1)
                    strWRP6_ = "1";

            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.SelectedIndex == 0)
                    strWRP6_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP6_STM32F1.SelectedIndex == 1)
                    strWRP6_ = "1";
            }

            // WRP5 follows the same mapping.
            string strWRP5_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.SelectedIndex == 0)
                    strWRP5_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.SelectedIndex == 1)
                    strWRP5_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.SelectedIndex == 0)
                    strWRP5_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP5_STM32F1.SelectedIndex == 1)
                    strWRP5_ = "1";
            }

            // WRP4 follows the same mapping for every device code.
            string strWRP4_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.SelectedIndex == 0)
                    strWRP4_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.SelectedIndex == 1)
                    strWRP4_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.SelectedIndex == 0)
                    strWRP4_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP4_STM32F1.SelectedIndex == 1)
                    strWRP4_ = "1";

            }

            // WRP3 follows the same mapping.
            string strWRP3_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.SelectedIndex == 0)
                    strWRP3_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.SelectedIndex == 1)
                    strWRP3_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.SelectedIndex == 0)
                    strWRP3_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP3_STM32F1.SelectedIndex == 1)
                    strWRP3_ = "1";

            }

            // WRP2 follows the same mapping.
            string strWRP2_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.SelectedIndex == 0)
                    strWRP2_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.SelectedIndex == 1)
                    strWRP2_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.SelectedIndex == 0)
                    strWRP2_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP2_STM32F1.SelectedIndex == 1)
                    strWRP2_ = "1";
            }

            // WRP1 follows the same mapping.
            string strWRP1_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.SelectedIndex == 0)
                    strWRP1_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.SelectedIndex == 1)
                    strWRP1_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.SelectedIndex == 0)
                    strWRP1_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP1_STM32F1.SelectedIndex == 1)
                    strWRP1_ = "1";

            }

            // WRP0 becomes bit 0 of the first WRP byte.
            string strWRP0_ = "0";
            if (Config_Model.MCUDEVICE == "60" || Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.SelectedIndex == 0)
                    strWRP0_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.SelectedIndex == 1)
                    strWRP0_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.SelectedIndex == 0)
                    strWRP0_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP0_STM32F1.SelectedIndex == 1)
                    strWRP0_ = "1";
            }





            // The bits are packed with WRP7 as bit 7 and WRP0 as bit 0. With every row at Load's
            // default this gives 11111111, which is FF.
            strWRPByte0 = (strWRP7_ + strWRP6_ + strWRP5_ + strWRP4_ + strWRP3_ + strWRP2_ + strWRP1_ + strWRP0_);
            // The same binary-to-hex conversion as the other bytes, with leading zeros dropped
            // until the pad.
            strto = Convert.ToInt32(strWRPByte0, 2).ToString("X");
            strWRPByte0 = strto.PadLeft(2, '0');
            // data12 is the first WRP byte, the first data byte of record 3.
            byte data12 = Convert.ToByte(strWRPByte0, 16);

            // Complement of the first WRP byte; the default FF gives 00.
            intValue = int.Parse(strWRPByte0, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            strnWRPByte0 = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            // data11 is that complement, the second data byte of record 3.
            byte data11 = Convert.ToByte(strnWRPByte0, 16);




            // Record 3 data order: WRP byte 0, its complement, WRP byte 1, its complement.
            DataBuffer.Add(data12);
            DataBuffer.Add(data11);
            DataBuffer.Add(data10);
            DataBuffer.Add(data9);

            // Record 4 begins with the last address, four above record 3's.
            byte[] dddddd = BitConverter.GetBytes(int.Parse("1FFFF80C", System.Globalization.NumberStyles.HexNumber));
            DataBuffer.AddRange(dddddd);
            DataBuffer.Add(4);
            DataBuffer.Add(0);



            // WRP31 mirrors Load's five branches. Only "60" skips the combo and forces 1, while
            // "61", "62", "63" and any other code read index 0 as 0 and index 1 as 1.
            string strWRP31_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 0)
                    strWRP31_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 1)
                    strWRP31_ = "1";
            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP31_ = "1"; }
            else if (Config_Model.MCUDEVICE == "62")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 0)
                    strWRP31_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 1)
                    strWRP31_ = "1";
            }
            else if (Config_Model.MCUDEVICE == "63")
            {

                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 0)
                    strWRP31_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 1)
                    strWRP31_ = "1";
            }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 0)
                    strWRP31_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP31_STM32F1.SelectedIndex == 1)
                    strWRP31_ = "1";
            }

            // WRP30 is fixed at 1 for "60" and read from its combo otherwise.
            string strWRP30_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.SelectedIndex == 0)
                    strWRP30_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.SelectedIndex == 1)
                    strWRP30_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP30_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.SelectedIndex == 0)
                    strWRP30_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP30_STM32F1.SelectedIndex == 1)
                    strWRP30_ = "1";
            }

            // WRP29 follows the same rule.
            string strWRP29_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.SelectedIndex == 0)
                    strWRP29_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.SelectedIndex == 1)
                    strWRP29_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP29_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.SelectedIndex == 0)
                    strWRP29_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP29_STM32F1.SelectedIndex == 1)
                    strWRP29_ = "1";
            }

            // WRP28 follows the same rule.
            string strWRP28_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.SelectedIndex == 0)
                    strWRP28_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.SelectedIndex == 1)
                    strWRP28_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP28_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.SelectedIndex == 0)
                    strWRP28_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP28_STM32F1.SelectedIndex == 1)
                    strWRP28_ = "1";
            }

            // WRP27 follows the same rule.
            string strWRP27_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.SelectedIndex == 0)
                    strWRP27_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.SelectedIndex == 1)
                    strWRP27_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP27_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.SelectedIndex == 0)
                    strWRP27_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP27_STM32F1.SelectedIndex == 1)
                    strWRP27_ = "1";
            }

            // WRP26 follows the same rule.
            string strWRP26_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.SelectedIndex == 0)
                    strWRP26_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.SelectedIndex == 1)
                    strWRP26_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP26_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.SelectedIndex == 0)
                    strWRP26_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP26_STM32F1.SelectedIndex == 1)
                    strWRP26_ = "1";
            }

            // WRP25 follows the same rule.
            string strWRP25_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.SelectedIndex == 0)
                    strWRP25_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.SelectedIndex == 1)
                    strWRP25_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP25_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.SelectedIndex == 0)
                    strWRP25_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP25_STM32F1.SelectedIndex == 1)
                    strWRP25_ = "1";
            }

            // WRP24 becomes bit 0 of the fourth WRP byte.
            string strWRP24_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.SelectedIndex == 0)
                    strWRP24_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.SelectedIndex == 1)
                    strWRP24_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP24_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.SelectedIndex == 0)
                    strWRP24_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP24_STM32F1.SelectedIndex == 1)
                    strWRP24_ = "1";
            }

            // The bits are packed with WRP31 as bit 7 and WRP24 as bit 0. For "60" every bit in
            // this byte is forced to 1, so it is always FF there.
            strWRPByte3 = (strWRP31_ + strWRP30_ + strWRP29_ + strWRP28_ + strWRP27_ + strWRP26_ + strWRP25_ + strWRP24_);
            strto = Convert.ToInt32(strWRPByte3, 2).ToString("X");
            strWRPByte3 = strto.PadLeft(2, '0');
            // data14 is the fourth WRP byte, the third data byte of record 4.
            byte data14 = Convert.ToByte(strWRPByte3, 16);


            // Complement of the fourth WRP byte; for a "60" device this is always 00.
            intValue = int.Parse(strWRPByte3, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            strDataCheck = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            // data13 is that complement, the last data byte of record 4.
            byte data13 = Convert.ToByte(strDataCheck, 16);

            // WRP23 begins the third WRP byte. It is read from its combo unless the code is "60".
            string strWRP23_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.SelectedIndex == 0)
                    strWRP23_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.SelectedIndex == 1)
                    strWRP23_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP23_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.SelectedIndex == 0)
                    strWRP23_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP23_STM32F1.SelectedIndex == 1)
                    strWRP23_ = "1";
            }

            // WRP22 follows the same rule.
            string strWRP22_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.SelectedIndex == 0)
                    strWRP22_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.SelectedIndex == 1)
                    strWRP22_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP22_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.SelectedIndex == 0)
                    strWRP22_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP22_STM32F1.SelectedIndex == 1)
                    strWRP22_ = "1";
            }

            // WRP21 follows the same rule.
            string strWRP21_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.SelectedIndex == 0)
                    strWRP21_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.SelectedIndex == 1)
                    strWRP21_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP21_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.SelectedIndex == 0)
                    strWRP21_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP21_STM32F1.SelectedIndex == 1)
                    strWRP21_ = "1";
            }

            // WRP20 follows the same rule.
            string strWRP20_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.SelectedIndex == 0)
                    strWRP20_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.SelectedIndex == 1)
                    strWRP20_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP20_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.SelectedIndex == 0)
                    strWRP20_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP20_STM32F1.SelectedIndex == 1)
                    strWRP20_ = "1";
            }

            // WRP19 follows the same rule.
            string strWRP19_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.SelectedIndex == 0)
                    strWRP19_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.SelectedIndex == 1)
                    strWRP19_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP19_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.SelectedIndex == 0)
                    strWRP19_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP19_STM32F1.SelectedIndex == 1)
                    strWRP19_ = "1";
            }

            // WRP18 follows the same rule.
            string strWRP18_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.SelectedIndex == 0)
                    strWRP18_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.SelectedIndex == 1)
                    strWRP18_ = "1";

            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP18_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.SelectedIndex == 0)
                    strWRP18_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP18_STM32F1.SelectedIndex == 1)
                    strWRP18_ = "1";
            }

            // WRP17 follows the same rule.
            string strWRP17_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.SelectedIndex == 0)
                    strWRP17_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.SelectedIndex == 1)
                    strWRP17_ = "1";
            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP17_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.SelectedIndex == 0)
                    strWRP17_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP17_STM32F1.SelectedIndex == 1)
                    strWRP17_ = "1";

            }

            // WRP16 becomes bit 0 of the third WRP byte.
            string strWRP16_ = "0";
            if (Config_Model.MCUDEVICE == "61")
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.SelectedIndex == 0)
                    strWRP16_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.SelectedIndex == 1)
                    strWRP16_ = "1";
            }
            else if (Config_Model.MCUDEVICE == "60")
            { strWRP16_ = "1"; }
            else
            {
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.SelectedIndex == 0)
                    strWRP16_ = "0";
                if (((MainWindow)System.Windows.Application.Current.MainWindow).cbWRP16_STM32F1.SelectedIndex == 1)
                    strWRP16_ = "1";
            }


            // The bits are packed with WRP23 as bit 7 and WRP16 as bit 0.
            strWRPByte2 = (strWRP23_ + strWRP22_ + strWRP21_ + strWRP20_ + strWRP19_ + strWRP18_ + strWRP17_ + strWRP16_);
            strto = Convert.ToInt32(strWRPByte2, 2).ToString("X");
            strWRPByte2 = strto.PadLeft(2, '0');
            // data16 is the third WRP byte, the first data byte of record 4.
            byte data16 = Convert.ToByte(strWRPByte2, 16);


            // Complement of the third WRP byte.
            intValue = int.Parse(strWRPByte2, System.Globalization.NumberStyles.HexNumber);
            intValue = ~intValue;
            strnWRPByte2 = ((sbyte)intValue).ToString("X").PadLeft(2, '0');
            // data15 is that complement, the second data byte of record 4.
            byte data15 = Convert.ToByte(strnWRPByte2, 16);


            // Record 4 data order: WRP byte 2, its complement, WRP byte 3, its complement. This
            // completes the 40 bytes.
            DataBuffer.Add(data16);
            DataBuffer.Add(data15);
            DataBuffer.Add(data14);
            DataBuffer.Add(data13);



            // Bytes are value types, so this copy is independent, and clearing DataBuffer next
            // leaves DataBuffer_text unchanged.
            DataBuffer_text.AddRange(DataBuffer.ToArray());

            // Clearing happens only after the copy. Clearing first would leave Option_byte_Buffer
            // empty.
            DataBuffer.Clear();


            // The display text lists each record's four data bytes in reverse order, complement
            // before value.
            string strOptionText = "";
            // The resulting order is ~user, user, ~RDP, RDP, then ~Data1, Data1, ~Data0, Data0,
            // then ~W1, W1, ~W0, W0, then ~W3, W3, ~W2, W2. With Load's defaults, a code other
            // than "63", and Data0 and Data1 both typed as "00", the text reads "00 FF 5A A5 FF 00
            // FF 00 00 FF 00 FF 00 FF 00 FF". The data values appear as typed, padded to two
            // characters.
            strOptionText = strbin.PadLeft(2, '0') + " " +
                strtext.PadLeft(2, '0') + " " +
                str.PadLeft(2, '0') + " " +
                strCheckhex.PadLeft(2, '0') + " " +
                strhexdata.PadLeft(2, '0') + " " +
                strTxtData1.PadLeft(2, '0') + " " +
                strbindata.PadLeft(2, '0') + " " +
                strTxtData0.PadLeft(2, '0') + " " +
                strhex.PadLeft(2, '0') + " " +
                strWRPByte1.PadLeft(2, '0') + " " +
                strnWRPByte0.PadLeft(2, '0') + " " +
                strWRPByte0.PadLeft(2, '0') + " " +
                strDataCheck.PadLeft(2, '0') + " " +
                strWRPByte3.PadLeft(2, '0') + " " +
                strnWRPByte2.PadLeft(2, '0') + " " +
                strWRPByte2.PadLeft(2, '0');

            ((MainWindow)System.Windows.Application.Current.MainWindow).txtOpt_STM32F1.Text = strOptionText;

            // The 40-byte record buffer is published here for other code to use.
            Config_Model.Option_byte_Buffer = DataBuffer_text.ToArray();
            // The stored text is read back from the text box, so it matches exactly what the user
            // sees.
            Config_Model.Option_byte_text_data = ((MainWindow)System.Windows.Application.Current.MainWindow).txtOpt_STM32F1.Text;

            ((MainWindow)System.Windows.Application.Current.MainWindow).logupdater = ((MainWindow)System.Windows.Application.Current.MainWindow).txtOpt_STM32F1.Text.ToString();
            // The timestamp is turned into text by string concatenation, so its format follows the
            // current culture.
            DateTime systemDate;
            systemDate = new DateTime();
            systemDate = System.DateTime.Now;
            // logupdater is updated whether or not logging is enabled. Only the on-screen line and
            // the file entry depend on logEnable.
            if (Config_Model.logEnable)
            {
                ((MainWindow)System.Windows.Application.Current.MainWindow).AddLine("[ " + systemDate + " ]     Option Byte Selected Bit  :  " + ((MainWindow)System.Windows.Application.Current.MainWindow).logupdater);
                // The same timestamped line shown on screen is appended to the file named by the
                // window's logfilepath.
                clsFile.LogWrite("[ " + systemDate + " ]     Option Byte Selected Bit  :  " + ((MainWindow)System.Windows.Application.Current.MainWindow).logupdater, ((MainWindow)System.Windows.Application.Current.MainWindow).logfilepath);

            }

        }
        #endregion
    }
}
