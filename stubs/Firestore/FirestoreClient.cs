// Stands in for the Firestore client (Google.Cloud.Firestore.V1), which the NuGet registry here does not serve.
// The client only carries the credentials; the documents live in a local folder (see FirestoreDb).
using Google.Apis.Auth.OAuth2;

namespace Google.Cloud.Firestore.V1
{
    public sealed class FirestoreClientBuilder
    {
        public GoogleCredential GoogleCredential { get; set; }

        public FirestoreClient Build()
        {
            return new FirestoreClient();
        }
    }

    public sealed class FirestoreClient
    {
        internal FirestoreClient()
        {
        }
    }
}
