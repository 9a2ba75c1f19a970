/*
 * Takes an erase password and sends it over the main window's serial link as one erase command
 * frame, then closes. The Enter key and the send button build the same frame in the shared
 * FlashBuffer.TX_Serial_Data list. Both leave a special-command state in State, but they set it at
 * different points. Every close, by either path or by the user, re-enables the main window through
 * Window_Closing.
 */
using IOFlasher.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace IOFlasher.UI
{
    /// <summary>
    /// Interaction logic for EraseWindow.xaml
    /// </summary>
    public partial class EraseWindow : Window
    {        
        public EraseWindow()
        {
            InitializeComponent(); 

        }
        /// <summary>
        /// The frame is sent only when a port name is given and the port opens. In every case the
        /// password is cleared and the window closes.
        /// </summary>
        private void btnEmypassword_Click(object sender, RoutedEventArgs e)
        {
            Config_Model.Check_Erase_pass = txtERenterpassword.Password; 

            try
            {
                // An empty password becomes sixteen spaces, the same bytes the padding below would
                // produce.
                if (Config_Model.Check_Erase_pass == "")
                {
                    Config_Model.Check_Erase_pass = "                ";
                }  

                MainWindow win = (MainWindow)Application.Current.MainWindow;
                if (win.txbsnport.Text != "")
                {
                    // The port name is copied from the main window's text box only when it
                    // differs, so an unchanged name leaves db9 as it is.
                    if (win.db9.PortName != win.txbsnport.Text) win.db9.PortName = win.txbsnport.Text;
                    if (win.db9.OpenPort())
                    {
                        #region Erase_command
                        // The frame holds two header bytes, the command type, the command id, a
                        // two-byte length, the password bytes, a zero byte, a checksum and the
                        // footer. A sixteen-character password gives 25 bytes.
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0; FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_DATA_ONLY; FlashBuffer.header[3] = DB9.CMD_ID.ERASE_IO_FLASHEF_CMD;
                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        // Two zero bytes hold the length's place until the payload size is known.
                        byte[] tmpbytearray = new byte[2]; FlashBuffer.TX_Serial_Data.AddRange(tmpbytearray);
                        // PadRight only lengthens, so a password longer than sixteen characters is
                        // sent whole and the length grows with it.
                        byte[] nxt_data_array = Encoding.ASCII.GetBytes(Config_Model.Check_Erase_pass.PadRight(16, ' '));//Null_to_Space   
                        FlashBuffer.TX_Serial_Data.AddRange(nxt_data_array);
                        FlashBuffer.TX_Serial_Data.Add(0x00);
                        // The length counts the password bytes plus the trailing zero, 16 + 1 =
                        // 17, as a 16-bit value in the host's byte order.
                        tmpbytearray = BitConverter.GetBytes(Convert.ToInt16(nxt_data_array.ToArray().Length + 1));
                        // Indexes 4 and 5 are the reserved slot only while header holds just the
                        // four bytes set above.
                        FlashBuffer.TX_Serial_Data[4] = tmpbytearray[0]; FlashBuffer.TX_Serial_Data[5] = tmpbytearray[1];
                        // The checksum covers every byte from the header through the zero byte. It
                        // is appended before the footer, which it does not cover.
                        byte c_s = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(c_s); FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);
                        win.db9.Special_cmd = true;
                        win.db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);

                        // After sending, the state records that an erase has started and keeps an
                        // error state as the previous one.
                        State.Special_cmd_State = (byte)DB9.SPECIAL_CMD.ERASE_CMD_START;
                        State.Special_prev_State = (byte)DB9.SPECIAL_CMD.ERROR_OCCURED;

                        #endregion  
                    }
                }
                Config_Model.Check_Erase_pass = "";
                txtERenterpassword.Clear();
                Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on every close, so the main window is re-enabled however this window ends.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MainWindow win = (MainWindow)Application.Current.MainWindow;
            win.main_win.IsEnabled = true;
        }
        private void OnKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
        { 
            // Only Enter acts; other keys reach the password box unchanged.
            if (e.Key == Key.Return)
            {
                Config_Model.Check_Erase_pass = txtERenterpassword.Password; 

                try
                {
                    if (Config_Model.Check_Erase_pass == "")
                    {
                        Config_Model.Check_Erase_pass = "                ";
                    }  
                    MainWindow win = (MainWindow)Application.Current.MainWindow;
                    if (win.txbsnport.Text != "")
                    {
                        if (win.db9.PortName != win.txbsnport.Text) win.db9.PortName = win.txbsnport.Text;
                        if (win.db9.OpenPort())
                        {
                            // On this path the state is set to error before the frame is built and
                            // is not changed after sending.
                            State.Special_cmd_State = (byte)DB9.SPECIAL_CMD.ERROR_OCCURED;//Default Error set    
                            #region Erase_command
                            FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0; FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                            FlashBuffer.header[2] = DB9.CMDTYPE.CMD_DATA_ONLY; FlashBuffer.header[3] = DB9.CMD_ID.ERASE_IO_FLASHEF_CMD;
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte[] tmpbytearray = new byte[2]; FlashBuffer.TX_Serial_Data.AddRange(tmpbytearray);
                            byte[] nxt_data_array = Encoding.ASCII.GetBytes(Config_Model.Check_Erase_pass.PadRight(16, ' '));//Null_to_Space    
                            FlashBuffer.TX_Serial_Data.AddRange(nxt_data_array);
                            FlashBuffer.TX_Serial_Data.Add(0x00);
                            tmpbytearray = BitConverter.GetBytes(Convert.ToInt16(nxt_data_array.ToArray().Length + 1));
                            FlashBuffer.TX_Serial_Data[4] = tmpbytearray[0]; FlashBuffer.TX_Serial_Data[5] = tmpbytearray[1];
                            byte c_s = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(c_s); FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);
                            win.db9.Special_cmd = true;
                            win.db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                            #endregion
                        }
                    }
                    Config_Model.Check_Erase_pass = "";
                    txtERenterpassword.Clear();
                    Close();
                }
                catch (Exception) { }
            }
        }
    }
}
