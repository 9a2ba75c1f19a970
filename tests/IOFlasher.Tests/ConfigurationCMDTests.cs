/*
 * Round-trips the static Config_Model through ConfigurationCMD's frame builders and decoders.
 * SetDevice fills known values, a builder turns them into a frame, Clear wipes them, and a decoder
 * must bring back exactly what Values read before the wipe. Saving is imitated by encrypting the
 * frame and writing it as hex, and opening by the reverse, so the project decoders get uppercase
 * hex text of the plain frame, while Read_Config_Data and the Tmp decoder take raw frame bytes.
 * Further tests check the frame header, length field, checksum and end byte, the PRSAP_state side
 * effect of building, and a default project written to disk and read back element by element.
 */
using System;
using System.IO;
using System.Xml;
using IOFlasher.Common;
using Xunit;

namespace IOFlasher.Tests
{
    // Config_Model is static: every test that touches it runs in this one collection.
    [CollectionDefinition("Config_Model", DisableParallelization = true)]
    public class ConfigModelCollection { }

    // The configuration frame saved in a project, sent to the programmer and read back.
    [Collection("Config_Model")]
    public class ConfigurationCMDTests
    {
        /// <summary>
        /// Sets every field Values reads except Proj_Create_Date, with the password padded to 16
        /// characters, the width the tests expect it back in.
        /// </summary>
        static void SetDevice(string family, string part)
        {
            Config_Model.G_MCU_NAME = "STMicroelectronics";
            Config_Model.G_DEVICE_FAMILY_NAME = family;
            Config_Model.G_DEVICE_PART_NO = part;
            Config_Model.Proj_Company = "ACME";
            Config_Model.Proj_NAME = "Meter";
            Config_Model.Proj_VERSION = "v1.2";
            Config_Model.Proj_PASSWORD = "secret".PadRight(16);
            Config_Model.Proj_PASSWORD_STATUS = "255";
            Config_Model.POFlashMem = "255";
            Config_Model.POEEPROMMem = "0";
            Config_Model.PMOnline = "255";
            Config_Model.Loctxt = "100000";
            Config_Model.SnSerialBase = "000000000000001A";
            Config_Model.PSSupplyP = "3.3";
            Config_Model.FLASHADDRESS = "8000";
            Config_Model.FLASHSIZE = "10000";
            Config_Model.OPTIONSIZE = "11";
            Config_Model.G_DEVICE_PART_ID = "24";
        }

        /// <summary>
        /// The 19 fields compared after each round trip; index 6 is Proj_Create_Date, which one
        /// test reads by position.
        /// </summary>
        static string[] Values()
        {
            return new[]
            {
                Config_Model.G_MCU_NAME, Config_Model.G_DEVICE_FAMILY_NAME, Config_Model.G_DEVICE_PART_NO,
                Config_Model.Proj_Company, Config_Model.Proj_NAME, Config_Model.Proj_VERSION,
                Config_Model.Proj_Create_Date, Config_Model.Proj_PASSWORD, Config_Model.Proj_PASSWORD_STATUS,
                Config_Model.POFlashMem, Config_Model.POEEPROMMem, Config_Model.PMOnline, Config_Model.Loctxt,
                Config_Model.SnSerialBase, Config_Model.PSSupplyP, Config_Model.FLASHADDRESS,
                Config_Model.FLASHSIZE, Config_Model.OPTIONSIZE, Config_Model.G_DEVICE_PART_ID,
            };
        }

        /// <summary>
        /// Nulls the same 19 fields, so an assertion can pass only if the decoder wrote each one
        /// back.
        /// </summary>
        static void Clear()
        {
            Config_Model.G_MCU_NAME = Config_Model.G_DEVICE_FAMILY_NAME = Config_Model.G_DEVICE_PART_NO = null;
            Config_Model.Proj_Company = Config_Model.Proj_NAME = Config_Model.Proj_VERSION = null;
            Config_Model.Proj_Create_Date = Config_Model.Proj_PASSWORD = Config_Model.Proj_PASSWORD_STATUS = null;
            Config_Model.POFlashMem = Config_Model.POEEPROMMem = Config_Model.PMOnline = Config_Model.Loctxt = null;
            Config_Model.SnSerialBase = Config_Model.PSSupplyP = Config_Model.FLASHADDRESS = null;
            Config_Model.FLASHSIZE = Config_Model.OPTIONSIZE = Config_Model.G_DEVICE_PART_ID = null;
        }

        // Read_Config_func / Openproject_func: a payload is hex text of encrypted bytes.
        static string Open(string payload)
        {
            // StringToByteArray turns the hex text into bytes and Decrypt gives the plain bytes.
            // BitConverter plus Replace then give them back as uppercase hex with no dashes, so
            // bytes 0x49 0x4F become "494F".
            return BitConverter.ToString(clsSecurity.Decrypt(ConfigurationCMD.StringToByteArray(payload))).Replace("-", "");
        }

