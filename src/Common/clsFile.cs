using System;
using System.IO;
using System.Xml;

namespace IOFlasher.Common
{
    /// <summary>
    /// The log file and the default project (Default\Default.ioproj next to the program).
    /// </summary>
    public static class clsFile
    {
        /// <summary>
        /// Appends the message as one line to IOFlasher.log in the folder MainWindow makes
        /// (%APPDATA%\IO Flasher\).
        /// </summary>
        public static void LogWrite(string message, string logFilePath)
        {
            File.AppendAllText(Path.Combine(logFilePath, "IOFlasher.log"), message + Environment.NewLine);
        }

        /// <summary>
        /// Writes appPath\Default\Default.ioproj, folder included, for the configuration in
        /// Config_Model: the same file MainWindow.write_data_config_default_pro writes on a Save in
        /// the configuration windows. That writer is a MainWindow method that reads the window's
        /// file-name boxes and the images of the last default project, which do not exist yet on
        /// the first start; so here the images are empty and the file names blank. As there, the
        /// default project has no password (bytes 85 to 101 of the configuration).
        /// </summary>
        public static void CreateIOProject(string appPath)
        {
            string folder = Path.Combine(appPath, "Default");
            Directory.CreateDirectory(folder);

            byte[] config = Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8") ? ConfigurationCMD.config_Buffer() : ConfigurationCMD.config_Buffer_STM32();
            config[85] = 0;
            for (int i = 86; i <= 101; i++)
                config[i] = 0x20;

            string stringConfig = BitConverter.ToString(clsSecurity.Encrypt(config)).Replace("-", "");
            string stringFlash = BitConverter.ToString(clsSecurity.Encrypt(new byte[0])).Replace("-", "");
            string stringEeprom = stringFlash;
            // On a first start the STM8 option text is loaded only after this project is written,
            // so it gets the zero text that Close Project sets for the part's OPTIONSIZE.
            string optText = Config_Model.Option_byte_text_data;
            if (string.IsNullOrEmpty(optText) && Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
            {
                if (Config_Model.OPTIONSIZE == "11")
                    optText = "000000000000000000";
                else if (Config_Model.OPTIONSIZE == "8")
                    optText = "0000000000000000";
                else if (Config_Model.OPTIONSIZE == "4")
                    optText = "0000000000";
                else
                    optText = "000000000000";
            }
            byte[] optDataByte = ConfigurationCMD.StringToByteArray((optText ?? "").Replace(" ", ""));
            string stringOption = BitConverter.ToString(clsSecurity.Encrypt(optDataByte)).Replace("-", "");

            Write_IOProject(Path.Combine(folder, "Default.ioproj"), "Default", stringConfig, stringFlash, stringEeprom, stringOption, "", "");
        }

        /// <summary>
        /// Writes a project file: the encrypted buffers as hex text, the flash and EEPROM file
        /// names as the namespaces of their File elements, and the MD5 of the four texts.
        /// </summary>
        public static void Write_IOProject(string fn, string projname, string stringConfig, string stringFlash, string stringEeprom, string stringOption, string flashFileName, string eepromFileName)
        {
            // With a null encoding the writer uses UTF-8.
            XmlTextWriter writer = new XmlTextWriter(fn, null);

            writer.WriteStartDocument();
            writer.WriteStartElement("IOFlasherProject");
            writer.WriteString("\n");
            writer.WriteComment("IOFlasher Project");
            writer.WriteString("\n");
            writer.WriteElementString("ProjectName", projname.Replace(" ", ""));
            writer.WriteString("\n");

            writer.WriteElementString("ProjectType", "ApplicationType");
            writer.WriteString("\n");

            writer.WriteElementString("Config", stringConfig);
            writer.WriteString("\n");
            // The second argument of WriteStartElement is a namespace URI, so the file name
            // becomes the namespace of this "File" element. The "File" elements are left open and
            // nest inside each other.
            writer.WriteStartElement("File", flashFileName);
            writer.WriteString("\n");
            writer.WriteElementString("Flash", stringFlash);
            writer.WriteString("\n");
            writer.WriteStartElement("File", eepromFileName);
            writer.WriteString("\n");
            writer.WriteElementString("EEPROM", stringEeprom);
            writer.WriteString("\n");
            writer.WriteStartElement("File", "Option Byte");
            writer.WriteString("\n");

            writer.WriteElementString("Opt", stringOption);
            writer.WriteString("\n");

            writer.WriteStartElement("File", "Checksum");
            writer.WriteString("\n");
            // The checksum covers the four hex strings joined in exactly this order. A reader must
            // join them in the same order for the MD5 to match.
            writer.WriteElementString("checksum", clsSecurity.CalculateMD5_create(stringConfig + stringFlash + stringEeprom + stringOption));
            writer.WriteString("\n");

            // This closes only the innermost "File" element. WriteEndDocument then closes the
            // remaining open elements.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
        }

        /// <summary>
        /// Removes a default project that could not be opened, so CreateIOProject writes it anew.
        /// </summary>
        public static void IOProject_Del(string appPath)
        {
            string fn = Path.Combine(appPath, "Default", "Default.ioproj");
            if (File.Exists(fn))
                File.Delete(fn);
        }
    }
}
