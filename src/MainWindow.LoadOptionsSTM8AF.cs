/*
 * Reads a hex option-byte string from `Config_Model` and uses it to set the STM8AF option controls
 * on the main window. Each control gets its choices from rows of the SQLite `Option_Byte` table,
 * filtered by the caller's `tableName`. `Load_database_8AF` cuts the string into two-character
 * fields and turns three of them into 8-character bit strings. It then runs one query per bit row
 * (`Bit_0`..`Bit_7`) to fill the two-choice combo boxes, and a last query on the `HexRead` rows to
 * fill the multi-choice ones. `setConnection` must run first, because it rebuilds the shared
 * `conn` field that every query uses.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using nsCommon;

namespace IOFlasher
{
    public partial class MainWindow : Window
    {
         #region "STM8AF Option Category"
        /// <summary>
        /// Sets every STM8AF option control from `Config_Model.Option_byte_text_data`, using
        /// `tableName` as the `Opt_id` filter for all queries. The fields are read by fixed
        /// character offsets: 0-1 ROP, 2-3 UBC, 4-5 `opt1`, 6-7 `opt2`, 8-9 `opt3`, 10-11 `opt4`,
        /// 12-13 `opt5`, 14-15 `opt6`, and 16-31 the eight TMU key bytes. `opt7` comes from the
        /// last two characters. Most selections are an index into rows ordered as the database
        /// returns them, so index 0 and 1 mean whatever those rows hold.
        /// </summary>
        public void Load_database_8AF(string tableName)
        {
            // Only spaces are removed, so offsets below assume a continuous run of hex digits. For
            // example, "AA 00 ..." becomes "AA00...".
            String fResult1 = Config_Model.Option_byte_text_data.Replace(" ", "");

            int fResult = fResult1.Length;
            // The binary form is padded to 8 characters so index 7 is always bit 0 and index 0 is
            // bit 7, whatever length the conversion returns.
            string opt1 = clsCommon.HexToBinary(fResult1.Substring(4, 2));
            opt1 = opt1.PadLeft(8, '0');
            string opt2 = clsCommon.HexToBinary(fResult1.Substring(6, 2));
            opt2 = opt2.PadLeft(8, '0');
            string opt3 = clsCommon.HexToBinary(fResult1.Substring(8, 2));
            opt3 = opt3.PadLeft(8, '0');
            // `opt4` stays as hex text, because the HSECNT combo is matched against whole byte
            // values further down.
            string opt4 = fResult1.Substring(10, 2);

            string opt5 = "";
            string opt6 = "";
            string opt7 = "";
            string opt8 = "";
            string opt9 = "";
            string opt10 = "";
            string opt11 = "";
            string opt12 = "";
            string opt13 = "";
            string opt14 = "";
            string opt15 = "";
            string opt16 = "";

            // When the string has only the first 12 characters, `opt5` through `opt16` stay empty.
            // The waiting combo then falls to index 0, the TMU combo to index 1, and the key boxes
            // are blank. This section runs before the try block, so a string shorter than 12
            // characters, or one between 13 and 33 characters, makes a `Substring` call throw out
            // to the caller.
            if (fResult > 12)
            {
                opt5 = fResult1.Substring(12, 2);
                opt6 = fResult1.Substring(14, 2);
                // `opt7` is taken from the end rather than a fixed offset, so it follows whatever
                // length the string has.
                opt7 = fResult1.Substring(fResult1.Length - 2, 2);
                opt8 = fResult1.Substring(16, 2);
                opt9 = fResult1.Substring(18, 2);
                opt10 = fResult1.Substring(20, 2);
                opt11 = fResult1.Substring(22, 2);
                opt12 = fResult1.Substring(24, 2);
                opt13 = fResult1.Substring(26, 2);
                opt14 = fResult1.Substring(28, 2);
                opt15 = fResult1.Substring(30, 2);
                opt16 = fResult1.Substring(32, 2);
            }

            #region Database
            // Replaces the shared `conn` with a fresh connection before any query runs.
            setConnection();
            string sql1 = "Select OPT0,OPT0_Value,OPT1,OPT1_Value,OPT2, OPT2_Value,OPT3,OPT3_Value,OPT4,OPT4_Value,OPT5,OPT5_Value,OPT6,OPT6_Value,OPT7,OPT7_Value,OPTBL,OPTBL_Value,OPT17,OPT17_Value From Option_Byte";
            // `optBits[i]` is the `Bit_Reader` row for loop pass `i`. Pass `i` therefore fills the
            // controls tied to bit `i` of the parsed bytes.
            string[] optBits = { "Bit_0", "Bit_1", "Bit_2", "Bit_3", "Bit_4", "Bit_5", "Bit_6", "Bit_7" };
            string[] ReadOption = new string[8];
            try
            {
                conn.Open();
                for (int i = 0; i <= 7; i++)
                {
                    // The values are passed as parameters, so `tableName` is never spliced into
                    // the SQL text.
                    ReadOption[i] = sql1 + " Where Opt_id = @optId and Bit_Reader = @bitReader;";
                    DataSet ds = new DataSet();
                    // The shared `adapter` gets a new select command each pass. A new `DataSet`
                    // each pass gives every group of combos its own table.
                    SQLiteCommand cmd = new SQLiteCommand(ReadOption[i], conn);
                    cmd.Parameters.AddWithValue("@optId", tableName);
                    cmd.Parameters.AddWithValue("@bitReader", optBits[i]);
                    adapter.SelectCommand = cmd;
                    adapter.Fill(ds, "Option_Byte");
                    // After the first pass the connection is closed. A data adapter opens a closed
                    // connection for `Fill` and closes it again, so later passes still run.
                    conn.Close();

                    if (i == 0)
                    {
                        // Parts listed in `Part_id_opt` skip the two-choice AFR0 list here. For
                        // those parts, AFR1 is instead bound to the four-choice `HexRead` list
                        // after the loop.
                        if (!Config_Model.Part_id_opt.Contains(Config_Model.G_DEVICE_PART_ID))
                        {
                            cbAFR0_STM8AF.DisplayMemberPath = "OPT2";
                            cbAFR0_STM8AF.SelectedValuePath = "OPT2_Value";
                            cbAFR0_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                            cbAFR0_STM8AF.SelectedIndex = 0;
                            // Index 7 of `opt1` is bit 0. With `opt1` = "00000101", AFR0 and AFR2
                            // select index 1 and the other AFR combos select index 0.
                            if (opt1.Substring(7, 1) == "1")
                                cbAFR0_STM8AF.SelectedIndex = 1;
                            else
                            {
                                cbAFR0_STM8AF.SelectedIndex = 0;
                            }
                        }
                        // Several combos share one `DataView` and differ only in which column pair
                        // they show. The OPT2, OPT3 and OPT4 columns follow the bits of `opt1`,
                        // `opt2` and `opt3` respectively.
                        cbWWDG_HALT_STM8AF.DisplayMemberPath = "OPT3";
                        cbWWDG_HALT_STM8AF.SelectedValuePath = "OPT3_Value";
                        cbWWDG_HALT_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt2.Substring(7, 1) == "1")
                        {
                            cbWWDG_HALT_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbWWDG_HALT_STM8AF.SelectedIndex = 0;
                        }

                        cbWAIT_S_STM8AF.DisplayMemberPath = "OPT7";
                        cbWAIT_S_STM8AF.SelectedValuePath = "OPT7_Value";
                        cbWAIT_S_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        // The waiting and TMU choices compare whole bytes, not bits. Only "01"
                        // selects the second waiting row, and only "05" selects TMU row 0, so any
                        // other value, empty included, selects TMU row 1.
                        if (opt6 == "01")
                        {
                            cbWAIT_S_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbWAIT_S_STM8AF.SelectedIndex = 0;
                        }

                        cbBOOTLE_STM8AF.DisplayMemberPath = "OPT17";
                        cbBOOTLE_STM8AF.SelectedValuePath = "OPT17_Value";
                        cbBOOTLE_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        cbBOOTLE_STM8AF.SelectedIndex = 0;
                        // Only the byte "55" at the end of the string selects the second BOOTLE
                        // row. Everything else selects row 0.
                        if (opt7 == "55")
                        {
                            cbBOOTLE_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbBOOTLE_STM8AF.SelectedIndex = 0;
                        }

                        cbTMU_STM8AF.DisplayMemberPath = "OPT6";
                        cbTMU_STM8AF.SelectedValuePath = "OPT6_Value";
                        cbTMU_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt5 == "05")
                        {
                            cbTMU_STM8AF.SelectedIndex = 0;
                        }
                        else
                        {
                            cbTMU_STM8AF.SelectedIndex = 1;
                        }
                        // The reserved byte and the TMU max-key byte are shown as fixed text and
                        // disabled, so the user cannot edit them.
                        txtReserved_STM8AF.Text = "00";
                        txtReserved_STM8AF.IsEnabled = false;

                        // Key bytes 1 to 8 come from offsets 16 to 30, two characters each, and
                        // are shown as raw hex.
                        txtTMU_KEY_1_STM8AF.Text = opt8;
                        txtTMU_KEY_2_STM8AF.Text = opt9;
                        txtTMU_KEY_3_STM8AF.Text = opt10;
                        txtTMU_KEY_4_STM8AF.Text = opt11;
                        txtTMU_KEY_5_STM8AF.Text = opt12;
                        txtTMU_KEY_6_STM8AF.Text = opt13;
                        txtTMU_KEY_7_STM8AF.Text = opt14;
                        txtTMU_KEY_8_STM8AF.Text = opt15;
                        txtTMU_MAXKEY_STM8AF.Text = "C7";
                        txtTMU_MAXKEY_STM8AF.IsEnabled = false;
                    }
                    else if (i == 1)
                    {

                        // AFR1 is left unbound here for part id "24". A part in `Part_id_opt` gets
                        // AFR1 rebound after the loop, and that later binding replaces this one.
                        if (Config_Model.G_DEVICE_PART_ID != "24")
                        {
                            cbAFR1_STM8AF.DisplayMemberPath = "OPT2";
                            cbAFR1_STM8AF.SelectedValuePath = "OPT2_Value";
                            cbAFR1_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                            if (opt1.Substring(6, 1) == "1")
                            {
                                cbAFR1_STM8AF.SelectedIndex = 1;
                            }
                            else
                            {
                                cbAFR1_STM8AF.SelectedIndex = 0;
                            }
                        }

                        cbWWDG_HW_STM8AF.DisplayMemberPath = "OPT3";
                        cbWWDG_HW_STM8AF.SelectedValuePath = "OPT3_Value";
                        cbWWDG_HW_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt2.Substring(6, 1) == "1")
                        {
                            cbWWDG_HW_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbWWDG_HW_STM8AF.SelectedIndex = 0;
                        }
                    }
                    else if (i == 2)
                    {
                        cbAFR2_STM8AF.DisplayMemberPath = "OPT2";
                        cbAFR2_STM8AF.SelectedValuePath = "OPT2_Value";
                        cbAFR2_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt1.Substring(5, 1) == "1")
                        {
                            cbAFR2_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR2_STM8AF.SelectedIndex = 0;
                        }

                        cbIWGC_HW_STM8AF.DisplayMemberPath = "OPT3";
                        cbIWGC_HW_STM8AF.SelectedValuePath = "OPT3_Value";
                        cbIWGC_HW_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt2.Substring(5, 1) == "1")
                        {
                            cbIWGC_HW_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbIWGC_HW_STM8AF.SelectedIndex = 0;
                        }
                        cbCKAWUSEL_STM8AF.DisplayMemberPath = "OPT4";
                        cbCKAWUSEL_STM8AF.SelectedValuePath = "OPT4_Value";
                        cbCKAWUSEL_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 5 of the padded `opt3` is bit 2. The following passes use index 4
                        // for bit 3, and so on down to index 0 for bit 7.
                        if (opt3.Substring(5, 1) == "1")
                        {
                            cbCKAWUSEL_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbCKAWUSEL_STM8AF.SelectedIndex = 0;
                        }
                    }
                    else if (i == 3)
                    {
                        cbAFR3_STM8AF.DisplayMemberPath = "OPT2";
                        cbAFR3_STM8AF.SelectedValuePath = "OPT2_Value";
                        cbAFR3_STM8AF.ItemsSource = ds.Tables[0].DefaultView;

                        if (opt1.Substring(4, 1) == "1")
                        {
                            cbAFR3_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR3_STM8AF.SelectedIndex = 0;
                        }

                        cbLSI_EN_STM8AF.DisplayMemberPath = "OPT3";
                        cbLSI_EN_STM8AF.SelectedValuePath = "OPT3_Value";
                        cbLSI_EN_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt2.Substring(4, 1) == "1")
                        {
                            cbLSI_EN_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbLSI_EN_STM8AF.SelectedIndex = 0;
                        }

                        cbEXCLK_STM8AF.DisplayMemberPath = "OPT4";
                        cbEXCLK_STM8AF.SelectedValuePath = "OPT4_Value";
                        cbEXCLK_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt3.Substring(4, 1) == "1")
                        {
                            cbEXCLK_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbEXCLK_STM8AF.SelectedIndex = 0;
                        }
                    }
                    else if (i == 4)
                    {
                        //AFR4
                        cbAFR4_STM8AF.DisplayMemberPath = "OPT2";
                        cbAFR4_STM8AF.SelectedValuePath = "OPT2_Value";
                        cbAFR4_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt1.Substring(3, 1) == "1")
                        {
                            cbAFR4_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR4_STM8AF.SelectedIndex = 0;
                        }

                        //HSITRIM
                        cbHSITRIM_STM8AF.DisplayMemberPath = "OPT3";
                        cbHSITRIM_STM8AF.SelectedValuePath = "OPT3_Value";
                        cbHSITRIM_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt2.Substring(3, 1) == "1")
                        {
                            cbHSITRIM_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbHSITRIM_STM8AF.SelectedIndex = 0;
                        }
                    }
                    else if (i == 5)
                    {
                        //AFR5
                        cbAFR5_STM8AF.DisplayMemberPath = "OPT2";
                        cbAFR5_STM8AF.SelectedValuePath = "OPT2_Value";
                        cbAFR5_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        // Bits 5 to 7 of `opt1` only drive AFR combos. Passes 5 and 6 touch no
                        // other control.
                        if (opt1.Substring(2, 1) == "1")
                        {
                            cbAFR5_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR5_STM8AF.SelectedIndex = 0;
                        }
                    }
                    else if (i == 6)
                    {
                        //AFR6
                        cbAFR6_STM8AF.DisplayMemberPath = "OPT2";
                        cbAFR6_STM8AF.SelectedValuePath = "OPT2_Value";
                        cbAFR6_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt1.Substring(1, 1) == "1")
                        {
                            cbAFR6_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR6_STM8AF.SelectedIndex = 0;
                        }
                    }
                    else if (i == 7)
                    {
                        //AFR7
                        cbAFR7_STM8AF.DisplayMemberPath = "OPT2";
                        cbAFR7_STM8AF.SelectedValuePath = "OPT2_Value";
                        cbAFR7_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        if (opt1.Substring(0, 1) == "1")
                        {
                            cbAFR7_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR7_STM8AF.SelectedIndex = 0;
                        }

                        // The ROP and UBC fields are filled on the last pass, from the first four
                        // characters of the string.
                        cmbRop_STM8AF.DisplayMemberPath = "OPT0";
                        cmbRop_STM8AF.SelectedValuePath = "OPT0_Value";
                        cmbRop_STM8AF.ItemsSource = ds.Tables[0].DefaultView;
                        // Only the exact byte "AA" selects ROP index 1. Any other value selects
                        // index 0.
                        if (fResult1.Substring(0, 2) == "AA")
                        {
                            cmbRop_STM8AF.SelectedIndex = 1;
                        }
                        else
                        {
                            cmbRop_STM8AF.SelectedIndex = 0;
                        }

                        // UBC is shown as the raw two-digit hex text, not a combo selection.
                        txtUbc_STM8AF.Text = fResult1.Substring(2, 2);

                    }
                    
                    
                }

                // The second query reads the `HexRead` rows. These hold the four-choice lists that
                // are indexed by a two-bit or whole-byte value.
                conn.Open();
                String sql2 = @"select OPT2,OPT4,OPT5,OPT2_Value,OPT4_Value,OPT5_Value from Option_Byte where Opt_id = @optId and Hex_Reader='HexRead'";
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd1 = new SQLiteCommand(sql2, conn);
                cmd1.Parameters.AddWithValue("@optId", tableName);
                DataSet ds1 = new DataSet();
                da.SelectCommand = cmd1;
                da.Fill(ds1);
                conn.Close();
                if (Config_Model.Part_id_opt.Contains(Config_Model.G_DEVICE_PART_ID))
                {
                    cbAFR1_STM8AF.DisplayMemberPath = "OPT2";
                    cbAFR1_STM8AF.SelectedValuePath = "OPT2_Value";
                    cbAFR1_STM8AF.ItemsSource = ds1.Tables[0].DefaultView;
                    // The two lowest bits of `opt1` form a value from 0 to 3, which picks the
                    // matching row. For example, "10" selects index 2.
                    string checkReader = opt1.Substring(6, 2).PadLeft(2, '0');
                    if (checkReader == "00")
                    {
                        cbAFR1_STM8AF.SelectedIndex = 0;
                    }
                    else if (checkReader == "01")
                    {
                        cbAFR1_STM8AF.SelectedIndex = 1;
                    }
                    else if (checkReader == "10")
                    {
                        cbAFR1_STM8AF.SelectedIndex = 2;
                    }
                    else if (checkReader == "11")
                    {
                        cbAFR1_STM8AF.SelectedIndex = 3;
                    }
                }
                cbPRSC_STM8AF.DisplayMemberPath = "OPT4";
                cbPRSC_STM8AF.SelectedValuePath = "OPT4_Value";
                cbPRSC_STM8AF.ItemsSource = ds1.Tables[0].DefaultView;
                // The two lowest bits of `opt3` map the same way: "00" to 0, "01" to 1, "10" to 2
                // and "11" to 3, even though the branches are tested in another order.
                if (opt3.Substring(6, 2) == "00")
                {
                    cbPRSC_STM8AF.SelectedIndex = 0;
                }
                else if (opt3.Substring(6, 2) == "10")
                {
                    cbPRSC_STM8AF.SelectedIndex = 2;
                }
                else if (opt3.Substring(6, 2) == "11")
                {
                    cbPRSC_STM8AF.SelectedIndex = 3;
                }
                else if (opt3.Substring(6, 2) == "01")
                {
                    cbPRSC_STM8AF.SelectedIndex = 1;
                }

                cbHSECNT_STM8AF.DisplayMemberPath = "OPT5";
                cbHSECNT_STM8AF.SelectedValuePath = "OPT5_Value";
                cbHSECNT_STM8AF.ItemsSource = ds1.Tables[0].DefaultView;
                // HSECNT matches the whole byte. "B4", "D2" and "E1" select rows 1 to 3, and any
                // other value, such as "00", selects row 0.
                if (opt4 == "B4")
                {
                    cbHSECNT_STM8AF.SelectedIndex = 1;
                }
                else if (opt4 == "D2")
                {
                    cbHSECNT_STM8AF.SelectedIndex = 2;
                }
                else if (opt4 == "E1")
                {
                    cbHSECNT_STM8AF.SelectedIndex = 3;
                }
                else
                {
                    cbHSECNT_STM8AF.SelectedIndex = 0;
                }

            }
            catch (Exception)
            {
                // Any failure from the queries or bindings ends up here. Controls set before the
                // failure keep their new values, and the user sees only a generic message.
                MessageBox.Show("Got an error.....", "Error");
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Builds a new `SQLiteConnection` from `clsDataConnection.connectionstring` and stores it
        /// in the shared `conn` field. It then opens it, calls `ChangePassword` with a fixed value,
        /// and closes it again. Every exception is swallowed, so if the constructor fails, `conn`
        /// keeps its previous value. If a later step fails, `conn` holds the new connection in
        /// whatever state it reached.
        /// </summary>
        private void setConnection()
        {
            try
            {
                // The connection is left closed at the end, and callers open it themselves before
                // querying.
                conn = new SQLiteConnection(clsDataConnection.connectionstring);
                conn.Open();
                conn.ChangePassword("YOUR_DB_PASSWORD");
                conn.Close();
            }
            catch
            { }
        }

    }
}