        // write_data: the Config element is hex text of the encrypted frame.
        static string SaveAndOpen(byte[] config)
        {
            // The encrypted bytes are written as hex, as a project's Config element holds them,
            // and then opened, so the result is the plain frame as hex text.
            return Open(BitConverter.ToString(clsSecurity.Encrypt(config)).Replace("-", ""));
        }

        [Fact]
        public void Stm8ConfigurationIsSavedAndOpenedAgain()
        {
            SetDevice("STM8S", "STM8S103F3");
            byte[] frame = ConfigurationCMD.config_Buffer();
            // Values is read after the frame is built, so whatever config_Buffer itself leaves in
            // the fields, Proj_Create_Date among them, is part of what must come back.
            string[] saved = Values();
            Clear();

            ConfigurationCMD.Data_Update_from_project(SaveAndOpen(frame));

            Assert.Equal(saved, Values());
        }

        [Fact]
        public void Stm32ConfigurationIsSavedAndOpenedAgain()
        {
            SetDevice("STM32G0", "STM32G071RB");
            // These five fields are not in Values, so they are cleared and checked on their own
            // below.
            Config_Model.SAVEBLOCKNUMBER = "3";
            Config_Model.Comm_Protocol_Speed = "1F4";
            Config_Model.BL_Version = "0102";
            Config_Model.Snbase_Buff = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            Config_Model.BOOTLODEFILE_Buff = new byte[] { 0xA5, 0x5A };
            byte[] frame = ConfigurationCMD.config_Buffer_STM32();
            string[] saved = Values();
            Clear();
            Config_Model.SAVEBLOCKNUMBER = Config_Model.Comm_Protocol_Speed = Config_Model.BL_Version = null;
            Config_Model.BOOTLODERLEN = null;
            // The serial base is reset to eight zero bytes rather than null, so the later check
            // passes only if the decoder puts the saved bytes into it.
            Config_Model.Snbase_Buff = new byte[8];

            ConfigurationCMD.Data_Update_from_project_STM32(SaveAndOpen(frame));

            Assert.Equal(saved, Values());
            // BOOTLODERLEN was null before decoding; "2" matches the two bootloader bytes, so the
            // decoder sets it from the frame.
            Assert.Equal(new[] { "3", "1F4", "0102", "2" }, new[] { Config_Model.SAVEBLOCKNUMBER,
                Config_Model.Comm_Protocol_Speed, Config_Model.BL_Version, Config_Model.BOOTLODERLEN });
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Config_Model.Snbase_Buff);
            // The STM32 frame is 4731 bytes, with the block number at byte 500 and the bootloader
            // bytes starting at byte 768.
            Assert.Equal(4731, frame.Length);
            Assert.Equal(3, frame[500]);
            Assert.Equal(0xA5, frame[768]);
        }

        [Fact]
        public void Stm8ProjectOpensWhileStm32IsConfigured()
        {
            SetDevice("STM8S", "STM8S103F3");
            string config = SaveAndOpen(ConfigurationCMD.config_Buffer());
            string[] saved = Values();
            Clear();
            Config_Model.G_DEVICE_FAMILY_NAME = "STM32G0";

            // Read_Config_func decodes by the family set now, Openproject_func by the project's.
            ConfigurationCMD.Data_Update_from_project_STM32(config);
            // The STM32 decoder must at least take the family from the frame, here STM8S, so that
            // the caller can turn to the STM8 decoder, which then restores every field.
            Assert.Equal("STM8S", Config_Model.G_DEVICE_FAMILY_NAME);
            ConfigurationCMD.Data_Update_from_project(config);

            Assert.Equal(saved, Values());
        }

        [Fact]
        public void FramesCarryTheirLengthChecksumAndEnd()
        {
            SetDevice("STM8S", "STM8S103F3");
            // Both builders are checked under the same STM8 settings. For the 4731-byte STM32
            // frame, the length field at bytes 4-5 must hold 4731 − 8 = 4723.
            foreach (byte[] frame in new[] { ConfigurationCMD.config_Buffer(), ConfigurationCMD.config_Buffer_STM32() })
            {
                // As DB9 cuts a reply: data length from bytes 4-5, plus 8.
                Assert.Equal(frame.Length, BitConverter.ToUInt16(frame, 4) + 8);
                // Every frame starts with these same four bytes.
                Assert.Equal(new byte[] { 0x49, 0x4F, 0x02, 0x44 }, frame[..4]);
                // The next-to-last byte is the checksum CS_Add_m gives when passed frame.Length −
                // 2, and the last byte is always 0xFF.
                Assert.Equal(ConfigurationCMD.CS_Add_m(frame, frame.Length - 2), frame[^2]);
                Assert.Equal(0xFF, frame[^1]);
            }
        }

