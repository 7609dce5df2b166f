using Google.Cloud.Firestore;
using System.Collections.Generic;

namespace EMS.Repository
{
    // So that the rest of the app can easily access the repository
    // Business rules for data access

    public class AlertRepository2 : FirestoreInterface<Alert>
    {
        /// <summary>
        /// Every operation in this class is forwarded to this Popup_Form instance.
        /// </summary>
        private Popup_Form repo;

        private string collectionName = "alerts";

        public AlertRepository2()
        {
            // The form receives the same "alerts" collection name.
            repo = new Popup_Form(collectionName);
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
            List<Alert> users = new List<Alert>() { new Alert() { alertTitle = title } };
            // This query targets the top-level "alerts" collection through the form's fireStoreDb.
            var query = repo.fireStoreDb.Collection(collectionName).WhereIn("alertTitle", users);
            return repo.QueryRecords<Alert>(query);
        }

        /// <summary>
        /// Forwards to the form's Listner unchanged.
        /// </summary>
        public void Listner()
        {
            repo.Listner();
        }

    }
}
