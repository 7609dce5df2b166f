// Stands in for the Firestore client (Google.Cloud.Firestore), which the NuGet registry here does not serve.
// The store is a folder of JSON documents, so that several processes share it: the root comes from the
// environment variable FIRESTORE_STUB_DIR (else a folder under the temp folder), and each document is the file
// <root>/<project id>/<collection path>/<id>.json, holding its fields and its create and update times.
using Google.Cloud.Firestore.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Google.Cloud.Firestore
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FirestoreDataAttribute : Attribute
    {
    }

    /// <summary>
    /// Unlike the library's attribute, this one takes no field name, so a property is always stored
    /// and read under its own C# name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FirestorePropertyAttribute : Attribute
    {
    }

    public sealed class SetOptions
    {
        public static SetOptions MergeAll { get; } = new SetOptions();

        private SetOptions()
        {
        }
    }

    public sealed class WriteResult
    {
    }

    public struct Timestamp
    {
        private readonly DateTime value;

        internal Timestamp(DateTime value)
        {
            this.value = value.ToUniversalTime();
        }

        public DateTime ToDateTime()
        {
            return value;
        }
    }

    public sealed class FirestoreDb
    {
        internal string Root { get; }

        private FirestoreDb(string root)
        {
            Root = root;
        }

        public static FirestoreDb Create(string projectId, FirestoreClient client)
        {
            string root = Environment.GetEnvironmentVariable("FIRESTORE_STUB_DIR");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Path.GetTempPath(), "firestore-stub");
            // The client argument is ignored here; the library's FirestoreDb sends its calls
            // through that client to the Firestore service.
            return new FirestoreDb(Path.Combine(root, projectId));
        }

        public CollectionReference Collection(string path)
        {
            return new CollectionReference(this, path);
        }
    }

    public class CollectionReference : Query
    {
        internal CollectionReference(FirestoreDb db, string path) : base(db, path, new List<Func<JObject, bool>>())
        {
        }

        public DocumentReference Document(string id)
        {
            return new DocumentReference(Db, CollectionPath + "/" + id);
        }

        public Task<DocumentReference> AddAsync(object documentData)
        {
            const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var bytes = new byte[20];
            using (var random = new RNGCryptoServiceProvider())
                random.GetBytes(bytes);
            var document = Document(new string(bytes.Select(b => letters[b % letters.Length]).ToArray()));
            Store.Write(document.FilePath, new StoredDocument { Fields = Store.ToFields(documentData), CreateTime = DateTime.UtcNow, UpdateTime = DateTime.UtcNow });
            return Task.FromResult(document);
        }
    }

    public sealed class DocumentReference
    {
        private readonly FirestoreDb db;
        private readonly string path;

        internal DocumentReference(FirestoreDb db, string path)
        {
            this.db = db;
            this.path = path;
        }

        public string Id => path.Substring(path.LastIndexOf('/') + 1);

        internal string FilePath => Path.Combine(db.Root, path + ".json");

        public CollectionReference Collection(string collectionId)
        {
            return new CollectionReference(db, path + "/" + collectionId);
        }

        public Task<WriteResult> SetAsync(object documentData, SetOptions options = null)
        {
            StoredDocument stored = Store.Read(FilePath);
            if (stored == null)
                stored = new StoredDocument { Fields = new JObject(), CreateTime = DateTime.UtcNow };
            else if (options != SetOptions.MergeAll)
                stored.Fields = new JObject();
            stored.Fields.Merge(Store.ToFields(documentData), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
            stored.UpdateTime = DateTime.UtcNow;
            Store.Write(FilePath, stored);
            return Task.FromResult(new WriteResult());
        }

        public Task<WriteResult> DeleteAsync()
        {
            File.Delete(FilePath);
            return Task.FromResult(new WriteResult());
        }

        public Task<DocumentSnapshot> GetSnapshotAsync()
        {
            return Task.FromResult(new DocumentSnapshot(Id, Store.Read(FilePath)));
        }
    }

    public class Query
    {
        internal FirestoreDb Db { get; }
        internal string CollectionPath { get; }
        private readonly List<Func<JObject, bool>> filters;

        internal Query(FirestoreDb db, string collectionPath, List<Func<JObject, bool>> filters)
        {
            Db = db;
            CollectionPath = collectionPath;
            this.filters = filters;
        }

        public Query WhereArrayContains(string fieldPath, object value)
        {
            JToken wanted = JToken.FromObject(value);
            return Where(fields => fields[fieldPath] is JArray array && array.Any(item => JToken.DeepEquals(item, wanted)));
        }

        public Query WhereIn(string fieldPath, IEnumerable values)
        {
            List<JToken> wanted = values.Cast<object>().Select(JToken.FromObject).ToList();
            return Where(fields => fields[fieldPath] != null && wanted.Any(value => JToken.DeepEquals(fields[fieldPath], value)));
        }

        private Query Where(Func<JObject, bool> filter)
        {
            return new Query(Db, CollectionPath, filters.Concat(new[] { filter }).ToList());
        }

        public Task<QuerySnapshot> GetSnapshotAsync()
        {
            List<DocumentSnapshot> documents = Read();
            return Task.FromResult(new QuerySnapshot(documents, documents.Select(d => new DocumentChange(DocumentChange.Type.Added, d)).ToList()));
        }

        public FirestoreChangeListener Listen(Action<QuerySnapshot> callback)
        {
            return new FirestoreChangeListener(this, callback);
        }

        internal List<DocumentSnapshot> Read()
        {
            string folder = Path.Combine(Db.Root, CollectionPath);
            if (!Directory.Exists(folder))
                return new List<DocumentSnapshot>();
            return Directory.GetFiles(folder, "*.json")
                .Select(file => new DocumentSnapshot(Path.GetFileNameWithoutExtension(file), Store.Read(file)))
                .Where(document => document.Exists && filters.All(filter => filter(document.Stored.Fields)))
                .OrderBy(document => document.Id, StringComparer.Ordinal)
                .ToList();
        }
    }

    public sealed class QuerySnapshot
    {
        internal QuerySnapshot(IReadOnlyList<DocumentSnapshot> documents, IReadOnlyList<DocumentChange> changes)
        {
            Documents = documents;
            Changes = changes;
        }

        public IReadOnlyList<DocumentSnapshot> Documents { get; }

        public IReadOnlyList<DocumentChange> Changes { get; }
    }

    public sealed class DocumentSnapshot
    {
        internal StoredDocument Stored { get; }

        internal DocumentSnapshot(string id, StoredDocument stored)
        {
            Id = id;
            Stored = stored;
        }

        public string Id { get; }

        public bool Exists => Stored != null;

        public Timestamp? CreateTime => Exists ? new Timestamp(Stored.CreateTime) : (Timestamp?)null;

        /// <summary>
        /// For a missing document the library returns the default value; here Stored is null, so
        /// this throws a NullReferenceException once T has any FirestoreProperty property.
        /// </summary>
        public T ConvertTo<T>()
        {
            T value = Activator.CreateInstance<T>();
            foreach (PropertyInfo property in Store.FirestoreProperties(typeof(T)))
            {
                if (Stored.Fields[property.Name] != null)
                    property.SetValue(value, Stored.Fields[property.Name].ToObject(property.PropertyType));
            }
            return value;
        }

        public Dictionary<string, object> ToDictionary()
        {
            return Stored?.Fields.Properties().ToDictionary(field => field.Name, field => Store.ToPlain(field.Value));
        }
    }

    public sealed class DocumentChange
    {
        public enum Type { Added, Removed, Modified }

        internal DocumentChange(Type changeType, DocumentSnapshot document)
        {
            ChangeType = changeType;
            Document = document;
        }

        public Type ChangeType { get; }

        public DocumentSnapshot Document { get; }
    }

    internal sealed class StoredDocument
    {
        public JObject Fields { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    internal static class Store
    {
        /// <summary>
        /// With DateParseHandling.None a stored DateTime field is read back as a string, so
        /// ToDictionary gives a string where the library gives a Timestamp.
        /// </summary>
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, DateTimeZoneHandling = DateTimeZoneHandling.Utc };

        internal static IEnumerable<PropertyInfo> FirestoreProperties(Type type)
        {
            return type.GetProperties().Where(property => property.IsDefined(typeof(FirestorePropertyAttribute), true));
        }

        /// <summary>
        /// Only properties marked FirestoreProperty are written, so a dictionary or an anonymous
        /// object yields no fields here, while the library accepts both.
        /// </summary>
        internal static JObject ToFields(object data)
        {
            var fields = new JObject();
            foreach (PropertyInfo property in FirestoreProperties(data.GetType()))
            {
                object value = property.GetValue(data);
                fields[property.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
            return fields;
        }

        /// <summary>
        /// A map field is a JObject, so the cast throws InvalidCastException; the library's
        /// ToDictionary returns nested maps as dictionaries.
        /// </summary>
        internal static object ToPlain(JToken token)
        {
            return token is JArray array ? array.Select(ToPlain).ToList() : ((JValue)token).Value;
        }

        internal static StoredDocument Read(string file)
        {
            try
            {
                return JsonConvert.DeserializeObject<StoredDocument>(File.ReadAllText(file), settings);
            }
            catch (IOException)
            {
                // Missing, or gone between the listing and the read.
                return null;
            }
        }

        internal static void Write(string file, StoredDocument document)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string temp = file + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(document, Formatting.Indented, settings));
            if (File.Exists(file))
                File.Replace(temp, file, null);
            else
                File.Move(temp, file);
        }
    }
}
