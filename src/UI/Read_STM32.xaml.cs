/*
 * Shows configuration read from an STM32 device in a data grid bound to a newly built
 * DataGridViewModel. Loading registers the window in GlobleClass.readStm32 so other code can call
 * DataGrid_Update. Closing clears Config_Model.Read_Config_Buff.
 */
using static IOFlasher.DB9;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace IOFlasher.UI
{
    /// <summary>
    /// Interaction logic for Read_STM32.xaml
    /// </summary>
    public partial class Read_STM32 : Window
    {
        public Read_STM32()
        {
            InitializeComponent();
            update_Data_Grid();
        }
        public void update_Data_Grid()
        {
            dgSTM32.DataContext = new DataGridViewModel();                
        }

        private void Window_Closed_1(object sender, EventArgs e)
        {
            IOFlasher.Config_Model.Read_Config_Buff.Clear();
        }
        /// <summary>
        /// Can be called from a non-UI thread. The caller sleeps about a millisecond, then the
        /// rebinding is queued on the window's dispatcher and runs later.
        /// </summary>
        public void DataGrid_Update()
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
            {
                // Code to Update UI bound to View Model
                dgSTM32.DataContext = new DataGridViewModel();                
            }));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GlobleClass.readStm32 = this;  
        }
    }
}
