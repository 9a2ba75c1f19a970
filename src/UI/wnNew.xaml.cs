/*
 * A dialog that creates a new project. btnCreate_Click checks the name, version, location and
 * optional password, then calls CreateIOProject. CreateIOProject copies the inputs into
 * Config_Model, refreshes the config buffer for STM8 or STM32 parts, encrypts the config, flash,
 * EEPROM and option-byte data, and fills the main window's labels and title. It then writes an XML
 * .ioproj file in a new folder. It reports success through the static createdFlag, and on success
 * btnCreate_Click opens the configuration dialog that matches the device family. The dialog works
 * mostly through static Config_Model fields and the main window's controls.
 */
using IOFlasher.Common;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Xml;

namespace IOFlasher.UI
{
    /// <summary>
    /// wnNew.xaml 的交互逻辑
    /// </summary>
    public partial class wnNew : Window
    {

        /// <summary>
        /// projectTitleName is set to the name as typed, spaces kept, even when no file is written
        /// afterwards. projAdd holds the project folder path and is set only after a successful
        /// write.
        /// </summary>
        public static string projectTitleName, projAdd;

        /// <summary>
        /// newwin stays false while this dialog is open; Window_Closing sets it back to true.
        /// </summary>
        public wnNew()//构造窗体
        {
            InitializeComponent();

            imgnp.Source = new BitmapImage(new Uri("image\\create.png", UriKind.Relative));
            // Check_browse_enable is reset so that the Browse button can open its folder picker.
            Config_Model.newwin = false;//new flag

            Config_Model.Check_browse_enable = false;
        }



