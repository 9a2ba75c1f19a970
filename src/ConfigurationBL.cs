/*
 * Serves device configuration data to the flasher. Three lookups go through a
 * ManufacturerTableGateway: manufacturers, device families by manufacturer, and parts by device
 * family. Each hands back a DataSet only when its first table has rows. Configuration DTOs are
 * written to or read from files through JsonParser and the per-instance XML_Parser. The static
 * part looks up the ConfigSetting row for a device name on the shared objDataConnection. When
 * exactly one row matches, it copies positional values from an object array into
 * Config_Model.Config_file_tamp_data and builds an UPDATE statement for the same columns;
 * New_Config_8 covers fewer fields than New_Config.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using nsCommon;

namespace IOFlasher
{
    /// <summary>
    /// Configuration class
    /// </summary>
    public class ConfigurationBL
    {
        #region Database Connection
        /// <summary>
        /// Static, so one connection object is created for the type and shared by every instance
        /// and by the static ConfigDataList, New_Config and New_Config_8.
        /// </summary>
        public static clsDataConnection objDataConnection = new clsDataConnection();
        #endregion
        
        /// <summary>
        /// private XMLParser declaration
        /// </summary>
        private XML_Parser xmlParser = new XML_Parser();

        #region constructor
        /// <summary>
        /// constructor of configuration business logic
        /// </summary>
        public ConfigurationBL()
        {

        }
        #endregion

        #region public methods
        /// <summary>
        /// retrieve dataset of device manufacturer
        /// </summary>
        /// <returns>dataset</returns>
        public  DataSet GetDeviceManufacturer()
        {
            // A new gateway is created on every call, so no gateway state carries over from one
            // lookup to the next.
            IManufacturerTableGateway<Manufacturer> manufacturerTableGateway = new ManufacturerTableGateway();
            DataSet manufacturerDataSet = manufacturerTableGateway.GetDeviceManufacturer();
            // A DataSet is returned only if it exists, has at least one table and its first table
            // has at least one row. A result holding one empty table gives null, so callers get
            // null both for no result and for no rows and must check for it. Only the first table
            // is tested, so any later tables may still be empty.
            if (manufacturerDataSet != null && manufacturerDataSet.Tables.Count > 0
                && manufacturerDataSet.Tables[0].Rows.Count > 0)
            {
                return manufacturerDataSet;
            }
            return null;
        }

        /// <summary>
        /// retrieve dataset from device family details by manufacturer
        /// </summary>
        /// <param name="data">manufactured name</param>
        /// <returns>manufacturerDataset</returns>
        public DataSet GetDeviceFamilyDetailsByManufacturer(string data)
        {
            // Same pattern as GetDeviceManufacturer, with a fresh gateway per call.
            IManufacturerTableGateway<Manufacturer> manufacturerTableGateway = new ManufacturerTableGateway();
            // The manufacturer name is passed to the gateway unchanged; no trimming or null check
            // happens here.
            DataSet manufacturerDataSet = manufacturerTableGateway.GetDeviceFamilyDetailsByManufacturer(data);
            // Same rule as GetDeviceManufacturer: a manufacturer with no family rows yields null
            // rather than an empty DataSet.
            if (manufacturerDataSet != null && manufacturerDataSet.Tables.Count > 0
                && manufacturerDataSet.Tables[0].Rows.Count > 0)
            {
                return manufacturerDataSet;
            }
            return null;
        }

        /// <summary>
        /// retrieve the dataset from part details by device familyname
        /// </summary>
        /// <param name="data">device family name</param>
        /// <returns>manufacturerDataset</returns>
        public DataSet GetPartDetailsByDeviceFamily(string data)
        {
            // Same pattern again, keyed by device family name instead of manufacturer.
            IManufacturerTableGateway<Manufacturer> manufacturerTableGateway = new ManufacturerTableGateway();
            // The family name goes to the gateway unchanged, so any matching or case handling is
            // the gateway's.
            DataSet manufacturerDataSet = manufacturerTableGateway.GetPartDetailsByDeviceFamily(data);
            // Returns null unless the first table has rows, e.g. a family with no parts yields
            // null rather than an empty DataSet.
            if (manufacturerDataSet != null && manufacturerDataSet.Tables.Count > 0
                && manufacturerDataSet.Tables[0].Rows.Count > 0)
            {
                return manufacturerDataSet;
            }
            return null;
        }

        /// <summary>
        /// Serialize the JSON DTO into file
        /// </summary>
        /// <param name="pathFile">file path</param>
        public void SerializeJSONConfiguration(ConfigurationDTO configurationDTO, string pathFile)
        {
            // JsonParser is given the target path as well as the DTO, so writing the file happens
            // inside that call.
            string json = JsonParser.SerializeObject(configurationDTO, pathFile);
        }

        /// <summary>
        /// DeSerialize the JSON DTO from file
        /// </summary>
        /// <param name="pathFile">file path</param>
        public void DeSerializeJSONConfiguration(string pathFile)
        {
            ConfigurationDTO configurationDTO =
                JsonParser.DeserializeObject<ConfigurationDTO>(pathFile);
        }

        /// <summary>
        /// serialize XML file
        /// </summary>
        /// <param name="configurationDTO">DTO configuration</param>
        /// <param name="file">file path</param>
        public void SerializeXMLConfiguration(ConfigurationDTO configurationDTO,string file)
        {
            // Delegates to the instance xmlParser with ConfigurationDTO as the type argument;
            // writing the file at the given path is done by that parser.
            xmlParser.SerializeObject<ConfigurationDTO>(configurationDTO, file);
        }

        /// <summary>
        /// deserialize xml file
        /// </summary>
        /// <param name="configurationDTO">DTO configuration</param>
        /// <param name="file">file path</param>
        public void DeSerializeXMLConfiguration(ConfigurationDTO configurationDTO, string file)
        {
            xmlParser.DeSerializeObject<ConfigurationDTO>(file);
        }
        #endregion

        #region Configuration DB Create
        public static System.Data.DataTable ConfigDataList(string _NameDevice)
        {
            // Null becomes an empty string and each single quote is doubled so the name stays
            // inside the SQL literal. For example, A'B becomes A''B and the query reads
            // DEVICENAME='A''B'.
            string safeName = (_NameDevice ?? string.Empty).Replace("'", "''");
            // Returns whatever table the shared connection yields for all ConfigSetting rows with
            // that name. New_Config and New_Config_8 use its Rows.Count to decide whether to go
            // on.
            return objDataConnection.OpenDataTable("SELECT * FROM ConfigSetting WHERE DEVICENAME='" + safeName + "'");
        }


        /// <summary>
        /// tObj is a positional array in which index 23 holds the device name and other indices map
        /// to fixed ConfigSetting columns. It needs at least 24 elements in every case, and at
        /// least 64 when one row matches. Every element read must be non-null, because ToString is
        /// called on each one.
        /// </summary>
        public static void New_Config(object[] tObj)
        {
            bool Config_OK1 = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sbwhere = new System.Text.StringBuilder();
            string sqlStr = "";
            // The lookup by tObj[23] runs before the shared array is reset. New_Config_8 resets
            // first, but the outcome is the same, because the query does not touch the array.
            System.Data.DataTable DTDevList = ConfigDataList(tObj[23].ToString());
            sb.Append("");
            sbwhere.Append("");

            // Every slot of the shared static array is set to "FF" before any value is copied.
            // Slots this method never writes keep "FF": indices 4, 7, 12, 23, 34, 35 and 36, and
            // any beyond 63. The reset also happens when no row matches, which leaves the whole
            // array at "FF".
            for (int i = 0; i < Config_Model.Config_file_tamp_data.Length; i++)
            {
                Config_Model.Config_file_tamp_data[i] = "FF";
            }

            // Only exactly one matching row leads on. Zero rows, or several rows with the same
            // device name, leave sb holding only empty text and the array all "FF". Inside this
            // branch Config_file_tamp_data must have at least 64 slots, or indexing throws
            // IndexOutOfRangeException.
            if (DTDevList.Rows.Count == 1)
            {
                // Each column assignment is paired with a copy of the same tObj index into the
                // same array slot, so slot numbers follow tObj positions, not the order of columns
                // in the statement.
                sb.Append("UPDATE ConfigSetting SET ");
                sb.AppendFormat("MCU='{0}',", tObj[0].ToString());
                Config_Model.Config_file_tamp_data[0] = tObj[0].ToString();
                sb.AppendFormat("DEVFEMLY='{0}',", tObj[1].ToString());
                Config_Model.Config_file_tamp_data[1] = tObj[1].ToString();
                sb.AppendFormat("PARTNO='{0}',", tObj[2].ToString());
                Config_Model.Config_file_tamp_data[2] = tObj[2].ToString();
                sb.AppendFormat("LOPE='{0}',", tObj[3].ToString());
                Config_Model.Config_file_tamp_data[3] = tObj[3].ToString();
                sb.AppendFormat("LOPCL='{0}',", tObj[5].ToString());
                Config_Model.Config_file_tamp_data[5] = tObj[5].ToString();
                sb.AppendFormat("SNE='{0}', ", tObj[6].ToString());
                Config_Model.Config_file_tamp_data[6] = tObj[6].ToString();
                sb.AppendFormat("SNMA='{0}',", tObj[8].ToString());
                Config_Model.Config_file_tamp_data[8] = tObj[8].ToString();
                sb.AppendFormat("SNIB='{0}',", tObj[9].ToString());
                Config_Model.Config_file_tamp_data[9] = tObj[9].ToString();
                sb.AppendFormat("SNSB='{0}',", tObj[10].ToString());
                Config_Model.Config_file_tamp_data[10] = tObj[10].ToString();
                sb.AppendFormat("PSE='{0}',", tObj[11].ToString());
                Config_Model.Config_file_tamp_data[11] = tObj[11].ToString();
                sb.AppendFormat("PSSP='{0}',", tObj[13].ToString());
                Config_Model.Config_file_tamp_data[13] = tObj[13].ToString();
                sb.AppendFormat("PSDBP='{0}',", tObj[14].ToString());
                Config_Model.Config_file_tamp_data[14] = tObj[14].ToString();
                sb.AppendFormat("PSDAP='{0}',", tObj[15].ToString());
                Config_Model.Config_file_tamp_data[15] = tObj[15].ToString();
                sb.AppendFormat("POFM='{0}',", tObj[16].ToString());
                Config_Model.Config_file_tamp_data[16] = tObj[16].ToString();
                sb.AppendFormat("POEM='{0}',", tObj[17].ToString());
                Config_Model.Config_file_tamp_data[17] = tObj[17].ToString();
                sb.AppendFormat("POOB='{0}', ", tObj[18].ToString());
                Config_Model.Config_file_tamp_data[18] = tObj[18].ToString();
                sb.AppendFormat("PPCBP='{0}',", tObj[19].ToString());
                Config_Model.Config_file_tamp_data[19] = tObj[19].ToString();
                sb.AppendFormat("PPVP='{0}',", tObj[20].ToString());
                Config_Model.Config_file_tamp_data[20] = tObj[20].ToString();
                sb.AppendFormat("PPRBP='{0}',", tObj[21].ToString());
                Config_Model.Config_file_tamp_data[21] = tObj[21].ToString();
                sb.AppendFormat("PPSAP='{0}',", tObj[22].ToString());
                Config_Model.Config_file_tamp_data[22] = tObj[22].ToString();
                // MCUTYPE and MCUDATABLOCK (indices 25 and 26) are appended before MCUDEVICE
                // (index 24), so column order in the statement differs from index order while
                // slots are still filled by index.
                sb.AppendFormat("MCUTYPE='{0}',", tObj[25].ToString());
                Config_Model.Config_file_tamp_data[25] = tObj[25].ToString();
                sb.AppendFormat("MCUDATABLOCK='{0}',", tObj[26].ToString());
                Config_Model.Config_file_tamp_data[26] = tObj[26].ToString();
                sb.AppendFormat("MCUDEVICE='{0}',", tObj[24].ToString());
                Config_Model.Config_file_tamp_data[24] = tObj[24].ToString();
                // Indices 27 to 32 hold the flash, EEPROM and OB address and size values in that
                // fixed order; their text is copied as given, with no parsing or range check.
                sb.AppendFormat("FLSADDRESS='{0}',", tObj[27].ToString());
                Config_Model.Config_file_tamp_data[27] = tObj[27].ToString();
                sb.AppendFormat("FSIZE='{0}',", tObj[28].ToString());
                Config_Model.Config_file_tamp_data[28] = tObj[28].ToString();
                sb.AppendFormat("EPROMADDRESS='{0}',", tObj[29].ToString());
                Config_Model.Config_file_tamp_data[29] = tObj[29].ToString();
                sb.AppendFormat("EESIZE='{0}',", tObj[30].ToString());
                Config_Model.Config_file_tamp_data[30] = tObj[30].ToString();
                sb.AppendFormat("OBADDRESS='{0}', ", tObj[31].ToString());
                Config_Model.Config_file_tamp_data[31] = tObj[31].ToString();
                sb.AppendFormat("OBSIZE='{0}',", tObj[32].ToString());
                Config_Model.Config_file_tamp_data[32] = tObj[32].ToString();
                sb.AppendFormat("PMode='{0}',", tObj[33].ToString());
                Config_Model.Config_file_tamp_data[33] = tObj[33].ToString();
                sb.AppendFormat("P_DEVICE_ID='{0}',", tObj[37].ToString());
                Config_Model.Config_file_tamp_data[37] = tObj[37].ToString();
                sb.AppendFormat("P_DEVICE_ADD='{0}',", tObj[38].ToString());
                Config_Model.Config_file_tamp_data[38] = tObj[38].ToString();
                sb.AppendFormat("P_SAVE='{0}',", tObj[39].ToString());
                Config_Model.Config_file_tamp_data[39] = tObj[39].ToString();
                sb.AppendFormat("Part_id='{0}'", tObj[40].ToString());
                Config_Model.Config_file_tamp_data[40] = tObj[40].ToString();
                sb.AppendFormat("Ram_SAdr='{0}',", tObj[41].ToString());
                Config_Model.Config_file_tamp_data[41] = tObj[41].ToString();
                sb.AppendFormat("Ram_Size='{0}',", tObj[42].ToString());
                Config_Model.Config_file_tamp_data[42] = tObj[42].ToString();
                sb.AppendFormat("Def_Flash_Adrs='{0}',", tObj[43].ToString());
                Config_Model.Config_file_tamp_data[43] = tObj[43].ToString();
                sb.AppendFormat("Def_EE_Adrs='{0}',", tObj[44].ToString());
                Config_Model.Config_file_tamp_data[44] = tObj[44].ToString();
                sb.AppendFormat("Def_Otp_Adrs='{0}',", tObj[45].ToString());
                Config_Model.Config_file_tamp_data[45] = tObj[45].ToString();
                sb.AppendFormat("Def_Flash_size='{0}',", tObj[46].ToString());
                Config_Model.Config_file_tamp_data[46] = tObj[46].ToString();
                sb.AppendFormat("Def_EE_Size='{0}',", tObj[47].ToString());
                Config_Model.Config_file_tamp_data[47] = tObj[47].ToString();
                sb.AppendFormat("Def_Otp_Size='{0}',", tObj[48].ToString());
                Config_Model.Config_file_tamp_data[48] = tObj[48].ToString();
                // Indices 49 to 63, from Verify_Device through BL_Version, are written only by
                // New_Config; New_Config_8 stops at index 48, so those slots stay "FF" there.
                sb.AppendFormat("Verify_Device='{0}',", tObj[49].ToString());
                Config_Model.Config_file_tamp_data[49] = tObj[49].ToString();
                sb.AppendFormat("Comm_Type='{0}',", tObj[50].ToString());
                Config_Model.Config_file_tamp_data[50] = tObj[50].ToString();
                sb.AppendFormat("Comm_Speed='{0}',", tObj[51].ToString());
                Config_Model.Config_file_tamp_data[51] = tObj[51].ToString();
                sb.AppendFormat("Block_No='{0}',", tObj[52].ToString());
                Config_Model.Config_file_tamp_data[52] = tObj[52].ToString();
                sb.AppendFormat("Un_Be_Program='{0}',", tObj[53].ToString());
                Config_Model.Config_file_tamp_data[53] = tObj[53].ToString();

                // The manufacturing and encryption fields take indices 54 to 60, followed by page
                // number, YesNo and BL_Version at 61 to 63, the highest index this method reads.
                sb.AppendFormat("Mfg_ED='{0}',", tObj[54].ToString());
                Config_Model.Config_file_tamp_data[54] = tObj[54].ToString();
                sb.AppendFormat("Mfg_Address='{0}',", tObj[55].ToString());
                Config_Model.Config_file_tamp_data[55] = tObj[55].ToString();
                sb.AppendFormat("Mfg_size='{0}',", tObj[56].ToString());
                Config_Model.Config_file_tamp_data[56] = tObj[56].ToString();
                sb.AppendFormat("Ency_ED='{0}',", tObj[57].ToString());
                Config_Model.Config_file_tamp_data[57] = tObj[57].ToString();
                sb.AppendFormat("Encry_Address='{0}',", tObj[58].ToString());
                Config_Model.Config_file_tamp_data[58] = tObj[58].ToString();
                sb.AppendFormat("Encry_keysize='{0}',", tObj[59].ToString());
                Config_Model.Config_file_tamp_data[59] = tObj[59].ToString();
                sb.AppendFormat("Encry_Noofkey='{0}',", tObj[60].ToString());
                Config_Model.Config_file_tamp_data[60] = tObj[60].ToString();
                sb.AppendFormat("Pageno='{0}',", tObj[61].ToString());
                Config_Model.Config_file_tamp_data[61] = tObj[61].ToString();
                sb.AppendFormat("YesNo='{0}',", tObj[62].ToString());
                Config_Model.Config_file_tamp_data[62] = tObj[62].ToString();
                sb.AppendFormat("BL_Version='{0}',", tObj[63].ToString());
                Config_Model.Config_file_tamp_data[63] = tObj[63].ToString();

                // The WHERE clause is kept in its own builder and uses the same tObj[23] as the
                // lookup, so the statement targets the row just counted.
                sbwhere.AppendFormat(" WHERE DEVICENAME='{0}'", tObj[23].ToString());
                // The flag records that both builders were filled, which only happens on the
                // single-match path.
                Config_OK1 = true;
            }

            // The flag's value always matches the Rows.Count == 1 test above.
            if (Config_OK1)
            {
                // The SET list is joined to the WHERE clause only when the flag is set, so sqlStr
                // stays "" for zero or duplicate matches.
                sqlStr = sb.ToString() + sbwhere.ToString();
            }

        }


        /// <summary>
        /// Same steps as New_Config, limited to fields up to index 48. tObj needs at least 24
        /// elements in every case and at least 49 when one row matches, with each element read
        /// non-null.
        /// </summary>
        public static void New_Config_8(object[] tObj)
        {
            bool Config_OK1 = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sbwhere = new System.Text.StringBuilder();
            string sqlStr = "";

            // Here the reset comes before the lookup. After a single match, slots 4, 7, 12, 23 and
            // 34 to 36, and every slot from 49 onward, stay "FF".
            for (int i = 0; i < Config_Model.Config_file_tamp_data.Length; i++)
            {
                Config_Model.Config_file_tamp_data[i] = "FF";
            }
            // Looks up the same device-name key as New_Config, with quotes doubled inside
            // ConfigDataList.
            System.Data.DataTable DTDevList = ConfigDataList(tObj[23].ToString());
            sb.Append("");
            sbwhere.Append("");
            // Same single-row rule as New_Config. In this branch the shared array needs at least
            // 49 slots.
            if (DTDevList.Rows.Count == 1)
            {
                sb.Append("UPDATE ConfigSetting SET ");
                // Indices 0 to 22 follow the same column mapping as New_Config, so a row updated
                // by either method gets identical values for these columns.
                sb.AppendFormat("MCU='{0}',", tObj[0].ToString());
                Config_Model.Config_file_tamp_data[0] = tObj[0].ToString();
                sb.AppendFormat("DEVFEMLY='{0}',", tObj[1].ToString());
                Config_Model.Config_file_tamp_data[1] = tObj[1].ToString();
                sb.AppendFormat("PARTNO='{0}',", tObj[2].ToString());
                Config_Model.Config_file_tamp_data[2] = tObj[2].ToString();
                sb.AppendFormat("LOPE='{0}',", tObj[3].ToString());
                Config_Model.Config_file_tamp_data[3] = tObj[3].ToString();
                sb.AppendFormat("LOPCL='{0}',", tObj[5].ToString());
                Config_Model.Config_file_tamp_data[5] = tObj[5].ToString();
                sb.AppendFormat("SNE='{0}', ", tObj[6].ToString());
                Config_Model.Config_file_tamp_data[6] = tObj[6].ToString();
                sb.AppendFormat("SNMA='{0}',", tObj[8].ToString());
                Config_Model.Config_file_tamp_data[8] = tObj[8].ToString();
                sb.AppendFormat("SNIB='{0}',", tObj[9].ToString());
                Config_Model.Config_file_tamp_data[9] = tObj[9].ToString();
                sb.AppendFormat("SNSB='{0}',", tObj[10].ToString());
                Config_Model.Config_file_tamp_data[10] = tObj[10].ToString();
                sb.AppendFormat("PSE='{0}',", tObj[11].ToString());
                Config_Model.Config_file_tamp_data[11] = tObj[11].ToString();
                sb.AppendFormat("PSSP='{0}',", tObj[13].ToString());
                Config_Model.Config_file_tamp_data[13] = tObj[13].ToString();
                sb.AppendFormat("PSDBP='{0}',", tObj[14].ToString());
                Config_Model.Config_file_tamp_data[14] = tObj[14].ToString();
                sb.AppendFormat("PSDAP='{0}',", tObj[15].ToString());
                Config_Model.Config_file_tamp_data[15] = tObj[15].ToString();
                sb.AppendFormat("POFM='{0}',", tObj[16].ToString());
                Config_Model.Config_file_tamp_data[16] = tObj[16].ToString();
                sb.AppendFormat("POEM='{0}',", tObj[17].ToString());
                Config_Model.Config_file_tamp_data[17] = tObj[17].ToString();
                sb.AppendFormat("POOB='{0}', ", tObj[18].ToString());
                Config_Model.Config_file_tamp_data[18] = tObj[18].ToString();
                sb.AppendFormat("PPCBP='{0}',", tObj[19].ToString());
                Config_Model.Config_file_tamp_data[19] = tObj[19].ToString();
                sb.AppendFormat("PPVP='{0}',", tObj[20].ToString());
                Config_Model.Config_file_tamp_data[20] = tObj[20].ToString();
                sb.AppendFormat("PPRBP='{0}',", tObj[21].ToString());
                Config_Model.Config_file_tamp_data[21] = tObj[21].ToString();
                sb.AppendFormat("PPSAP='{0}',", tObj[22].ToString());
                Config_Model.Config_file_tamp_data[22] = tObj[22].ToString();

                // As in New_Config, index 24 (MCUDEVICE) is written after 25 and 26; slots are
                // filled by index regardless of that order.
                sb.AppendFormat("MCUTYPE='{0}',", tObj[25].ToString());
                Config_Model.Config_file_tamp_data[25] = tObj[25].ToString();
                sb.AppendFormat("MCUDATABLOCK='{0}',", tObj[26].ToString());
                Config_Model.Config_file_tamp_data[26] = tObj[26].ToString();
                sb.AppendFormat("MCUDEVICE='{0}',", tObj[24].ToString());
                Config_Model.Config_file_tamp_data[24] = tObj[24].ToString();
                sb.AppendFormat("FLSADDRESS='{0}',", tObj[27].ToString());
                Config_Model.Config_file_tamp_data[27] = tObj[27].ToString();
                sb.AppendFormat("FSIZE='{0}',", tObj[28].ToString());
                Config_Model.Config_file_tamp_data[28] = tObj[28].ToString();
                sb.AppendFormat("EPROMADDRESS='{0}',", tObj[29].ToString());
                Config_Model.Config_file_tamp_data[29] = tObj[29].ToString();
                sb.AppendFormat("EESIZE='{0}',", tObj[30].ToString());
                Config_Model.Config_file_tamp_data[30] = tObj[30].ToString();
                sb.AppendFormat("OBADDRESS='{0}', ", tObj[31].ToString());
                Config_Model.Config_file_tamp_data[31] = tObj[31].ToString();
                sb.AppendFormat("OBSIZE='{0}',", tObj[32].ToString());
                Config_Model.Config_file_tamp_data[32] = tObj[32].ToString();
                sb.AppendFormat("PMode='{0}',", tObj[33].ToString());
                Config_Model.Config_file_tamp_data[33] = tObj[33].ToString();
                sb.AppendFormat("P_DEVICE_ID='{0}',", tObj[37].ToString());
                Config_Model.Config_file_tamp_data[37] = tObj[37].ToString();
                sb.AppendFormat("P_DEVICE_ADD='{0}',", tObj[38].ToString());
                Config_Model.Config_file_tamp_data[38] = tObj[38].ToString();
                sb.AppendFormat("P_SAVE='{0}',", tObj[39].ToString());
                Config_Model.Config_file_tamp_data[39] = tObj[39].ToString();
                // Part_id through Def_Otp_Size (indices 40 to 48) are the last fields this method
                // copies.
                sb.AppendFormat("Part_id='{0}'", tObj[40].ToString());
                Config_Model.Config_file_tamp_data[40] = tObj[40].ToString();
                sb.AppendFormat("Ram_SAdr='{0}',", tObj[41].ToString());
                Config_Model.Config_file_tamp_data[41] = tObj[41].ToString();
                sb.AppendFormat("Ram_Size='{0}',", tObj[42].ToString());
                Config_Model.Config_file_tamp_data[42] = tObj[42].ToString();
                sb.AppendFormat("Def_Flash_Adrs='{0}',", tObj[43].ToString());
                Config_Model.Config_file_tamp_data[43] = tObj[43].ToString();
                sb.AppendFormat("Def_EE_Adrs='{0}',", tObj[44].ToString());
                Config_Model.Config_file_tamp_data[44] = tObj[44].ToString();
                sb.AppendFormat("Def_Otp_Adrs='{0}',", tObj[45].ToString());
                Config_Model.Config_file_tamp_data[45] = tObj[45].ToString();
                sb.AppendFormat("Def_Flash_size='{0}',", tObj[46].ToString());
                Config_Model.Config_file_tamp_data[46] = tObj[46].ToString();
                sb.AppendFormat("Def_EE_Size='{0}',", tObj[47].ToString());
                Config_Model.Config_file_tamp_data[47] = tObj[47].ToString();
                sb.AppendFormat("Def_Otp_Size='{0}',", tObj[48].ToString());
                Config_Model.Config_file_tamp_data[48] = tObj[48].ToString();

                // The WHERE clause uses tObj[23], the same key as the lookup, so only the matched
                // device row is addressed.
                sbwhere.AppendFormat(" WHERE DEVICENAME='{0}'", tObj[23].ToString());
                Config_OK1 = true;
            }

            // As in New_Config, the flag is set only on the single-match path.
            if (Config_OK1)
            {
                // sqlStr combines the SET list and WHERE clause only after a single match;
                // otherwise it remains "".
                sqlStr = sb.ToString() + sbwhere.ToString();
            }

        }

        #endregion
    }


}
