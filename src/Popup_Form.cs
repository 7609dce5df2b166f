/*
 * Reads Common.AlertDetails in the constructor, so it must be set before the form is created.
 * Empty fields are left out of the summary, and the details box and link are hidden when empty.
 * The icon downloads in the background. The alarm loops from construction until FormClosed stops
 * it and disposes the player.
 */
using EMS.Repository;
using System;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace EMS
{
    /// <summary>
    /// Shows Common.AlertDetails and sounds the alarm until it is closed. The listener opens it
    /// with ShowDialog on the UI thread, and a later alert opens over it.
    /// </summary>
    public partial class Popup_Form : Form
    {
        /// <summary>
        /// Created in the constructor and released in Popup_Form_FormClosed; PlayLooping returns at
        /// once and the sound keeps going until Stop.
        /// </summary>
        private SoundPlayer player;

        public Popup_Form()
        {
            InitializeComponent();
            lblTitle.Font = FontManager.Oswald_Bold(18F);
            lblInfo.Font = txtDetails.Font = lnkUrl.Font = FontManager.Oswald_Regular(10F);

            Alert alert = Common.AlertDetails;
            lblTitle.Text = alert.alertTitle;
            // Example: category "Fire", empty sub-category, type "Drill" and every other field
            // empty gives the two lines "Category: Fire" and "Type: Drill", each ending in a
            // newline.
            lblInfo.Text = Line("Category", Join(" / ", alert.alertCategory, alert.alertSubCategory))
                + Line("Type", alert.alertType)
                + Line("Directive", alert.alertDirective)
                + Line("When", Join(" ", alert.alertDate, alert.alertTime, alert.alertTimezone))
                + Line("District", alert.alertDistrict)
                + Line("Site", alert.alertSite)
                + Line("Location", alert.alertLocation);
            txtDetails.Text = alert.alertDetails;
            txtDetails.Visible = !string.IsNullOrEmpty(alert.alertDetails);
            lnkUrl.Text = alert.alertUrl;
            lnkUrl.Visible = !string.IsNullOrEmpty(alert.alertUrl);
            if (alert.alertIcon && !string.IsNullOrEmpty(alert.alertIconurl))
            {
                picIcon.LoadAsync(alert.alertIconurl);
            }

            player = new SoundPlayer(Properties.Resources.emergency_alarm);
            player.PlayLooping();
        }

        /// <summary>
        /// Null and empty values are dropped before joining, so no separator is left dangling: ("",
        /// "10:00", "UTC") gives "10:00 UTC", and all empty gives an empty string, which Line then
        /// leaves out.
        /// </summary>
        private static string Join(string separator, params string[] values)
        {
            return string.Join(separator, values.Where(value => !string.IsNullOrEmpty(value)));
        }

        private static string Line(string label, string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : label + ": " + value + Environment.NewLine;
        }

        private void picIcon_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The box is visible from the designer, so a failed or cancelled download hides it,
            // and a successful one leaves it shown.
            picIcon.Visible = e.Error == null && !e.Cancelled;
        }

        private void lnkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands the link text to the shell, which opens it with whatever handler is registered
            // for it.
            Process.Start(lnkUrl.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Popup_Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            player.Stop();
            player.Dispose();
        }
    }
}
