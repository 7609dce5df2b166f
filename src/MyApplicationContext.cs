using EMS.Repository;
using System;
using System.Windows.Forms;

namespace EMS
{
    /// <summary>
    /// Runs the program from the tray: a remembered user goes straight to the Home form with the
    /// listener running, anyone else sees the splash and then the login form.
    /// </summary>
    public class MyApplicationContext : ApplicationContext
    {
        private NotifyIcon trayIcon;

        public MyApplicationContext()
        {
            FontManager.InitializeFonts();

            trayIcon = new NotifyIcon
            {
                Icon = Properties.Resources.TrayIcon,
                Text = "NorlaLix",
                ContextMenuStrip = new ContextMenuStrip(),
                Visible = true
            };
            trayIcon.ContextMenuStrip.Items.Add("Open", null, Open_Click);
            trayIcon.ContextMenuStrip.Items.Add("Exit", null, Exit_Click);
            trayIcon.DoubleClick += Open_Click;

            if (Common.CheckLogin())
            {
                AlertRepository.Instance.StartListener();
                Common.OpenLoginForm();
            }
            else
            {
                new Welcome_Form().Show();
            }
        }

        private void Open_Click(object sender, EventArgs e)
        {
            Common.OpenLoginForm();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            trayIcon.Visible = false;
            Application.Exit();
        }
    }
}
