/*
 * Dialog that stores "F" in unitallType when Uninstall is clicked with the full option checked,
 * and "P" otherwise.
 */
using System;
using System.Windows.Forms;

namespace EZIWinUnintall
{
    public partial class UninstallForm : Form
    {
        public string unitallType;

        public UninstallForm()
        {
            InitializeComponent();
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
            unitallType = rbFull.Checked ? "F" : "P";
        }
    }
}
