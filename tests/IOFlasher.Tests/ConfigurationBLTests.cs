/*
 * Writes a sample STM8 configuration through ConfigurationBL as JSON and as XML and runs the
 * class's own import for each. It then reads each export with JsonParser and XML_Parser, checking
 * that the part number, the family and the option and preference arrays survive the trip.
 */
using System.IO;
using Xunit;

namespace IOFlasher.Tests
{
    // Export of a configuration as ConfigurationBL writes it, read back with its own parsers.
    public class ConfigurationBLTests
    {
        static ConfigurationDTO Sample()
        {
            return new ConfigurationDTO
            {
                Manufacturer = "STMicroelectronics",
                DeviceFamily = "STM8S",
                PartNumber = "STM8S103F3",
                ProgrammingMode = "Online",
                ProgrammingOptions = new[] { "Flash", "EEPROM" },
                ProgrammingPreferences = new[] { "Verify" },
            };
        }

        [Fact]
        public void JsonAndXmlExportsAreReadBack()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            var bl = new ConfigurationBL();

            // The JSON export and JsonParser both take the folder, not a file name, while the XML
            // export and XML_Parser take the full file path.
            bl.SerializeJSONConfiguration(Sample(), folder);
            // Only that the import runs without throwing is tested here; what it returns is not
            // looked at.
            bl.DeSerializeJSONConfiguration(folder);
            ConfigurationDTO json = JsonParser.DeserializeObject<ConfigurationDTO>(folder);
            Assert.Equal("STM8S103F3", json.PartNumber);
            Assert.Equal(new[] { "Flash", "EEPROM" }, json.ProgrammingOptions);

            string file = Path.Combine(folder, "config.xml");
            bl.SerializeXMLConfiguration(Sample(), file);
            bl.DeSerializeXMLConfiguration(null, file);
            ConfigurationDTO xml = new XML_Parser().DeSerializeObject<ConfigurationDTO>(file);
            Assert.Equal("STM8S", xml.DeviceFamily);
            Assert.Equal(new[] { "Verify" }, xml.ProgrammingPreferences);
        }
    }
}
