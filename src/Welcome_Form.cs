/*
 * Acts as a splash screen. When first shown, it starts a three-second timer. On the first tick it
 * stops the timer, hides itself and opens a new LoginForm. The form is hidden, not closed, so it
 * stays alive behind the login form.
 */
using System;
using System.Windows.Forms;

namespace EMS
{
    public partial class Welcome_Form : Form
    {

        private System.Windows.Forms.Timer tmr;

        public Welcome_Form()
        {
            InitializeComponent();
        }

        private void Welcome_Form_Shown(object sender, EventArgs e)
        {
            tmr = new System.Windows.Forms.Timer();
            tmr.Interval = 3000;
            tmr.Start();
            // The handler is attached after Start, but ticks arrive only through the message loop
            // after this method returns, so the first tick is still handled.
            tmr.Tick += tmr_Tick;
        }
        private void tmr_Tick(object sender, EventArgs e)
        {
            // Stopped first so the hide-and-login step runs once.
            tmr.Stop();
            this.Hide();
            LoginForm l = new LoginForm();
            l.Show();
        }

        private void Welcome_Form_Activated(object sender, EventArgs e)
        {
            // Each activation shows the form and restores it from a minimized or maximized state.
            this.Show();
            this.WindowState = FormWindowState.Normal;

        }

        private void Welcome_Form_Load(object sender, EventArgs e)
        {

        }

       
    }
}
