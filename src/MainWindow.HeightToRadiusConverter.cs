/*
 * Defines a value converter that halves a numeric input, plus two static flags on MainWindow.
 * Binding a control's Height through HeightToRadiusConverter gives half that height, so a height
 * of 40 yields 20.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static bool logEnable = true;

        private static bool _isConfirmed = false;
    }

    public class HeightToRadiusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed double, so an int or string value throws
            // InvalidCastException here.
            double height = (double)value;
            return height / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new NotImplementedException();
        }
    }
}
