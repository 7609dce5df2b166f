using Google.Cloud.Firestore;
using System.Collections.Generic;

namespace EMS.Repository
{
    // So that the rest of the app can easily access the repository
    // Business rules for data access

    public class AlertRepository2 : FirestoreInterface<Alert>
    {
        /// <summary>
        /// Every operation in this class is forwarded to this FirebaseService instance.
        /// </summary>
        private FirebaseService repo;

        private string collectionName = "alerts";

        public AlertRepository2()
        {
            // The service receives the same "alerts" collection name.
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

        public List<Alert> GetUserWhereTitle(string title)
        {
            List<string> titles = new List<string>() { title };
            var query = repo.dbDocRef.Collection(collectionName).WhereIn("alertTitle", titles);
            return repo.QueryRecords<Alert>(query);
        }

        /// <summary>
        /// Starts the service's listener.
        /// </summary>
        public void Listner()
        {
            repo.StartListener();
        }

    }
}
