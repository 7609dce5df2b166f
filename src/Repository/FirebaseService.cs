/*
 * Wraps one Firestore connection. The constructor clears a credential environment variable and
 * deletes an old credential file. It then builds a client from credentials embedded as a resource
 * and points dbDocRef at a fixed document. Add, Update, Delete, Get, GetAll and QueryRecords work
 * on the subcollection named in the constructor, and each blocks until its asynchronous call
 * finishes. StartListener subscribes to changes for the logged-in email, shows a popup on the
 * starting thread for new alerts, and starts two timers. One timer logs the listener's task state
 * each minute. The other rebuilds the client and listener once the last build is more than an hour
 * old.
 */
using Google.Api.Gax;
using Google.Apis.Auth.OAuth2;
using Google.Cloud.Firestore;
using Google.Cloud.Firestore.V1;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace EMS.Repository
{
    public class FirebaseService
    {
        /// <summary>
        /// The name of the subcollection under dbDocRef that every operation reads and writes.
        /// </summary>
        private string documentCollectionName;

        /// <summary>
        /// The project id passed to FirestoreDb.Create.
        /// </summary>
        private static string FirestoreDatabase { get { return "your-firestore-project-id"; } }

        private static string MainCollectionName { get { return "emsuat"; } }

        /// <summary>
        /// The id of the document, under MainCollectionName, that holds all the subcollections.
        /// </summary>
        private static string MainDocumentName { get { return "obG4EvAORdordJeTLwpl"; } }

        public FirestoreDb fireStoreDb;

        /// <summary>
        /// Public so repositories can build queries from it. initializeFirestore replaces it on
        /// each rebuild.
        /// </summary>
        public DocumentReference dbDocRef;

        /// <summary>
        /// Holds the most recently created popup. It is reassigned for each alert shown.
        /// </summary>
        Popup_Form popupForm= null;

        int flag = 0;

        public FirebaseService(string documentCollectionName)
        {
            this.documentCollectionName = documentCollectionName;

            // Runs before the client is built. Any file error inside it is swallowed, so
            // construction goes on.
            removeOldFirebaseCredentialsMechanism();

            initializeFirestore();

            // These Windows Forms timers raise Tick on the thread that runs the message loop. They
            // stay stopped until StartListener starts them.
            monitorTimer = new System.Windows.Forms.Timer();
            monitorTimer.Tick += MonitorTimer_Tick;
            // One minute, which is 60000 ms.
            monitorTimer.Interval = (int)new TimeSpan(0, 1, 0).TotalMilliseconds;

            activityMonitor = new System.Windows.Forms.Timer();
            activityMonitor.Tick += this.ActivityMonitor_Tick;
            // Two minutes, which is 120000 ms.
            activityMonitor.Interval = (int)new TimeSpan(0, 2, 0).TotalMilliseconds;

        }

        private void initializeFirestore()
        {
            // Records when the client was last built. ActivityMonitor_Tick compares against this
            // value to decide when to rebuild.
            lastLoaded = DateTime.Now;

            // Builds the credential from the resource bytes, decoded as UTF-8 JSON.
            GoogleCredential defaultCredentials = GoogleCredential.FromJson(GetFirebaseCredentials());

            FirestoreClientBuilder builder = new FirestoreClientBuilder
            {
                GoogleCredential = defaultCredentials
            };

            FirestoreClient client = builder.Build();
            fireStoreDb = FirestoreDb.Create(FirebaseService.FirestoreDatabase, client);

            // All subcollections live under this reference, at the path
            // MainCollectionName/MainDocumentName/documentCollectionName.
            dbDocRef = fireStoreDb.Collection(MainCollectionName).Document(MainDocumentName);
        }

        private Google.Cloud.Firestore.FirestoreChangeListener changeListener { get; set; }

        private System.Windows.Forms.Timer monitorTimer { get; set; }

        private System.Windows.Forms.Timer activityMonitor { get; set; }

        private DateTime lastLoaded { get; set; }

        

        /// <summary>
        /// Because active is always true, only age triggers a restart. For example, if the client
        /// was built at minute 0, the first two-minute tick after minute 60 restarts it.
        /// initializeFirestore then resets lastLoaded, so restarts repeat roughly hourly.
        /// </summary>
        private void ActivityMonitor_Tick(object sender, EventArgs e)
        {

            bool active =  true;

            if (!active || lastLoaded < DateTime.Now.AddHours(-1))
            {
                Common.WriteLog("ActivityMonitor_Tick: Restarting Listener: active [" + active.ToString() + "]: Last Loaded [" + lastLoaded.ToString() + "]");

                // Each step has its own try block, so a failed stop does not prevent rebuilding
                // the client or starting a new listener.
                try
                {
                    StopListener();
                }
                catch  (Exception xError)
                {
                    Common.WriteLog(xError.ToString(), "ActivityMonitor_Tick");
                }

                try
                {
                    initializeFirestore();
                }
                catch (Exception xError)
                {
                    Common.WriteLog(xError.ToString(), "ActivityMonitor_Tick");
                }

                try
                {
                    // Builds its query from the dbDocRef just replaced, so the new listener uses
                    // the new client.
                    StartListener();

                }
                catch (Exception xError)
                {
                    Common.WriteLog(xError.ToString(), "ActivityMonitor_Tick");
                }

            }
        }

        /// <summary>
        /// Reads the main document synchronously. It returns whether the document exists, or false
        /// if the read throws.
        /// </summary>
        private bool checkConnectionActive()
        {

            bool isActive = true;

            try
            {
                var snapshot = dbDocRef.GetSnapshotAsync().GetAwaiter().GetResult();
                Common.WriteLog("checkConnectionActive: snapshot.Exists: " + snapshot.Exists.ToString(), "checkConnectionActive");
                isActive = snapshot.Exists;
            }
            catch (Exception exp)
            {
                Common.WriteLog(exp.ToString(), "checkConnectionActive");
                return false;
            }

            return isActive;
        }

        /// <summary>
        /// Logs the listener task's status as JSON. Every field reads "NULL" when no listener has
        /// been created, for example when no email was logged in.
        /// </summary>
        private void MonitorTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                var infos = new
                {
                    Status = changeListener != null ? changeListener.ListenerTask.Status.ToString() : "NULL",

                    IsCompleted = changeListener != null ? changeListener.ListenerTask.IsCompleted.ToString() : "NULL",
                    IsCanceled = changeListener != null ? changeListener.ListenerTask.IsCanceled.ToString() : "NULL",
                    IsFaulted = changeListener != null ? changeListener.ListenerTask.IsFaulted.ToString() : "NULL",
                    Exception = changeListener != null ? (changeListener.ListenerTask.Exception != null ? changeListener.ListenerTask.Exception.ToString() : "NULL") : "NULL"
                };

                Common.WriteLog("Firestore Listener: " + JsonConvert.SerializeObject(infos), "MonitorTimer_Tick");
            }
            catch (Exception exp)
            {
                Common.WriteLog(exp.ToString(), "MonitorTimer_Tick");
            }
        }

        /// <summary>
        /// Decodes the embedded credential resource from UTF-8 bytes into a JSON string.
        /// </summary>
        public static string GetFirebaseCredentials()
        {
            var data = EMS.Properties.Resources.norlalix_343611_firebase_adminsdk_iokqh_346cc50907;

            return System.Text.Encoding.UTF8.GetString(data);
        }

        private void removeOldFirebaseCredentialsMechanism()
        {
            // Setting the variable to an empty string removes it from this process's environment.
            Environment.SetEnvironmentVariable("GOOGLE_APPLICATION_CREDENTIALS", "");

            try
            {
                // Deletes one specific credential file from the application-data folder if it
                // exists. Any I/O error is ignored by the empty catch.
                string folderPath = Path.Combine(Environment.GetFolderPath(Common.ApplicationDataPath), "NorlaLix");

                var directoryInfo = new System.IO.DirectoryInfo(folderPath);

                if (directoryInfo.Exists)
                {
                    string filePath = Path.Combine(folderPath, "norlalix-343611-firebase-adminsdk-iokqh-346cc50907.json");
                    FileInfo fileInfo = new FileInfo(filePath);
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// AddAsync lets Firestore generate the document id. That id is copied into record.Id, and
        /// the same object is returned.
        /// </summary>
        public T Add<T>(T record) where T : Base
        {
            CollectionReference collectionReference = dbDocRef.Collection(this.documentCollectionName);

            var document = collectionReference.AddAsync(record).GetAwaiter().GetResult();

            record.Id = document.Id;

            return record;
        }

        /// <summary>
        /// MergeAll writes the record's fields into the document named by record.Id and leaves
        /// other fields in place. It creates the document if it does not exist. Errors throw, so
        /// the method never returns false.
        /// </summary>
        public bool Update<T>(T record) where T : Base
        {
            var doc = dbDocRef.Collection(documentCollectionName).Document(record.Id);

            doc.SetAsync(record,  SetOptions.MergeAll).GetAwaiter().GetResult();
            return true;
        }

        /// <summary>
        /// Firestore deletes without a precondition succeed even if the document is missing, so
        /// this returns true in that case too.
        /// </summary>
        public bool Delete<T>(T record) where T : Base
        {
            var doc = dbDocRef.Collection(documentCollectionName).Document(record.Id);
            doc.DeleteAsync().GetAwaiter().GetResult();
            return true;
        }

        /// <summary>
        /// Uses only record.Id. It returns a new object mapped through the Firestore attributes, or
        /// null when no document has that id.
        /// </summary>
        public T Get<T>(T record) where T:Base
        {
            var doc = dbDocRef.Collection(documentCollectionName).Document(record.Id);
            var snapshot = doc.GetSnapshotAsync().GetAwaiter().GetResult();
            if (snapshot.Exists)
            {
                T record2 = snapshot.ConvertTo<T>();
                record2.Id = snapshot.Id;
                return record2;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the whole subcollection, and an empty collection gives an empty list. Each
        /// document goes from dictionary to JSON to T, so field matching follows JSON.NET rules
        /// rather than the Firestore attributes.
        /// </summary>
        public List<T> GetAll<T>() where T : Base
        {
            Query query = dbDocRef.Collection(documentCollectionName);

            var snapshot = query.GetSnapshotAsync().GetAwaiter().GetResult();

            var records = new List<T>();

            foreach (DocumentSnapshot documentSnapshot in snapshot.Documents)
            {
                if (documentSnapshot.Exists)
                {
                    Dictionary<string, object> data = documentSnapshot.ToDictionary();
                    string json = JsonConvert.SerializeObject(data);
                    T record = JsonConvert.DeserializeObject<T>(json);
                    
                    record.Id = documentSnapshot.Id;
                    records.Add(record);
                }
            }

            return records;
        }

        /// <summary>
        /// Converts results the same way GetAll does, but for any query the caller builds.
        /// </summary>
        public List<T> QueryRecords<T>(Query query) where T : Base
        {
            var snapshot = query.GetSnapshotAsync().GetAwaiter().GetResult();

            var records = new List<T>();

            foreach (DocumentSnapshot documentSnapshot in snapshot.Documents)
            {
                if (documentSnapshot.Exists)
                {
                    Dictionary<string, object> data = documentSnapshot.ToDictionary();
                    string json = JsonConvert.SerializeObject(data);
                    T record = JsonConvert.DeserializeObject<T>(json);

                    record.Id = documentSnapshot.Id;
                    records.Add(record);
                }
            }

            return records;
        }


        /// <summary>
        /// If no listener was ever started, the null reference is caught and logged here, not
        /// thrown.
        /// </summary>
        public void StopListener()
        {
            try
            {
                changeListener.StopAsync().GetAwaiter().GetResult();
            }
            catch (Exception exp)
            {
                Common.WriteLog(exp.ToString(), "StopListener");
            }
        }

        /// <summary>
        /// Creates a listener only when an email is logged in. The timers are started either way.
        /// </summary>
        public void StartListener()
        {
            try
            {
                if (!string.IsNullOrEmpty(LoginInfo.EmailID))
                {
                    Common.WriteLog("Starting Listener: " + LoginInfo.EmailID, "StartListener");

                    Query query = dbDocRef.Collection(documentCollectionName);

                    // query the alerts only with email logged in email matches wit the alertRecipients array
                    query = query.WhereArrayContains("alertRecipients", LoginInfo.EmailID);

                    // The UI thread's context, as StartListener runs there.
                    SynchronizationContext uiContext = SynchronizationContext.Current;

                    // Firestore reports every document already matching in the first snapshot as
                    // Added. The one-minute cutoff below keeps that backlog from opening popups.
                    changeListener = query.Listen(snapshot =>
                    {
                        try
                        {
                            var eventLog = "FirestorechangeListener Firing: " + DateTime.Now.ToString();

                            eventLog += "\r\nCount: " + snapshot.Changes.Count.ToString();
                            foreach (var change in snapshot.Changes)
                            {
                                try
                                {
                                    var subLog = "";

                                    // The cutoff is one minute before now in UTC. A document
                                    // created 30 seconds ago passes, while one created five
                                    // minutes ago is only logged. A document with no CreateTime
                                    // counts as valid.
                                    DateTime cutoff = DateTime.UtcNow.AddMinutes(-1);
                                    bool isValidTime = change.Document.CreateTime.HasValue ? change.Document.CreateTime.Value.ToDateTime() > cutoff : true;

                                    Dictionary<string, object> data = change.Document.ToDictionary();
                                    string json = JsonConvert.SerializeObject(data);
                                    var alert = JsonConvert.DeserializeObject<Alert>(json);

                                    alert.Id = change.Document.Id;

                                    // The change type is labelled for the log. Only Added changes
                                    // below can open a popup.
                                    subLog = "\r\nAlert: [" + (change.ChangeType == DocumentChange.Type.Added ? "New" : change.ChangeType == DocumentChange.Type.Modified ? "Modified" : change.ChangeType == DocumentChange.Type.Removed ? "Removed" : "Unknown") + @"]: [" + change.Document.Id + @"]: " + JsonConvert.SerializeObject(alert);

                                    if (change.ChangeType == DocumentChange.Type.Added)
                                    {
                                        if (isValidTime)
                                        {
                                            // Repeats the recipient check on the client, even
                                            // though the query already filtered on
                                            // alertRecipients.
                                            if (LoginInfo.EmailID != null && alert != null && alert.alertRecipients != null && alert.alertRecipients.Contains(LoginInfo.EmailID))
                                            {
                                                // The popup opens on the thread that started the
                                                // listener, and this callback goes on at once.
                                                uiContext.Post(state =>
                                                {
                                                    // alert is declared inside the loop body, so each
                                                    // posted delegate captures its own record.
                                                    // AlertDetails is set on the starting thread just
                                                    // before the popup is built.
                                                    Common.AlertDetails = alert;

                                                    try
                                                    {
                                                        flag = 1;
                                                        // The using block disposes the popup once ShowDialog
                                                        // returns.
                                                        using (popupForm = new Popup_Form())
                                                        {
                                                            // ShowDialog throws on a form that is already
                                                            // visible, so Visible is set to false first.
                                                            popupForm.Visible = false;

                                                            // ShowDialog returns when the popup is closed;
                                                            // a later alert opens over it meanwhile.
                                                            popupForm.ShowDialog();
                                                        }
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        Common.WriteLog(exc.ToString(), "StartListener");
                                                    }
                                                }, null);

                                            }
                                            else
                                            {
                                                subLog += Environment.NewLine + "Alert not for current user (" + (LoginInfo.EmailID != null ? LoginInfo.EmailID : "NULL") + "): " + JsonConvert.SerializeObject((alert != null && alert.alertRecipients != null ? alert.alertRecipients : new[] { "NULL" }));
                                            }
                                        }
                                        else
                                        {
                                            subLog += Environment.NewLine + "Alert has an invalid time (" + cutoff.ToString() + "): " + (change.Document.CreateTime.HasValue ? change.Document.CreateTime.Value.ToDateTime().ToString() : "No Time Specified");
                                        }

                                    }



                                    // filtering only today alert 
                                    if (change.Document.CreateTime.HasValue)
                                    {
                                        // Only changes whose documents were created within the
                                        // last 24 hours add their detail to the log. Documents
                                        // with no CreateTime never do.
                                        if (change.Document.CreateTime.Value.ToDateTime() > DateTime.UtcNow.AddDays(-1))
                                        {
                                            eventLog += subLog;
                                        }
                                    }

                                }
                                catch (Exception exp)
                                {
                                    Common.WriteLog(exp.ToString(), "StartListener");
                                }
                            }

                            // Writes one log entry per snapshot, whatever number of changes it
                            // holds.
                            Common.WriteLog(eventLog, "StartListener");
                        }
                        catch (Exception exp)
                        {
                            Common.WriteLog(exp.ToString(), "StartListener");
                        }
                    });
                }

                // The Enabled checks let repeated calls from ActivityMonitor_Tick leave running
                // timers as they are.
                if (!monitorTimer.Enabled)
                {
                    monitorTimer.Start();
                }

                if (!activityMonitor.Enabled)
                {
                    activityMonitor.Start();
                }
                
            }
            catch (Exception exp)
            {
                // Catches failures in building the listener or starting the timers, and logs the
                // message and then the full text.
                Common.WriteLog(exp.Message, "StartListener");
                Common.WriteLog(exp.ToString(), "StartListener");
            }
        }
    }
}
