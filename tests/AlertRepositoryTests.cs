/*
 * These tests exercise the shared AlertRepository singleton: alerts are added, read back by Id and
 * by listing, updated, deleted and queried by exact title. The last test checks the listener,
 * which should show a Popup_Form only for alerts sent to the signed-in email. It runs a separate
 * STA thread with its own synchronization context and message loop, starts the listener there,
 * adds alerts from the test thread and polls the open forms for popups. Cleanup closes popups on
 * their own thread, stops the listener, clears the email and ends that thread's loop.
 */
using EMS;
using EMS.Repository;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NorlaLix.Tests
{
    [Collection("NorlaLix")]
    public class AlertRepositoryTests
    {
        /// <summary>
        /// The default recipient is never the signed-in email used by the listener test, so alerts
        /// built without a recipient produce no popup there.
        /// </summary>
        private static Alert NewAlert(string title, string recipient = "someone@norlalix.example")
        {
            return new Alert { alertTitle = title, alertCategory = "Safety", alertRecipients = new[] { recipient } };
        }

        [Fact]
        public void AddedAlertIsReadBackByGetAndGetAll()
        {
            Alert added = AlertRepository.Instance.Add(NewAlert("Fire drill"));

            // Get takes an Alert that carries only the Id as its lookup key.
            Alert read = AlertRepository.Instance.Get(new Alert { Id = added.Id });
            Assert.Equal("Fire drill", read.alertTitle);
            Assert.Equal(new[] { "someone@norlalix.example" }, read.alertRecipients);
            Assert.Contains(AlertRepository.Instance.GetAll(), alert => alert.Id == added.Id && alert.alertTitle == "Fire drill");
        }

        [Fact]
        public void UpdateChangesTheStoredAlert()
        {
            Alert alert = AlertRepository.Instance.Add(NewAlert("Flood warning"));
            alert.alertTitle = "Flood warning lifted";

            // The object returned by Add already holds the Id assigned by the store, so the edited
            // copy can be sent straight to Update.
            Assert.True(AlertRepository.Instance.Update(alert));

            Alert read = AlertRepository.Instance.Get(new Alert { Id = alert.Id });
            Assert.Equal("Flood warning lifted", read.alertTitle);
            // The category is checked too, to show that the fields left unchanged survive the
            // update.
            Assert.Equal("Safety", read.alertCategory);
        }

        [Fact]
        public void DeletedAlertIsGone()
        {
            Alert alert = AlertRepository.Instance.Add(NewAlert("Gas leak"));

            Assert.True(AlertRepository.Instance.Delete(alert));

            // Once the alert is deleted, Get returns null for its Id instead of throwing.
            Assert.Null(AlertRepository.Instance.Get(new Alert { Id = alert.Id }));
            Assert.DoesNotContain(AlertRepository.Instance.GetAll(), read => read.Id == alert.Id);
        }

        [Fact]
        public void GetUserWhereTitleFindsOnlyThatTitle()
        {
            // The GUID keeps the title unique, because alerts from earlier tests stay in the
            // shared store. The second alert, "Other Storm …", contains the title, so the query
            // must match whole titles and not substrings.
            string title = "Storm " + Guid.NewGuid();
            Alert wanted = AlertRepository.Instance.Add(NewAlert(title));
            AlertRepository.Instance.Add(NewAlert("Other " + title));

            Assert.Equal(new[] { wanted.Id }, AlertRepository.Instance.GetUserWhereTitle(title).Select(alert => alert.Id));
        }

        [Fact]
        public void ListenerPopsUpOnlyTheSignedInUsersAlertsOnTheUiThread()
        {
            // A fresh address means no alert stored earlier is addressed to this user.
            LoginInfo.EmailID = "listener-" + Guid.NewGuid().ToString("N") + "@norlalix.example";
            var started = new ManualResetEventSlim();
            SynchronizationContext ui = null;
            // The context is installed before StartListener runs, so the listener starts with it
            // current. Application.Run then pumps the callbacks posted to this thread.
            var uiThread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(ui = new ThreadContext());
                AlertRepository.Instance.StartListener();
                started.Set();
                Application.Run();
            });
            // WinForms forms and message loops need a single-threaded apartment.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // Waiting here makes sure no alert is added before the listener runs, and that ui is
            // set before the finally block uses it.
            started.Wait();
            try
            {
                // If the listener showed this alert, WaitForPopup would return it first and the
                // title check would fail.
                AlertRepository.Instance.Add(NewAlert("Not yours"));
                Alert first = AlertRepository.Instance.Add(NewAlert("First alarm", LoginInfo.EmailID));

                Popup_Form popup = WaitForPopup(null);
                // The label is read through Invoke because the form belongs to the UI thread.
                Assert.Equal("First alarm", popup.Invoke((Func<string>)(() => popup.Controls["lblTitle"].Text)));
                Assert.Equal(first.Id, Common.AlertDetails.Id);
                Assert.Same(uiThread, popup.Invoke((Func<Thread>)(() => Thread.CurrentThread)));

                AlertRepository.Instance.Add(NewAlert("Second alarm", LoginInfo.EmailID));

                // Passing the first popup skips it, since it is still open.
                Popup_Form next = WaitForPopup(popup);
                Assert.Equal("Second alarm", next.Invoke((Func<string>)(() => next.Controls["lblTitle"].Text)));
            }
            finally
            {
                // ToList takes a snapshot because closing forms changes OpenForms. Each form is
                // closed on its own thread.
                foreach (Popup_Form open in Application.OpenForms.OfType<Popup_Form>().Reverse().ToList())
                    open.Invoke((Action)open.Close);
                AlertRepository.Instance.StopListener();
                LoginInfo.EmailID = "";
                // Posting through ui runs ExitThread on the UI thread, which ends Application.Run
                // so the thread can finish.
                ui.Post(state => Application.ExitThread(), null);
            }
        }

        /// <summary>
        /// Posts to the thread that created it. Mono's WindowsFormsSynchronizationContext posts to
        /// the first thread that made one, which in a test run need not be this one.
        /// </summary>
        private sealed class ThreadContext : SynchronizationContext
        {
            /// <summary>
            /// CreateControl gives the control a handle on the constructing thread, and BeginInvoke
            /// needs that handle to queue work to the thread's message loop.
            /// </summary>
            private readonly Control control = new Control();

            public ThreadContext()
            {
                control.CreateControl();
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                control.BeginInvoke(callback, state);
            }
        }

        /// <summary>
        /// The loop makes at most 100 tries 100 ms apart, about 10 seconds in all, and counts only
        /// visible forms.
        /// </summary>
        private static Popup_Form WaitForPopup(Popup_Form previous)
        {
            for (int i = 0; i < 100; i++)
            {
                Popup_Form popup = Application.OpenForms.OfType<Popup_Form>().FirstOrDefault(form => form != previous && form.Visible);
                if (popup != null)
                    return popup;
                Thread.Sleep(100);
            }
            throw new TimeoutException("no popup opened");
        }
    }
}
