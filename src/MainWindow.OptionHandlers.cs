/*
 * Routes every change on the option-byte panels to a full recompute for its device family. For
 * STM8L and STM8AF the recompute is a method called unqualified on MainWindow. For STM32F4,
 * STM32G0 and STM32F1 it is a method called on another type with no arguments, two of those types
 * reached through the aliases declared below. Hex text boxes strip every non-hex character and
 * restore the caret before recomputing, so each box holds only hex digits when its recompute runs.
 * Two STM8L selectors first write a pair of opposite flags to Config_Model. The log menu syncs its
 * level radio buttons from the enable checkbox each time the pointer enters it.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Microsoft.WindowsAPICodePack.Dialogs;
using IOFlasher.BAL;
using System.Data.SQLite;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Media.Effects;
using IOFlasher.BAL.Business;


using STN32F4 = SOLVONOR.STN32F4;
using STN32G0 = SOLVONOR.STM32G0;




namespace IOFlasher
{
    public partial class MainWindow : Window
    {
        

        /// <summary>
        /// Runs on every edit of the STM8L UBC box. It strips every character outside 0-9, a-f and
        /// A-F, puts the caret back, then reruns the STM8L recompute. Letter case is kept here,
        /// unlike the STM8AF hex boxes further down: "1a2g" becomes "1a2", not "1A2".
        /// </summary>
        private void txtUbc8l_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            // Saved before Text is reassigned, because assigning Text resets the caret. Putting
            // this index back lets typing continue from roughly where it was instead of from the
            // start of the box.
            int cursorPosition = textbox.SelectionStart;
            // When the filter removes something, assigning the shorter string raises TextChanged
            // again from inside this handler. That nested pass finds nothing left to strip, so the
            // nesting ends after one extra round. The recompute below then runs in both passes,
            // inner first.
            textbox.Text = Regex.Replace(textbox.Text, "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            // Called only after filtering, so the recompute sees this box holding hex digits only.
            // An empty box also reaches this call, whether the user deleted everything or every
            // character was stripped.
            optionByte_Update_STM8L();
            
        }

        private void txtPCODE8l_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Fires on any selection change in this combo, whatever item was picked. The flags
        /// therefore record which of the two combos changed last, not the chosen value.
        /// </summary>
        private void cbLES_STB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both flags are written before the recompute so it sees the new pair. This handler
            // and the HES one below write opposite values, so after either runs the pair is
            // true/false or false/true, never both set.
            Config_Model.STMSL_HES_STB = false;
            Config_Model.STMSL_LES_STB = true;
            optionByte_Update_STM8L();
        }
        private void cbHES_STB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirror of the LES handler: HES becomes the set flag and LES is cleared, again ahead
            // of the recompute so the order of the two writes does not matter to it.
            Config_Model.STMSL_HES_STB = true;
            Config_Model.STMSL_LES_STB = false;
            optionByte_Update_STM8L();
        }

        /// <summary>
        /// The remaining STM8L selectors keep no state of their own in this file. Each change
        /// simply reruns the whole STM8L recompute, and nothing tells it which control changed.
        /// </summary>
        private void cbBOR_ON_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }
        /// <summary>
        /// Despite the txt prefix this control is handled as a selection change, with the same
        /// recompute as the combo boxes around it.
        /// </summary>
        private void txtBOR_TH1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbBOR_TH2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();

        }

        private void cbBOR_TH3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbBLCHECK1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbBLCHECK2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbWDG_HALTSL_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbNo_IWDG_IN_HALTsl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbIWGC_HWsl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        private void cbWWDG_HWsl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8L();
        }

        /************************************STM8AF**************************************/

        private void chkoptbox_STM8AF_Checked(object sender, RoutedEventArgs e)
        {
            // In WPF, disabling a container also disables every control inside it. These two
            // assignments therefore gate the whole STM8AF option panel, and they must stay paired
            // with the two in the Unchecked handler below.
            scrolloptgrid_STM8AF.IsEnabled = true;
            bdrmain_STM8AF.IsEnabled = true;

        }

        private void chkoptbox_STM8AF_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turns the panel back off. Values already chosen in the disabled controls are left as
            // they are; only interaction is blocked.
            scrolloptgrid_STM8AF.IsEnabled = false;
            bdrmain_STM8AF.IsEnabled = false;
        }

        private void cmbRop_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every STM8AF selector and hex box in this block funnels into this one recompute,
            // which takes no argument. Adding a new STM8AF control means wiring its event to a
            // handler shaped like this.
            optionByte_Update_STM8AF();
        }

        private void cbAFR7_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR6_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR5_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR4_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR3_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR2_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR1_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbAFR0_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbHSITRIM_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbLSI_EN_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbIWGC_HW_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbWWDG_HW_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbWWDG_HALT_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbEXCLK_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbCKAWUSEL_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbPRSC_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbHSECNT_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbTMU_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbWAIT_S_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        private void cbBOOTLE_STM8AF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update_STM8AF();
        }

        /// <summary>
        /// Same filter and caret restore as the STM8L UBC box, but the text is uppercased first.
        /// For example, "1a2g" becomes "1A2G", then "1A2", so the box always shows capital hex
        /// letters.
        /// </summary>
        private void txtUbc_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            // ToUpper runs before Replace, so lowercase hex letters survive as capitals and the
            // lowercase range in the pattern never matches anything. Typing a valid lowercase
            // letter still changes Text, through its case, so the nested TextChanged pass happens
            // even when no character is removed.
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        /// <summary>
        /// First of eight TMU key boxes that share this exact filter-and-recompute body. Each box
        /// keeps its own caret, and all eight feed the single STM8AF recompute.
        /// </summary>
        private void txtTMU_KEY_1_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            // As in the UBC box, an all-invalid entry such as "xyz" leaves the key box empty. The
            // recompute still runs with that empty value.
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        private void txtTMU_KEY_2_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        private void txtTMU_KEY_3_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        /// <summary>
        /// Fourth key box; identical body. A change to the filtering rule has to be repeated in all
        /// eight key handlers and the UBC handler to stay consistent.
        /// </summary>
        private void txtTMU_KEY_4_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        private void txtTMU_KEY_5_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        private void txtTMU_KEY_6_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        private void txtTMU_KEY_7_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }

        /// <summary>
        /// Last of the eight key boxes. Its recompute call comes after the caret restore, like the
        /// others, so any text the recompute reads back is already cleaned.
        /// </summary>
        private void txtTMU_KEY_8_STM8AF_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int cursorPosition = textbox.SelectionStart;
            textbox.Text = Regex.Replace(textbox.Text.ToUpper(), "[^0-9a-fA-F]", "");
            textbox.SelectionStart = cursorPosition;
            optionByte_Update_STM8AF();
        }


        /*************************Adv setting CheckBox******************************/
      
        private void chkEnableok_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkEnableok_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void mnuLog_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The radio buttons follow chkEnableok only when the pointer enters the log menu, since
        /// the checkbox's own Checked and Unchecked handlers do nothing. Toggling the checkbox
        /// therefore changes nothing in the radios until the next hover.
        /// </summary>
        private void mnuLog_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit false takes this branch. An
            // indeterminate (null) checkbox falls to the else branch and enables the radios.
            if (chkEnableok.IsChecked == false)
            {
                rdAll.IsEnabled = false;
                rdError.IsEnabled = false;
                rdWaring.IsEnabled = false;
                // The checks are cleared as well as the controls disabled, so no log level stays
                // selected while logging is off.
                rdAll.IsChecked = false;
                rdError.IsChecked = false;
                rdWaring.IsChecked = false;
            }
            else
            {
                // Only IsEnabled is restored here. Checks cleared by an earlier disable are not
                // brought back, so the user has to pick a level again after re-enabling.
                rdAll.IsEnabled = true;
                rdError.IsEnabled = true;
                rdWaring.IsEnabled = true;
            }
        }

        /*********STM32F4 Start************ */
        private void cbSPRMOD_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // STN32F4 is the alias declared at the top for SOLVONOR.STN32F4. The recompute is
            // called on that type with no arguments, so it receives neither this window nor the
            // control that changed.
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbSDB1M_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same call as every STM32F4 handler. Because no argument is passed, the recompute has
            // to re-derive all STM32F4 option values itself on each change.
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP14_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // One handler per nWRP selector, from 14 down to 0 in this run. Each body is
            // identical, so behavior changes belong in the recompute rather than in these
            // handlers.
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP13_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP12_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP11_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP10_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP9_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP8_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP7_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP6_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP5_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP4_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP3_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP2_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP1_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP0_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        /// <summary>
        /// The BFB2 selector is handled exactly like the write-protect ones, with no extra checks
        /// in this file.
        /// </summary>
        private void cbBFB2_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbRDP_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The RDP selector also goes straight to the recompute. This handler adds no
            // confirmation or range check of its own.
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnRST_STDBY_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnRST_STOP_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbWDG_SW_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        /// <summary>
        /// BOR level changes follow the same path; whatever limits apply are left to the recompute.
        /// </summary>
        private void cbBOR_LEV_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        /// <summary>
        /// nWRP23 down to nWRP15 continue the numbering above nWRP14 in a second run of identical
        /// handlers.
        /// </summary>
        private void cbnWRP23_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP22_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP21_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP20_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP19_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP18_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP17_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP16_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP15_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnnWRP_14_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // cbnnWRP_14, cbnWRP_13 and cbnWRP_12 are separate handlers from cbnWRP14, cbnWRP13
            // and cbnWRP12 above. All of them run the same argument-less recompute, so a change in
            // either copy produces the same call.
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP_13_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnWRP_12_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32F4.optionByte_Update_STM32F4();
        }

        private void cbnDB1M_STM32F4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // cbnDB1M and cbSDB1M have distinct handlers but an identical effect, the shared
            // STM32F4 recompute.
            STN32F4.optionByte_Update_STM32F4();
        }
        /*********STM32F4 END ************ */


        /*********STM32G0 Start ************ */

        private void cbIRHEN_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // STM32G0 settings are recomputed through the STN32G0 alias, which points at
            // SOLVONOR.STM32G0. Every STM32G0 control change triggers the same full recompute.
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbNRST_MODE_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Follows the pattern described for IRHEN above. The call passes nothing, so the
            // recompute must read back every STM32G0 setting itself.
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbnBOOT0_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbnBOOT1_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbnBOOT_SEL_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Boot-selection changes (nBOOT0, nBOOT1, nBOOT_SEL) each trigger the full recompute
            // separately. Changing two of them in a row runs it twice.
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbRAM_PARITY_CHECK_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbWWDG_SW_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbIWDG_STDBY_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbIWDG_STOP_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        /// <summary>
        /// The handler name spells IDWG rather than IWDG; it stands as named and must match its
        /// XAML wiring exactly.
        /// </summary>
        private void cbIDWG_SW_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbnRSTS_SHDW_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbnRST_STDBY_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbnRST_STOP_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbBORR_LEV_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbBORF_LEV_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbBOR_EN_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbRDP_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The STM32G0 RDP selector, like the STM32F4 one, reaches the recompute with no extra
            // check in this file.
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbBOOT_LOCK_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbSWAP_BANK_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SWAP_BANK and DUAL_BANK are handled independently. Any dependency between the two is
            // not enforced in these handlers.
            STN32G0.optionByte_Update_STM32G0();
        }

        private void cbDUAL_BANK_STM32G0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STN32G0.optionByte_Update_STM32G0();
        }
        /*********STM32G0 END ************ */


        /***********STM32F1 Start***************/

        private void cbnUSER_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // STM32F1 has no alias in the using list, so the name is resolved by ordinary lookup
            // through the namespace and the imported namespaces. Like the other families, the
            // recompute is called on the type with no arguments.
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbnBFB2_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbnRST_STDBY_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbnRST_STOP_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbnWWDG_SW_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbnData1_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Data1 selector shares the same recompute as the reset and watchdog options
            // around it.
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbnRDP_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // cbnRDP and its neighbour cbRDP each have a handler, and both rerun the STM32F1
            // recompute. Nothing passed to it says which of the two fired.
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbRDP_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP31_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // WRP31 down to WRP5 follow as one-line handlers that differ only in name. Renaming
            // one means updating its XAML event wiring as well.
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP30_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP29_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP28_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP27_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP26_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP25_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP24_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP23_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP22_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }
        private void cbWRP21_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP20_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP19_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP18_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP17_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP16_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP15_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP14_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP13_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP12_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP11_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP10_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        /// <summary>
        /// Every write-protect handler in this block triggers the full recompute on its own. A
        /// burst of selection changes therefore reruns it once per change, not once per burst.
        /// </summary>
        private void cbWRP9_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP8_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP7_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP6_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            STM32F1.optionByte_Update_STM32F1();
        }

        private void cbWRP5_STM32F1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Last STM32F1 handler in this block; its call is identical to the others above.
            STM32F1.optionByte_Update_STM32F1();
        }



        /***********STM32F1 END***************/

    }
}
