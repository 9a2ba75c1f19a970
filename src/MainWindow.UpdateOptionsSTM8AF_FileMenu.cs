/*
 * Builds the STM8AF option-byte write buffer from the option controls and the Config_Model check
 * flags. It also holds the output-box logging helpers and the main window's File-menu and toolbar
 * handlers. optionByte_Update_STM8AF turns each checked option into a short byte record and
 * appends all records to one list. It then stores that buffer and a space-separated hex summary in
 * Config_Model and logs the summary through AddLine. The handlers load flash or EEPROM files, open
 * the configuration dialog that matches the device family, start a new project after an optional
 * save, and forward open, save and programming requests to shared methods. The file-loading,
 * configuration and new-project paths set Config_Model.Check_Save to true and report their outcome
 * in txbSavemessage.
 */
using IOFlasher.UI;
using System;
using System.Windows;
using System.Windows.Documents;
using IOFlasher.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Newtonsoft.Json;
using IOFlasher.Form;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Net.NetworkInformation;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each checked option becomes one record: a first byte that differs per field, the fixed
        /// bytes 0x48, 0, 0, 0x01, 0, and then the value bytes. The first bytes used are 0 for ROP,
        /// 1 and 2 for UBC and its complement, 3 and 4 for AFR, 5 and 6 for misc, 7 and 8 for
        /// clock, 9 and 10 for HSE, 11 and 12 for TMU, and 13 and 14 for wait state. Keys use 16 to
        /// 23, TMU max uses 24, and boot uses 126 and 127. Each field sits in its own try block, so
        /// a field that throws is left out and the next field is still built.
        /// </summary>
        private void optionByte_Update_STM8AF()
        {
            // Each string holds the two-digit hex text of one field for the summary line. A field
            // that is unchecked or fails before its assignment stays null.
            string ROP = null;
            string Ubcs = null;
            string AFRs = null;
            string Misc = null;
            string Clocks = null;
            string Hesicl = null;
            string Tmus = null;
            string Flsns = null;
            string Flsneven = null;
            string TMUS1 = null;
            string TMUS2 = null;
            string TMUS3 = null;
            string TMUS4 = null;
            string TMUS5 = null;
            string TMUS6 = null;
            string TMUS7 = null;
            string TMUS8 = null;
            string TMUS9 = null;
            string Boots = null;
            // This is set before any field is built, so it stays set even when the UBC check
            // returns early.
            Config_Model.Check_Save = true;
            bool isWriteable = true;
            bool Keys_only = true;
            // The display is first reset to the last saved summary. If the method returns early on
            // a UBC value of 255 or more, this saved text is what remains shown.
            txtOpt_STM8AF.Text = Config_Model.Option_byte_text_data;
            int datalog17 = 0;
            // temp_buffer holds one record at a time. tempbuffer2 collects every finished record
            // in the order the blocks below run, and that order becomes the order of
            // Option_byte_Buffer.
            List<byte> temp_buffer = new List<byte>();
            List<byte> tempbuffer2 = new List<byte>();
            if (Config_Model.Check_ROP == true)
            {
                try
                {
                    // The ROP record has first byte 0. It is built first, so temp_buffer is still
                    // empty here and needs no Clear.
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    // The selected value is parsed as decimal and then written as two hex digits,
                    // so "12" becomes 12, then "0C", then the single byte 0x0C. A null selection
                    // or a non-numeric value throws, and the catch drops ROP from both the buffer
                    // and the summary.
                    int writetogglebitint = Int32.Parse(cmbRop_STM8AF.SelectedValue.ToString());
                    ROP = writetogglebitint.ToString("X2");
                    byte[] writetogglebitbyte = ConfigurationCMD.ConvertHexStringToByteArray(writetogglebitint.ToString("X2"));
                    temp_buffer.AddRange(writetogglebitbyte);
                    // The record is copied into the running buffer, and temp_buffer is cleared so
                    // the next record does not start with these bytes.
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }

            }
            if (Config_Model.Check_UBC == true)
            {
                try
                {
                    // A field that threw part-way can leave its header bytes in temp_buffer.
                    // Clearing first keeps them from prefixing this record, and every later field
                    // block does the same.
                    temp_buffer.Clear();
                    temp_buffer.Add(1);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    // An empty box is filled with "00" in the control itself, so the user sees the
                    // value that was actually used.
                    if (txtUbc_STM8AF.Text == "")
                    {
                        txtUbc_STM8AF.Text = "00";
                    }
                    // Replace removes every "0x" in the text, not only a leading one, so "0x1A"
                    // becomes "1A".
                    Ubcs = txtUbc_STM8AF.Text.Replace("0x", "");

                    // The text is read as hex and must be below 255. "25" becomes 0x25. Text
                    // that is not hex fails the parse, is caught, and UBC is skipped. A value of
                    // 255 or more, or one that reads as negative, returns from the whole method:
                    // no later option is built, and neither the buffer, the display nor the log is
                    // updated.
                    if (int.Parse(Ubcs, System.Globalization.NumberStyles.HexNumber) is >= 0 and < 255)
                    {
                        // Parsing again and formatting with X2 gives a standard form: "5" becomes
                        // "05", and "1a" becomes "1A". This standard text is what the summary
                        // shows.
                        int writeubckey1int = int.Parse(Ubcs, System.Globalization.NumberStyles.HexNumber);
                        Ubcs = writeubckey1int.ToString("X2");
                        byte[] writeubckey1byte = ConfigurationCMD.ConvertHexStringToByteArray(writeubckey1int.ToString("X2"));
                        temp_buffer.AddRange(writeubckey1byte);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                        // The complement record has first byte 2 and is built only when the UBC
                        // value itself was added.
                        if (Config_Model.Check_UBC_1SComp == true)
                        {
                            temp_buffer.Add(2);
                            temp_buffer.Add(0x48);
                            temp_buffer.Add(0);
                            temp_buffer.Add(0);
                            temp_buffer.Add(0x01);
                            temp_buffer.Add(0);

                            // The ~ operator inverts all 32 bits, the sbyte cast keeps only the
                            // low 8, and X2 on an sbyte prints those 8 bits as two hex digits. For
                            // 0x25, ~37 is -38, which prints as "DA". The original byte and this
                            // byte always add up to 0xFF.
                            SByte complement = (SByte)~writeubckey1int;
                            byte[] writeubckey1horcomp = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                            temp_buffer.AddRange(writeubckey1horcomp);
                            tempbuffer2.AddRange(temp_buffer.ToArray());
                            temp_buffer.Clear();
                            datalog17 += 1;
                        }
                    }
                    else
                    {
                        return;
                    }

                }
                catch
                {
                }
            }
            // The AFR record has first byte 3. Its value is built from binary digit strings taken
            // from the per-bit combo boxes.
            if (Config_Model.Check_AFR == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(3);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    // The combos supply binary digit strings, which are joined from highest bit to
                    // lowest, starting with AFR7 to AFR4.
                    string abel = cbAFR7_STM8AF.SelectedValue.ToString() +
                        cbAFR6_STM8AF.SelectedValue.ToString() +
                        cbAFR5_STM8AF.SelectedValue.ToString() +
                        cbAFR4_STM8AF.SelectedValue.ToString();
                    string ak = "";
                    // The low part depends on the part ID. Any ID other than "22", "24" or "25"
                    // uses AFR3 to AFR0, one string each.
                    if (Config_Model.G_DEVICE_PART_ID != "24" && Config_Model.G_DEVICE_PART_ID != "22" && Config_Model.G_DEVICE_PART_ID != "25")
                    {
                        ak = cbAFR3_STM8AF.SelectedValue.ToString() +
                        cbAFR2_STM8AF.SelectedValue.ToString() +
                        cbAFR1_STM8AF.SelectedValue.ToString() +
                        cbAFR0_STM8AF.SelectedValue.ToString();
                    }
                    else if (Config_Model.G_DEVICE_PART_ID == "24")
                    {
                        // For "24", and for "25" in the identical branch below, AFR1's string is
                        // left-padded to two characters, so "1" becomes "01". AFR0 is not read in
                        // these branches.
                        ak = cbAFR3_STM8AF.SelectedValue.ToString() +
                         cbAFR2_STM8AF.SelectedValue.ToString() +
                         cbAFR1_STM8AF.SelectedValue.ToString().PadLeft(2, '0');
                    }
                    else if (Config_Model.G_DEVICE_PART_ID == "25")
                    {
                        ak = cbAFR3_STM8AF.SelectedValue.ToString() +
                         cbAFR2_STM8AF.SelectedValue.ToString() +
                         cbAFR1_STM8AF.SelectedValue.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        // Only part ID "22" reaches here. AFR3, AFR2 and AFR1 are joined as they
                        // are, with no padding.
                        ak = cbAFR3_STM8AF.SelectedValue.ToString() +
                        cbAFR2_STM8AF.SelectedValue.ToString() +
                        cbAFR1_STM8AF.SelectedValue.ToString();
                    }

                    abel = abel + ak;
                    // The joined string is read as base 2. For example, "1000" followed by "0001"
                    // gives "10000001", which is 129, shown as "81". Any character other than 0 or
                    // 1 throws, and the catch skips both AFR and its complement.
                    int writeaflhl = Convert.ToInt32(abel, 2);
                    AFRs = writeaflhl.ToString("X2");
                    byte[] writeaflhlbyte = ConfigurationCMD.ConvertHexStringToByteArray(writeaflhl.ToString("X2"));
                    temp_buffer.AddRange(writeaflhlbyte);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    // The AFR complement record has first byte 4 and uses the same 8-bit inversion
                    // as the UBC complement.
                    if (Config_Model.Check_AFR_1SComp == true)
                    {
                        temp_buffer.Add(4);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);
                        SByte complement = (SByte)~writeaflhl;
                        byte[] writeaflhorcomp = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                        temp_buffer.AddRange(writeaflhorcomp);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }
            }
            if (Config_Model.Check_Mis_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(5);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    // Three fixed zero bits come first, followed by five one-digit selections. For
                    // example, "000" plus 1, 0, 1, 0, 0 gives "00010100", which is 20, shown as
                    // "14".
                    string Misopt = "000" + cbHSITRIM_STM8AF.SelectedValue.ToString()
                        + cbLSI_EN_STM8AF.SelectedValue.ToString()
                        + cbIWGC_HW_STM8AF.SelectedValue.ToString()
                        + cbWWDG_HW_STM8AF.SelectedValue.ToString()
                        + cbWWDG_HALT_STM8AF.SelectedValue.ToString();
                    int writemisopthl = Convert.ToInt32(Misopt, 2);
                    Misc = writemisopthl.ToString("X2");
                    byte[] writemisopthlhl = ConfigurationCMD.ConvertHexStringToByteArray(writemisopthl.ToString("X2"));
                    temp_buffer.AddRange(writemisopthlhl);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    if (Config_Model.Check_Mis_Opt_1SComp)
                    {
                        temp_buffer.Add(6);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);

                        SByte complement = (SByte)~writemisopthl;
                        byte[] writemisorcomp = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));
                        temp_buffer.AddRange(writemisorcomp);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }

            }
            if (Config_Model.Check_Clock_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(7);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    string Clockopt = cbEXCLK_STM8AF.SelectedValue.ToString() + cbCKAWUSEL_STM8AF.SelectedValue.ToString();
                    // The PRSC value is read as hex and turned into a binary string with no
                    // leading zeros. "3" gives "11", and "0" gives "0".
                    string prsc = Convert.ToString(Convert.ToInt32(cbPRSC_STM8AF.SelectedValue.ToString(), 16), 2);
                    // The EXCLK and CKAWUSEL digits are right-padded to at least two characters,
                    // and the prescaler is left-padded to at least two. For example, "1" and "0"
                    // with "11" give "1011", which is 11, shown as "0B".
                    Clockopt = Clockopt.PadRight(2, '0') + prsc.PadLeft(2, '0');
                    int writeclockopthl = Convert.ToInt32(Clockopt, 2);
                    Clocks = writeclockopthl.ToString("X2");
                    byte[] writeclockopthlhl = ConfigurationCMD.ConvertHexStringToByteArray(writeclockopthl.ToString("X2"));
                    temp_buffer.AddRange(writeclockopthlhl);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    if (Config_Model.Check_Clock_Opt_1SComp)
                    {
                        temp_buffer.Add(8);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);

                        SByte complement = (SByte)~writeclockopthl;
                        byte[] writeclockoprcomp = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                        temp_buffer.AddRange(writeclockoprcomp);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }


            }
            if (Config_Model.Check_Hes_Cry_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(9);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    string HERCyOpt = cbHSECNT_STM8AF.SelectedValue.ToString();
                    // The HSE selection is parsed as decimal, so "2" becomes "02" and "16" becomes
                    // "10". A value that is not decimal throws, and the HSE record is skipped.
                    int writeHESCRY = Convert.ToInt32(HERCyOpt);
                    Hesicl = writeHESCRY.ToString("X2");
                    byte[] writeher3byte = ConfigurationCMD.ConvertHexStringToByteArray(writeHESCRY.ToString("X2"));
                    temp_buffer.AddRange(writeher3byte);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    if (Config_Model.Check_Hes_Cry_Opt_1SComp)
                    {
                        temp_buffer.Add(10);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);
                        // This is the same 8-bit inversion as the other complements, written with
                        // first byte 10.
                        SByte complement = (SByte)~writeHESCRY;
                        byte[] writeicl = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                        temp_buffer.AddRange(writeicl);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }

            }
            if (Config_Model.Check_TMu_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(11);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    string TMUOpt = cbTMU_STM8AF.SelectedValue.ToString();
                    // The TMU selection is also parsed as decimal before it is written as two hex
                    // digits.
                    int writeTMUOpt = Convert.ToInt32(TMUOpt);
                    Tmus = writeTMUOpt.ToString("X2");
                    byte[] writeEws = ConfigurationCMD.ConvertHexStringToByteArray(writeTMUOpt.ToString("X2"));
                    temp_buffer.AddRange(writeEws);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    if (Config_Model.Check_TMu_1SComp)
                    {
                        temp_buffer.Add(12);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);

                        SByte complement = (SByte)~writeTMUOpt;
                        byte[] writeEWSRcomp = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                        temp_buffer.AddRange(writeEWSRcomp);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }
            }
            if (Config_Model.Check_Fls_wait_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(13);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    string waitstate = cbWAIT_S_STM8AF.SelectedValue.ToString();
                    // The wait-state selection is parsed as decimal in the same way. For example,
                    // "1" becomes "01".
                    int writewaitstateint = Convert.ToInt32(waitstate);
                    Flsns = writewaitstateint.ToString("X2");
                    byte[] writeFWSbyte = ConfigurationCMD.ConvertHexStringToByteArray(writewaitstateint.ToString("X2"));
                    temp_buffer.AddRange(writeFWSbyte);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    if (Config_Model.Check_Fls_wait_Opt_1SComp)
                    {
                        temp_buffer.Add(14);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);
                        SByte complement = (SByte)~writewaitstateint;
                        byte[] writeFWSRcom = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                        temp_buffer.AddRange(writeFWSRcom);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }

            }
            // The eight TMU key blocks use first bytes 16 to 23, one per key box. None of them
            // adds a complement record.
            if (Config_Model.Check_TMU_KEY1_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(16);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_1_STM8AF.Text == "")
                    {
                        txtTMU_KEY_1_STM8AF.Text = "00";
                    }
                    // The key text is passed on exactly as typed, with no "0x" stripping and no X2
                    // formatting. The summary slot TMUS1 therefore shows the raw text.
                    string tmukey1key2 = txtTMU_KEY_1_STM8AF.Text.ToString();
                    TMUS1 = tmukey1key2;
                    byte[] writetmukey1key2 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey1key2);
                    temp_buffer.AddRange(writetmukey1key2);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }

            }
            // This block follows the same pattern as key 1, with first byte 17 and the key 2 box.
            if (Config_Model.Check_TMU_KEY2_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(17);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_2_STM8AF.Text == "")
                    {
                        txtTMU_KEY_2_STM8AF.Text = "00";
                    }
                    string tmukey3key4 = txtTMU_KEY_2_STM8AF.Text.ToString();
                    TMUS2 = tmukey3key4;
                    byte[] writetmukey3key4 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey3key4);
                    temp_buffer.AddRange(writetmukey3key4);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            if (Config_Model.Check_TMU_KEY3_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(18);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_3_STM8AF.Text == "")
                    {
                        txtTMU_KEY_3_STM8AF.Text = "00";
                    }
                    string tmukey5key6 = txtTMU_KEY_3_STM8AF.Text.ToString();
                    TMUS3 = tmukey5key6;
                    byte[] writetmukey5key6 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey5key6);
                    temp_buffer.AddRange(writetmukey5key6);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            if (Config_Model.Check_TMU_KEY4_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(19);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_4_STM8AF.Text == "")
                    {
                        txtTMU_KEY_4_STM8AF.Text = "00";
                    }
                    string tmukey7key8 = txtTMU_KEY_4_STM8AF.Text.ToString();
                    TMUS4 = tmukey7key8;
                    byte[] writetmukey7key8 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey7key8);
                    temp_buffer.AddRange(writetmukey7key8);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            if (Config_Model.Check_TMU_KEY5_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(20);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_5_STM8AF.Text == "")
                    {
                        txtTMU_KEY_5_STM8AF.Text = "00";
                    }
                    string tmukey9key10 = txtTMU_KEY_5_STM8AF.Text.ToString();
                    TMUS5 = tmukey9key10;
                    byte[] writetmukey9key10 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey9key10);
                    temp_buffer.AddRange(writetmukey9key10);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            if (Config_Model.Check_TMU_KEY6_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(21);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_6_STM8AF.Text == "")
                    {
                        txtTMU_KEY_6_STM8AF.Text = "00";
                    }
                    string tmukey11key12 = txtTMU_KEY_6_STM8AF.Text.ToString();
                    TMUS6 = tmukey11key12;
                    byte[] writetmukey11key12 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey11key12);
                    temp_buffer.AddRange(writetmukey11key12);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            if (Config_Model.Check_TMU_KEY7_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(22);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_7_STM8AF.Text == "")
                    {
                        txtTMU_KEY_7_STM8AF.Text = "00";
                    }
                    string tmukey13key14 = txtTMU_KEY_7_STM8AF.Text.ToString();
                    TMUS7 = tmukey13key14;
                    byte[] writetmukey13key14 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey13key14);
                    temp_buffer.AddRange(writetmukey13key14);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            // This last key block uses first byte 23 and the key 8 box.
            if (Config_Model.Check_TMU_KEY8_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(23);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    if (txtTMU_KEY_8_STM8AF.Text == "")
                    {
                        txtTMU_KEY_8_STM8AF.Text = "00";
                    }
                    string tmukey15key16 = txtTMU_KEY_8_STM8AF.Text.ToString();
                    TMUS8 = tmukey15key16;
                    byte[] writetmukey15key16 = ConfigurationCMD.ConvertHexStringToByteArray(tmukey15key16);
                    temp_buffer.AddRange(writetmukey15key16);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            // The TMU max record has first byte 24 and no complement.
            if (Config_Model.Check_TMU_MAX_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(24);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    string tmunumofkey = txtTMU_MAXKEY_STM8AF.Text.ToString();
                    // The value byte is the constant 199, which X2 formats as "C7".
                    int tmunumofkeyconvb = 199;
                    TMUS9 = tmunumofkeyconvb.ToString("X2");
                    byte[] tmunumoferyconvbyte = ConfigurationCMD.ConvertHexStringToByteArray(tmunumofkeyconvb.ToString("X2"));
                    temp_buffer.AddRange(tmunumoferyconvbyte);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                }
                catch
                {
                }
            }
            // The boot record uses first bytes 126 and 127 for the value and its complement.
            if (Config_Model.Check_Boot_Loader_Opt == true)
            {
                try
                {
                    temp_buffer.Clear();
                    temp_buffer.Add(126);
                    temp_buffer.Add(0x48);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0);
                    temp_buffer.Add(0x01);
                    temp_buffer.Add(0);
                    string bootopt = cbBOOTLE_STM8AF.SelectedValue.ToString();
                    // The boot selection is parsed as decimal before it is formatted as two hex
                    // digits.
                    int bootinthl = Convert.ToInt32(bootopt);
                    Boots = bootinthl.ToString("X2");
                    byte[] writebootopthl = ConfigurationCMD.ConvertHexStringToByteArray(bootinthl.ToString("X2"));
                    temp_buffer.AddRange(writebootopthl);
                    tempbuffer2.AddRange(temp_buffer.ToArray());
                    temp_buffer.Clear();
                    datalog17 += 1;
                    if (Config_Model.Check_Boot_Loader_Opt_1SComp == true)
                    {
                        temp_buffer.Add(127);
                        temp_buffer.Add(0x48);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0);
                        temp_buffer.Add(0x01);
                        temp_buffer.Add(0);

                        SByte complement = (SByte)~bootinthl;
                        byte[] writebootopthlorcomp = ConfigurationCMD.ConvertHexStringToByteArray(complement.ToString("X2"));

                        temp_buffer.AddRange(writebootopthlorcomp);
                        tempbuffer2.AddRange(temp_buffer.ToArray());
                        temp_buffer.Clear();
                        datalog17 += 1;
                    }
                }
                catch
                {
                }
            }
            // The summary has nineteen slots separated by single spaces, always in this order.
            // Null slots join as empty text, so a skipped field shows as an extra space, and the
            // later values keep their slot count. Complement bytes go into the buffer but never
            // appear in this text.
            txtOpt_STM8AF.Text = ROP + " " + Ubcs + " " + AFRs + " " + Misc + " " + Clocks + " " + Hesicl + " " + Tmus + " " + Flsns + " " + Flsneven + " " + TMUS1 + " " + TMUS2 + " " + TMUS3
     + " " + TMUS4 + " " + TMUS5 + " " + TMUS6 + " " + TMUS7 + " " + TMUS8 + " " + TMUS9 + " " + Boots;
            // If no option is checked, or every field fails, this stores an empty array.
            Config_Model.Option_byte_Buffer = tempbuffer2.ToArray();
            Config_Model.Option_byte_text_data = txtOpt_STM8AF.Text;
            // The summary is also kept in the logupdater field.
            logupdater = txtOpt_STM8AF.Text.ToString();
            // The time is taken once, so the output box and the log file carry the same timestamp.
            DateTime time2 = new DateTime();
            time2 = DateTime.Now;
            if (Config_Model.logEnable == true)
            {
                // AddLine shows the entry in the output box, and clsFile.LogWrite writes the same
                // text to logfilepath.
                AddLine("[ " + time2 + " ]     Option Byte Selected Bit  :  " + logupdater + "");
                Common.clsFile.LogWrite("[ " + time2 + " ]     Option Byte Selected Bit  :  " + logupdater + "", logfilepath);
            }
        }

        /// <summary>
        /// This appends text directly to the output box, unlike AddLine, which adds a bold run to
        /// the shared paragraph.
        /// </summary>
        public void AddLine0(string text)
        {
            // Foreground is set on the whole box, so every line already shown turns the same
            // color, not only the new text.
            if (IsRichboxcolor == false)
                outputBox.Foreground = System.Windows.Media.Brushes.Red;
            else
                outputBox.Foreground = System.Windows.Media.Brushes.Green;
            outputBox.AppendText(text);
            // The Unicode line separator U+2028 ends the entry.
            outputBox.AppendText("\u2028");
            outputBox.ScrollToEnd();
        }
        /// <summary>
        /// AddLine adds a colored bold entry to the shared paragraph and shows the rebuilt
        /// document.
        /// </summary>
        public void AddLine(string text)
        {
            // A new FlowDocument wraps the shared paragraph field, so lines added by earlier calls
            // stay visible.
            outputBox.Document = new System.Windows.Documents.FlowDocument(paragraph);
            // The break goes before the text, so each entry starts on its own line.
            paragraph.Inlines.Add(new System.Windows.Documents.LineBreak());
            // The bold run is red when IsRichboxcolor is false and green otherwise. Each run keeps
            // its own color, so later lines do not recolor earlier ones.
            if (IsRichboxcolor == false)
                paragraph.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(text)) { Foreground = System.Windows.Media.Brushes.Red });
            else
                paragraph.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(text)) { Foreground = System.Windows.Media.Brushes.Green });
            outputBox.AppendText("\u2028");
            outputBox.ScrollToEnd();
        }
        /// <summary>
        /// This clears the output box by selecting everything and replacing the selection with
        /// empty text.
        /// </summary>
        public void LogClear()
        {
            outputBox.SelectAll();
            outputBox.Selection.Text = "";
        }
        private void mnuFlashFile_Click(object sender, RoutedEventArgs e)
        {
            txbSavemessage.Text = "";
            txbflashfilename.Text = "";
            // Argument 1 goes with the flash hex box, while the EEPROM handler passes 2 with its
            // own box.
            LoadFile(1, wpfhexbox0);
            tbitmFlash.IsSelected = true;
            Config_Model.Check_Save = true;
            // The message is set once LoadFile returns. No result from LoadFile is checked before
            // it.
            txbSavemessage.Text = "Flash file opened !";
        }

        /// <summary>
        /// Both the menu item and the button use Set_Config and ignore any exception it throws,
        /// such as from a null family name.
        /// </summary>
        private void mnuSetConfig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Set_Config();
            }
            catch { }

        }

        private void btn_Set_config_mnu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Set_Config();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Set_Config opens the configuration dialog that matches the device family, but only when
        /// Config_Model.conwin is true.
        /// </summary>
        public void Set_Config()
        {
            txbSavemessage.Text = "";
            // The family name is matched by substring. A name containing "STM8" gets wnConfig,
            // otherwise a name containing "STM32" gets wnConfig_STM32. A name with neither opens
            // nothing, but the message below is still shown.
            if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
            {
                if (Config_Model.conwin == true)
                {
                    wnConfig c = new wnConfig();
                    c.ShowInTaskbar = false;
                    c.Owner = this;
                    // ShowDialog blocks until the dialog closes, and the main window is enabled
                    // again only after that.
                    c.ShowDialog();
                    main_win.IsEnabled = true;
                }
            }
            else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
            {
                if (Config_Model.conwin == true)
                {
                    wnConfig_STM32 c = new wnConfig_STM32();
                    c.ShowInTaskbar = false;
                    c.Owner = this;
                    c.ShowDialog();
                    main_win.IsEnabled = true;
                }
            }
            // These two lines run whichever branch was taken, but are skipped if the family check
            // throws.
            Config_Model.Check_Save = true;
            txbSavemessage.Text = "config Setting opened !";

        }

        /// <summary>
        /// The new-project window opens without blocking, and the main window is disabled while it
        /// is open. This method does not enable the main window again.
        /// </summary>
        private void newproject_open()
        {
            wnNew New = new wnNew();
            New.Owner = this;
            New.Show();
            main_win.IsEnabled = false;
            // IsProjectOpen is set to false here. The New Project handlers read it to decide
            // whether to ask about saving.
            Config_Model.IsProjectOpen = false;
            IOFlasher.Common.clsFile.LogWrite("Create New Project .", logfilepath);
            AddLine("Create New Project");
        }
        private void MnuNewProject_Click(object sender, RoutedEventArgs e)
        {
            txbSavemessage.Text = "";
            // When IsProjectOpen is true, no prompt appears. When it is false, the user is asked
            // whether to save first.
            if (Config_Model.IsProjectOpen == true)
            {
                if (Config_Model.newwin == true)
                {
                    newproject_open();
                }
                Config_Model.Check_Save = true;
                txbSavemessage.Text = "Project Created !";
            }
            else
            {
                // Yes saves first, No skips saving, and Cancel leaves everything as it was with an
                // empty message.
                MessageBoxResult result = MessageBox.Show("Save Changes for this project?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                if (result == MessageBoxResult.Yes)
                {
                    //save method and call new project
                    if (!write_data(Config_Model._project_loc, Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                        return;
                    // This is reached only if write_data returned true. On false the handler has
                    // already returned, with no new project and an empty message.
                    txbSavemessage.Text = "Item's Saved";
                    Config_Model.Check_Save = false;
                    // IsProjectOpen becomes true after the save. When newwin is true,
                    // newproject_open then sets it back to false.
                    Config_Model.IsProjectOpen = true;
                    if (Config_Model.newwin == true)
                    {
                        newproject_open();
                    }
                    // Check_Save was set to false just above and is set to true again here in the
                    // same call.
                    Config_Model.Check_Save = true;
                    txbSavemessage.Text = "Project Created !";

                }
                else if (result == MessageBoxResult.No)
                {
                    //call new project
                    if (Config_Model.newwin == true)
                    {
                        newproject_open();
                    }
                    // "Project Created !" is shown even when newwin is false and no window was
                    // opened.
                    Config_Model.Check_Save = true;
                    txbSavemessage.Text = "Project Created !";
                }
                else if (result == MessageBoxResult.Cancel)
                {

                }
            }

        }
        /// <summary>
        /// This works like the menu handler, except that after a save it does not set IsProjectOpen
        /// to true. The two differ only when newwin is false, because newproject_open otherwise
        /// sets the flag to false.
        /// </summary>
        private void NewProjectIcon_Click(object sender, RoutedEventArgs e)
        {
            txbSavemessage.Text = "";
            if (Config_Model.IsProjectOpen == true)
            {
                if (Config_Model.newwin == true)
                {
                    newproject_open();
                }
                Config_Model.Check_Save = true;
                txbSavemessage.Text = "Project Created !";

            }
            else
            {
                MessageBoxResult result = MessageBox.Show("Save Changes for this project?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                if (result == MessageBoxResult.Yes)
                {
                    //save method and call new project
                    if (!write_data(Config_Model._project_loc, Config_Model.Proj_NAME, Config_Model.Proj_VERSION, Config_Model.Proj_PASSWORD))
                        return;
                    txbSavemessage.Text = "Item's Saved";
                    Config_Model.Check_Save = false;
                    if (Config_Model.newwin == true)
                    {
                        newproject_open();
                    }
                    Config_Model.Check_Save = true;
                    txbSavemessage.Text = "Project Created !";
                }
                else if (result == MessageBoxResult.No)
                {
                    //call new project
                    if (Config_Model.newwin == true)
                    {
                        newproject_open();
                    }
                    Config_Model.Check_Save = true;
                    txbSavemessage.Text = "Project Created !";
                }
                else if (result == MessageBoxResult.Cancel)
                {

                }
            }
        }
        /// <summary>
        /// Argument 2 and the EEPROM box mirror the flash handler. The EEPROM tab is selected after
        /// loading.
        /// </summary>
        private void mnuEEPROMFILE_Click(object sender, RoutedEventArgs e)
        {
            txbSavemessage.Text = "";
            txbeepromfilename.Text = "";
            LoadFile(2, wppEEpromBox);
            tbitmEEPROM.IsSelected = true;
            Config_Model.Check_Save = true;
            txbSavemessage.Text = "Eepprom file opened !";
        }
        /// <summary>
        /// The toolbar icon and the menu item both go through Open_Project.
        /// </summary>
        private void OpenProjectIcon_Click(object sender, RoutedEventArgs e)
        {
            Open_Project();
        }
        private void mnuOpenproject_Click(object sender, RoutedEventArgs e)
        {
            Open_Project();
        }
        /// <summary>
        /// The icon and the menu item both go through Save_Project.
        /// </summary>
        private void SaveProjectIcon_Click(object sender, RoutedEventArgs e)
        {
            Save_Project();
        }

        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            Save_Project();
        }
        /// <summary>
        /// Three controls (icon, button and menu item) all go through Program_Current_Tab.
        /// </summary>
        private void WriteCurrentTABiCon_Click(object sender, RoutedEventArgs e)
        {
            Program_Current_Tab();
        }

        private void btnCurrentTb_Click_1(object sender, RoutedEventArgs e)
        {
            Program_Current_Tab();
        }

        private void program_mnu_currettb_Click(object sender, RoutedEventArgs e)
        {
            Program_Current_Tab();
        }


        /// <summary>
        /// Three controls all go through Program_All_Tab.
        /// </summary>
        private void btnAllTb_Click_1(object sender, RoutedEventArgs e)
        {
            Program_All_Tab();
        }
        private void WriteAllTABicon_Click(object sender, RoutedEventArgs e)
        {
            Program_All_Tab();
        }
        private void program_mnu_alltb_Click(object sender, RoutedEventArgs e)
        {
            Program_All_Tab();
        }

        private void byteProvider_LengthChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This calls optionByte_Update, which is a separate method from optionByte_Update_STM8AF
        /// above.
        /// </summary>
        private void cmbRop_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            optionByte_Update();
        }
    }

}
