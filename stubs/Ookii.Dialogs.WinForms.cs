// Stand-in for Ookii.Dialogs.WinForms: only the folder dialog the program calls, handing on to Windows Forms' own FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.WinForms
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; }
        public bool ShowNewFolderButton { get; set; }
        /// <summary>
        /// Nothing reads this in this stub, unlike Ookii, which then shows Description as the
        /// dialog's title.
        /// </summary>
        public bool UseDescriptionForTitle { get; set; }
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { Description = Description, ShowNewFolderButton = ShowNewFolderButton })
            {
                if (!string.IsNullOrEmpty(SelectedPath)) dlg.SelectedPath = SelectedPath;
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK) SelectedPath = dlg.SelectedPath;
                return result;
            }
        }
    }
}
