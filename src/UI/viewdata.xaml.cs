/*
 * A user control that loads its XAML layout when constructed and then passes a value to
 * ShowViewModelDialog, which reads the runtime type name of the object it receives.
 */
using IOFlasher.Control;
using System;
using System.Windows;
using System.Windows.Controls;

namespace IOFlasher.UI
{
    /// <summary>
    /// viewdata.xaml 的交互逻辑
    /// </summary>
    public partial class ViewData : UserControl
    {
        public ViewData()//界面显示构造
        {
            InitializeComponent();
            ShowViewModelDialog(ok);
        }


        public void ShowViewModelDialog(Object viewModel)//显示数据界面
        {

          

            FrameworkElement element = null;
            String s = viewModel.GetType().Name;
        }
    }
}
