/*
 * These tests check sign-in through Common and LoginForm against the HTTP service that the shared
 * collection's fixture sets in the AuthUrl settings. They cover password checks, filling in the
 * email from a user and domain, keeping a login in saved settings until logout, and a form that
 * sends nothing when the password is empty.
 */
using EMS;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace NorlaLix.Tests
{
    [Collection("NorlaLix")]
    public class SignInTests
    {
        [Fact]
        public async Task CatapultLoginAcceptsOnlyTheRightPassword()
        {
            Assert.True(await Common.CatapultLogin(new CatapultLoginModel { Email = "alex@norlalix.example", Password = "alarm-2026" }));
            // A wrong password gives false instead of throwing.
            Assert.False(await Common.CatapultLogin(new CatapultLoginModel { Email = "alex@norlalix.example", Password = "wrong" }));
        }

        [Fact]
        public async Task CatapultLoginAdFillsTheEmail()
        {
            var model = new CatapultLoginModelAd { User = "alex", Domain = "NORLALIX" };

            Assert.True(await Common.CatapultLoginAd(model));
            // The model had no Email before the call, so the value comes from the sign-in reply.
            Assert.Equal("alex@norlalix.example", model.Email);
        }

        [Fact]
        public void LogInIsRememberedUntilLogOut()
        {
            try
            {
                Common.LogIn("sam@norlalix.example");
                // Clearing the in-memory email forces CheckLogin to restore it from saved
                // settings.
                LoginInfo.EmailID = null;

                // A fresh Settings instance reads back the saved value, which shows that LogIn
                // stored it.
                Assert.Equal("sam@norlalix.example", new EMS.Properties.Settings().UserName);
                Assert.True(Common.CheckLogin());
                Assert.Equal("sam@norlalix.example", LoginInfo.EmailID);
            }
            finally
            {
                // Logging out in finally keeps later tests in the shared collection from starting
                // signed in.
                Common.LogOut();
            }
            Assert.Equal("", new EMS.Properties.Settings().UserName);
            Assert.False(Common.CheckLogin());
        }

        [Fact]
        public void LoginFormSendsNoRequestForAnEmptyPassword()
        {
            // Port 0 lets the system choose a free port. Nothing accepts connections on it, so any
            // request shows up as a pending connection.
            var service = new TcpListener(IPAddress.Loopback, 0);
            service.Start();
            // The original URL is restored in finally because the settings are shared with other
            // tests.
            object authUrl = EMS.Properties.Settings.Default["AuthUrl"];
            EMS.Properties.Settings.Default["AuthUrl"] = "http://127.0.0.1:" + ((IPEndPoint)service.LocalEndpoint).Port + "/app/api/auth";
            try
            {
                using (var form = new LoginForm())
                {
                    form.Show();
                    form.Controls["txtEmail"].Text = "alex@norlalix.example";
                    ((Button)form.Controls["btnLogin"]).PerformClick();
                    // The pause gives any asynchronous request time to connect before the check
                    // runs.
                    Thread.Sleep(500);

                    Assert.False(service.Pending());
                    // Only the email is filled in and the password is left empty.
                    Assert.Equal("Please enter your email and your password.", form.Controls["lblMessage"].Text);
                }
            }
            finally
            {
                EMS.Properties.Settings.Default["AuthUrl"] = authUrl;
                service.Stop();
            }
        }
    }
}
