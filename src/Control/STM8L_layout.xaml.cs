using System.Windows;
using System.Windows.Controls;

namespace IOFlasher.Control
{
    /// <summary>
    /// Interaction logic for STM8L_Layout.xaml
    /// </summary>
    public partial class STM8L_layout : UserControl
    {
        /// <summary>
        /// The layout has no logic of its own; everything comes from the XAML.
        /// </summary>
        public STM8L_layout()
        {
            InitializeComponent();
        }

    }
}
