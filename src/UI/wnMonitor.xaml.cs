/*
 * A window that sends three one-shot queries to the device through the main window's db9 serial
 * port: the serial number, the target voltage and the counter. Each button handler builds a
 * six-byte frame in the shared static FlashBuffer buffers, records the pending request in
 * State.Special_cmd_State, sets db9.Special_cmd and then sends the frame. While the window is
 * loaded it is registered in DB9.GlobleClass.wn_Monitor, and replies reach it through Update.
 * Closing the window re-enables the main window and clears that registration.
 */
using IOFlasher.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace IOFlasher.UI
{
    /// <summary>
    /// wnMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class wnMonitor : Window
    {
        public wnMonitor()//窗体构造
        {
            InitializeComponent();
        }

        /// <summary>
        /// Undoes what opening the monitor and pressing its buttons changed: the main window is
        /// enabled again, isMainEnanle is set back to true, and the reference set in Window_Loaded
        /// is cleared.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)//窗体关闭时发生
        {
            ((MainWindow)Application.Current.MainWindow).main_win.IsEnabled = true;
            Config_Model.isMainEnanle = true;
            DB9.GlobleClass.wn_Monitor = null;
        }

        /// <summary>
        /// The window registers itself on load, so DB9 shows the replies to its requests here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DB9.GlobleClass.wn_Monitor = this;
        }

        /// <summary>
        /// Shows a reply in one of this window's boxes and adds it to the log below them. DB9 calls
        /// this from the port's thread, so the change is queued to the dispatcher.
        /// </summary>
        public void Update(TextBlock box, string sn)
        {
            // BeginInvoke queues the update and returns at once, so the calling thread never waits
            // on the UI. Each reply is also appended to the log with a trailing "\r" so that
            // entries stay separate.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                box.Text = sn;
                monitorBox.AppendText(sn + "\r");
            }));
        }

        /// <summary>
        /// Builds and sends the read-serial request frame. The other two buttons repeat these steps
        /// and differ only in the state value and the command id.
        /// </summary>
        private void btnrdserial_Click(object sender, RoutedEventArgs e)//点击读取串口
        {
            try
            {
                // This flag is cleared before any check runs. It therefore stays false even when
                // no port name is given or the port fails to open, until Window_Closing sets it
                // back.
                Config_Model.isMainEnanle = false;
                // With an empty port box nothing is sent and no message is shown.
                if (((MainWindow)Application.Current.MainWindow).txbsnport.Text != "")
                {
                    // The port name is reassigned only when it differs from the text in the main
                    // window's port box.
                    if (((MainWindow)Application.Current.MainWindow).db9.PortName != ((MainWindow)Application.Current.MainWindow).txbsnport.Text)
                    {
                        ((MainWindow)Application.Current.MainWindow).db9.PortName = ((MainWindow)Application.Current.MainWindow).txbsnport.Text;
                    }
                    // If OpenPort returns false, the click does nothing further.
                    if (((MainWindow)Application.Current.MainWindow).db9.OpenPort())
                    {
                        // The pending request is recorded before the frame is sent, so it is
                        // already set when a reply arrives.
                        State.Special_cmd_State = (int)Special_CMD_Type.ReadSerialCMD;
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.RD_SERIAL;
                        // TX_Serial_Data is a static buffer shared by every command. Without
                        // clearing it, the bytes of the previous frame would stay ahead of this
                        // one.
                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        // The checksum is computed over the four header bytes alone, because it
                        // runs before the checksum and footer are appended.
                        byte Ck = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(Ck);
                        // The frame is now HEADER0, HEADER1, command type, command id, checksum
                        // and FOOTER, six bytes in all.
                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);
                        ((MainWindow)Application.Current.MainWindow).db9.Special_cmd = true;
                        ((MainWindow)Application.Current.MainWindow).db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);//读取设备序列号，条款1点击读取
                    }
                }
            }
            catch {

            }
        }

        /// <summary>
        /// Same sequence as btnrdserial_Click, but it records ReadVoltageCMD and sends the
        /// RD_T_VOLTAGE command id.
        /// </summary>
        private void btnrdtrgvlt_Click(object sender, RoutedEventArgs e)//点击读取目标电压
        {
            try
            {
                Config_Model.isMainEnanle = false;
                if (((MainWindow)Application.Current.MainWindow).txbsnport.Text != "")
                {
                    if (((MainWindow)Application.Current.MainWindow).db9.PortName != ((MainWindow)Application.Current.MainWindow).txbsnport.Text)
                    {
                        ((MainWindow)Application.Current.MainWindow).db9.PortName = ((MainWindow)Application.Current.MainWindow).txbsnport.Text;
                    }
                    if (((MainWindow)Application.Current.MainWindow).db9.OpenPort())
                    {
                        State.Special_cmd_State = (int)Special_CMD_Type.ReadVoltageCMD;
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.RD_T_VOLTAGE;
                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        byte Ck = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(Ck);
                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);
                        ((MainWindow)Application.Current.MainWindow).db9.Special_cmd = true;
                        ((MainWindow)Application.Current.MainWindow).db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);//获取目标电压，条款2点击读取
                    }
                }
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// Same sequence as btnrdserial_Click, but it records ReadChipCounterCMD and sends the
        /// RD_COUNTER command id.
        /// </summary>
        private void btnrdcpcount_Click(object sender, RoutedEventArgs e)//点击读取计数器
        {
            try
            {
                Config_Model.isMainEnanle = false;
                if (((MainWindow)Application.Current.MainWindow).txbsnport.Text != "")
                {
                    if (((MainWindow)Application.Current.MainWindow).db9.PortName != ((MainWindow)Application.Current.MainWindow).txbsnport.Text)
                    {
                        ((MainWindow)Application.Current.MainWindow).db9.PortName = ((MainWindow)Application.Current.MainWindow).txbsnport.Text;
                    }
                    if (((MainWindow)Application.Current.MainWindow).db9.OpenPort())
                    {
                        State.Special_cmd_State = (int)Special_CMD_Type.ReadChipCounterCMD;
                        FlashBuffer.header[0] = DB9.HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = DB9.HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = DB9.CMDTYPE.CMD_NO_ADDR_NO_DATA;
                        FlashBuffer.header[3] = DB9.CMD_ID.RD_COUNTER;
                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        byte Ck = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(Ck);
                        FlashBuffer.TX_Serial_Data.Add(DB9.HAEDER_FOOTER.FOOTER);
                        ((MainWindow)Application.Current.MainWindow).db9.Special_cmd = true;
                        ((MainWindow)Application.Current.MainWindow).db9.send(FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);//获取计数器计数，条款3点击读取
                    }
                }
            }
            catch
            {
                
            }
        }

    
    }
}
