/*
 * Provides message-box helpers for the main window: a static information popup, and a close
 * routine that asks whether to save unsaved hex editor changes before clearing the editor, then
 * returns the user's choice so callers can stop on Cancel.
 */
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using Be.Windows.Forms;
using System.IO.IsolatedStorage;
using Newtonsoft.Json;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        public static void ShowMessage(string text)
        {
            MessageBox.Show(text, SoftwareName, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private MessageBoxResult CloseFile(HexBox hb)
        {
            // With no byte provider loaded there is nothing to close, so this returns OK without
            // cleanup.
            if (this.wpfhexbox0.ByteProvider == null) return MessageBoxResult.OK;

            try
            {
                if (this.wpfhexbox0.ByteProvider != null && this.wpfhexbox0.ByteProvider.HasChanges())
                {
                    // Yes saves and then cleans up, No cleans up without saving, and Cancel leaves
                    // the editor untouched.
                    MessageBoxResult s = MessageBox.Show("", MainWindow.SoftwareName, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

                    if (s == MessageBoxResult.Yes)
                    {
                        this.SaveFile(hb);
                        this.CleanUp(hb);
                    }
                    else if (s == MessageBoxResult.No)
                    {
                        this.CleanUp(hb);
                    }
                    else if (s == MessageBoxResult.Cancel)
                    {
                        return s;
                    }


                    return s;
                }
                else
                {
                    // An unchanged provider is cleared without prompting and reported as OK.
                    this.CleanUp(hb);
                    return MessageBoxResult.OK;
                }
            }
            finally
            {

            }
        }
    }
}
