/*
 * Fills the option-byte combo boxes and text boxes of the window from two sources: the hex
 * option-byte string in Config_Model.Option_byte_text_data, and rows of the SQLite table
 * Option_Byte that supply each combo's display text and values. Each loader strips spaces from the
 * string, slices it into two-digit fields at fixed offsets and turns some fields into 8-digit
 * binary strings. It then runs one query per Bit_0..Bit_7 row set for the given Opt_id, binds each
 * result to the controls tied to that bit, and picks SelectedIndex from the matching bit or byte.
 * A final HexRead query supplies the lists with more than two choices. Both loaders share the
 * class fields conn, adapter and prog_table, and they set control properties, so they run on the
 * UI thread.
 */
using Be.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO.Ports;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Reads the option-byte string and the Option_Byte rows whose Opt_id equals tableName,
        /// then sets the AFR, watchdog, clock, ROP, UBC, bootloader and HSE-counter controls. After
        /// spaces are removed the string needs at least 12 hex digits, and at least 18 when it has
        /// more than 12. The slicing runs before the try block, so a Substring out of range reaches
        /// the caller instead of the error message.
        /// </summary>
        public void Load_database(string tableName)
        {
            // Removing spaces puts every field at a fixed even offset. Digits 0-1 are compared for
            // ROP and 2-3 go to txtUbc. Digits 4-5 hold the AFR bits and 6-7 the watchdog and
            // clock bits. Digits 8-9 hold the CKAWUSEL, EXCLK and prescaler bits, 10-11 the HSE
            // counter byte, and 12-17 the optional extra bytes.
            string option_byte_text = Config_Model.Option_byte_text_data.Replace(" ", "");
            string option_byte_text_0 = option_byte_text.Substring(4, 2);
            // Each hex digit of the AFR byte is converted on its own and padded to 4 binary
            // digits, so the joined string has bit 7 at index 0 and bit 0 at index 7. For example
            // "5A" gives "0101" + "1010" = "01011010": AFR0 (index 7) reads 0 and AFR1 (index 6)
            // reads 1.
            string val_7 = clsCommon.HexToBinary(option_byte_text_0.Substring(0, 1));
            string val_6 = clsCommon.HexToBinary(option_byte_text_0.Substring(1, 1));
            option_byte_text_0 = val_7.PadLeft(4, '0') + val_6.PadLeft(4, '0');
            // The watchdog byte is converted as a whole and padded on the left to 8 digits, which
            // gives the same layout: bit n is at index 7 - n.
            string option_byte_text_1 = clsCommon.HexToBinary(option_byte_text.Substring(6, 2));
            option_byte_text_1 = option_byte_text_1.PadLeft(8,'0');
            // Same conversion for digits 8-9. Later code reads bit 2 (index 5), bit 3 (index 4)
            // and the two lowest bits (indexes 6-7) of this string.
            string option_byte_wait_s = clsCommon.HexToBinary(option_byte_text.Substring(8, 2));
            option_byte_wait_s = option_byte_wait_s.PadLeft(8,'0');
            // Kept as hex because the HSE counter is matched against whole byte values, not single
            // bits.
            string option_byte_text_5 = option_byte_text.Substring(10, 2);
            
            // These stay empty when the string has no more than 12 digits. An empty string never
            // equals "01" or "55", so the matching combos then fall to row 0.
            string option_byte_start = "";
            string option_byte_bootloarder = "";
            string option_byte_extra_day = "";
            if (option_byte_text.Length > 12)
            {
                option_byte_start = option_byte_text.Substring(12, 2);
                // txtReserved is reset only when the extra bytes are present; otherwise it keeps
                // its previous text.
                txtReserved.Text = "00";
                option_byte_bootloarder = option_byte_text.Substring(14, 2);
                option_byte_extra_day = option_byte_text.Substring(16, 2);
            }
            
            // setConnection runs before conn is opened. conn and adapter are class fields, also
            // used by Load_database_8l.
            setConnection();
            SQLiteDataReader sqlite_datareader;
            string sqlquery = "Select OPT0,OPT0_Value,OPT1,OPT1_Value,OPT2, OPT2_Value,OPT3,OPT3_Value,OPT4,OPT4_Value,OPT5,OPT5_Value,OPT6,OPT6_Value,OPT7,OPT7_Value,OPTBL,OPTBL_Value From Option_Byte";
            // These are the Bit_Reader keys. The loop index i selects both the key and the
            // controls filled from that key's rows.
            string[] clspara = { "Bit_0", "Bit_1", "Bit_2", "Bit_3", "Bit_4", "Bit_5", "Bit_6", "Bit_7" };
            string[] sqlstr = new string[8];
            try
            {
                // The connection is opened once before the loop and closed after the first Fill.
                // Later passes rely on DbDataAdapter.Fill opening a closed connection itself and
                // closing it again afterwards.
                conn.Open();
                for (int i = 0; i <= 7; i++)
                {
                    // Opt_id and Bit_Reader are passed as parameters, not spliced into the SQL
                    // text, so the content of tableName cannot change the statement.
                    sqlstr[i] = sqlquery + " Where Opt_id = @optId and Bit_Reader = @bitReader;";
                    // A new DataSet in each pass means Tables[0] holds only the current bit's
                    // rows. Every control set in that pass shares this one table.
                    DataSet ds = new DataSet();
                    SQLiteCommand sqlc = new SQLiteCommand(sqlstr[i], conn);
                    sqlc.Parameters.AddWithValue("@optId", tableName ?? "");
                    sqlc.Parameters.AddWithValue("@bitReader", clspara[i]);
                    // adapter is the shared class field. Its SelectCommand is replaced in each
                    // pass, so it always runs the current bit's query.
                    adapter.SelectCommand = sqlc;
                    adapter.Fill(ds, "Option_Byte");
                    conn.Close();
                    // Each bit's rows feed the controls tied to that bit position. AFRn reads bit
                    // n of the AFR byte, and the watchdog and clock combos read bit n of their own
                    // bytes.
                    if (i == 0)
                    {
                        // For part IDs 21, 30 and 31, AFR0 is left unbound here. AFR1 is skipped
                        // in the next pass because it is filled after the loop from the HexRead
                        // rows as a two-bit field.
                        if (Config_Model.G_DEVICE_PART_ID != "21" && Config_Model.G_DEVICE_PART_ID != "30" && Config_Model.G_DEVICE_PART_ID != "31")
                        {
                            cbAFR0.DisplayMemberPath = "OPT2";
                            //Models in the order data will be presented
                            cbAFR0.SelectedValuePath = "OPT2_Value";
                            // Several combos in one pass share the same DefaultView and differ
                            // only in which OPT column they display and return as their value.
                            cbAFR0.ItemsSource = ds.Tables[0].DefaultView;
                            // Index 7 of the AFR string is bit 0. The selection takes row 0 of the
                            // result for a cleared bit and row 1 for a set bit, and every
                            // single-bit combo below makes the same 0/1 choice.
                            if (option_byte_text_0.Substring(7, 1) == "1")
                            {
                                cbAFR0.SelectedIndex = 1;
                            }
                            else
                            {
                                cbAFR0.SelectedIndex = 0;
                            }
                        }
                        

                        cbWWDG_HALT.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbWWDG_HALT.SelectedValuePath = "OPT3_Value";
                        cbWWDG_HALT.ItemsSource = ds.Tables[0].DefaultView;
                        // cbWWDG_HALT reads bit 0 of the watchdog byte.
                        if (option_byte_text_1.Substring(7, 1) == "1")
                        {
                            cbWWDG_HALT.SelectedIndex = 1;
                        }
                        else
                        {
                            cbWWDG_HALT.SelectedIndex = 0;
                        }
                        cbWAIT_S.DisplayMemberPath = "OPT7";
                        //Models in the order data will be presented
                        cbWAIT_S.SelectedValuePath = "OPT7_Value";
                        cbWAIT_S.ItemsSource = ds.Tables[0].DefaultView;
                        // cbWAIT_S is chosen from the first extra byte (digits 12-13), not from a
                        // bit. Only "01" selects row 1.
                        if (option_byte_start == "01")
                        {
                            cbWAIT_S.SelectedIndex = 1;
                        }
                        else
                        {
                            cbWAIT_S.SelectedIndex = 0;
                        }

                        cbBOOTLE.DisplayMemberPath = "OPTBL";
                        //Models in the order data will be presented
                        cbBOOTLE.SelectedValuePath = "OPTBL_Value";
                        cbBOOTLE.ItemsSource = ds.Tables[0].DefaultView;
                        // cbBOOTLE uses the third extra byte (digits 16-17). Only "55" selects row
                        // 1, so any other value, or no extra bytes at all, selects row 0.
                        if (option_byte_extra_day == "55")
                        {
                            cbBOOTLE.SelectedIndex = 1;
                        }else
                        {
                            cbBOOTLE.SelectedIndex = 0;
                        }

                    }else if (i == 1)
                    {
                        // Same part-ID test as in the Bit_0 pass; for those parts cbAFR1 is bound
                        // after the loop instead.
                        if (Config_Model.G_DEVICE_PART_ID != "21" && Config_Model.G_DEVICE_PART_ID != "30" && Config_Model.G_DEVICE_PART_ID != "31")
                        {
                            cbAFR1.DisplayMemberPath = "OPT2";
                            //Models in the order data will be presented
                            cbAFR1.SelectedValuePath = "OPT2_Value";
                            cbAFR1.ItemsSource = ds.Tables[0].DefaultView;
                            // Index 6 is bit 1 of the AFR byte.
                            if (option_byte_text_0.Substring(6, 1) == "1")
                            {
                                cbAFR1.SelectedIndex = 1;
                            }
                            else
                            {
                                cbAFR1.SelectedIndex = 0;
                            }
                        }

                        // cbWWDG_HW reads bit 1 of the watchdog byte (index 6).
                        cbWWDG_HW.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbWWDG_HW.SelectedValuePath = "OPT3_Value";
                        cbWWDG_HW.ItemsSource = ds.Tables[0].DefaultView;
                        if (option_byte_text_1.Substring(6, 1) == "1")
                        {
                            cbWWDG_HW.SelectedIndex = 1;
                        }
                        else
                        {
                            cbWWDG_HW.SelectedIndex = 0;
                        }
                    }else if (i == 2)
                    {
                        cbAFR2.DisplayMemberPath = "OPT2";
                        //Models in the order data will be presented
                        cbAFR2.SelectedValuePath = "OPT2_Value";
                        cbAFR2.ItemsSource = ds.Tables[0].DefaultView;
                        // Bit 2 of the AFR byte. The pattern continues through AFR7: AFRn always
                        // reads index 7 - n.
                        if (option_byte_text_0.Substring(5, 1) == "1")
                        {
                            cbAFR2.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR2.SelectedIndex = 0;
                        }

                        // cbIWGC_HW reads bit 2 of the watchdog byte (index 5).
                        cbIWGC_HW.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbIWGC_HW.SelectedValuePath = "OPT3_Value";
                        cbIWGC_HW.ItemsSource = ds.Tables[0].DefaultView;
                        if (option_byte_text_1.Substring(5, 1) == "1")
                        {
                            cbIWGC_HW.SelectedIndex = 1;
                        }
                        else
                        {
                            cbIWGC_HW.SelectedIndex = 0;
                        }

                        cbCKAWUSEL.DisplayMemberPath = "OPT4";
                        //Models in the order data will be presented
                        cbCKAWUSEL.SelectedValuePath = "OPT4_Value";
                        cbCKAWUSEL.ItemsSource = ds.Tables[0].DefaultView;
                        // cbCKAWUSEL reads bit 2 (index 5) of the byte at digits 8-9.
                        if (option_byte_wait_s.Substring(5, 1) == "1")
                        {
                            cbCKAWUSEL.SelectedIndex = 1;
                        }else
                        {
                            cbCKAWUSEL.SelectedIndex = 0;
                        }

                    }else if (i == 3)
                    {
                        cbAFR3.DisplayMemberPath = "OPT2";
                        //Models in the order data will be presented
                        cbAFR3.SelectedValuePath = "OPT2_Value";
                        cbAFR3.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 4 is bit 3 of the AFR byte.
                        if (option_byte_text_0.Substring(4, 1) == "1")
                        {
                            cbAFR3.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR3.SelectedIndex = 0;
                        }

                        // cbLSI_EN reads bit 3 of the watchdog byte (index 4).
                        cbLSI_EN.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbLSI_EN.SelectedValuePath = "OPT3_Value";
                        cbLSI_EN.ItemsSource = ds.Tables[0].DefaultView;
                        if (option_byte_text_1.Substring(4, 1) == "1")
                        {
                            cbLSI_EN.SelectedIndex = 1;
                        }
                        else
                        {
                            cbLSI_EN.SelectedIndex = 0;
                        }

                        cbEXCLK.DisplayMemberPath = "OPT4";
                        //Models in the order data will be presented
                        cbEXCLK.SelectedValuePath = "OPT4_Value";
                        cbEXCLK.ItemsSource = ds.Tables[0].DefaultView;
                        // cbEXCLK reads bit 3 (index 4) of the byte at digits 8-9.
                        if (option_byte_wait_s.Substring(4, 1) == "1")
                        {
                            cbEXCLK.SelectedIndex = 1;
                        }else
                        {
                            cbEXCLK.SelectedIndex = 0;
                        }
                    }else if (i == 4)
                    {
                        cbAFR4.DisplayMemberPath = "OPT2";
                        //Models in the order data will be presented
                        cbAFR4.SelectedValuePath = "OPT2_Value";
                        cbAFR4.ItemsSource = ds.Tables[0].DefaultView;
                        // AFR4, AFR5 and AFR6 follow the same rule, reading indexes 3, 2 and 1.
                        if (option_byte_text_0.Substring(3, 1) == "1")
                        {
                            cbAFR4.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR4.SelectedIndex = 0;
                        }

                        cbHSITRIM.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbHSITRIM.SelectedValuePath = "OPT3_Value";
                        cbHSITRIM.ItemsSource = ds.Tables[0].DefaultView;
                        // cbHSITRIM reads bit 4 of the watchdog byte (index 3).
                        if (option_byte_text_1.Substring(3, 1) == "1")
                        {
                            cbHSITRIM.SelectedIndex = 1;
                        }
                        else
                        {
                            cbHSITRIM.SelectedIndex = 0;
                        }
                    }else if (i == 5)
                    {
                        cbAFR5.DisplayMemberPath = "OPT2";
                        //Models in the order data will be presented
                        cbAFR5.SelectedValuePath = "OPT2_Value";
                        cbAFR5.ItemsSource = ds.Tables[0].DefaultView;
                        if (option_byte_text_0.Substring(2, 1) == "1")
                        {
                            cbAFR5.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR5.SelectedIndex = 0;
                        }
                    }else if (i == 6)
                    {
                        cbAFR6.DisplayMemberPath = "OPT2";
                        //Models in the order data will be presented
                        cbAFR6.SelectedValuePath = "OPT2_Value";
                        cbAFR6.ItemsSource = ds.Tables[0].DefaultView;
                        if (option_byte_text_0.Substring(1, 1) == "1")
                        {
                            cbAFR6.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR6.SelectedIndex = 0;
                        }
                    }else if (i == 7)
                    {
                        cbAFR7.DisplayMemberPath = "OPT2";
                        //Models in the order data will be presented
                        cbAFR7.SelectedValuePath = "OPT2_Value";
                        cbAFR7.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 0 is bit 7, the most significant bit of the AFR byte.
                        if (option_byte_text_0.Substring(0, 1) == "1")
                        {
                            cbAFR7.SelectedIndex = 1;
                        }
                        else
                        {
                            cbAFR7.SelectedIndex = 0;
                        }

                        // The ROP combo and the UBC text are filled in the Bit_7 pass, so they use
                        // the Bit_7 rows.
                        cmbRop.DisplayMemberPath = "OPT0";
                        //Models in the order data will be presented
                        cmbRop.SelectedValuePath = "OPT0_Value";
                        cmbRop.ItemsSource = ds.Tables[0].DefaultView;

                        // Only the exact byte "AA" in digits 0-1 selects row 1; any other value,
                        // including lower-case "aa", selects row 0.
                        if (option_byte_text.Substring(0, 2) == "AA")
                        {
                            cmbRop.SelectedIndex = 1;
                        }
                        else
                        {
                            cmbRop.SelectedIndex = 0;
                        }

                        // prog_table takes its own copy of the Bit_7 rows, so they outlive ds.
                        // Rows[0] needs that query to return at least one row. An empty result
                        // throws and ends in the catch block, which leaves the controls after this
                        // point unset.
                        prog_table = ds.Tables[0].Copy();
                        txtUbc.Text = prog_table.Rows[0]["OPT1"].ToString();
                        // The text ends up as digits 2-3 of the option string and replaces the
                        // value just read from the table.
                        txtUbc.Text = option_byte_text.Substring(2, 2);
                    }


                }

                // The connection is reopened for the HexRead query, which uses its own local
                // adapter rather than the shared field.
                conn.Open();
                // HexRead rows list the choices for the combos with more than two values, one row
                // per value. Their order decides which index stands for which setting.
                string sqlqueryhex = "select OPT2,OPT4,OPT5,OPT2_Value,OPT4_Value,OPT5_Value" +
                        " from Option_Byte where Opt_id = @optId and Hex_Reader='HexRead'";
                SQLiteDataAdapter hexadapter = new SQLiteDataAdapter();
                SQLiteCommand sqlchexrad = new SQLiteCommand(sqlqueryhex, conn);
                sqlchexrad.Parameters.AddWithValue("@optId", tableName ?? "");
                DataSet hexds = new DataSet();
                hexadapter.SelectCommand = sqlchexrad;
                hexadapter.Fill(hexds);
                conn.Close();
                // For these part IDs cbAFR1 holds four choices instead of two, so it is bound to
                // the HexRead rows and set from two bits.
                if (Config_Model.G_DEVICE_PART_ID == "21" || Config_Model.G_DEVICE_PART_ID == "30" || Config_Model.G_DEVICE_PART_ID == "31")
                {
                    cbAFR1.DisplayMemberPath = "OPT2";
                    //Models in the order data will be presented
                    cbAFR1.SelectedValuePath = "OPT2_Value";
                    cbAFR1.ItemsSource = hexds.Tables[0].DefaultView;
                    // Indexes 6 and 7 are bits 1 and 0 of the AFR byte. Read as a two-digit binary
                    // number, they equal the row index: "10" selects row 2.
                    string hrAFR = option_byte_text_0.Substring(6, 2);
                    if (hrAFR == "00")
                    {
                        cbAFR1.SelectedIndex = 0;
                    } else if (hrAFR == "01")
                    {
                        cbAFR1.SelectedIndex = 1;
                    } else if (hrAFR == "10")
                    {
                        cbAFR1.SelectedIndex = 2;
                    } else if (hrAFR == "11")
                    {
                        cbAFR1.SelectedIndex = 3;
                    }


                }

                // The prescaler combo shares the HexRead view with cbHSECNT and, for those part
                // IDs, with cbAFR1; each shows a different column.
                cbPRSC.DisplayMemberPath = "OPT4";
                //Models in the order data will be presented
                cbPRSC.SelectedValuePath = "OPT4_Value";
                cbPRSC.ItemsSource = hexds.Tables[0].DefaultView;

                // The two lowest bits of the byte at digits 8-9 map straight to the row index. For
                // example "0E" gives "00001110", whose last two digits "10" select row 2. The
                // final else keeps row 0 for any other text.
                if (option_byte_wait_s.Substring(6, 2) == "00")
                {
                    cbPRSC.SelectedIndex = 0;
                }else if(option_byte_wait_s.Substring(6, 2) == "10")
                {
                    cbPRSC.SelectedIndex = 2;
                }else if(option_byte_wait_s.Substring(6, 2) == "11")
                {
                    cbPRSC.SelectedIndex = 3;
                }else if(option_byte_wait_s.Substring(6, 2) == "01")
                {
                    cbPRSC.SelectedIndex = 1;
                }
                else
                {
                    cbPRSC.SelectedIndex = 0;
                }


                cbHSECNT.DisplayMemberPath = "OPT5";
                //Models in the order data will be presented
                cbHSECNT.SelectedValuePath = "OPT5_Value";
                cbHSECNT.ItemsSource = hexds.Tables[0].DefaultView;

                // HSE counter: "B4" selects row 1, "D2" row 2 and "E1" row 3. Any other byte
                // selects row 0, including lower-case forms of these, because the comparison is
                // case-sensitive.
                if(option_byte_text_5 == "B4")
                {
                    cbHSECNT.SelectedIndex = 1;
                } else if(option_byte_text_5 == "D2")
                {
                    cbHSECNT.SelectedIndex = 2;
                }
                else if(option_byte_text_5 == "E1")
                {
                    cbHSECNT.SelectedIndex = 3;
                }else
                {
                    cbHSECNT.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Got an error.....", "Error");
            }
        }

        /// <summary>
        /// Same pattern as Load_database for a different byte layout. Digits 0-1 are compared for
        /// ROP and 2-3 go to txtUbc. Digits 6-7 hold the watchdog bits and 8-9 the byte for
        /// cbHES_STB and cbLES_STB, which also holds the watchdog bits under Check_Rev_Zero. Digits
        /// 10-11 hold the optional BOR byte and 12-15 the optional bootloader check bytes. The
        /// string needs at least 10 digits; if longer than 10 it needs 12, and if longer than 12 it
        /// needs 16, because slicing runs before the try block.
        /// </summary>
        public void Load_database_8l(string tableName)
        {
            string option_byte_text = Config_Model.Option_byte_text_data.Replace(" ", "");
            string option_byte_text_0 = clsCommon.HexToBinary(option_byte_text.Substring(4, 2));
            option_byte_text_0 = option_byte_text_0.PadRight(8, '0');
            // The watchdog byte is padded on the left to 8 digits, so bit n sits at index 7 - n,
            // as in Load_database.
            string option_byte_text_1 = clsCommon.HexToBinary(option_byte_text.Substring(6, 2));
            option_byte_text_1 = option_byte_text_1.PadLeft(8, '0');
            // Kept as hex for the comparisons after the loop. Under Check_Rev_Zero the Bit_0 pass
            // replaces it with its binary form.
            string option_byte_text_5 = option_byte_text.Substring(8, 2);
            string option_byte_text_6 = "";
            // When the BOR byte is absent the string stays empty, and the padding below turns it
            // into "00000000", so every BOR combo selects row 0.
            if (option_byte_text.Length > 10)
            {
                option_byte_text_6 = clsCommon.HexToBinary(option_byte_text.Substring(10, 2));
            }
            // The BOR byte is converted to binary. Padding on the left keeps bit 0 at index 7, so
            // bit n is at index 7 - n.
            option_byte_text_6 = option_byte_text_6.PadLeft(8,'0');
            string option_byte_start = "";
            string option_byte_bootloarder = "";
            string option_byte_extra_day = "";
            // Digits 12-13 and 14-15 feed cbBLCHECK1 and cbBLCHECK2; left empty, they select row
            // 0.
            if (option_byte_text.Length > 12)
            {
                option_byte_start = option_byte_text.Substring(12, 2);
                option_byte_bootloarder = option_byte_text.Substring(14, 2);
            }


            setConnection();
            SQLiteDataReader sqlite_datareader;
            string sqlquery = "Select OPT0,OPT0_Value,OPT1,OPT1_Value,OPT2, OPT2_Value,OPT3,OPT3_Value,OPT4,OPT4_Value,OPT5,OPT5_Value,OPT6,OPT6_Value,OPT7,OPT7_Value,OPTBL,OPTBL_Value From Option_Byte";
            string[] clspara = { "Bit_0", "Bit_1", "Bit_2", "Bit_3", "Bit_4", "Bit_5", "Bit_6", "Bit_7" };
            string[] sqlstr = new string[8];
            try
            {
                // As in Load_database, the first Fill uses the connection opened here, and later
                // passes rely on Fill reopening it.
                conn.Open();
                for (int i = 0; i <= 7; i++)
                {
                    // Same parameterised query as in Load_database, keyed by Opt_id and
                    // Bit_Reader.
                    sqlstr[i] = sqlquery + " Where Opt_id = @optId and Bit_Reader = @bitReader;";
                    DataSet ds = new DataSet();
                    SQLiteCommand sqlc = new SQLiteCommand(sqlstr[i], conn);
                    sqlc.Parameters.AddWithValue("@optId", tableName ?? "");
                    sqlc.Parameters.AddWithValue("@bitReader", clspara[i]);
                    adapter.SelectCommand = sqlc;
                    // Each pass fills a fresh DataSet through the shared adapter field, whose
                    // SelectCommand is replaced each time.
                    adapter.Fill(ds, "Option_Byte");
                    conn.Close();
                    if (i == 0)
                    {
                        cbWDG_HALTSL.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbWDG_HALTSL.SelectedValuePath = "OPT3_Value";
                        cbWDG_HALTSL.ItemsSource = ds.Tables[0].DefaultView;
                        // Check_Rev_Zero chooses the source of the two watchdog bits: the byte at
                        // digits 8-9 when set, otherwise bits 0 and 1 of the byte at digits 6-7.
                        if (Config_Model.Check_Rev_Zero)
                        {
                            // This overwrites option_byte_text_5 for the rest of the method. The
                            // Bit_1 pass and the comparisons after the loop then see the binary
                            // text, not the hex byte.
                            option_byte_text_5 = clsCommon.HexToBinary(option_byte_text_5);
                            // The byte holds a two-bit value, HALT then WWDG_HW as the encoder
                            // writes it. Padding on the left to 2 digits keeps HALT (bit 1) at
                            // index 0 and WWDG_HW (bit 0) at index 1, whatever the value's size.
                            option_byte_text_5 = option_byte_text_5.PadLeft(2, '0');
                            if (option_byte_text_5.Substring(0,1) == "1")
                            {
                                cbWDG_HALTSL.SelectedIndex = 1;
                            }
                            else
                            {
                                cbWDG_HALTSL.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            // Index 7 is bit 0 of the watchdog byte.
                            if (option_byte_text_1.Substring(7, 1) == "1")
                            {
                                cbWDG_HALTSL.SelectedIndex = 1;
                            }
                            else
                            {
                                cbWDG_HALTSL.SelectedIndex = 0;
                            }
                        }

                        cbBOR_ON.DisplayMemberPath = "OPT5";
                        //Models in the order data will be presented
                        cbBOR_ON.SelectedValuePath = "OPT5_Value";
                        cbBOR_ON.ItemsSource = ds.Tables[0].DefaultView;
                        // cbBOR_ON reads bit 0 of the BOR byte. txtBOR_TH1, cbBOR_TH2 and
                        // cbBOR_TH3 read bits 1 to 3 in the next passes.
                        if (option_byte_text_6.Substring(7, 1) == "1")
                        {
                            cbBOR_ON.SelectedIndex = 1;
                        }
                        else
                        {
                            cbBOR_ON.SelectedIndex = 0;
                        }

                        cbBLCHECK1.DisplayMemberPath = "OPT6";
                        //Models in the order data will be presented
                        cbBLCHECK1.SelectedValuePath = "OPT6_Value";
                        cbBLCHECK1.ItemsSource = ds.Tables[0].DefaultView;
                        
                        // Only "55" in digits 12-13 selects row 1.
                        if (option_byte_start == "55")
                        {
                            cbBLCHECK1.SelectedIndex = 1;
                        }
                        else
                        {
                            cbBLCHECK1.SelectedIndex = 0;
                        }
                        cbBLCHECK2.DisplayMemberPath = "OPT7";
                        //Models in the order data will be presented
                        cbBLCHECK2.SelectedValuePath = "OPT7_Value";
                        cbBLCHECK2.ItemsSource = ds.Tables[0].DefaultView;

                        // Only "AA" in digits 14-15 selects row 1.
                        if (option_byte_bootloarder == "AA")
                        {
                            cbBLCHECK2.SelectedIndex = 1;
                        }
                        else
                        {
                            cbBLCHECK2.SelectedIndex = 0;
                        }

                    }else if (i == 1)
                    {
                        cbWWDG_HWsl.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbWWDG_HWsl.SelectedValuePath = "OPT3_Value";
                        cbWWDG_HWsl.ItemsSource = ds.Tables[0].DefaultView;
                        // This branch depends on the Bit_0 pass having already converted
                        // option_byte_text_5 to binary. If the passes were reordered, it would
                        // index into the two hex digits instead.
                        if (Config_Model.Check_Rev_Zero)
                        {
                            if (option_byte_text_5.Substring(1, 1) == "1")
                            {
                                cbWWDG_HWsl.SelectedIndex = 1;
                            }
                            else
                            {
                                cbWWDG_HWsl.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            // Index 6 is bit 1 of the watchdog byte.
                            if (option_byte_text_1.Substring(6, 1) == "1")
                            {
                                cbWWDG_HWsl.SelectedIndex = 1;
                            }
                            else
                            {
                                cbWWDG_HWsl.SelectedIndex = 0;
                            }
                        }

                        txtBOR_TH1.DisplayMemberPath = "OPT5";
                        //Models in the order data will be presented
                        txtBOR_TH1.SelectedValuePath = "OPT5_Value";
                        txtBOR_TH1.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 6 is bit 1 of the BOR byte.
                        if (option_byte_text_6.Substring(6, 1) == "1")
                        {
                            txtBOR_TH1.SelectedIndex = 1;
                        }
                        else
                        {
                            txtBOR_TH1.SelectedIndex = 0;
                        }
                    }
                    else if (i == 2)
                    {
                        cbNo_IWDG_IN_HALTsl.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbNo_IWDG_IN_HALTsl.SelectedValuePath = "OPT3_Value";
                        cbNo_IWDG_IN_HALTsl.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 5 is bit 2 of the watchdog byte.
                        if (option_byte_text_1.Substring(5, 1) == "1")
                        {
                            cbNo_IWDG_IN_HALTsl.SelectedIndex = 1;
                        }
                        else
                        {
                            cbNo_IWDG_IN_HALTsl.SelectedIndex = 0;
                        }

                        cbBOR_TH2.DisplayMemberPath = "OPT5";
                        //Models in the order data will be presented
                        cbBOR_TH2.SelectedValuePath = "OPT5_Value";
                        cbBOR_TH2.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 5 is bit 2 of the BOR byte.
                        if (option_byte_text_6.Substring(5, 1) == "1")
                        {
                            cbBOR_TH2.SelectedIndex = 1;
                        }
                        else
                        {
                            cbBOR_TH2.SelectedIndex = 0;
                        }

                    }
                    else if (i == 3)
                    {
                        cbIWGC_HWsl.DisplayMemberPath = "OPT3";
                        //Models in the order data will be presented
                        cbIWGC_HWsl.SelectedValuePath = "OPT3_Value";
                        cbIWGC_HWsl.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 4 is bit 3 of the watchdog byte.
                        if (option_byte_text_1.Substring(4, 1) == "1")
                        {
                            cbIWGC_HWsl.SelectedIndex = 1;
                        }
                        else
                        {
                            cbIWGC_HWsl.SelectedIndex = 0;
                        }

                        cbBOR_TH3.DisplayMemberPath = "OPT5";
                        //Models in the order data will be presented
                        cbBOR_TH3.SelectedValuePath = "OPT5_Value";
                        cbBOR_TH3.ItemsSource = ds.Tables[0].DefaultView;
                        // Index 4 is bit 3 of the BOR byte.
                        if (option_byte_text_6.Substring(4, 1) == "1")
                        {
                            cbBOR_TH3.SelectedIndex = 1;
                        }
                        else
                        {
                            cbBOR_TH3.SelectedIndex = 0;
                        }

                    }
                    else if (i == 7)
                    {
                        // The ROP combo and the UBC text are filled from the Bit_7 rows.
                        cmbRop8l.DisplayMemberPath = "OPT0";
                        //Models in the order data will be presented
                        cmbRop8l.SelectedValuePath = "OPT0_Value";
                        cmbRop8l.ItemsSource = ds.Tables[0].DefaultView;

                        // For Opt_id "19" the ROP mapping is reversed: "AA" selects row 0 and any
                        // other byte selects row 1. For every other Opt_id, "AA" selects row 1.
                        if (tableName == "19")
                        {
                            if (option_byte_text.Substring(0, 2) == "AA")
                            {
                                cmbRop8l.SelectedIndex = 0;
                            }
                            else
                            {
                                cmbRop8l.SelectedIndex = 1;
                            }
                        }
                        else
                        {
                            if (option_byte_text.Substring(0, 2) == "AA")
                            {
                                cmbRop8l.SelectedIndex = 1;
                            }
                            else
                            {
                                cmbRop8l.SelectedIndex = 0;
                            }
                        }
                        // As in Load_database, prog_table copies the Bit_7 rows, Rows[0] must
                        // exist, and txtUbc ends up holding digits 2-3.
                        prog_table = ds.Tables[0].Copy();
                        txtUbc.Text = prog_table.Rows[0]["OPT1"].ToString();
                        txtUbc.Text = option_byte_text.Substring(2, 2);
                    }


                }

                // Only the OPT4 and OPT5 columns are read from the HexRead rows here, and both
                // combos below display OPT4.
                conn.Open();
                string sqlqueryhex = "select OPT4,OPT5,OPT4_Value,OPT5_Value" +
                        " from Option_Byte where Opt_id = @optId and Hex_Reader='HexRead'";
                SQLiteDataAdapter hexadapter = new SQLiteDataAdapter();
                SQLiteCommand sqlchexrad = new SQLiteCommand(sqlqueryhex, conn);
                sqlchexrad.Parameters.AddWithValue("@optId", tableName ?? "");
                DataSet hexds = new DataSet();
                hexadapter.SelectCommand = sqlchexrad;
                hexadapter.Fill(hexds);
                conn.Close();
                cbHES_STB.DisplayMemberPath = "OPT4";
                //Models in the order data will be presented
                cbHES_STB.SelectedValuePath = "OPT4_Value";
                cbHES_STB.ItemsSource = hexds.Tables[0].DefaultView;

                // Byte to row: "0C" gives 3, "08" gives 2, "04" gives 1, and anything else gives
                // 0. For example a byte of "08" selects row 2.
                if (option_byte_text_5 == "0C")
                {
                    cbHES_STB.SelectedIndex = 3;
                }
                else if (option_byte_text_5 == "08")
                {
                    cbHES_STB.SelectedIndex = 2;
                }
                else if (option_byte_text_5 == "04")
                {
                    cbHES_STB.SelectedIndex = 1;
                }
                else
                {
                    cbHES_STB.SelectedIndex = 0;
                }

                cbLES_STB.DisplayMemberPath = "OPT4";
                //Models in the order data will be presented
                cbLES_STB.SelectedValuePath = "OPT4_Value";
                cbLES_STB.ItemsSource = hexds.Tables[0].DefaultView;

                // cbLES_STB uses the same byte and the same mapping as cbHES_STB, so both get the
                // same row index.
                if (option_byte_text_5 == "0C")
                {
                    cbLES_STB.SelectedIndex = 3;
                }
                else if (option_byte_text_5 == "08")
                {
                    cbLES_STB.SelectedIndex = 2;
                }
                else if (option_byte_text_5 == "04")
                {
                    cbLES_STB.SelectedIndex = 1;
                }
                else
                {
                    cbLES_STB.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                // As in Load_database, any failure inside the try block shows only this generic
                // message, and controls set before the failure keep their values.
                MessageBox.Show("Got an error.....", "Error");
            }
        }
    }
}
