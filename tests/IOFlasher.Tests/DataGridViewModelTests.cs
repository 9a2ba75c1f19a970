/*
 * Checks that DataGridViewModel builds PersonsInfo from Config_Model.Read_Config_Buff with one row
 * per block, in list order. A blank slot gives a disabled row of "Null" texts, while a filled
 * block shows its block number, project fields, date and lock picture with its button enabled. A
 * block with an unexpected password status still gets a row, disabled, so the rows after it line
 * up with their blocks. Both tests share the static Config_Model through the Config_Model
 * collection.
 */
using System;
using Xunit;

namespace IOFlasher.Tests
{
    // The stored configurations window (Read_STM32): one grid row per block read from the programmer.
    [Collection("Config_Model")]
    public class DataGridViewModelTests
    {
        [Fact]
        public void StoredBlocksAreListedOneRowEach()
        {
            Config_Model.G_DEVICE_PART_NO = "STM32F103C8";
            Config_Model.Proj_Company = "ACME";
            Config_Model.Proj_NAME = "Meter";
            Config_Model.Proj_VERSION = "v1.2";
            // With password status "255", the row shows lock-48.png from the application folder
            // and its button is enabled.
            Config_Model.Proj_PASSWORD_STATUS = "255";
            Config_Model.SAVEBLOCKNUMBER = "1";
            byte[] filled = ConfigurationCMD.config_Buffer_STM32();
            // An empty slot as DB9 makes it: spaces, with the block number at byte 500.
            byte[] blank = new byte[4731];
            Array.Fill(blank, (byte)0x20);
            // Byte 500 holds the block number, so this slot is listed as block "0".
            blank[500] = 0;
            Config_Model.Read_Config_Buff.Clear();
            Config_Model.Read_Config_Buff.Add(blank);
            Config_Model.Read_Config_Buff.Add(filled);

            var rows = new DataGridViewModel().PersonsInfo;

            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "0", "Null", "Null", "Null" },
                new[] { rows[0].BlockName, rows[0].Company, rows[0].ProjectName, rows[0].McuPartNo });
            Assert.False(rows[0].btnEnabled);
            Assert.Equal(new[] { "1", "ACME", "Meter", "v1.2", "STM32F103C8", Config_Model.Proj_Create_Date },
                new[] { rows[1].BlockName, rows[1].Company, rows[1].ProjectName, rows[1].ProjectVersion,
                    rows[1].McuPartNo, rows[1].DateTime });
            Assert.Equal(clsCommon.AppPath("lock-48.png"), rows[1].PictureFilePath.LocalPath);
            Assert.True(rows[1].btnEnabled);
        }

        [Fact]
        public void BlockWithOtherPasswordStatusKeepsItsRowSoLaterRowsMatchTheirBlocks()
        {
            // Status "7" is neither "255" nor "0". Its block still takes row 0, disabled, so block
            // 1 lands in row 1.
            Config_Model.Proj_PASSWORD_STATUS = "7";
            Config_Model.SAVEBLOCKNUMBER = "0";
            byte[] odd = ConfigurationCMD.config_Buffer_STM32();
            Config_Model.Proj_PASSWORD_STATUS = "0";
            Config_Model.SAVEBLOCKNUMBER = "1";
            byte[] open = ConfigurationCMD.config_Buffer_STM32();
            Config_Model.Read_Config_Buff.Clear();
            Config_Model.Read_Config_Buff.Add(odd);
            Config_Model.Read_Config_Buff.Add(open);

            var rows = new DataGridViewModel().PersonsInfo;

            Assert.Equal(2, rows.Count);
            Assert.False(rows[0].btnEnabled);
            Assert.Equal("1", rows[1].BlockName);
            Assert.True(rows[1].btnEnabled);
        }
    }
}
