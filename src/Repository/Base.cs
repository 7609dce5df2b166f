/*
 * Defines the records stored in Firestore. Base carries the document Id, and Alert adds the stored
 * fields. Id has no FirestoreProperty attribute, so it is not written as a field. FirebaseService
 * fills it from the document's own Id after each read or add.
 */
using Google.Cloud.Firestore;

namespace EMS.Repository
{
    public class Base
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// Each marked property is stored under its own name. Other code depends on these exact names:
    /// AlertRepository queries on "alertTitle", and the listener filters on "alertRecipients".
    /// </summary>
    [FirestoreData]
    public class Alert : Base
    {

        [FirestoreProperty]
        public string alertCategory { get; set; }
        [FirestoreProperty]
        public string alertSubCategory { get; set; }
        [FirestoreProperty]
        public string alertType { get; set; }
        [FirestoreProperty]
        public string alertTitle { get; set; }
        [FirestoreProperty]
        public string alertDirective { get; set; }
        [FirestoreProperty]
        public string alertDate { get; set; }
        [FirestoreProperty]
        public string alertTime { get; set; }
        [FirestoreProperty]
        public string alertTimezone { get; set; }
        [FirestoreProperty]
        public string alertDistrict { get; set; }
        [FirestoreProperty]
        public string alertSite { get; set; }
        [FirestoreProperty]
        public string alertLocation { get; set; }
        [FirestoreProperty]
        public string alertDetails { get; set; }
        [FirestoreProperty]
        public string alertUrl { get; set; }
        /// <summary>
        /// A flag stored as a bool, while the separate alertIconurl holds the image address.
        /// </summary>
        [FirestoreProperty]
        public bool alertIcon { get; set; }
        [FirestoreProperty]
        public int alertSoundIndex { get; set; }
        /// <summary>
        /// The listener checks this array for the logged-in email, both in the query and again on
        /// the client.
        /// </summary>
        [FirestoreProperty]
        public string[] alertRecipients { get; set; }
        [FirestoreProperty]
        public string alertIconurl { get; set; }


    }

   

}
