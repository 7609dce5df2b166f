/*
 * Gives Alert records a repository. Every call is passed to one FirebaseService, which is bound to
 * the "alerts" subcollection under the service's main document. A shared instance is created on
 * first access and can be replaced through Initialize. Each construction builds its own
 * FirebaseService, with its own Firestore client and timers.
 */
using Google.Cloud.Firestore;
using System.Collections.Generic;

namespace EMS.Repository
{
    // So that the rest of the app can easily access the repository
    // Business rules for data access

    public class AlertRepository : FirestoreInterface<Alert>
    {
        private FirebaseService repo;

        static AlertRepository _instance { get; set; }
        /// <summary>
        /// Creates the instance on first read. Every later read returns that same object until
        /// Initialize replaces it.
        /// </summary>
        public static AlertRepository Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertRepository();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Swaps in a brand-new repository, and with it a new FirebaseService and Firestore client.
        /// </summary>
        public static void Initialize()
        {
            _instance = new AlertRepository();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this name is already set when
        /// FirebaseService is created.
        /// </summary>
        private string collectionName = "alerts";

        public AlertRepository()
        {
            repo = new FirebaseService(collectionName);
        }

        public Alert Add(Alert record)
        {
            return repo.Add(record);
        }

        public bool Update(Alert record)
        {
            return repo.Update(record);
        }

        public bool Delete(Alert record)
        {
            return repo.Delete(record);
        }

        public Alert Get(Alert record)
        {
            return repo.Get(record);
        }

        public List<Alert> GetAll()
        {
            return repo.GetAll<Alert>();
        }

        /// <summary>
        /// The one-element list passed to WhereIn means the query matches only documents whose
        /// alertTitle equals title exactly. It is rooted at the same dbDocRef subcollection used by
        /// the other methods.
        /// </summary>
        public List<Alert> GetUserWhereTitle(string title)
        {
            List<string> titles = new List<string>() { title };
            var query = repo.dbDocRef.Collection(collectionName).WhereIn("alertTitle", titles);
            return repo.QueryRecords<Alert>(query);
        }

        /// <summary>
        /// Subscribes to alert changes and starts the service's monitoring timers.
        /// </summary>
        public void StartListener()
        {
            repo.StartListener();
        }

        public void StopListener()
        {
            repo.StopListener();
        }
    }
}
