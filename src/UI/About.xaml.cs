/*
 * Shows the About window: the hardware name is taken from the main window's title and the serial
 * number comes from Config_Model.Real_data_display as hex. Closing re-enables the main window's
 * main_win.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace IOFlasher.UI
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            addhardware();
        }

        private void addhardware()
        {
            // Any failure, such as a title shorter than eight characters, is swallowed and leaves
            // the text boxes as they are.
            try
            {
            // Drops the first eight characters; a 12-character title yields its last four.
            txbhardwrnme.Text = ((MainWindow)System.Windows.Application.Current.MainWindow).Title.ToString().Substring(8, ((MainWindow)System.Windows.Application.Current.MainWindow).Title.Length - 8);
            long i = Convert.ToInt64(Config_Model.Real_data_display);
            // Shown as uppercase hex, so 255 becomes "FF".
            txbSerino.Text = i.ToString("X");

            }
            catch { }
        }
     
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((MainWindow)System.Windows.Application.Current.MainWindow).main_win.IsEnabled = true;
        }

        private void btnok_Click(object sender, RoutedEventArgs e)
        {
                // Close raises Window_Closing, which also re-enables main_win.
                Close();
                ((MainWindow)System.Windows.Application.Current.MainWindow).main_win.IsEnabled = true;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the shell open the URI with its default handler.
            Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
        }


    }
}
