/*
 * Shows progress counted in blocks, from zero to FlashBuffer.NO_OF_BLOCK, which is read once when
 * the window is built. Loading registers the window in GlobleClass.wn_pbar. Other threads then
 * advance it with Update_Progressbar and close it with Progressbar_close, both queued on the
 * window's dispatcher.
 */
using static IOFlasher.DB9;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace IOFlasher.UI
{
    /// <summary>
    /// Interaction logic for progressbar.xaml
    /// </summary>
    public partial class progressbar : Window 
    {
        public progressbar()
        {
            InitializeComponent();
            Pgbar.Minimum = 0;
            int size = (FlashBuffer.NO_OF_BLOCK);
            Pgbar.Maximum = size;
            Pgbar.Value = 0;
        }

     
        public void Update_Progressbar(int value )
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
            {
                // The value is taken as zero-based: index 0 shows 1, and NO_OF_BLOCK - 1 fills the
                // bar.
                Pgbar.Value = value+1;
            }));
        }

        public  void Progressbar_close()
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(1));
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
            {
                this.Close(); 
            }));            
        }

        private void win_pb_Loaded(object sender, RoutedEventArgs e)
        {
            GlobleClass.wn_pbar = this;  
        }
    }
}
