/*
 * Builds the option-byte data for STM8S and STM8L targets from the window's selection controls and
 * text boxes. Each option enabled by a Config_Model flag is read and turned into a value, using
 * binary, decimal or hex text depending on the option. Each value is then appended to a byte list
 * as a six-byte header followed by the bytes ConfigurationCMD.ConvertHexStringToByteArray makes
 * from its "X2" hex text. On STM8S, most options can also add a second record holding the one's
 * complement. Finally the list becomes Config_Model.Option_byte_Buffer, and the hex values are
 * joined into a summary that is shown, stored in Option_byte_text_data and, when logging is on,
 * logged. Both methods write that same Config_Model state and the logupdater field, so whichever
 * ran last decides what is stored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using System.Windows.Threading;
using IOFlasher.Common;
using WinForms = System.Windows.Forms;
using System.Linq;
using Be.Windows.Forms;
using System.Data.SQLite;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region option byte
        /// <summary>
        /// Builds the STM8S records in a fixed order: ROP, UBC, AFR, misc, clock, HSE, flash wait,
        /// reserved, then bootloader. Records land in the buffer in that order, and each complement
        /// record directly follows its option's record.
        /// </summary>
        private void optionByte_Update()
        {
            // Slots for the summary text. A slot left null, because its option was disabled or
            // failed, becomes an empty string when the slots are joined, so the summary always
            // keeps its eight separating spaces.
            string rop = null, ubc = null, afr = null;
            string misOpt = null, clockOpt = null, hes_crystal_opt = null;
            string floshWaitStatOpt = null, reserveOpt = null, bootloadOpt = null;

            // Set before any parsing, so it is already true when a UBC range check returns early.
            Config_Model.Check_Save = true;
            bool check_UBC = true, check_AFR = true;
            //STM8S
            txtOpt.Text = Config_Model.Option_byte_text_data;
            // Counts appended records, including complement records.
            int optionBcount = 0;
            // temData holds one record while it is assembled. It is cleared after each record is
            // copied and in every catch, so a failed option never leaves a partial header in front
            // of the next record.
            List<byte> temData = new List<byte>();
            // stm8OpData accumulates finished records in order and becomes Option_byte_Buffer at
            // the end.
            List<byte> stm8OpData = new List<byte>();

            // Every option block catches and discards its own exceptions, and drops the header it
            // had begun. An option that fails to parse adds no record, leaves its text slot null
            // and does not stop later options.
            if (Config_Model.Check_ROP)
            {
                try
                {
                    //data file adding
                    temData.Add(0x00);
                    // Each record begins with six bytes: a leading byte that differs per option
                    // (0x00 here), then 0x48, then 00 00 01 00. The value bytes follow.
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // ROP is read as a decimal number from the combo's value and written as two
                    // hex digits, so "170" becomes "AA". A value above 255 formats to three or
                    // more digits.
                    int rop1 = int.Parse(cmbRop.SelectedValue.ToString());
                    rop = rop1.ToString("X2");
                    byte[] ropBy = ConfigurationCMD.ConvertHexStringToByteArray(rop1.ToString("X2"));
                    temData.AddRange(ropBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            // UBC and its complement share one try. If the complement step throws, only the
            // complement record is lost, because the UBC record has already been copied into
            // stm8OpData.
            if (Config_Model.Check_UBC)
            {
                try
                {
                    //data file adding
                    temData.Add(0x01);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    if (txtUbc.Text == "")
                    {
                        // The empty box is written back as "00", so the control shows the value
                        // actually used.
                        txtUbc.Text = "00";
                    }
                    // Only a lowercase "0x" is removed. "0X05" keeps its prefix, fails the hex
                    // parse, and UBC is skipped.
                    ubc = txtUbc.Text.Replace("0x", "");
                    // The text is parsed as hex and then checked. Text that is not hex makes the
                    // parse throw, and the catch skips UBC. A value of 0xFF or more, or eight
                    // digits that read as negative, leaves the whole method at this point, with
                    // no further records, text or log.
                    int ubc1 = int.Parse(ubc, System.Globalization.NumberStyles.HexNumber);
                    if (ubc1 < 0 || !(ubc1 < 255)) return;
                    // Normalizes to two uppercase digits, so "0x5" and "5" both become "05" in the
                    // summary.
                    ubc = ubc1.ToString("X2");
                    byte[] ubcBy = ConfigurationCMD.ConvertHexStringToByteArray(ubc1.ToString("X2"));
                    temData.AddRange(ubcBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (ubc 1's compliment)
                    if (Config_Model.Check_UBC_1SComp)
                    {
                        temData.Add(0x02);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        // The complement is taken on the int and cut to eight bits by the sbyte
                        // cast, whose hex form has two digits. For ubc1 = 0x05, ~5 is -6, which
                        // formats as "FA". Complement values go only into the buffer, never into
                        // the summary slots.
                        sbyte ubcCp = (sbyte)(~ubc1);
                        byte[] ubcCpBy = ConfigurationCMD.ConvertHexStringToByteArray(ubcCp.ToString("X2"));
                        temData.AddRange(ubcCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_AFR)
            {
                try
                {
                    //data file adding
                    temData.Add(0x03);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // AFR7 down to AFR4 are concatenated as text, highest bit first. With one
                    // binary digit per control, this forms the high nibble.
                    string afrBinValue = cbAFR7.SelectedValue.ToString() + cbAFR6.SelectedValue.ToString() + cbAFR5.SelectedValue.ToString() + cbAFR4.SelectedValue.ToString();
                    string afrlastBitsValues = "";

                    // The part number is checked before the part ID. For STM8S001J3, AFR1's value
                    // is left-padded to two characters and AFR0 is not read, so AFR1 fills the two
                    // lowest positions.
                    if (Config_Model.G_DEVICE_PART_NO == "STM8S001J3")
                    {
                        afrlastBitsValues = cbAFR3.SelectedValue.ToString() + cbAFR2.SelectedValue.ToString() + cbAFR1.SelectedValue.ToString().PadLeft(2, '0');
                    }
                    else
                        if (Config_Model.G_DEVICE_PART_ID != "21" && Config_Model.G_DEVICE_PART_ID != "30" && Config_Model.G_DEVICE_PART_ID != "31")
                    {
                        // Parts other than IDs 21, 30 and 31 take AFR3 down to AFR0, one digit
                        // each.
                        afrlastBitsValues = cbAFR3.SelectedValue.ToString() + cbAFR2.SelectedValue.ToString() + cbAFR1.SelectedValue.ToString() + cbAFR0.SelectedValue.ToString();
                    }
                    else
                    {
                        // For part IDs 21, 30 and 31, AFR1 is read as hex and converted to binary,
                        // so "3" becomes "11" and fills two bit positions. The result is padded to
                        // two digits, so "1" gives "01".
                        string seconfBit = System.Convert.ToString(System.Convert.ToInt32(cbAFR1.SelectedValue.ToString(), 16), 2).PadLeft(2, '0');
                        afrlastBitsValues = cbAFR3.SelectedValue.ToString() + cbAFR2.SelectedValue.ToString() + seconfBit;
                    }
                    // With parts of the expected lengths, this gives eight binary digits. A
                    // shorter string is not an error; it just yields a smaller value.
                    afrBinValue = afrBinValue + afrlastBitsValues;
                    // The whole string is read as binary, and any character other than 0 or 1
                    // throws, so the catch skips AFR. Example: "10000011" gives 0x83, shown as
                    // "83".
                    int afrConVal = System.Convert.ToInt32(afrBinValue, 2);
                    afr = afrConVal.ToString("X2");
                    byte[] afrBy = ConfigurationCMD.ConvertHexStringToByteArray(afrConVal.ToString("X2"));
                    temData.AddRange(afrBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (afr 1's compliment)
                    if (Config_Model.Check_AFR_1SComp)
                    {
                        temData.Add(0x04);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        // The complement works as for UBC. For 0x83, ~0x83 cut to eight bits is
                        // 0x7C, written "7C".
                        sbyte afrCp = (sbyte)(~afrConVal);
                        byte[] afrCpBy = ConfigurationCMD.ConvertHexStringToByteArray(afrCp.ToString("X2"));
                        temData.AddRange(afrCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Mis_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x05);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // Three fixed zero bits come first, then HSITRIM, LSI_EN, IWGC_HW, WWDG_HW and
                    // WWDG_HALT, highest first. Example: HSITRIM 1 and the rest 0 gives
                    // "00010000", which is 0x10.
                    string misOptBin = "000" + cbHSITRIM.SelectedValue.ToString() + cbLSI_EN.SelectedValue.ToString() + cbIWGC_HW.SelectedValue.ToString() + cbWWDG_HW.SelectedValue.ToString() + cbWWDG_HALT.SelectedValue.ToString();
                    int misOptconVal = System.Convert.ToInt32(misOptBin, 2); ;
                    misOpt = misOptconVal.ToString("X2");
                    byte[] misOptSBy = ConfigurationCMD.ConvertHexStringToByteArray(misOptconVal.ToString("X2"));
                    temData.AddRange(misOptSBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (misopt 1's compliment)
                    if (Config_Model.Check_Mis_Opt_1SComp)
                    {
                        temData.Add(0x06);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        // For 0x10 the complement record carries "EF".
                        sbyte misOptCp = (sbyte)(~misOptconVal);
                        byte[] misOptCpBy = ConfigurationCMD.ConvertHexStringToByteArray(misOptCp.ToString("X2"));
                        temData.AddRange(misOptCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }


            if (Config_Model.Check_Clock_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x07);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // EXCLK and CKAWUSEL form the upper two of the four bits.
                    string clockOptBin = cbEXCLK.SelectedValue.ToString() + cbCKAWUSEL.SelectedValue.ToString();
                    // The prescaler value is read as hex and turned into binary text, so "2" gives
                    // "10". It is left-padded to two digits on the next line.
                    string seconfBit1 = System.Convert.ToString(System.Convert.ToInt32(cbPRSC.SelectedValue.ToString(), 16), 2);
                    // PadRight fills the first pair only when it is shorter than two characters,
                    // and neither pad trims anything. Example: EXCLK 1, CKAWUSEL 0 and PRSC "3"
                    // give "10" + "11" = "1011", which is 0x0B.
                    clockOptBin = clockOptBin.PadRight(2, '0') + seconfBit1.PadLeft(2, '0');
                    int clockOptconVal = System.Convert.ToInt32(clockOptBin, 2); ;
                    clockOpt = clockOptconVal.ToString("X2");
                    byte[] clockOptSBy = ConfigurationCMD.ConvertHexStringToByteArray(clockOptconVal.ToString("X2"));
                    temData.AddRange(clockOptSBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (clockOpt 1's compliment)
                    if (Config_Model.Check_Clock_Opt_1SComp)
                    {
                        temData.Add(0x08);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        // For 0x0B the complement record carries "F4".
                        sbyte clockOptCp = (sbyte)(~clockOptconVal);
                        byte[] clockOptCpBy = ConfigurationCMD.ConvertHexStringToByteArray(clockOptCp.ToString("X2"));
                        temData.AddRange(clockOptCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }


            if (Config_Model.Check_Hes_Cry_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x09);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string hesOptBin = cbHSECNT.SelectedValue.ToString();
                    // The HSE count is read as decimal text, so "180" becomes "B4". Its complement
                    // record then carries "4B".
                    int hesOptconVal = System.Convert.ToInt32(hesOptBin);
                    hes_crystal_opt = hesOptconVal.ToString("X2");
                    byte[] hesOptSBy = ConfigurationCMD.ConvertHexStringToByteArray(hesOptconVal.ToString("X2"));
                    temData.AddRange(hesOptSBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (hes 1's compliment)
                    if (Config_Model.Check_Hes_Cry_Opt_1SComp)
                    {
                        temData.Add(0x0A);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        sbyte hesOptCp = (sbyte)(~hesOptconVal);
                        byte[] hesOptCpBy = ConfigurationCMD.ConvertHexStringToByteArray(hesOptCp.ToString("X2"));
                        temData.AddRange(hesOptCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Fls_wait_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x0B);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string waitOptBin = cbWAIT_S.SelectedValue.ToString();
                    // The wait-state value is also read as decimal. "1" gives "01", and its
                    // complement is "FE".
                    int waitOptconVal = System.Convert.ToInt32(waitOptBin);
                    floshWaitStatOpt = waitOptconVal.ToString("X2");
                    byte[] waitOptSBy = ConfigurationCMD.ConvertHexStringToByteArray(waitOptconVal.ToString("X2"));
                    temData.AddRange(waitOptSBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (waitOpt 1's compliment)
                    if (Config_Model.Check_Fls_wait_Opt_1SComp)
                    {
                        temData.Add(0x0C);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        sbyte waitOptCp = (sbyte)(~waitOptconVal);
                        byte[] waitOptCpBy = ConfigurationCMD.ConvertHexStringToByteArray(waitOptCp.ToString("X2"));
                        temData.AddRange(waitOptCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Reserv_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x0D);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // The reserved value comes from a free text box and is read as decimal, not
                    // hex, so typing "16" stores "10". Non-numeric text throws and the catch skips
                    // the record. A number above 255 formats to more than two hex digits.
                    string rsvOptBin = txtReserved.Text.ToString();
                    int rsvOptconVal = System.Convert.ToInt32(rsvOptBin);
                    reserveOpt = rsvOptconVal.ToString("X2");
                    byte[] rsvOptSBy = ConfigurationCMD.ConvertHexStringToByteArray(rsvOptconVal.ToString("X2"));
                    temData.AddRange(rsvOptSBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (rsvOpt 1's compliment)
                    if (Config_Model.Check_Reserv_Opt_1SComp)
                    {
                        temData.Add(0x0E);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        sbyte rsvOptCp = (sbyte)(~rsvOptconVal);
                        byte[] rsvOptCpBy = ConfigurationCMD.ConvertHexStringToByteArray(rsvOptCp.ToString("X2"));
                        temData.AddRange(rsvOptCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Boot_Loader_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x7E);
                    // The bootloader records use leading bytes 0x7E and 0x7F, rather than
                    // continuing the 0x00–0x0E sequence used above.
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string bootlOptBin = cbBOOTLE.SelectedValue.ToString();
                    // Read as decimal, like the HSE and wait-state values.
                    int bootlOptconVal = System.Convert.ToInt32(bootlOptBin);
                    bootloadOpt = bootlOptconVal.ToString("X2");
                    byte[] bootlOptSBy = ConfigurationCMD.ConvertHexStringToByteArray(bootlOptconVal.ToString("X2"));
                    temData.AddRange(bootlOptSBy);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;

                    //data file adding (bootlOpt 1's compliment)
                    if (Config_Model.Check_Boot_Loader_Opt_1SComp)
                    {
                        temData.Add(0x7F);
                        temData.Add(0x48);
                        temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                        sbyte bootlOptCp = (sbyte)(~bootlOptconVal);
                        byte[] bootlOptCpBy = ConfigurationCMD.ConvertHexStringToByteArray(bootlOptCp.ToString("X2"));
                        temData.AddRange(bootlOptCpBy);
                        stm8OpData.AddRange(temData.ToArray());
                        temData.Clear();
                        optionBcount++;
                    }
                }
                catch { temData.Clear(); }
            }

            // The nine slots are joined with single spaces in a fixed order. With only ROP set to
            // "AA", the text is "AA" followed by eight spaces.
            txtOpt.Text = rop + " " + ubc + " " + afr + " " + misOpt + " " + clockOpt + " " + hes_crystal_opt + " " + floshWaitStatOpt + " " + reserveOpt + " " + bootloadOpt;
            // ToArray makes a new array, so later changes to the local list do not reach the
            // stored buffer. It replaces whatever the previous call stored.
            Config_Model.Option_byte_Buffer = stm8OpData.ToArray();
            Config_Model.Option_byte_text_data = txtOpt.Text;

            // logupdater is a field, and it is updated even when logging is disabled.
            logupdater = txtOpt.Text.ToString();
            DateTime now = new DateTime();
            // The timestamp is later turned into text by DateTime's default, culture-dependent
            // ToString.
            now = DateTime.Now;
            if (Config_Model.logEnable)
            {
                // The same line goes to the on-screen log through AddLine and to the file at
                // logfilepath through clsFile.LogWrite.
                AddLine("[ " + now + " ]     " + "Option Byte Selected Bit  :  " + logupdater);
                clsFile.LogWrite("[ " + now + " ]     " + "Option Byte Selected Bit  :  " + logupdater, logfilepath);
            }
        }

        //STM8L
        private void optionByte_Update_STM8L()
        {
            // Builds the STM8L records the same way as the STM8S method, and every block likewise
            // discards its own exceptions. No option here adds a complement record. Records go in
            // as 0x00, 0x02, 0x07, 0x03, 0x08, 0x09, 0x0A, 0x0B, 0x0C, so the buffer is not sorted
            // by leading byte.
            string rop_l = null, ubc_l = null, pcode_l = null, opConf_l = null, misOpt_l = null;
            string clockOpt_l = null, hes_crystal_opt_l = null, floshWaitStatOpt_l = null, reserveOpt_l = null;

            // Set before parsing. An early return therefore still leaves it true, with txtOpt8l
            // showing the previously stored summary.
            Config_Model.Check_Save = true;
            //STM8L            
            txtOpt8l.Text = Config_Model.Option_byte_text_data;
            int optionBcount = 0;
            List<byte> temData = new List<byte>();
            List<byte> stm8OpData = new List<byte>();

            if (Config_Model.Check_ROP)
            {
                try
                {
                    //data file adding
                    temData.Add(0x00);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // ROP is read as decimal and written as two hex digits, as on STM8S.
                    int rop1_l = int.Parse(cmbRop8l.SelectedValue.ToString());
                    rop_l = rop1_l.ToString("X2");
                    byte[] ropBy_l = ConfigurationCMD.ConvertHexStringToByteArray(rop1_l.ToString("X2"));
                    temData.AddRange(ropBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_UBC)
            {
                try
                {
                    //data file adding
                    temData.Add(0x02);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    if (txtUbc8l.Text == "")
                    {
                        // An empty box is written back as "00" before parsing.
                        txtUbc8l.Text = "00";
                    }
                    ubc_l = txtUbc8l.Text.Replace("0x", "");
                    // The text is parsed as hex and then checked. A value above 0xFF, or one that
                    // reads as negative, exits the whole method before the buffer and text are
                    // updated.
                    int ubc1_l = int.Parse(ubc_l, System.Globalization.NumberStyles.HexNumber);
                    if (ubc1_l < 0 || ubc1_l > 255) return;
                    // "0x5" and "5" both become "05"; only a lowercase "0x" prefix is stripped.
                    ubc_l = ubc1_l.ToString("X2");
                    byte[] ubcBy_l = ConfigurationCMD.ConvertHexStringToByteArray(ubc1_l.ToString("X2"));
                    temData.AddRange(ubcBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_AFR)
            {
                try
                {
                    //data file adding
                    temData.Add(0x07);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // This block is gated by the Check_AFR flag but reads the PCODE box, with
                    // leading byte 0x07. An empty box becomes "00".
                    if (txtPCODE8l.Text == "")
                    {
                        txtPCODE8l.Text = "00";
                    }
                    pcode_l = txtPCODE8l.Text.Replace("0x", "");
                    // This uses a strict < 255, unlike the UBC check above. A value of 0xFF
                    // therefore also exits the method.
                    int ubc1_l = int.Parse(pcode_l, System.Globalization.NumberStyles.HexNumber);
                    if (ubc1_l < 0 || !(ubc1_l < 255)) return;
                    pcode_l = ubc1_l.ToString("X2");
                    byte[] ubcBy_l = ConfigurationCMD.ConvertHexStringToByteArray(ubc1_l.ToString("X2"));
                    temData.AddRange(ubcBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Rev_Zero)
            {
                try
                {
                    //data file adding
                    temData.Add(0x03);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // This value is fixed at "00" and not read from any control, so this record
                    // always carries a zero value.
                    opConf_l = "00";
                    int ubc1_l = int.Parse(opConf_l, System.Globalization.NumberStyles.HexNumber);
                    pcode_l = ubc1_l.ToString("X2");
                    byte[] ubcBy_l = ConfigurationCMD.ConvertHexStringToByteArray(ubc1_l.ToString("X2"));
                    temData.AddRange(ubcBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Mis_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x08);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string wdgoption = "";
                    // Check_Rev_Zero sets the width. When it is set, only WDG_HALT and WWDG_HW are
                    // used, so "10" gives 0x02. When it is clear, four bits are used, so "1010"
                    // gives 0x0A.
                    if( Config_Model.Check_Rev_Zero)
                    {
                        wdgoption = cbWDG_HALTSL.SelectedValue.ToString() + cbWWDG_HWsl.SelectedValue.ToString();
                    }
                    else
                    {
                       wdgoption = cbWDG_HALTSL.SelectedValue.ToString() + cbWWDG_HWsl.SelectedValue.ToString() + cbNo_IWDG_IN_HALTsl.SelectedValue.ToString() + cbIWGC_HWsl.SelectedValue.ToString(); 
                    }                    
                    // Read as binary. A value other than 0 or 1 throws, and the catch skips the
                    // record.
                    int trim_l = System.Convert.ToInt32(wdgoption, 2);
                    misOpt_l = trim_l.ToString("X2");
                    byte[] trimBy_l = ConfigurationCMD.ConvertHexStringToByteArray(trim_l.ToString("X2"));
                    temData.AddRange(trimBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Clock_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x09);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string clkOpt = "";
                    string clkConfigBit = "";

                    // LES_STB is parsed as decimal and written as binary padded to four digits,
                    // forming the high nibble; HES_STB forms the low nibble. Example: LES 2 and
                    // HES 4 give "0010" + "0100" = 0x24. PadLeft does not trim, so a value above
                    // 15 lengthens the string: 16 and 4 give 0x104.
                    clkConfigBit = System.Convert.ToString(System.Convert.ToInt32(cbLES_STB.SelectedValue.ToString()), 2);                    
                    clkConfigBit = clkConfigBit.PadLeft(4, '0');
                    clkOpt = System.Convert.ToString(System.Convert.ToInt32(cbHES_STB.SelectedValue.ToString()), 2);
                    clkOpt = clkOpt.PadLeft(4, '0');
                    clkOpt = clkConfigBit + clkOpt;
                    int trim_l = System.Convert.ToInt32(clkOpt, 2);
                    clockOpt_l = trim_l.ToString("X2");
                    byte[] trimBy_l = ConfigurationCMD.ConvertHexStringToByteArray(trim_l.ToString("X2"));
                    temData.AddRange(trimBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }


            if (Config_Model.Check_Hes_Cry_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x0A);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string temp = "";
                    // Four selections are concatenated, highest bit first: BOR_TH3, BOR_TH2,
                    // txtBOR_TH1's selected value, then BOR_ON. With one binary digit each, "0111"
                    // gives 0x07.
                    temp = cbBOR_TH3.SelectedValue.ToString() + cbBOR_TH2.SelectedValue.ToString() + txtBOR_TH1.SelectedValue.ToString() + cbBOR_ON.SelectedValue.ToString();
                    int trim_l = System.Convert.ToInt32(temp, 2); ;
                    hes_crystal_opt_l = trim_l.ToString("X2");
                    byte[] trimBy_l = ConfigurationCMD.ConvertHexStringToByteArray(trim_l.ToString("X2"));
                    temData.AddRange(trimBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Fls_wait_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x0B);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    string temp = cbBLCHECK1.SelectedValue.ToString();
                    // BLCHECK1 is read as decimal, so "1" gives "01".
                    int trim_l = System.Convert.ToInt32(temp);
                    floshWaitStatOpt_l = trim_l.ToString("X2");
                    byte[] trimBy_l = ConfigurationCMD.ConvertHexStringToByteArray(trim_l.ToString("X2"));
                    temData.AddRange(trimBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            if (Config_Model.Check_Reserv_Opt)
            {
                try
                {
                    //data file adding
                    temData.Add(0x0C);
                    temData.Add(0x48);
                    temData.Add(0x00); temData.Add(0x00); temData.Add(0x01); temData.Add(0x00);
                    // BLCHECK2 is handled the same way, under leading byte 0x0C.
                    string temp = cbBLCHECK2.SelectedValue.ToString();
                    int trim_l = System.Convert.ToInt32(temp);
                    reserveOpt_l = trim_l.ToString("X2");
                    byte[] trimBy_l = ConfigurationCMD.ConvertHexStringToByteArray(trim_l.ToString("X2"));
                    temData.AddRange(trimBy_l);
                    stm8OpData.AddRange(temData.ToArray());
                    temData.Clear();
                    optionBcount++;
                }
                catch { temData.Clear(); }
            }

            // Slots are joined with single spaces in declaration order, and an empty slot leaves a
            // blank between spaces.
            txtOpt8l.Text = rop_l + " " + ubc_l + " " + pcode_l + " " + opConf_l + " " + misOpt_l + " " + clockOpt_l + " " + hes_crystal_opt_l + " " + floshWaitStatOpt_l + " " + reserveOpt_l;
            // This is the same buffer the STM8S method writes, so the method that ran last decides
            // its content.
            Config_Model.Option_byte_Buffer = stm8OpData.ToArray();
            Config_Model.Option_byte_text_data = txtOpt8l.Text;

            // As in the STM8S method, logupdater is set even when logging is off.
            logupdater = txtOpt8l.Text.ToString();
            DateTime now = new DateTime();
            now = DateTime.Now;
            if(Config_Model.logEnable)
            {
                // Written to both the on-screen log and the log file, as in the STM8S method.
                AddLine("[ " + now + " ]     " + "Option Byte Selected Bit  :  " + logupdater);
                clsFile.LogWrite("[ " + now + " ]     " + "Option Byte Selected Bit  :  " + logupdater, logfilepath);
            }
        }
        #endregion
    }
}
