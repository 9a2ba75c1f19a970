/*
 * Adapts the window's per-part settings panels to the selected part number. opt_layout_option
 * compares part_no against cls_mcu_part_no members in one if/else-if chain, and only the first
 * branch that matches takes effect. That branch sets Visibility, and sometimes IsEnabled or label
 * text, on the stk-prefixed elements of one family: the unsuffixed set, the 8l/sl set, or the
 * _STM8AF set. Elements of the other two families are left untouched. Each branch ends by passing
 * a fixed list of booleans to optionbyte_check, optionbyte_check_STM8L or optionbyte_check_STM8AF.
 * All state lives in the WPF controls, so whatever one call leaves behind is what the next call
 * starts from.
 */
using Be.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;

namespace IOFlasher
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Configures the visible layout for part_no and returns nothing. Matching is by == against
        /// single constants, or by Contains on a cls_mcu_part_no member. A part that fits more than
        /// one test is handled by whichever test comes first in the chain. If nothing matches, only
        /// the three label resets below run, and every panel keeps the state an earlier call gave
        /// it.
        /// </summary>
        public void opt_layout_option(string part_no)
        {
            // The three labels are reset on every call. Several branches below rewrite an AFR1
            // label, and without this reset that text would carry over when a different part is
            // chosen next. txb_afr0 is only reset here and never changed later.
            this.txb_afr0.Text = "AFR0";
            txb_afr1.Text = "AFR1";
            // Two separate labels carry AFR1 text. txbAFR1 is rewritten by the unsuffixed STM8S
            // branches, and txb_afr1 by the smaller _STM8AF branches.
            this.txbAFR1.Text = "AFR1";

            // Group with AFR0, AFR3, AFR4 and AFR7 shown and AFR2, AFR5 and AFR6 hidden.
            // Visibility.Hidden keeps the element's layout space in WPF, so hidden rows leave gaps
            // and the remaining rows stay where they are.
            if (part_no == cls_mcu_part_no.STM8S003F3 || part_no == cls_mcu_part_no.STM8S103F2 || part_no == cls_mcu_part_no.STM8S103F3)
            {
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Visible;
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Hidden;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Hidden;
                this.stkAFR6.Visibility = Visibility.Hidden;
                stkAFR7.Visibility = Visibility.Visible;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                // Wait, Reserved and BOOTLE are hidden here. This group's flag list ends in six
                // false values, unlike the groups that show these rows.
                this.stkWait.Visibility = Visibility.Hidden;
                this.stkReserved.Visibility = Visibility.Hidden;
                this.stkBOOTLE.Visibility = Visibility.Hidden;
                // optionbyte_check takes 17 flags. Here the first 11 are true and the last six are
                // false. The same list is passed by every unsuffixed branch that hides stkWait,
                // stkReserved and stkBOOTLE.
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8S003K3)
            {
                // STM8S003K3 uses the mirror image of the F3 pattern: AFR0, AFR3, AFR4 and AFR7
                // are hidden, and AFR5 and AFR6 are shown. AFR1 stays visible in both patterns.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Hidden;
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Hidden;
                stkAFR3.Visibility = Visibility.Hidden;
                stkAFR4.Visibility = Visibility.Hidden;
                this.stkAFR5.Visibility = Visibility.Visible;
                this.stkAFR6.Visibility = Visibility.Visible;
                stkAFR7.Visibility = Visibility.Hidden;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Hidden;
                this.stkReserved.Visibility = Visibility.Hidden;
                this.stkBOOTLE.Visibility = Visibility.Hidden;
                // Same flag list as the F3 group, even though the shown AFR rows differ. The flags
                // therefore do not track which AFR rows are visible.
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8S903F3)
            {
                // Same row pattern as the STM8S003F3 group, except that AFR0 is hidden and its
                // name is folded into the AFR1 label.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Hidden;
                // Because the AFR0 row is hidden, txbAFR1 reads "AFR1 : AFR0". The reset at the
                // top of the method turns it back to "AFR1" for parts that do not set it.
                this.txbAFR1.Text = "AFR1 : AFR0";
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Hidden;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Hidden;
                this.stkAFR6.Visibility = Visibility.Hidden;
                stkAFR7.Visibility = Visibility.Visible;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Hidden;
                this.stkReserved.Visibility = Visibility.Hidden;
                this.stkBOOTLE.Visibility = Visibility.Hidden;
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8S903K3)
            {
                // STM8S903K3 shows every AFR row from AFR1 to AFR7 and hides only AFR0. Its label
                // gets the same "AFR1 : AFR0" relabel as STM8S903F3.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Hidden;
                this.txbAFR1.Text = "AFR1 : AFR0";
                this.stkAFR1.Visibility = Visibility.Visible;
                // This branch and the STM8S001J3 branch show AFR2, while STM8S903F3 hides it.
                this.stkAFR2.Visibility = Visibility.Visible;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Visible;
                this.stkAFR6.Visibility = Visibility.Visible;
                stkAFR7.Visibility = Visibility.Visible;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Hidden;
                this.stkReserved.Visibility = Visibility.Hidden;
                this.stkBOOTLE.Visibility = Visibility.Hidden;
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8S001J3)
            {
                // STM8S001J3 shows AFR1 to AFR4 and AFR7, hides AFR0, AFR5 and AFR6, and relabels
                // AFR1 the same way as the 903 parts.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Hidden;
                this.txbAFR1.Text = "AFR1 : AFR0";
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Visible;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Hidden;
                this.stkAFR6.Visibility = Visibility.Hidden;
                stkAFR7.Visibility = Visibility.Visible;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Hidden;
                this.stkReserved.Visibility = Visibility.Hidden;
                this.stkBOOTLE.Visibility = Visibility.Hidden;
                // Same 11-true, 6-false list as the other branches in which Wait, Reserved and
                // BOOTLE are hidden.
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8S005C6 || part_no == cls_mcu_part_no.STM8S005K6)
            {
                // Full layout: every unsuffixed row is shown, including Wait, Reserved and BOOTLE.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Visible;
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Visible;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Visible;
                this.stkAFR6.Visibility = Visibility.Visible;
                stkAFR7.Visibility = Visibility.Visible;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                // These three rows are shown only in the STM8S005, STM8S207 and STM8S105 groups.
                this.stkWait.Visibility = Visibility.Visible;
                this.stkReserved.Visibility = Visibility.Visible;
                this.stkBOOTLE.Visibility = Visibility.Visible;
                // IsEnabled false propagates to child controls in WPF, so the Wait and Reserved
                // rows can be seen but not edited. IsEnabled is never reset at the top of the
                // method, so each branch that shows these rows sets it explicitly.
                this.stkWait.IsEnabled = false;
                this.stkReserved.IsEnabled = false;
                // txtReserved is forced to "00" whenever the Reserved row is shown. Branches that
                // hide the row do not write it.
                this.txtReserved.Text = "00";
                // All 17 flags are true. Each branch that shows Wait, Reserved and BOOTLE passes
                // this list.
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);
            }
            else if (cls_mcu_part_no.STM8S207C6.Contains(part_no) || part_no == cls_mcu_part_no.STM8D007C8 || part_no == cls_mcu_part_no.STM8S207SB || part_no == cls_mcu_part_no.STM8S207S8)
            {
                // The STM8S207C6 test uses Contains rather than ==, so the branch matches when
                // part_no is contained in that member instead of equal to it. STM8D007C8,
                // STM8S207SB and STM8S207S8 are compared exactly.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Visible;
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Visible;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Visible;
                this.stkAFR6.Visibility = Visibility.Visible;
                stkAFR7.Visibility = Visibility.Visible;
                // This is the only unsuffixed branch that hides HSITRIM. Every other unsuffixed
                // branch shows it.
                stkHSITRIM.Visibility = Visibility.Hidden;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Visible;
                this.stkReserved.Visibility = Visibility.Visible;
                this.stkBOOTLE.Visibility = Visibility.Visible;
                this.stkReserved.IsEnabled = false;
                // This branch leaves Wait editable. It must set true explicitly because a previous
                // STM8S005 or STM8S105 selection may have left it false, and that value would
                // otherwise persist.
                this.stkWait.IsEnabled = true;

                this.txtReserved.Text = "00";
                // All 17 flags are true even though HSITRIM is hidden, so this list does not
                // follow HSITRIM's visibility.
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);
            }
            else if (part_no == cls_mcu_part_no.STM8S103K3)
            {
                // STM8S103K3 gets exactly the same settings as the STM8S003K3 branch: AFR0, AFR3,
                // AFR4 and AFR7 are hidden, and AFR5 and AFR6 are shown.
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Hidden;
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Hidden;
                stkAFR3.Visibility = Visibility.Hidden;
                stkAFR4.Visibility = Visibility.Hidden;
                this.stkAFR5.Visibility = Visibility.Visible;
                this.stkAFR6.Visibility = Visibility.Visible;
                stkAFR7.Visibility = Visibility.Hidden;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Hidden;
                this.stkReserved.Visibility = Visibility.Hidden;
                this.stkBOOTLE.Visibility = Visibility.Hidden;
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8S105C4 || part_no == cls_mcu_part_no.STM8S105C6 || part_no == cls_mcu_part_no.STM8S105K4 || part_no == cls_mcu_part_no.STM8S105K6 || part_no == cls_mcu_part_no.STM8S105S4 || part_no == cls_mcu_part_no.STM8S105S6)
            {
                // Six STM8S105 variants share one layout, which is identical to the STM8S005
                // group. All rows are shown, Wait and Reserved are disabled, and txtReserved is
                // set to "00".
                this.stkRop.Visibility = Visibility.Visible;
                stkUBC.Visibility = Visibility.Visible;
                stkAFR0.Visibility = Visibility.Visible;
                this.stkAFR1.Visibility = Visibility.Visible;
                this.stkAFR2.Visibility = Visibility.Visible;
                stkAFR3.Visibility = Visibility.Visible;
                stkAFR4.Visibility = Visibility.Visible;
                this.stkAFR5.Visibility = Visibility.Visible;
                this.stkAFR6.Visibility = Visibility.Visible;
                stkAFR7.Visibility = Visibility.Visible;
                stkHSITRIM.Visibility = Visibility.Visible;
                this.stkLSI_EN.Visibility = Visibility.Visible;
                stkIWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HW.Visibility = Visibility.Visible;
                stkWWDG_HALT.Visibility = Visibility.Visible;
                stkEXCLK.Visibility = Visibility.Visible;
                stkCKAWUSEL.Visibility = Visibility.Visible;
                this.stkPRSC.Visibility = Visibility.Visible;
                stkHSECNT.Visibility = Visibility.Visible;
                this.stkWait.Visibility = Visibility.Visible;
                this.stkReserved.Visibility = Visibility.Visible;
                this.stkBOOTLE.Visibility = Visibility.Visible;
                this.stkReserved.IsEnabled = false;
                // Unlike the STM8S207 branch, Wait is left read-only here, as in STM8S005.
                this.stkWait.IsEnabled = false;
                this.txtReserved.Text = "00";
                optionbyte_check(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);
            }
            else if (cls_mcu_part_no.STM8L051F3.Contains(part_no))
            {
                // First of the two 8l/sl branches, matched by Contains. None of the unsuffixed or
                // _STM8AF elements are changed, so they keep whatever visibility the last call
                // set.
                this.stkRop8l.Visibility = Visibility.Visible;
                stkUBC8l.Visibility = Visibility.Visible;
                stkPCode8l.Visibility = Visibility.Visible;
                // stkPCode8l is shown but disabled in both 8l branches, so its content is visible
                // but cannot be edited.
                stkPCode8l.IsEnabled = false;
                // stkReserv8l is hidden here, while the STM8L101F1 branch shows it.
                this.stkReserv8l.Visibility = Visibility.Hidden;
                stkWWDG_HALTSL.Visibility = Visibility.Visible;
                stkWWDG_HWsl.Visibility = Visibility.Visible;
                stkNo_IWDG_IN_HALTsl.Visibility = Visibility.Visible;
                stkIWDG_HWsl.Visibility = Visibility.Visible;
                stkLES_STB.Visibility = Visibility.Visible;
                stkHES_STB.Visibility = Visibility.Visible;
                stkBOR_TH3.Visibility = Visibility.Visible;
                stkBOR_TH2.Visibility = Visibility.Visible;
                stkBOR_TH1.Visibility = Visibility.Visible;
                stkBOR_ON.Visibility = Visibility.Visible;
                this.stkBLCHECK1.Visibility = Visibility.Visible;
                this.stkBLCHECK2.Visibility = Visibility.Visible;
                // The three gbotp groups, the BOR rows and the BLCHECK rows are all shown here and
                // all hidden in the STM8L101F1 branch.
                gbotp48l.Visibility = Visibility.Visible;
                gbotp58l.Visibility = Visibility.Visible;
                gbotp68l.Visibility = Visibility.Visible;
                // optionbyte_check_STM8L takes nine flags. In the two 8l branches the fourth flag
                // is false exactly where stkReserv8l is hidden and true where it is shown.
                optionbyte_check_STM8L(true, true, true, false, true, true, true, true, true);
            }
            else if (cls_mcu_part_no.STM8L101F1.Contains(part_no))
            {
                // Reduced 8l layout: Rop, UBC, PCode, Reserv and both WWDG rows stay. The IWDG,
                // LES/HES, BOR and BLCHECK rows and the gbotp groups are hidden.
                this.stkRop8l.Visibility = Visibility.Visible;
                stkUBC8l.Visibility = Visibility.Visible;
                stkPCode8l.Visibility = Visibility.Visible;
                stkPCode8l.IsEnabled = false;
                this.stkReserv8l.Visibility = Visibility.Visible;
                // The Reserved row is shown but disabled, the same read-only treatment as PCode
                // above.
                stkReserv8l.IsEnabled = false;
                stkWWDG_HALTSL.Visibility = Visibility.Visible;
                stkWWDG_HWsl.Visibility = Visibility.Visible;
                stkNo_IWDG_IN_HALTsl.Visibility = Visibility.Hidden;
                stkIWDG_HWsl.Visibility = Visibility.Hidden;
                stkLES_STB.Visibility = Visibility.Hidden;
                stkHES_STB.Visibility = Visibility.Hidden;
                stkBOR_TH3.Visibility = Visibility.Hidden;
                stkBOR_TH2.Visibility = Visibility.Hidden;
                stkBOR_TH1.Visibility = Visibility.Hidden;
                stkBOR_ON.Visibility = Visibility.Hidden;
                this.stkBLCHECK1.Visibility = Visibility.Hidden;
                this.stkBLCHECK2.Visibility = Visibility.Hidden;
                gbotp48l.Visibility = Visibility.Hidden;
                gbotp58l.Visibility = Visibility.Hidden;
                gbotp68l.Visibility = Visibility.Hidden;
                // Only the last four of the nine flags are false, although twelve elements are
                // hidden above. So these flags are not one per hidden element.
                optionbyte_check_STM8L(true, true, true, true, true, false, false, false, false);
            }
            else if (cls_mcu_part_no.STM8AF5268.Contains(part_no))
            {
                // Large _STM8AF layout with AFR0 to AFR7, the TMU key rows, MAXKEY, Wait, Reserved
                // and BOOTLE all shown.
                this.stkRop_STM8AF.Visibility = Visibility.Visible;
                stkUBC_STM8AF.Visibility = Visibility.Visible;
                stkAFR0_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR1_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR2_STM8AF.Visibility = Visibility.Visible;
                stkAFR3_STM8AF.Visibility = Visibility.Visible;
                stkAFR4_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR5_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR6_STM8AF.Visibility = Visibility.Visible;
                stkAFR7_STM8AF.Visibility = Visibility.Visible;
                // HSITRIM is hidden in this branch only. The STM8AF6266 branch below is the same
                // apart from showing it.
                stkHSITRIM_STM8AF.Visibility = Visibility.Hidden;
                this.stkLSI_EN_STM8AF.Visibility = Visibility.Visible;
                stkIWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HALT_STM8AF.Visibility = Visibility.Visible;
                stkEXCLK_STM8AF.Visibility = Visibility.Visible;
                stkCKAWUSEL_STM8AF.Visibility = Visibility.Visible;
                this.stkPRSC_STM8AF.Visibility = Visibility.Visible;
                stkHSECNT_STM8AF.Visibility = Visibility.Visible;
                // This branch shows the TMU panel stkTMU_STM8AF, which the smaller STM8AF branches
                // hide, along with cbTMU_STM8AF.
                this.stkTMU_STM8AF.Visibility = Visibility.Visible;
                this.cbTMU_STM8AF.Visibility = Visibility.Visible;
                this.stkWait_STM8AF.Visibility = Visibility.Visible;
                this.stkReserved_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_1_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_2_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_3_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_4_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_5_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_6_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_7_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_8_STM8AF.Visibility = Visibility.Visible;
                // stkTMU_KEY_9_STM8AF is hidden in every branch that sets it. Only keys 1 to 8 are
                // ever shown.
                this.stkTMU_KEY_9_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_MAXKEY_STM8AF.Visibility = Visibility.Visible;
                this.stkBOOTLE_STM8AF.Visibility = Visibility.Visible;
                // optionbyte_check_STM8AF takes 30 flags, and this branch passes true for all of
                // them.
                optionbyte_check_STM8AF(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);
            }
            else if (cls_mcu_part_no.STM8AF6266.Contains(part_no))
            {
                // Same settings as the STM8AF5268 branch except that HSITRIM is shown.
                this.stkRop_STM8AF.Visibility = Visibility.Visible;
                stkUBC_STM8AF.Visibility = Visibility.Visible;
                stkAFR0_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR1_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR2_STM8AF.Visibility = Visibility.Visible;
                stkAFR3_STM8AF.Visibility = Visibility.Visible;
                stkAFR4_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR5_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR6_STM8AF.Visibility = Visibility.Visible;
                stkAFR7_STM8AF.Visibility = Visibility.Visible;
                stkHSITRIM_STM8AF.Visibility = Visibility.Visible;
                this.stkLSI_EN_STM8AF.Visibility = Visibility.Visible;
                stkIWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HALT_STM8AF.Visibility = Visibility.Visible;
                stkEXCLK_STM8AF.Visibility = Visibility.Visible;
                stkCKAWUSEL_STM8AF.Visibility = Visibility.Visible;
                this.stkPRSC_STM8AF.Visibility = Visibility.Visible;
                stkHSECNT_STM8AF.Visibility = Visibility.Visible;
                this.stkTMU_STM8AF.Visibility = Visibility.Visible;
                this.cbTMU_STM8AF.Visibility = Visibility.Visible;
                this.stkWait_STM8AF.Visibility = Visibility.Visible;
                this.stkReserved_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_1_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_2_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_3_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_4_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_5_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_6_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_7_STM8AF.Visibility = Visibility.Visible;
                stkTMU_KEY_8_STM8AF.Visibility = Visibility.Visible;
                this.stkTMU_KEY_9_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_MAXKEY_STM8AF.Visibility = Visibility.Visible;
                this.stkBOOTLE_STM8AF.Visibility = Visibility.Visible;
                // All 30 flags are true, the same list as STM8AF5268, even though HSITRIM's
                // visibility differs between the two.
                optionbyte_check_STM8AF(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);
            }
            else if (part_no == cls_mcu_part_no.STM8AF6226)
            {
                // Small _STM8AF layout. AFR0 is hidden and its name is merged into txb_afr1, which
                // here reads "AFR1  : AFR0" with two spaces. The reset at the top restores "AFR1"
                // for other parts.
                this.txb_afr1.Text = "AFR1  : AFR0";
                this.stkRop_STM8AF.Visibility = Visibility.Visible;
                stkUBC_STM8AF.Visibility = Visibility.Visible;
                stkAFR0_STM8AF.Visibility = Visibility.Hidden;
                this.stkAFR1_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR2_STM8AF.Visibility = Visibility.Visible;
                stkAFR3_STM8AF.Visibility = Visibility.Visible;
                stkAFR4_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR5_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR6_STM8AF.Visibility = Visibility.Visible;
                stkAFR7_STM8AF.Visibility = Visibility.Visible;
                stkHSITRIM_STM8AF.Visibility = Visibility.Visible;
                this.stkLSI_EN_STM8AF.Visibility = Visibility.Visible;
                stkIWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HALT_STM8AF.Visibility = Visibility.Visible;
                stkEXCLK_STM8AF.Visibility = Visibility.Visible;
                stkCKAWUSEL_STM8AF.Visibility = Visibility.Visible;
                this.stkPRSC_STM8AF.Visibility = Visibility.Visible;
                stkHSECNT_STM8AF.Visibility = Visibility.Visible;
                // TMU, Wait, Reserved, BOOTLE, all TMU key rows and MAXKEY are hidden.
                // cbTMU_STM8AF is not assigned in this branch, so it keeps its previous
                // Visibility.
                this.stkTMU_STM8AF.Visibility = Visibility.Hidden;
                this.stkWait_STM8AF.Visibility = Visibility.Hidden;
                this.stkReserved_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_1_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_2_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_3_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_4_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_5_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_6_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_7_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_8_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_9_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_MAXKEY_STM8AF.Visibility = Visibility.Hidden;
                this.stkBOOTLE_STM8AF.Visibility = Visibility.Hidden;
                // Flags 1 to 13, 16 and 17 are true, and flags 14, 15 and 18 to 30 are false. Both
                // later _STM8AF branches pass this same list.
                optionbyte_check_STM8AF(true, true, true, true, true, true, true, true, true, true, true, true, true, false, false, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8AF6223 || part_no == cls_mcu_part_no.STM8AF6213)
            {
                // Same as STM8AF6226 except that AFR5 and AFR6 are hidden as well.
                this.txb_afr1.Text = "AFR1  : AFR0";
                this.stkRop_STM8AF.Visibility = Visibility.Visible;
                stkUBC_STM8AF.Visibility = Visibility.Visible;
                stkAFR0_STM8AF.Visibility = Visibility.Hidden;
                this.stkAFR1_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR2_STM8AF.Visibility = Visibility.Visible;
                stkAFR3_STM8AF.Visibility = Visibility.Visible;
                stkAFR4_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR5_STM8AF.Visibility = Visibility.Hidden;
                this.stkAFR6_STM8AF.Visibility = Visibility.Hidden;
                stkAFR7_STM8AF.Visibility = Visibility.Visible;
                stkHSITRIM_STM8AF.Visibility = Visibility.Visible;
                this.stkLSI_EN_STM8AF.Visibility = Visibility.Visible;
                stkIWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HALT_STM8AF.Visibility = Visibility.Visible;
                stkEXCLK_STM8AF.Visibility = Visibility.Visible;
                stkCKAWUSEL_STM8AF.Visibility = Visibility.Visible;
                this.stkPRSC_STM8AF.Visibility = Visibility.Visible;
                stkHSECNT_STM8AF.Visibility = Visibility.Visible;
                this.stkTMU_STM8AF.Visibility = Visibility.Hidden;
                this.stkWait_STM8AF.Visibility = Visibility.Hidden;
                this.stkReserved_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_1_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_2_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_3_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_4_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_5_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_6_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_7_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_8_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_9_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_MAXKEY_STM8AF.Visibility = Visibility.Hidden;
                this.stkBOOTLE_STM8AF.Visibility = Visibility.Hidden;
                // Same flag list as STM8AF6226, so the differing AFR rows appear only in the
                // visibility settings.
                optionbyte_check_STM8AF(true, true, true, true, true, true, true, true, true, true, true, true, true, false, false, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
            }
            else if (part_no == cls_mcu_part_no.STM8AF6223A || part_no == cls_mcu_part_no.STM8AF6213A)
            {
                // The A variants go one step further and hide AFR3 too, leaving AFR1, AFR2, AFR4
                // and AFR7 visible.
                this.txb_afr1.Text = "AFR1  : AFR0";
                this.stkRop_STM8AF.Visibility = Visibility.Visible;
                stkUBC_STM8AF.Visibility = Visibility.Visible;
                stkAFR0_STM8AF.Visibility = Visibility.Hidden;
                this.stkAFR1_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR2_STM8AF.Visibility = Visibility.Visible;
                // AFR3 is hidden in this branch only among the _STM8AF branches.
                stkAFR3_STM8AF.Visibility = Visibility.Hidden;
                stkAFR4_STM8AF.Visibility = Visibility.Visible;
                this.stkAFR5_STM8AF.Visibility = Visibility.Hidden;
                this.stkAFR6_STM8AF.Visibility = Visibility.Hidden;
                stkAFR7_STM8AF.Visibility = Visibility.Visible;
                stkHSITRIM_STM8AF.Visibility = Visibility.Visible;
                this.stkLSI_EN_STM8AF.Visibility = Visibility.Visible;
                stkIWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HW_STM8AF.Visibility = Visibility.Visible;
                stkWWDG_HALT_STM8AF.Visibility = Visibility.Visible;
                stkEXCLK_STM8AF.Visibility = Visibility.Visible;
                stkCKAWUSEL_STM8AF.Visibility = Visibility.Visible;
                this.stkPRSC_STM8AF.Visibility = Visibility.Visible;
                stkHSECNT_STM8AF.Visibility = Visibility.Visible;
                this.stkTMU_STM8AF.Visibility = Visibility.Hidden;
                this.stkWait_STM8AF.Visibility = Visibility.Hidden;
                this.stkReserved_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_1_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_2_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_3_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_4_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_5_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_6_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_7_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_8_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_KEY_9_STM8AF.Visibility = Visibility.Hidden;
                this.stkTMU_MAXKEY_STM8AF.Visibility = Visibility.Hidden;
                this.stkBOOTLE_STM8AF.Visibility = Visibility.Hidden;
                // Last branch of the chain. With no final else, a part_no that matches none of the
                // tests leaves all panels untouched.
                optionbyte_check_STM8AF(true, true, true, true, true, true, true, true, true, true, true, true, true, false, false, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
            }
        }
    }
}
