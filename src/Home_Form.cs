/*
 * Shows the signed-in email, read once when the form is built; Logout signs out through
 * Common.LogOut and then calls Common.OpenLoginForm, the same call LoginForm makes after a
 * sign-in.
 */
using System;
using System.Windows.Forms;

namespace EMS
{
    public partial class Home_Form : Form
    {
        public Home_Form(bool loggedIn)
        {
            InitializeComponent();
            lblTitle.Font = FontManager.Oswald_Bold(20F);
            lblUser.Font = lblInfo.Font = FontManager.Oswald_Regular(10F);
            lblUser.Text = "Signed in as " + LoginInfo.EmailID;
        }

        private void btnLogout_Click(object sender, EventArgs e)
        {
            Common.LogOut();
            Common.OpenLoginForm();
        }
    }
}