        /// <summary>
        /// This writes &lt;loc&gt;\&lt;name&gt;\&lt;name&gt;.ioproj, the name without spaces. The
        /// config, flash, EEPROM and option-byte buffers are each encrypted and stored as hex.
        /// Nothing is written if the folder &lt;loc&gt;\&lt;name&gt; already exists.
        /// </summary>
        public void CreateIOProject(string projloc, string projectname, string version,string Pswd)//创建新工程
        {
            try
            {
                // Config_Model is updated before the folder check, so these values change even
                // when no project gets written.
                Config_Model.Proj_NAME = projectname;
                Config_Model.Proj_VERSION = version;
                Config_Model.Proj_PASSWORD = Pswd;
                // An empty company name is stored as three spaces.
                if (companyName_textBox.Text == "")
                    Config_Model.Proj_Company = "   ";
                else
                {
                    Config_Model.Proj_Company = companyName_textBox.Text;
                }

                byte[] b, e, s;//定义数枯及ioproj文件名
                string con, con1, con2;
               
                // Only STM8 and STM32 families re-read the config buffer. For any other family,
                // Config_Buffer keeps whatever it held before.
                if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
            {
                byte[] readSTM8_configBuffer = ConfigurationCMD.config_Buffer();
                Config_Model.Config_Buffer = readSTM8_configBuffer;
                }
               
                else if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                

                {
                    byte[] readSTM32_configBuffer = ConfigurationCMD.config_Buffer_STM32();
                   
                    Config_Model.Config_Buffer = readSTM32_configBuffer;
                }


                b = clsSecurity.Encrypt(Config_Model.Config_Buffer);

              
           
                e = clsSecurity.Encrypt(Config_Model.Flash_Buffer);
                s = clsSecurity.Encrypt(Config_Model.EEPROM_Buffer);

                ((MainWindow)Application.Current.MainWindow).txbdis_comp_name.Text = Config_Model.Proj_Company;
                ((MainWindow)Application.Current.MainWindow).txbdis_proj_name.Text = Config_Model.Proj_NAME;
                ((MainWindow)Application.Current.MainWindow).txbdis_version.Text = Config_Model.Proj_VERSION;
                ((MainWindow)Application.Current.MainWindow).txbflashfilename.Text = Config_Model.Flash_File_Name;
                ((MainWindow)Application.Current.MainWindow).txbeepromfilename.Text = Config_Model.EEPROM_File_Name;
                // If either value is null, both are overwritten with a single space, including the
                // one that was set.
                if (Config_Model.Real_Device_Type == null || Config_Model.Real_Version_No == null)
                {
                    Config_Model.Real_Version_No = " ";
                    Config_Model.Real_Device_Type = " ";
                }
                ((MainWindow)Application.Current.MainWindow).Title = Config_Model.Proj_NAME.Replace(" ", "") + " - " + Config_Model.Real_Device_Type.Replace(" ", "") + " " + Config_Model.Real_Version_No??"";

                // Each array becomes two hex digits per byte. For example, bytes 0x0A and 0xFF
                // give "0A-FF", which becomes "0AFF" once the dashes are removed.
                con = BitConverter.ToString(b);
                con = con.Replace("-", "");
                con1 = BitConverter.ToString(e);
                con1 = con1.Replace("-", "");
                con2 = BitConverter.ToString(s);
                con2 = con2.Replace("-", "");

                // Spaces are removed before StringToByteArray parses the text, so "AA 55" is
                // passed on as "AA55".
                string optionByte = Config_Model.Option_byte_text_data.Replace(" ", "");
                byte[] opt = ConfigurationCMD.StringToByteArray(optionByte);
                byte[] opt_en = clsSecurity.Encrypt(opt);
                optionByte = BitConverter.ToString(opt_en);
                optionByte = optionByte.Replace("-", "");




                XmlWriterSettings settings = new XmlWriterSettings();//定义写xml文件
                projectTitleName = projectname;//保存工程名全路径


                // With an empty location or name, nothing is written, no message is shown and
                // createdFlag stays 0.
                if (projloc != "" && projectname != "")
                {
                    // The folder and file are named without spaces, as write_data saves them.
                    projectname = projectname.Replace(" ", "");
                    string saveFileName = projectname + ".ioproj";
                    // If the target folder already exists, the method only shows a message: no file is
                    // written, no log entry is made and the window stays open.
                    if (System.IO.Directory.Exists(projloc + "\\" + projectname))
                    {
                        MessageBox.Show("The project folder already exists !");
                    }
                    else
                    {
                        // The folder is created only after the existence check, so an existing
                        // project is never overwritten.
                        System.IO.Directory.CreateDirectory(projloc + "\\" + projectname);

                        using (XmlWriter writer = XmlWriter.Create(projloc + "\\" + projectname + "\\" + saveFileName))//写入xml文件
                        {
                            writer.WriteStartDocument();
                            writer.WriteStartElement("IOFlasherProject");
                            // These newline strings are written as text content inside the root
                            // element, which puts each child element on its own line.
                            writer.WriteString("\n");//换行
                                                     //下面是注释
                            writer.WriteComment("IOFlasher Project");
                            writer.WriteString("\n");//换行
                                                     //下面生成子元素
                            writer.WriteElementString("ProjectName", projectname);
                            writer.WriteString("\n");//换行
                            writer.WriteElementString("ProjectType", "ApplicationType");
                            writer.WriteString("\n");//换行
                            writer.WriteElementString("Config", con);
                            writer.WriteString("\n");//换行
                            // The second argument of WriteStartElement is a namespace URI, so the
                            // flash file name is written as this File element's xmlns value. The
                            // EEPROM and option-byte File elements below follow the same pattern.
                            writer.WriteStartElement("File", Config_Model.Flash_File_Name);
                            writer.WriteString("\n");//换行
                            writer.WriteElementString("Flash", con1);
                            writer.WriteString("\n");//换行
                            writer.WriteEndElement();
                            writer.WriteString("\n");//换行
                            writer.WriteStartElement("File", Config_Model.EEPROM_File_Name);
                            writer.WriteString("\n");//换行
                            writer.WriteElementString("EEPROM", con2);
                            writer.WriteString("\n");//换行
                            writer.WriteEndElement();
                            writer.WriteString("\n");//换行
                            writer.WriteStartElement("File", "Option Byte");
                            writer.WriteString("\n");//换行
                            writer.WriteElementString("Opt", optionByte);
                            writer.WriteString("\n");//换行
                            writer.WriteEndElement();
                            writer.WriteString("\n");//换行
                            writer.WriteEndElement();

                            writer.WriteEndDocument();
                            writer.Close();
                        }
                        // This full path is used only in the log lines below.
                        projectfilename = projloc + "\\" + projectname + "\\" + saveFileName;
                        projAdd = projloc + "\\" + projectname;
                        // A typed location is kept as well as a browsed one, so Save finds the project.
                        Config_Model._project_loc = projloc;

                        // btnCreate_Click reads this flag to decide whether to close the dialog
                        // and open the configuration window.
                        createdFlag = 1;
                        DateTime time_log;
                        time_log = DateTime.Now;
                        clsFile.LogWrite("[ " + time_log + " ]     Project created :" + projectfilename + " .", ((MainWindow)Application.Current.MainWindow).logfilepath);
                        ((MainWindow)Application.Current.MainWindow).AddLine("[ " + time_log + " ]     Project created :" + projectfilename + " .");
                        // Closing raises Window_Closing, which re-enables the main window and
                        // writes its own log line.
                        this.Close();
                    }
                }
            }
            catch
            {
                
                // Any exception thrown before createdFlag is set leaves the flag at 0, so no
                // configuration dialog opens.
                DateTime time_log;
                time_log = DateTime.Now;
                clsFile.LogWrite("[ " + time_log + " ]     Project Creation Errorr (0x001).", ((MainWindow)Application.Current.MainWindow).logfilepath);
                ((MainWindow)Application.Current.MainWindow).AddLine("[ " + time_log + " ]     (Error0x001)");
            }
        }


