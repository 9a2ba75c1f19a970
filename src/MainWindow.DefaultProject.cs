/*
 * Builds and saves a default project file for the selected device. It picks a configuration buffer
 * by device family and fills its option area at indexes 85 to 101 with default values. It then
 * encrypts that buffer, the default flash and EEPROM buffers, and the option-byte text, turning
 * each into an undashed hex string. The project name, version, password and file names are stored
 * in Config_Model before clsFile.Write_IOProject writes everything to the path.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Data.SQLite;
using System.IO;
using Newtonsoft.Json;

using IOFlasher.Common;
using Be.Windows.Forms;
using System.Xml;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        public void write_data_config_default_pro(string fn, string projname, string projversion, string projpassword)
        {
            Config_Model.default_password_zero = 1;

            // A path that does not contain "ioproj" anywhere is treated as a folder, and spaces
            // are removed from the name: fn "C:\p" with name "My Proj" becomes
            // "C:\p\MyProj\MyProj.ioproj".
            if (!fn.Contains("ioproj"))
            {
                fn = fn + "\\" + projname.Replace(" ", "") + "\\" + projname.Replace(" ", "") + ".ioproj";
            }

            dynamic Value_Device = 0;
            // The "STM8" test runs first. Config_Buffer is given the same array object, so the
            // writes below also change Config_Model.Config_Buffer.
            if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
            {
                Value_Device = ConfigurationCMD.config_Buffer();
                Config_Model.Config_Buffer = (byte[])Value_Device;

            }
            else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
            {
                Value_Device = ConfigurationCMD.config_Buffer_STM32();
                Config_Model.Config_Buffer = (byte[])Value_Device;
            }

            // Index 85 gets 0 and indexes 86 to 101 get 0x20, so the chosen buffer must hold at
            // least 102 bytes.
            Value_Device[85] = 0;
            Value_Device[86] = 0x20; //RDP
            Value_Device[87] = 0x20; //UBC
            Value_Device[88] = 0x20; //Reset Option
            Value_Device[89] = 0x20; //Reset mode flag
            Value_Device[90] = 0x20;
            Value_Device[91] = 0x20;
            Value_Device[92] = 0x20;
            Value_Device[93] = 0x20; // Selected Oscilation
            Value_Device[94] = 0x20; //  LSI WDG
            Value_Device[95] = 0x20; // LSI freq

            Value_Device[96] = 0x20; // FIXED

            Value_Device[97] = 0x20; // FIXED

            Value_Device[98] = 0x20; // Power down RAM

            Value_Device[99] = 0x20; // option_reserve_1;
            Value_Device[100] = 0x20; // option_reserve_2;
            Value_Device[101] = 0x20; // option_reserve_3;

            dynamic configEncrypted = IOFlasher.Common.clsSecurity.Encrypt(Value_Device);

            dynamic xxxx = IOFlasher.Common.clsSecurity.Encrypt(Config_Model.PO_Defualt_Flash_Buffer);

            dynamic yyyy = IOFlasher.Common.clsSecurity.Encrypt(Config_Model.PO_Defualt_EEPROM_Buffer);

            // BitConverter.ToString gives text like "0A-1B", and removing the dashes leaves
            // "0A1B".
            string stringConfig = Convert.ToString(BitConverter.ToString(configEncrypted));
            stringConfig = stringConfig.Replace("-", "");

            string stringFlash = Convert.ToString(BitConverter.ToString(xxxx));
            stringFlash = stringFlash.Replace("-", "");

            string stringEeprom = Convert.ToString(BitConverter.ToString(yyyy));
            stringEeprom = stringEeprom.Replace("-", "");


            Config_Model.Proj_NAME = projname.Replace(" ", "");
            Config_Model.Proj_VERSION = projversion.Replace(" ", "");
            Config_Model.Proj_PASSWORD = projpassword;
            Config_Model.Flash_File_Name = txbflashfilename.Text;
            Config_Model.EEPROM_File_Name = txbeepromfilename.Text;




            // Spaces are stripped so that StringToByteArray sees the option-byte text as
            // continuous hex pairs.
            string optDataString = Config_Model.Option_byte_text_data;
            optDataString = optDataString.Replace(" ", "");
            byte[] optDataByte = ConfigurationCMD.StringToByteArray(optDataString);
            dynamic encrypted_word = IOFlasher.Common.clsSecurity.Encrypt(optDataByte);
            String stringOption = Convert.ToString(BitConverter.ToString(encrypted_word)); //convert byte to string
            stringOption = stringOption.Replace("-", "");




            // The file keeps the name as passed in, with spaces, while Proj_NAME holds the version
            // without spaces.
            IOFlasher.Common.clsFile.Write_IOProject(fn, projname, stringConfig, stringFlash, stringEeprom, stringOption, Config_Model.Flash_File_Name, Config_Model.EEPROM_File_Name);
        }

    }
}
