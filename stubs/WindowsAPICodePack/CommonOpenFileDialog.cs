// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog and CommonFileDialogResult
// of the Windows API Code Pack: only what UI/wnNew.xaml.cs calls, picking a folder through WinForms.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel,
    }

    /// <summary>
    /// Its one caller sets IsFolderPicker, so only folders are picked; FileName holds the chosen
    /// folder after Ok.
    /// </summary>
    public class CommonOpenFileDialog
    {
        public string InitialDirectory { get; set; }
        public bool IsFolderPicker { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.InitialDirectory = InitialDirectory;
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return CommonFileDialogResult.Cancel;
                FileName = dialog.SelectedPath;
            }
            return CommonFileDialogResult.Ok;
        }
    }
}