        #region 窗体、控件事件

        //点击浏览
        private void btnbrowse_Click(object sender, RoutedEventArgs e)
        {
            // Check_browse_enable blocks a second picker while one is open. It is set to true
            // during ShowDialog and set back to false afterwards, whether or not a folder was
            // chosen.
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();

            if (!Config_Model.Check_browse_enable)
            {
                Config_Model.Check_browse_enable = true;
                dialog.InitialDirectory = @"C:\";
                dialog.IsFolderPicker = true;
                //显示打开文件夹窗体，
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The location box is enabled again here because btnCreate_Click disables it
                    // at the start of every attempt.
                    projLoc_textBox.IsEnabled = true;
                    projLoc_textBox.Text = dialog.FileName;
                    Config_Model._project_loc = projLoc_textBox.Text;

                    txbLocstautus.Text = "";
                }
                Config_Model.Check_browse_enable = false;
            }
        }

        //窗体关闭时
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close, including after a successful create and after Cancel, so the
            // main window is always re-enabled.
            Config_Model.newwin = true;
            ((MainWindow)Application.Current.MainWindow).main_win.IsEnabled = true;
            DateTime time_log;
            time_log = DateTime.Now;
            clsFile.LogWrite("[ " + time_log + " ]     Close new project without created .", ((MainWindow)Application.Current.MainWindow).logfilepath);
            ((MainWindow)Application.Current.MainWindow).AddLine("[ " + time_log + " ]     Close new project without created.");
        }


        //点击创建
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            // The main window's project labels are cleared before validation runs, so they stay
            // empty if validation fails.
            projLoc_textBox.IsEnabled = false;
            txbprnstautus.Text = "";
            txbverstautus.Text = "";
            txbpasswordMessage.Text = "";
            txbLocstautus.Text = "";
            string pswd = "";
            ((MainWindow)Application.Current.MainWindow).txbdis_comp_name.Text = "";
            ((MainWindow)Application.Current.MainWindow).txbdis_proj_name.Text = "";
            ((MainWindow)Application.Current.MainWindow).txbdis_version.Text = "";
            ((MainWindow)Application.Current.MainWindow).txbflashfilename.Text = "";
            ((MainWindow)Application.Current.MainWindow).txbeepromfilename.Text = "";

            //当点击创建按钮时处理下面的事情
            //工程名为空时文字报错提示
            if (projectName_textBox.Text == "")
            {
                // An empty name only marks the field. It does not stop the checks below, but the
                // final condition blocks creation.
                txbprnstautus.Inlines.Add(new Bold(new Run("*")));
            }

            //版本号为空时文字报错提示
            if (versiov_textBox.Text == "")
            {
                // The version check starts its own if/else chain. The location and password checks
                // therefore run only when the version is filled in.
                txbverstautus.Inlines.Add(new Bold(new Run("*")));

            }
            // 工程路径为空时文字报错提示
            else if (projLoc_textBox.Text == "")
            {
                txbLocstautus.Inlines.Add(new Bold(new Run("*")));
            }
            //文本框中的路径不正确时弹窗提示
            else if (projLoc_textBox.Text.Length < 2 || projLoc_textBox.Text.Substring(1, 1) != ":")
            {
                MessageBox.Show("Please enter right path loction !");
                projLoc_textBox.Text = "";
                return;
            }
            //勾选加密时文字报错提示
            else
            {
                if (chksecurity.IsChecked == true)
                {
                    // The status is set to "255" before the password checks, so it stays set even
                    // if one of them returns early.
                    Config_Model.Proj_PASSWORD_STATUS = "255";
                    if (psdEpass.Password == "")
                    {
                        txbpasswordMessage.Text = "Enter Password !";
                        return;
                    }

                    if (txtpswd.Password == "")
                    {
                        txbpasswordMessage.Text = "Re-Enter Password !";
                        return;
                    }
                    if (psdEpass.Password != txtpswd.Password)
                    {
                        txbpasswordMessage.Text = "Password are not matching.";
                        return;
                    }
                    pswd = txtpswd.Password;
                }
                else
                { 
                    // Without security, the password is sixteen spaces and the status is "0".
                    pswd = "                ";
                    Config_Model.Proj_PASSWORD_STATUS = "0";
                }

            }


            //情况输入的都满足要求的时候关闭窗口
            if (projectName_textBox.Text != "" && projLoc_textBox.Text != "" && versiov_textBox.Text != "")
            {
                btnCreate.IsEnabled = true;
                txbprnstautus.Text = "";
                txbverstautus.Text = "";
                txbLocstautus.Text = "";


                // All three fields are checked again, because an empty name does not return early
                // above.
                bool flg = false;
                // The configuration dialog opens only if the project file was written.
                createdFlag = 0;
                // The typed location is passed as it stands. CreateIOProject strips the spaces
                // from the name itself.
                CreateIOProject(projLoc_textBox.Text, projectName_textBox.Text, versiov_textBox.Text,pswd);

                flg = createdFlag == 1;

                // Closes the dialog on success before any configuration window opens.
                if (flg)
                    this.Close();


                if (flg)
                {
                  // STM8 families get wnConfig and STM32 families get wnConfig_STM32, each modal
                  // and owned by the main window. Any other family gets no configuration dialog.
                  if(Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM8"))
                    {
                        Form.wnConfig config = new Form.wnConfig();
                        config.ShowInTaskbar = false;
                        config.Owner = (MainWindow)System.Windows.Application.Current.MainWindow;
                        config.ShowDialog();
                    }

                    else if(Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32"))
                    {
                        wnConfig_STM32 config = new wnConfig_STM32();
                        config.ShowInTaskbar = false;
                        config.Owner = (MainWindow)System.Windows.Application.Current.MainWindow;
                        config.ShowDialog();
                    }


                }
            }
        }
        #endregion

        #region cs

        /// <summary>
        /// The flag is static and therefore shared by every instance of the dialog. btnCreate_Click
        /// resets it to 0 before each call so that an earlier success is not counted again.
        /// </summary>
        static int createdFlag = 0;

        string createdfilename = "";

        public bool isfinished = false;

        /// <summary>
        /// Set by CreateIOProject to the full path of the written .ioproj file.
        /// </summary>
        string projectfilename = "";
        #endregion

        /// <summary>
        /// The two password panels can be used only while the security box is checked.
        /// </summary>
        private void chksecurity_Checked(object sender, RoutedEventArgs e)
        {
            stkpaswd.IsEnabled = true;
            stkrepaswd.IsEnabled = true;
        }

        private void chksecurity_Unchecked(object sender, RoutedEventArgs e)
        {
            stkpaswd.IsEnabled = false;
            stkrepaswd.IsEnabled = false;
        }

        private void projectName_textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int selectionStart = textBox.SelectionStart;

            // Removes every character that is not an ASCII letter, digit or space. For example,
            // "My-Proj_1" becomes "MyProj1".
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9a-zA-Z ]", "");

            // Puts the caret back at the index it had before the text was replaced.
            textBox.SelectionStart = selectionStart;
        }

        private void btncancel_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).main_win.IsEnabled = true;
            // Cancel marks a project as open and then closes the dialog. The close runs
            // Window_Closing, which logs the cancelled creation.
            Config_Model.IsProjectOpen = true;
            this.Close();
        }
    }
}
