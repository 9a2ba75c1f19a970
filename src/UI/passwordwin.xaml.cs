/*
 * Asks for the project password and, when it matches, opens the project and fills the main window
 * from the loaded Config_Model: labels, shortened file names, configuration buffer and title. The
 * button and the Enter key share this path. The button also writes success and failure lines to
 * the log file and the on-screen log, while Enter only shows the failure message. A wrong password
 * keeps the window open for another try, and any close re-enables the main window.
 */
using IOFlasher.Common;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace IOFlasher.UI
{
    /// <summary>
    /// Interaction logic for passwordwin.xaml
    /// </summary>
    public partial class passwordwin : Window
    {
        public passwordwin()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The typed password is compared against the stored project password, both with all of
        /// their spaces removed.
        /// </summary>
        private void btnmypassword_Click(object sender, RoutedEventArgs e)
        {             
            // The typed value stays in Config_Model after the window closes; only the password box
            // is cleared.
            Config_Model.Check_poject_pass = txtenterpassword.Password;
            
            // Stripping spaces undoes the sixteen-character padding. The typed value is stripped
            // too, because a save stores the password without its spaces.
            if (Config_Model.Proj_PASSWORD.Replace(" ", "") == Config_Model.Check_poject_pass.Replace(" ", ""))
            {
                MainWindow win = (MainWindow)Application.Current.MainWindow;
                // Loads the project named by Config_Model.Check_poject_name before any project
                // field below is read.
                win.Openproject_func(Config_Model.Check_poject_name);
                // Both hex editor flags are reset to "1" each time a project opens.
                Config_Model.hexeditor_bydefualt_flag_flash = "1";
                Config_Model.hexeditor_bydefualt_flag_eeprom = "1";

                win.txbdis_comp_name.Text = Config_Model.Proj_Company;
                win.txbdis_proj_name.Text = Config_Model.Proj_NAME;
                win.txbdis_version.Text = Config_Model.Proj_VERSION;

                win.sflsname = "";
                win.sEPROMname = "";
                // A name longer than sixteen characters is shown as its first sixteen characters,
                // then "...", then its last four, which keeps a file extension visible. A name of
                // sixteen characters or fewer is shown whole.
                if (Config_Model.Flash_File_Name.Length > 16) win.sflsname = Config_Model.Flash_File_Name.Substring(0, 16) + "..." + Config_Model.Flash_File_Name.Substring(Config_Model.Flash_File_Name.Length - 4, 4);
                else win.sflsname = Config_Model.Flash_File_Name;
                win.txbflashfilename.Text = win.sflsname;
                // A 20-character name keeps all its characters, with "..." inserted after the
                // sixteenth. A 30-character name loses characters 17 to 26.
                if (Config_Model.EEPROM_File_Name.Length > 16) win.sEPROMname = Config_Model.EEPROM_File_Name.Substring(0, 16) + "..." + Config_Model.EEPROM_File_Name.Substring(Config_Model.EEPROM_File_Name.Length - 4, 4);
                else win.sEPROMname = Config_Model.EEPROM_File_Name;
                win.txbeepromfilename.Text = win.sEPROMname;

                // "STM8" is tested first. A family name matching neither leaves Config_Buffer as
                // it was.
                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                {
                    byte[] adr = ConfigurationCMD.config_Buffer();
                    Config_Model.Config_Buffer = adr;
                }
                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                {
                    byte[] adrstm32 = ConfigurationCMD.config_Buffer_STM32();
                    Config_Model.Config_Buffer = adrstm32;
                }

                // Runs only after Config_Buffer has been set for the device family.
                ConfigurationCMD.datafatch();                
                // Spaces are removed from the project name and the device type, but the version
                // number is used as stored.
                win.Title = Config_Model.Proj_NAME.Replace(" ", "") + " - " + Config_Model.Real_Device_Type.Replace(" ", "") + " " + Config_Model.Real_Version_No;               
                DateTime logw = new DateTime();
                logw = DateTime.Now;
                // The same timestamped line goes to the log file at win.logfilepath and to the
                // main window's on-screen log. The time is formatted by the current culture.
                clsFile.LogWrite("[ " + logw + " ]     Project Opened :" + Config_Model.Proj_NAME + " .ioproj", win.logfilepath);
                win.AddLine("[ " + logw + " ]     Project Opened :" + Config_Model.Proj_NAME + " .ioproj");                         
                win.main_win.IsEnabled = true;
                txtenterpassword.Clear();
                this.Close();
            }
            else
            {
                // The window stays open and the password box keeps its text, so the user can
                // correct it.
                System.Windows.MessageBox.Show("Incorrect password !");
                DateTime logw = new DateTime();
                logw = DateTime.Now;
                IOFlasher.Common.clsFile.LogWrite("[ " + logw + " ]     Incorrect password ! ", ((MainWindow)Application.Current.MainWindow).logfilepath);
                ((MainWindow)Application.Current.MainWindow).AddLine("[ " + logw + " ]     Incorrect password !");
            }
        }
        private void OnKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Config_Model.Check_poject_pass = txtenterpassword.Password;
                // Uses the same comparison as the button, with spaces stripped on both sides, so
                // "ab cd" matches "abcd".
                if (Config_Model.Proj_PASSWORD.Replace(" ", "")  ==  Config_Model.Check_poject_pass.Replace(" ", ""))
                {
                    MainWindow win = (MainWindow)Application.Current.MainWindow;
                    win.Openproject_func(Config_Model.Check_poject_name);
                    Config_Model.hexeditor_bydefualt_flag_flash = "1";
                    Config_Model.hexeditor_bydefualt_flag_eeprom = "1";

                    win.txbdis_comp_name.Text = Config_Model.Proj_Company;
                    win.txbdis_proj_name.Text = Config_Model.Proj_NAME;
                    win.txbdis_version.Text = Config_Model.Proj_VERSION;

                    win.sflsname = "";
                    win.sEPROMname = "";
                    if (Config_Model.Flash_File_Name.Length > 16) win.sflsname = Config_Model.Flash_File_Name.Substring(0, 16) + "..." + Config_Model.Flash_File_Name.Substring(Config_Model.Flash_File_Name.Length - 4, 4);
                    else win.sflsname = Config_Model.Flash_File_Name;
                    win.txbflashfilename.Text = win.sflsname;
                    if (Config_Model.EEPROM_File_Name.Length > 16) win.sEPROMname = Config_Model.EEPROM_File_Name.Substring(0, 16) + "..." + Config_Model.EEPROM_File_Name.Substring(Config_Model.EEPROM_File_Name.Length - 4, 4);
                    else win.sEPROMname = Config_Model.EEPROM_File_Name;
                    win.txbeepromfilename.Text = win.sEPROMname;

                    if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                    {
                        byte[] adr = ConfigurationCMD.config_Buffer();
                        Config_Model.Config_Buffer = adr;
                    }
                    else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                    {
                        byte[] adrstm32 = ConfigurationCMD.config_Buffer_STM32();
                        Config_Model.Config_Buffer = adrstm32;
                    }

                    ConfigurationCMD.datafatch();
                    win.Title = Config_Model.Proj_NAME.Replace(" ", "") + " - " + Config_Model.Real_Device_Type.Replace(" ", "") + " " + Config_Model.Real_Version_No;
                    // Unlike the button path, a successful open here writes no log line.
                    win.main_win.IsEnabled = true;
                    txtenterpassword.Clear();
                    this.Close();
                }
                else
                {
                    // A wrong password here only shows the message; nothing is logged.
                    System.Windows.MessageBox.Show("Incorrect password !");
                }
            }
        }
        /// <summary>
        /// Runs on every close, including when the user closes without a match. The project then
        /// stays unopened but the main window is enabled.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MainWindow win = (MainWindow)Application.Current.MainWindow;
            win.main_win.IsEnabled = true;
        }
    }
}
