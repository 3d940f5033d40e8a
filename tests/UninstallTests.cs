/*
 * Tests for the uninstall dialog and for Program.BackupDB, with parallel runs turned off because
 * the backup tests share folders and a backup file on disk. The dialog test opens real modal forms
 * and clicks their controls, then reads the stored choice. The backup test writes two database
 * files with different write times and expects the newer one in today's backup file, then removes
 * the folders and that file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EZIWinUnintall;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EZIWinUninStall.Tests
{
    public class UninstallFormTests
    {
        /// <summary>
        /// The clicks run in the Shown handler because ShowDialog blocks until the form closes; the
        /// clicked button's DialogResult closes the dialog and becomes the return value.
        /// </summary>
        private static DialogResult Choose(UninstallForm form, string radioButton, string button)
        {
            form.Shown += (sender, e) =>
            {
                if (radioButton != null)
                {
                    ((RadioButton)form.Controls[radioButton]).PerformClick();
                }
                ((Button)form.Controls[button]).PerformClick();
            };
            return form.ShowDialog();
        }

        [Fact]
        public void DialogGivesTheChosenUninstall()
        {
            UninstallForm full = new UninstallForm();
            Assert.Equal(DialogResult.OK, Choose(full, null, "btnUninstall"));
            Assert.Equal("F", full.unitallType);

            UninstallForm partial = new UninstallForm();
            Assert.Equal(DialogResult.OK, Choose(partial, "rbPartial", "btnUninstall"));
            Assert.NotEqual("F", partial.unitallType);

            Assert.Equal(DialogResult.Cancel, Choose(new UninstallForm(), null, "btnCancel"));
        }
    }

    public class BackupDBTests
    {
        private static readonly string AppsDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Apps\\2.0\\";
        /// <summary>
        /// The backup file name starts with today's date in yyyyMMdd form and ends with
        /// _Uninstall_ezWin.db.
        /// </summary>
        private static readonly string BackupFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
            + "\\ezWinBackup\\" + DateTime.Today.ToString("yyyyMMdd") + "_Uninstall_ezWin.db";

        [Fact]
        public void NewestDatabaseIsCopied()
        {
            string dataDir = AppsDir + "Data\\";
            Directory.CreateDirectory(AppsDir);
            Directory.CreateDirectory(Path.Combine(dataDir, "sub"));
            string older = Path.Combine(dataDir, "eziMobileDb.sdf");
            string newer = Path.Combine(dataDir, "sub", "eziMobileDb.sdf");
            File.WriteAllText(older, "older");
            File.WriteAllText(newer, "newer");
            // The nested file gets the later write time, so reading "newer" back shows that the
            // choice went by write time rather than by folder depth.
            File.SetLastWriteTime(older, DateTime.Now.AddDays(-2));
            File.SetLastWriteTime(newer, DateTime.Now.AddDays(-1));
            try
            {
                Program.BackupDB();
                Assert.Equal("newer", File.ReadAllText(BackupFile));

                // FileShare.None locks the newer file so the second backup must throw, while the
                // timer closes the first open form every 500 ms so no form left open during the
                // call stalls the test.
                using (new FileStream(newer, FileMode.Open, FileAccess.Read, FileShare.None))
                using (Timer closeMessage = new Timer { Interval = 500, Enabled = true })
                {
                    closeMessage.Tick += (sender, e) => Application.OpenForms[0].Close();
                    Assert.Throws<IOException>(() => Program.BackupDB());
                }
            }
            finally
            {
                Directory.Delete(AppsDir, true);
                Directory.Delete(dataDir, true);
                File.Delete(BackupFile);
            }
        }

        [Fact]
        public void NoAppsFolderWritesNothing()
        {
            Program.BackupDB();
            Assert.False(File.Exists(BackupFile));
        }
    }
}
