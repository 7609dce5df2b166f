/*
 * Takes either an email and password or the current Windows account and passes it to a Common
 * sign-in call through SignIn. SignIn turns both buttons off while that call runs. On success it
 * records the email with Common.LogIn and then calls Common.OpenLoginForm; on failure it shows an
 * error and clears the password.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EMS
{
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();
            lblTitle.Font = FontManager.Oswald_Bold(20F);
            lblEmail.Font = lblPassword.Font = lblMessage.Font = FontManager.Oswald_Regular(10F);
        }

        private async void btnLogin_Click(object sender, EventArgs e)
        {
            // The email is trimmed for this check and for the model, but the password is used
            // exactly as typed, so spaces in it count.
            if (txtEmail.Text.Trim() == string.Empty || txtPassword.Text == string.Empty)
            {
                lblMessage.Text = "Please enter your email and your password.";
                return;
            }

            var model = new CatapultLoginModel { Email = txtEmail.Text.Trim(), Password = txtPassword.Text };
            await SignIn(() => Common.CatapultLogin(model), () => model.Email);
        }

        private async void btnWindowsLogin_Click(object sender, EventArgs e)
        {
            // No input is checked here; the account and domain names come from the Windows session
            // running the program.
            var model = new CatapultLoginModelAd { User = Environment.UserName, Domain = Environment.UserDomainName };
            await SignIn(() => Common.CatapultLoginAd(model), () => model.Email);
        }

        /// <summary>
        /// The email is read after the sign-in, since the Windows sign-in learns it from the answer.
        /// </summary>
        private async Task SignIn(Func<Task<bool>> login, Func<string> email)
        {
            lblMessage.Text = "Signing in...";
            // Both buttons stay off during the await, so a second click cannot start another
            // sign-in while one is running.
            btnLogin.Enabled = btnWindowsLogin.Enabled = false;
            bool signedIn = await login();
            btnLogin.Enabled = btnWindowsLogin.Enabled = true;

            if (signedIn)
            {
                lblMessage.Text = string.Empty;
                Common.LogIn(email());
                Common.OpenLoginForm();
            }
            else
            {
                lblMessage.Text = "Sign-in failed. Please check your details and try again.";
                txtPassword.Clear();
            }
        }
    }
}
