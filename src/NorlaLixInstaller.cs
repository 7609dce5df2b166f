/*
 * Hooks into setup. After commit it launches the installed executable from the target directory.
 * On uninstall it deletes the install-state file and the application's data folder, logging rather
 * than failing if that folder cannot be removed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;

namespace EMS
{
    [RunInstaller(true)]
    public class NorlaLixInstaller : Installer
    {
        public NorlaLixInstaller()
        {
            InitializeComponent();
        }

        public override async void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // TARGETDIR must end with a path separator, because the executable name is appended to
            // it directly.
            Process.Start(this.Context.Parameters["TARGETDIR"].ToString() + "NorlaLix.exe");
            base.Dispose();
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);


            // File.Delete does not throw for a missing file, but this call sits outside the try,
            // so other I/O errors here end the uninstall step.
            File.Delete(this.Context.Parameters["TARGETDIR"].ToString() + "NorlaLix.InstallState");
            try
            {
                string folderPath = Path.Combine(Environment.GetFolderPath(Common.ApplicationDataPath), "NorlaLix");
                // The recursive delete also removes the Log folder that WriteLog writes beneath
                // this folder.
                Directory.Delete(folderPath, true);
            }
            catch (Exception ex)
            {
                Common.WriteLog(ex.ToString());
            }
            base.Dispose();
        }
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
