/*
 * Runs an interactive uninstall: a confirmation dialog comes first, and Cancel there ends the
 * program with nothing changed. When the form's unitallType is "F", the code asks to end any
 * running EZIWinApp processes. It then backs up the newest local database into Documents, starts
 * the ClickOnce removal through rundll32, and answers the removal's confirmation dialog with
 * simulated keys. Unless the user cancels along the way, msiexec is then started to remove the MSI
 * product with a reduced UI.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace EZIWinUnintall
{
    static class Program
    {
        [DllImport("User32.dll")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool BringWindowToTop(IntPtr hWnd);

        [STAThread]
        static void Main()
        {
            UninstallForm form = new UninstallForm();
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                return;
            }
            string systemDirectory = System.Environment.SystemDirectory;
            if (form.unitallType == "F")
            {
                //kill EZWin main process
                foreach (Process p in Process.GetProcessesByName("EZIWinApp"))
                {
                    if (p.ProcessName == "EZIWinApp")
                    {
                        DialogResult resultProcess = MessageBox.Show("EZwin is still runing, click Retry to close it.",
                                        "Uninstall eziWin", MessageBoxButtons.RetryCancel,
                                         MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (resultProcess == DialogResult.Retry)
                        {
                            p.Kill();
                            // WaitForExit blocks until the process has ended, so the backup below
                            // only runs once it is gone.
                            p.WaitForExit();

                        }
                        else
                        {
                            return;
                        }
                    }
                }
                // Any exception here is swallowed, including the one BackupDB rethrows after its
                // error message. It skips the ClickOnce removal and the dialog response, but the
                // msiexec call below still runs.
                try
                {
                    //backup
                    BackupDB();
                    //uninstall EZWin
                    System.Diagnostics.Process.Start(systemDirectory + "//rundll32.exe",
                        "dfshim.dll,ShArpMaintain EZIWinApp.application, Culture=neutral, PublicKeyToken=2f02649407ace6ec, processorArchitecture=msil");

                    // This has to come after Process.Start, because it polls for the window that
                    // the removal opens.
                    RespondToClickOnceRemovalDialog();

                    Thread.Sleep(2000); //wait for a moment
                }
                catch
                {

                }
            }
            System.Diagnostics.Process.Start(systemDirectory + "//msiexec.exe",
                  "/x {6FDCCE66-134C-483C-9E78-307658F4C5B8} /qr");
        }

        private static void RespondToClickOnceRemovalDialog()
        {
            IntPtr handle1 = IntPtr.Zero;
            IntPtr handle2 = IntPtr.Zero;
            // Polls 60 times at 500 ms, so for up to 30 seconds, and stops at the first poll where
            // either titled window exists. If neither appears, no keys are sent.
            for (int i = 0; i < 60; i++) //give it 30 seconds to show up.
            {
                //try to respond to dialog if visible.

                Thread.Sleep(TimeSpan.FromMilliseconds(500));

                //first window (WindowsXP)
                handle1 = FindWindow(null, "ezWin Maintenance");

                //second window (Windows 7 / Vista)
                handle2 = FindWindow(null, "Maintenance Issue");

                if (handle1 != IntPtr.Zero || handle2 != IntPtr.Zero)
                {
                    break;
                }

            }
            // The first title wins when both are found. Its dialog gets Shift+Tab, moving focus
            // back one control, before Enter, while the other title gets Enter alone.
            if (handle1 != IntPtr.Zero)
            {
                SetForegroundWindow(handle1);
                SendKeys.SendWait("+{TAB}");
                SendKeys.SendWait("{ENTER}");
                SendKeys.Flush();

            }
            else if(handle2 != IntPtr.Zero)
            {
                SetForegroundWindow(handle2);
                SendKeys.SendWait("{ENTER}");
                SendKeys.Flush();
            }

        }

        /// <summary>
        /// Back up the current local database.
        /// 6/23/18
        /// </summary>
        public static void BackupDB()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Apps\\2.0\\";
            // Returns silently, with no backup, when the local Apps\2.0 folder is missing.
            if (!Directory.Exists(dir))
                return;

            var dataDir = dir + "Data\\";
            if (Directory.Exists(dataDir))
            {
                System.IO.DirectoryInfo d = new DirectoryInfo(dataDir);
                // Searches all subfolders, and the loop keeps the copy with the latest
                // LastWriteTime. Because the comparison is strict, the first file found stays when
                // times are equal.
                FileInfo[] Files = d.GetFiles("eziMobileDb.sdf", System.IO.SearchOption.AllDirectories); //Getting data files from the subdirectory
                System.IO.FileInfo newestFile = null;
                DateTime lsDate = DateTime.MinValue;
                //find most recent write date
                for (int i = 0; i < Files.Length; i++)
                {
                    if (Files[i].LastWriteTime > lsDate)
                    {
                        newestFile = Files[i];
                        lsDate = Files[i].LastWriteTime;
                    }

                }
                if (newestFile != null)
                {
                    try
                    {
                        string docpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        string fileName = docpath + "\\ezWinBackup\\{0}_Uninstall_ezWin.db";
                        // The {0} placeholder gets today's date as yyyyMMdd. Since File.Copy below
                        // overwrites, repeated uninstalls on one day keep only the last copy.
                        fileName = string.Format(fileName, DateTime.Today.ToString("yyyyMMdd"));
                        string newDir = new FileInfo(fileName).Directory.FullName;
                        if (!Directory.Exists(newDir))
                        {
                            Directory.CreateDirectory(newDir);
                        }

                        File.Copy(newestFile.FullName, fileName, true);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The database could not be backed up, so eziWin and its database are kept.\n" + ex.Message,
                                        "Uninstall eziWin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Rethrows so the caller's catch stops the ClickOnce removal after the
                        // user has seen the error.
                        throw;
                    }
                }
            }
        }
    }
}
