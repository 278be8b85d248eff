/*
 * Runs only when no other process has the same process name, then shows a login dialog whose
 * closing handler checks the entered credentials. A correct login opens the shared main window
 * modally from inside that handler. A wrong one opens a fresh login dialog, and cancelling ends
 * the program. Closing the main window saves its data through the window's sys object.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace PELVORIO.Boundary
{
    // Main class for GUI
    class SubMain
    {
        /// <summary>
        /// Created in Main before the login dialog appears, so LoginSuccessful and the closing
        /// handler can reach it later.
        /// </summary>
        internal static MainWindow mainForm;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// 
        [STAThread]
        static void Main()
        {
            // Make sure program is only run as one instance
            if (IsOneInstance())
            {
                mainForm = new MainWindow();
                InputForm loginForm = new InputForm("login");
                loginForm.FormClosing += validateLogin;
                // Blocks until the whole login sequence ends; because the main window is shown
                // from the closing handler, Main returns only after that window closes too.
                loginForm.ShowDialog();
            }
        }

        // This method returns true when the program is running with one instance.
        public static bool IsOneInstance()
        {
            System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] allProcs = System.Diagnostics.Process.GetProcesses();
            foreach (System.Diagnostics.Process proc in allProcs)
            {
                if (thisProc.Id != proc.Id)
                {
                    // Any other process with the same name counts as a second instance, even one
                    // started from a different executable of that name.
                    if (thisProc.ProcessName == proc.ProcessName) return false;
                }
            }
            return true;
        }

        // Checks if the teacher has entered the correct password. 
        // The program checks for one username/password pair, the settings LoginUser and LoginPassword
        // of PELVORIO.exe.config.
        internal static void validateLogin(object sender, System.ComponentModel.CancelEventArgs e)
        {
            InputForm loginForm = (InputForm)sender;
            // Cancelling returns without opening anything, so the dialog closes and Main finishes.
            if (loginForm.DialogResult == DialogResult.Cancel) return;
            if (loginForm.inputTextBox.Text.Equals(ConfigurationManager.AppSettings["LoginUser"])
                && loginForm.passwordBox.Text.Equals(ConfigurationManager.AppSettings["LoginPassword"]))
            {
                loginForm.Hide();
                LoginSuccessful();
            }
            else
            {
                loginForm.Hide();
                MessageBox.Show("Incorrect Username/Password. Please try again.");
                InputForm newLoginForm;
                newLoginForm = new InputForm("login");
                newLoginForm.FormClosing += validateLogin;
                // Each failed attempt opens a new modal login dialog nested inside this handler,
                // so the handlers unwind only once a later attempt succeeds or is cancelled.
                newLoginForm.ShowDialog();
            }
        }

        // If teacher enters the correct password in login form, the main form will display.
        internal static void LoginSuccessful()
        {
            mainForm.FormClosing += mainForm_FormClosing;
            mainForm.ShowDialog();
        }

        // When the mainForm is closed, it will save the student-subject matrix
        private static void mainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            ((MainWindow)sender).sys.SaveSystem();
        }

    } // End class SubMain

} // End namespace PELVORIO.Boundary
