/*
 * Takes a password for an STM32 option-byte erase and hands the request to the main window. Enter
 * and the button do the same thing. The password, padded with spaces to at least sixteen
 * characters, goes into Tmp_Config_Model.Proj_PASSWORD. Then Erase_Configuration_STM32 runs with
 * the selected index and the option-byte memory, and the window closes.
 */
using IOFlasher.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace IOFlasher.UI
{
    /// <summary>
    /// Interaction logic for password4read.xaml
    /// </summary>
    public partial class password4read : Window
    {
        public password4read()
        {
            InitializeComponent();
        }
        private void OnKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Other keys are ignored here.
            if (e.Key == Key.Return)
            {
                Tmp_Config_Model.Proj_PASSWORD = txtenterpassword.Password.PadRight(16, ' ');
                MainWindow win = (MainWindow)Application.Current.MainWindow;
                win.Erase_Configuration_STM32((byte)FlashBuffer.Selected_Index, (byte)DB9.SELECTED_DEVICE_MEMORY.OPTION_BYTE);//wp_stm32_ob_Erase_Option_Byte
                this.Close();
            }
        }

        private void btnmypassword_Click(object sender, RoutedEventArgs e)
        {
            Tmp_Config_Model.Proj_PASSWORD = txtenterpassword.Password.PadRight(16, ' ');             
            MainWindow win = (MainWindow)Application.Current.MainWindow;
            win.Erase_Configuration_STM32((byte)FlashBuffer.Selected_Index, (byte)DB9.SELECTED_DEVICE_MEMORY.OPTION_BYTE);//wp_stm32_ob_Erase_Option_Byte
            this.Close();
        }
    }
}
