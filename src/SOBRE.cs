/*
 * About box: its title, version label and OK text come from I18n, the version number from
 * Application.ProductVersion, and OK closes the form.
 */
using AGK_Translation_Loader;
using System;
using System.Windows.Forms;

namespace AgroCAD_ABOUT
{
    public partial class SOBRE : Form
    {
        public SOBRE()
        {
            InitializeComponent();

            Text = I18n.TXT("@SOBRE_TITULO");
            lbVersao.Text = I18n.TXT("@VERSAO") + ": " + Application.ProductVersion;
            btnOk.Text = I18n.TXT("@BT_OK");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
