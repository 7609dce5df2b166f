// Stands in for the Firestore client (Google.Cloud.Firestore), which the NuGet registry here does not serve.
// A listener polls the store about twice a second on a background task. The first snapshot reports every
// matching document as Added; later ones only what was Added, Modified or Removed since the one before.
// Callbacks run one after another on that task.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Google.Cloud.Firestore
{
    public sealed class FirestoreChangeListener
    {
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        internal FirestoreChangeListener(Query query, Action<QuerySnapshot> callback)
        {
            ListenerTask = Task.Run(() => Run(query, callback, cancellation.Token));
        }

        public Task ListenerTask { get; }

        public Task StopAsync()
        {
            cancellation.Cancel();
            return ListenerTask;
        }

        private static void Run(Query query, Action<QuerySnapshot> callback, CancellationToken token)
        {
            var known = new Dictionary<string, DocumentSnapshot>();
            bool first = true;
            while (!token.IsCancellationRequested)
            {
                List<DocumentSnapshot> documents = query.Read();
                var changes = new List<DocumentChange>();
                foreach (DocumentSnapshot document in documents)
                {
                    if (!known.TryGetValue(document.Id, out DocumentSnapshot before))
                        changes.Add(new DocumentChange(DocumentChange.Type.Added, document));
                    else if (before.Stored.UpdateTime != document.Stored.UpdateTime)
                        changes.Add(new DocumentChange(DocumentChange.Type.Modified, document));
                }
                foreach (DocumentSnapshot gone in known.Values.Where(before => documents.All(document => document.Id != before.Id)))
                    changes.Add(new DocumentChange(DocumentChange.Type.Removed, gone));
                known = documents.ToDictionary(document => document.Id);

                if (first || changes.Count > 0)
                    callback(new QuerySnapshot(documents, changes));
                first = false;
                token.WaitHandle.WaitOne(500);
            }
        }
    }
}
