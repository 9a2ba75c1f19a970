/*
 * Checks the shipped device database against what the program's readers expect of it: the family
 * and part lists, each part's hex address and size columns, the STM32 supply range and loader
 * files, the option-byte rows per bit, and the customer id sequence. Most tests read through the
 * program's own data classes. The option-byte test instead runs the loaders' queries on the
 * connection DataAccess hands out. The save test writes the global Config_Model, and the customer
 * test drops and recreates CustomerData, so both change state that other code can see.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using IOFlasher.DAL;
using nsCommon;
using Xunit;

namespace IOFlasher.Tests
{
    // The shipped data.db, opened with the connection string the program builds, read the way the
    // configuration windows, the start and the option-byte tabs read it. Config_Model is global
    // state, so the tests that touch it run in one collection, one at a time.
    [Collection("Config_Model")]
    public class DeviceDatabaseTests
    {
        /// <summary>
        /// The family names, in the order the manufacturer's family table must list them; the
        /// per-family loop below walks the same list.
        /// </summary>
        static readonly string[] Families = { "STM8S", "STM8L", "STM8AF", "STM32F1", "STM32F4", "STM32G0", "STM32L4" };

        [Fact]
        public void PickingADeviceGivesEachFamilysPartsAndDetails()
        {
            var bl = new ConfigurationBL();
            // The first manufacturer's Name is also the column of the family table that holds the
            // family names.
            string maker = bl.GetDeviceManufacturer().Tables[0].Rows[0]["Name"].ToString();
            DataTable families = bl.GetDeviceFamilyDetailsByManufacturer(maker).Tables[0];
            // Assert.Equal compares the two sequences element by element, so the order must match
            // as well as the names.
            Assert.Equal(Families, families.Rows.Cast<DataRow>().Select(r => r[maker].ToString()));

            foreach (string family in Families)
            {
                foreach (DataRow part in bl.GetPartDetailsByDeviceFamily(family).Tables[0].Rows)
                {
                    string name = part["Name"].ToString();
                    // All STM8 parts are searched in one STM8Controller table; each STM32 family
                    // has its own table.
                    if (family.Contains("STM8"))
                    {
                        DataRow row = clsAllQuery.InstantaniousDataList_Search("STM8Controller", name).Rows[0];
                        // Each column must parse as hex, for example "8000" gives 32768; any other
                        // text makes int.Parse throw, which fails the test.
                        foreach (string column in new[] { "Address", "Size", "Address2", "Size3", "Address4", "Size5" })
                            int.Parse(row[column].ToString(), NumberStyles.HexNumber);
                        Assert.True(Convert.ToDouble(row["SVMIN"]) < Convert.ToDouble(row["SVMAX"]));
                    }
                    else
                    {
                        // wnConfig_STM32 takes the family from the part number's first 7 characters.
                        Assert.Equal(family, name.Substring(0, 7));
                        DataRow row = clsAllQuery.InstantaniousDataList_Search(family, name).Rows[0];
                        foreach (string column in new[] { "Flash_Mem_SAddress", "Flash_Size", "Option_Byte_SAddress", "Option_byte_size_bank1" })
                            int.Parse(row[column].ToString(), NumberStyles.HexNumber);

                        // The supply list is built as cbPartNo_SelectionChanged builds it, and the
                        // default supply must be one of its entries.
                        var supply = new List<string>();
                        // The extra 0.1 keeps SVDD_Max in the list even when adding 0.1 repeatedly
                        // drifts slightly past it. Each value is formatted to one decimal, so
                        // VDD_Def is matched as text.
                        for (double v = Convert.ToDouble(row["Min_Prog_Volt"]); v <= Convert.ToDouble(row["SVDD_Max"]) + 0.1; v += 0.1)
                            supply.Add(string.Format("{0:0.0}", v));
                        Assert.Contains(row["VDD_Def"].ToString(), supply);

                        // Each STM32 part needs a loader file named after it in the STM32 folder
                        // beside the test binaries.
                        string loader = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "STM32", name + ".iobl"));
                        Assert.Contains("Version_Number", loader);
                    }
                }
            }
        }

        [Fact]
        public void SavingAConfigurationFindsTheRowLoadedAtStart()
        {
            DataRow start = new clsDataConnection().OpenDataTable("Select * From ConfigSetting").Rows[0];
            Assert.Equal("1", start["DEVICENAME"].ToString());
            // STM8 families share STM8Controller; any other family name is used as the table name.
            string table = start["DEVFEMLY"].ToString().Contains("STM8") ? "STM8Controller" : start["DEVFEMLY"].ToString();
            DataRow part = clsAllQuery.InstantaniousDataList_Search(table, start["PARTNO"].ToString()).Rows[0];
            Assert.Equal(start["DEVFEMLY"], part["Series"]);
            Assert.Equal(start["Part_id"], part["Part_id"]);

            // Each value names its own index, so the assertions show which slots New_Config_8 and
            // New_Config keep and which they set to FF. Slot 23 is set to "1" before either call.
            object[] values = Enumerable.Range(0, 64).Select(i => (object)("v" + i)).ToArray();
            values[23] = "1";
            ConfigurationBL.New_Config_8(values);
            Assert.Equal("v48", Config_Model.Config_file_tamp_data[48]);
            Assert.Equal("FF", Config_Model.Config_file_tamp_data[49]);

            ConfigurationBL.New_Config(values);
            Assert.Equal("v63", Config_Model.Config_file_tamp_data[63]);
            Assert.Equal("FF", Config_Model.Config_file_tamp_data[4]);
        }

        // Load_database_8AF's query (Load_database's with OPT17) and the HexRead query.
        const string BitQuery = "Select OPT0,OPT0_Value,OPT1,OPT1_Value,OPT2, OPT2_Value,OPT3,OPT3_Value,OPT4,OPT4_Value,OPT5,OPT5_Value,OPT6,OPT6_Value,OPT7,OPT7_Value,OPTBL,OPTBL_Value,OPT17,OPT17_Value From Option_Byte Where Opt_id = @optId and Bit_Reader = @bitReader;";
        const string HexQuery = "select OPT2,OPT4,OPT5,OPT2_Value,OPT4_Value,OPT5_Value from Option_Byte where Opt_id = @optId and Hex_Reader='HexRead'";

        static DataTable Fill(SQLiteConnection conn, string sql, string optId, string bit)
        {
            var cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@optId", optId);
            cmd.Parameters.AddWithValue("@bitReader", bit);
            var ds = new DataSet();
            new SQLiteDataAdapter(cmd).Fill(ds);
            return ds.Tables[0];
        }

        [Fact]
        public void OptionByteRowsHaveTheShapeTheLoadersIndex()
        {
            // Every query in this test runs on this one connection.
            SQLiteConnection conn = new DataAccess().GetConnection(null);
            DataTable parts = new clsDataConnection().OpenDataTable("SELECT Series, Part_id FROM STM8Controller");
            Assert.NotEmpty(parts.Rows);
            foreach (DataRow part in parts.Rows)
            {
                string optId = part["Part_id"].ToString();
                // Load_database_8l reads bits 0-3 and 7; the other loaders all eight.
                int[] bits = part["Series"].ToString() == "STM8L" ? new[] { 0, 1, 2, 3, 7 } : Enumerable.Range(0, 8).ToArray();
                foreach (int bit in bits)
                    Assert.Equal(2, Fill(conn, BitQuery, optId, "Bit_" + bit).Rows.Count);

                // "AA" (170) selects the second ROP row, but the first for Opt_id 19.
                DataTable rop = Fill(conn, BitQuery, optId, "Bit_7");
                // Rows are picked by position, so the order in which the query returns them
                // matters.
                Assert.Equal("170", rop.Rows[optId == "19" ? 0 : 1]["OPT0_Value"]);
                Assert.Equal(4, Fill(conn, HexQuery, optId, null).Rows.Count);
            }
        }

        [Fact]
        public void FailedStatementIsReportedNotCountedAsNoRows()
        {
            // The column does not exist, so the update fails; ExecuteNonQuery must let the
            // SQLiteException out rather than return a row count.
            Assert.Throws<SQLiteException>(() => new DataAccess().ExecuteNonQuery("UPDATE Manufacturer SET NoSuchColumn = 1"));
        }

        [Fact]
        public void NextCustomerIdFollowsTheHighestAfterADeletion()
        {
            var db = new clsDataConnection();
            // Dropping any existing table first leaves only the rows inserted here; the finally
            // drops it again even when an assertion fails.
            db.ExeNonQuery("DROP TABLE IF EXISTS CustomerData");
            Assert.True(db.ExeNonQuery("CREATE TABLE CustomerData (ID_Customer INTEGER)"));
            try
            {
                // Customer 2 was deleted.
                db.ExeNonQuery("INSERT INTO CustomerData VALUES (1), (3)");
                // With ids 1 and 3 the next id is 4, one above the highest id, not the row count
                // plus one, which would be 3.
                Assert.Equal(4, clsAllQuery.Customer_InfoNext());
            }
            finally
            {
                db.ExeNonQuery("DROP TABLE CustomerData");
            }
        }
    }
}
