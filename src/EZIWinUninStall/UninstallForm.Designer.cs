namespace EZIWinUnintall
{
    partial class UninstallForm
    {
        private void InitializeComponent()
        {
            this.rbFull = new System.Windows.Forms.RadioButton();
            this.rbPartial = new System.Windows.Forms.RadioButton();
            this.btnUninstall = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // rbFull
            //
            this.rbFull.Checked = true;
            this.rbFull.Location = new System.Drawing.Point(12, 12);
            this.rbFull.Name = "rbFull";
            this.rbFull.Size = new System.Drawing.Size(360, 34);
            this.rbFull.TabStop = true;
            this.rbFull.Text = "Full uninstall: close eziWin, back up its database and remove the application";
            //
            // rbPartial
            //
            this.rbPartial.Location = new System.Drawing.Point(12, 52);
            this.rbPartial.Name = "rbPartial";
            this.rbPartial.Size = new System.Drawing.Size(360, 24);
            this.rbPartial.Text = "Remove the setup package only";
            //
            // btnUninstall
            //
            this.btnUninstall.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUninstall.Location = new System.Drawing.Point(216, 88);
            this.btnUninstall.Name = "btnUninstall";
            this.btnUninstall.Size = new System.Drawing.Size(75, 23);
            this.btnUninstall.Text = "Uninstall";
            this.btnUninstall.Click += new System.EventHandler(this.btnUninstall_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            //
            // UninstallForm
            //
            this.AcceptButton = this.btnUninstall;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 123);
            this.Controls.Add(this.rbFull);
            this.Controls.Add(this.rbPartial);
            this.Controls.Add(this.btnUninstall);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UninstallForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Uninstall eziWin";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton rbFull;
        private System.Windows.Forms.RadioButton rbPartial;
        private System.Windows.Forms.Button btnUninstall;
        private System.Windows.Forms.Button btnCancel;
    }
}
