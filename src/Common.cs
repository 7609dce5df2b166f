/*
 * Builds signed login URLs, calls the authentication endpoint and reads the user id from the
 * returned redirect URL. It then records the signed-in user in application settings and LoginInfo
 * and starts or stops the alert listener. GetAuthUrl and GetAuthUrlAd feed CatapultLogin and
 * CatapultLoginAd, which return true only when the response URL carries a positive u query value.
 * CheckLogin restores the saved user, and OpenLoginForm uses it to choose between the home form
 * and the login form. WriteLog, called throughout, adds caller details and appends to a daily text
 * file, swallowing every error.
 */
using EMS.Repository;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace EMS
{
    public class GoogleAuthModel
    {
        public string sub { get; set; }
        public string name { get; set; }
        public string given_name { get; set; }
        public string family_name { get; set; }
        public string picture { get; set; }
        public string email { get; set; }
        public bool email_verified { get; set; }
        public string locale { get; set; }
        public string hd { get; set; }
    }

    public class CatapultLoginModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Deviceid { get; set; }
        public string Provider { get; set; }
    }
    public class CatapultLoginModelAd
    {
        public string User { get; set; }
        public string Domain { get; set; }
        public string Provider { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// Shape of the JSON body returned by the authentication endpoint; the login methods read Url
    /// for the user id, and CatapultLoginAd also reads Email.
    /// </summary>
    public class LoginResponseModel
    {
        public string Url { get; set; }
        public string Expiration { get; set; }
        public string Email { get; set; }
    }

    public class SoundResponseModel
    {
        public int id { get; set; }
        public int status { get; set; }
        public string PlayUrl { get; set; }
    }

    public static class Common
    {
        public static Alert AlertDetails { get; set; }


        /// <summary>
        /// The hash covers the raw parameter text plus a fixed suffix, while the URL sends the
        /// URL-encoded values. The receiving side has to hash the decoded values for the two to
        /// agree.
        /// </summary>
        public static string GetAuthUrl(string email, string password, string deviceid = "", string provider = "")
        {
            var unhashed = String.Format("email={0}&password={1}&deviceid={2}&provider={3}",
                email, password, deviceid, provider);

            var query = String.Format("email={0}&password={1}&deviceid={2}&provider={3}",
                HttpUtility.UrlEncode(email), HttpUtility.UrlEncode(password),
                HttpUtility.UrlEncode(deviceid), HttpUtility.UrlEncode(provider));

            var hashmaker = new SHA256Managed();
            var hashed = hashmaker.ComputeHash(Encoding.Default.GetBytes(unhashed + "&secret=YOUR_SHARED_SECRET"));

            // Each of the 32 SHA-256 bytes becomes two lowercase hex digits, giving a 64-character
            // string; for example, byte 0x0A is written as "0a".
            StringBuilder sb = new StringBuilder();
            foreach (var b in hashed)
                sb.Append(b.ToString("x2"));

            // The result has the form
            // AuthUrl?email=..&password=..&deviceid=..&provider=..&secret=<hex digest>, where the
            // digest is sent as the secret parameter.
            return Properties.Settings.Default.AuthUrl + "?" + query + "&secret=" + sb.ToString();
        }
        
        /// <summary>
        /// Returns true only when the request succeeds and the JSON holds an absolute Url whose u
        /// query value parses to a positive integer. GetResponseAsync throws on an error status,
        /// and a missing or relative Url also throws; each such exception is logged and yields
        /// false.
        /// </summary>
        public static async Task<bool> CatapultLogin(CatapultLoginModel model)
        {
            try
            {
                var requestUri = GetAuthUrl(model.Email, model.Password, model.Deviceid, model.Provider);
                Common.WriteLog("Provider:" + model.Provider);
                var request = (HttpWebRequest)WebRequest.Create(requestUri);

                request.Method = "GET";
                WebResponse userinfoResponse = await request.GetResponseAsync();
                using (StreamReader userinfoResponseReader = new StreamReader(userinfoResponse.GetResponseStream()))
                {
                    var response = await userinfoResponseReader.ReadToEndAsync();

                    var Response = JsonConvert.DeserializeObject<LoginResponseModel>(response);

                    Uri myUri = new Uri(Response.Url);
                    // If u is absent or not numeric, TryParse leaves Id at 0 and the login counts
                    // as failed: a Url ending "?u=42" gives true, while "?u=abc" gives false.
                    int.TryParse(HttpUtility.ParseQueryString(myUri.Query).Get("u"), out var Id);

                    return Id > 0;
                }
            }
            catch (Exception ex)
            {
                Common.WriteLog(ex.ToString());
            }

            return false;
        }


        //AD Code 
        public static string GetAuthUrlAd(string user, string domain, string provider = "")
        {

            // Uses the same signing scheme as GetAuthUrl, but for a user and domain pair. The
            // fixed deviceid literal appears identically in both the hashed text and the sent
            // text.
            var unhashed = String.Format("user={0}&domain={1}&deviceid=the_app_deviceid_for_push_notifications&provider={2}",
                user, domain, provider);
            var query = String.Format("user={0}&domain={1}&deviceid=the_app_deviceid_for_push_notifications&provider={2}",
                HttpUtility.UrlEncode(user), HttpUtility.UrlEncode(domain), HttpUtility.UrlEncode(provider));

            var hashmaker = new SHA256Managed();
            var hashed = hashmaker.ComputeHash(Encoding.Default.GetBytes(unhashed + "&secret=YOUR_SHARED_SECRET"));

            StringBuilder sb = new StringBuilder();
            foreach (var b in hashed)
                sb.Append(b.ToString("x2"));
            var URL = Properties.Settings.Default.AuthUrlAd + "?" + query + "&secret=" + sb.ToString();
            // The logged copy masks the digest as ***, while the returned URL keeps it.
            Common.WriteLog("Auth Url: " + Properties.Settings.Default.AuthUrlAd + "?" + query + "&secret=***");
            return URL;
        }
        /// <summary>
        /// Unlike CatapultLogin, this copies the response's Email into the caller's model and logs
        /// the whole response body. Once the response Url parses, model.Email holds the returned
        /// email whether or not the id turns out positive.
        /// </summary>
        public static async Task<bool> CatapultLoginAd(CatapultLoginModelAd model)
        {
            try
            {
                var requestUri = GetAuthUrlAd(model.User, model.Domain, model.Provider);
                Common.WriteLog("Provider:" + model.Provider);
                var request = (HttpWebRequest)WebRequest.Create(requestUri);

                request.Method = "GET";
                WebResponse userinfoResponse = await request.GetResponseAsync();
                using (StreamReader userinfoResponseReader = new StreamReader(userinfoResponse.GetResponseStream()))
                {
                    var response = await userinfoResponseReader.ReadToEndAsync();

                    var Response = JsonConvert.DeserializeObject<LoginResponseModel>(response);

                    Uri myUri = new Uri(Response.Url);
                    int.TryParse(HttpUtility.ParseQueryString(myUri.Query).Get("u"), out var Id);
                    model.Email = Response.Email;
                    Common.WriteLog("User Info Response:");
                    Common.WriteLog(response);

                    return Id > 0;
                }
            }
            catch (Exception ex)
            {
                Common.WriteLog(ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// Saves the email so CheckLogin can restore the session on a later start, sets the
        /// in-memory user, and only then starts the alert listener. LogOut undoes each of these
        /// steps.
        /// </summary>
        public static void LogIn(string email)
        {
            Properties.Settings.Default.UserName = email;
            Properties.Settings.Default.Save();

            LoginInfo.EmailID = email;

            AlertRepository.Instance.StartListener();
        }

        /// <summary>
        /// Clears both the saved user and the in-memory user, so CheckLogin returns false
        /// afterwards, then stops the alert listener.
        /// </summary>
        public static void LogOut()
        {
            Properties.Settings.Default.UserName = string.Empty;
            Properties.Settings.Default.Save();

            LoginInfo.EmailID = "";

            AlertRepository.Instance.StopListener();
        }

        /// <summary>
        /// A saved user name overrides LoginInfo.EmailID; an empty setting leaves the in-memory
        /// value as it is. A null setting is not equal to string.Empty, so it is copied over and
        /// the method returns false.
        /// </summary>
        public static bool CheckLogin()
        {
            if (Properties.Settings.Default.UserName != string.Empty)
            {
                LoginInfo.EmailID = Properties.Settings.Default.UserName;
            }
            return !string.IsNullOrEmpty(LoginInfo.EmailID);
        }

        /// <summary>
        /// Hides every open form except popups, then shows a new home form if a user is known and a
        /// new login form otherwise, returning the form it showed. Hidden forms stay open and are
        /// not disposed.
        /// </summary>
        public static Form OpenLoginForm()
        {
            foreach (Form frm in Application.OpenForms)
            {
                if (!(frm is Popup_Form))
                    frm.Hide();
            }
            if (Common.CheckLogin())
            {
                Home_Form home = new Home_Form(true);
                home.Show();
                return home;
            }
            else
            {

                LoginForm loginForm = new LoginForm();
                loginForm.Show();
                return loginForm;
            }
        }

        public static void CloseForm(string formName)
        {
            // Closing a form removes it from Application.OpenForms, and changing that collection
            // while enumerating it throws, so the forms are copied into a list first.
            List<Form> openForms = new List<Form>();

            foreach (Form form in Application.OpenForms)
                openForms.Add(form);

            // An unrecognised name closes nothing; a recognised name closes every open form of
            // that type.
            foreach (Form form in openForms)
            {
                if (formName == "Home_Form")
                {
                    if (form is Home_Form)
                        form.Close();
                }
                else if (formName == "LoginForm")
                {
                    if (form is LoginForm)
                        form.Close();
                }
                else if (formName == "Popup_Form")
                {
                    if (form is Popup_Form)
                        form.Close();
                }
                else if (formName == "Welcome_Form")
                {
                    if (form is Welcome_Form)
                        form.Close();
                }
            }
        }

        /// <summary>
        /// Builds one "Name:count; " entry per distinct form Name, in first-seen order. Two forms
        /// named Home_Form and one LoginForm give "Home_Form:2; LoginForm:1; ", and with no open
        /// forms the result is an empty string.
        /// </summary>
        public static string OpendFormSummery()
        {
            string str = "";
            var frmList = new List<KeyValuePair<string, int>>();
            foreach (Form frm in Application.OpenForms)
            {
                frmList.Add(new KeyValuePair<string, int>(frm.Name, 1));
            }


            var query = (from x in frmList
                         group x by x.Key into g
                         let count = g.Count()
                         select new KeyValuePair<string, int>(g.Key, count)).ToList();

            foreach (KeyValuePair<string, int> item in query)
            {
                str = str + item.Key + ":" + item.Value.ToString() + "; ";
            }

            return str;

        }

        /// <summary>
        /// The installer's uninstall step deletes the same application folder under this location.
        /// </summary>
        public static System.Environment.SpecialFolder ApplicationDataPath = Environment.SpecialFolder.ApplicationData;

        /// <summary>
        /// The caller attributes make the compiler supply the calling member, file and line, so
        /// callers pass only the message.
        /// </summary>
        public static void WriteLog(string value,
    [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
    [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
    [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                // If building the caller header fails, the failure is ignored and the message is
                // still written without the header.
                try
                {
                    string callerInfo = "-------------------------------------------------------------------------------------------------------" + Environment.NewLine;
                    string fname = Path.GetFileName(sourceFilePath);
                    if (!string.IsNullOrEmpty(fname))
                    {
                        callerInfo = callerInfo + "[FileName: " + fname + "]" + " => ";
                    }

                    if (sourceLineNumber > 0)
                    {
                        callerInfo = callerInfo + "[LineNumber: " + sourceLineNumber + "]" + " => ";
                    }

                    if (!string.IsNullOrEmpty(memberName))
                    {
                        callerInfo = callerInfo + "[MethodName: " + memberName + "]";
                    }

                    callerInfo += Environment.NewLine;

                    value = callerInfo + value;
                }
                catch (Exception)
                {
                }

                // While a debugger is attached, each message also goes to the console.
                if (Debugger.IsAttached)
                {
                    Console.WriteLine(value);
                }

                // Logs go to a Log folder inside the application's folder under ApplicationData;
                // the folder is created on first use.
                string log = Path.Combine(Environment.GetFolderPath(ApplicationDataPath), "NorlaLix", "Log");
                if (!string.IsNullOrEmpty(log))
                {
                    if (!Directory.Exists(log))
                        Directory.CreateDirectory(log);
                    // One file is used per day: the date's slashes become underscores, so the file
                    // name contains no path separators.
                    log = log + "/NorlaLix_Log_" + DateTime.Now.Date.ToString("MM/dd/yyyy").Replace('/', '_') + ".txt";
                    // The writer opens in append mode and closes after a single line, so each call
                    // reopens the file. Any I/O exception falls to the outer catch, and that
                    // message is not written.
                    TextWriter tsw = new StreamWriter(log, true);
                    tsw.WriteLine(DateTime.Now.ToString() + " : " + value + "\n");
                    tsw.Close();
                }
            }
            catch
            {
            }
        }

    }
}