        [Fact]
        public void Stm8ConfigurationIsReadFromTheProgrammer()
        {
            SetDevice("STM8S", "STM8S103F3");
            // A reply from the programmer has the same layout as a built STM8 frame. It is decoded
            // straight from bytes, without the hex text and encryption a project file adds.
            byte[] reply = ConfigurationCMD.config_Buffer();
            string[] stored = Values();
            Clear();

            ConfigurationCMD.Read_Config_Data(reply);

            Assert.Equal(stored, Values());
        }

        [Fact]
        public void StoredStm32BlockIsShownAndTheProjectKept()
        {
            SetDevice("STM32F1", "STM32F103C8");
            Config_Model.SAVEBLOCKNUMBER = "2";
            byte[] block = ConfigurationCMD.config_Buffer_STM32();
            string[] stored = Values();
            Clear();
            Config_Model.Proj_NAME = "Open project";

            // This decoder fills only Tmp_Config_Model, for showing a stored block, so
            // Config_Model keeps the open project's name and the part number stays null.
            ConfigurationCMD.Tamp_Data_Update_from_project_STM32_Byte(block);
            Assert.Equal(new[] { "2", "255", "ACME", "Meter", "v1.2", "STM32F103C8", "secret".PadRight(16) },
                new[] { Tmp_Config_Model.SAVEBLOCKNUMBER, Tmp_Config_Model.Proj_PASSWORD_STATUS,
                    Tmp_Config_Model.Proj_Company, Tmp_Config_Model.Proj_NAME, Tmp_Config_Model.Proj_VERSION,
                    Tmp_Config_Model.G_DEVICE_PART_NO, Tmp_Config_Model.Proj_PASSWORD });
            // The create date read from the block is the one the builder left in Config_Model.
            Assert.Equal(stored[6], Tmp_Config_Model.Proj_Create_Date);
            Assert.Equal("Open project", Config_Model.Proj_NAME);
            Assert.Null(Config_Model.G_DEVICE_PART_NO);
        }

        [Fact]
        public void Stm8RunSendsReadProtectionOnlyWhenSet()
        {
            // DB9's STM8 option byte step sends the protection record while PRSAP_state is "255".
            SetDevice("STM8S", "STM8S103F3");
            Config_Model.PRSAP = "255";
            // The built frame is not used: building alone copies PRSAP into PRSAP_state, "255"
            // when set and "0" when not.
            ConfigurationCMD.config_Buffer();
            Assert.Equal("255", Config_Model.PRSAP_state);
            Config_Model.PRSAP = "0";
            ConfigurationCMD.config_Buffer();
            Assert.Equal("0", Config_Model.PRSAP_state);
        }

        [Fact]
        public void DefaultProjectIsCreatedAndOpened()
        {
            string app = Directory.CreateTempSubdirectory().FullName;
            SetDevice("STM8S", "STM8S103F3");
            // On a first start the option text is not loaded yet.
            Config_Model.Option_byte_text_data = null;
            // Writes Default/Default.ioproj under the given folder with Config, Flash and Opt
            // elements, each holding hex text of encrypted bytes that Open turns back into plain
            // hex.
            IOFlasher.Common.clsFile.CreateIOProject(app);
            string file = Path.Combine(app, "Default", "Default.ioproj");
            Clear();
            // Clear wiped the family too, so it is set again before the Config element is decoded.
            Config_Model.G_DEVICE_FAMILY_NAME = "STM8S";

            string flash = null, opt = null;
            using (XmlReader reader = XmlReader.Create(file))
            {
                while (reader.Read())
                {
                    // Only start elements are looked at; ReadString then returns the element's
                    // text.
                    if (!reader.IsStartElement())
                        continue;
                    if (reader.Name == "Config")
                        ConfigurationCMD.Data_Update_from_project(Open(reader.ReadString()));
                    else if (reader.Name == "Flash")
                        flash = Open(reader.ReadString());
                    else if (reader.Name == "Opt")
                        opt = Open(reader.ReadString());
                }
            }

            // The default project keeps the device set before it was created, but not its password
            // settings.
            Assert.Equal("STM8S103F3", Config_Model.G_DEVICE_PART_NO);
            Assert.Equal("8000", Config_Model.FLASHADDRESS);
            // The default project never asks for a password.
            Assert.Equal("0", Config_Model.Proj_PASSWORD_STATUS);
            Assert.Equal(new string(' ', 16), Config_Model.Proj_PASSWORD);
            // The Flash element decrypts to no bytes at all, so its hex text is empty.
            Assert.Equal("", flash);
            // Close Project's zero text for OPTIONSIZE "11".
            Assert.Equal("000000000000000000", opt);

            IOFlasher.Common.clsFile.IOProject_Del(app);
            Assert.False(File.Exists(file));
        }
    }
}
