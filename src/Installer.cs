using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.IO;
// For Execution of the file
using System.Diagnostics;

using _840HXL_Controller;

namespace _840HXL_Controller
{
    /// <summary>
    /// Installer class.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Installer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called after the installation script for the assembly has executed.
        /// Start the application after installation is complete.
        /// </summary>
        /// <remarks>
        /// The <paramref name="savedState"/> argument contains a bunch of key-value pairs describing the status of the installation.
        /// </remarks>
        public override void Commit(IDictionary savedState)
        {
            // The base commit runs first, so the installer's own commit work is complete before
            // anything is launched.
            base.Commit(savedState);

            // The working directory is set to the install folder because the started process
            // inherits it, and relative paths there (such as the log file path) resolve against
            // it.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            // The executable must sit next to this assembly; if it is missing, Process.Start
            // throws out of Commit.
            Process.Start(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ObteRa.exe"));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is owned here; base.Dispose always runs after it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container(); // This method, we must have.
        }
        #endregion
    }
}
