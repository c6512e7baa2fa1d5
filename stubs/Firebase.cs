// Stand-in for Firebase (the app's dependency check) and Cloud Firestore: an in-memory store in
// this process. Writes complete at once and are printed as a server log would; listeners get the
// document at once and after each write. While unreachable is set, writes fail.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Firestore
{
    public class FirebaseFirestore
    {
        // Each document by its path, such as "Survey/NumberOfPlays"
        public readonly Dictionary<string, Dictionary<string, object>> documents = new Dictionary<string, Dictionary<string, object>>();
        internal readonly List<(string path, Action<DocumentSnapshot> callback)> listeners = new List<(string, Action<DocumentSnapshot>)>();

        public static FirebaseFirestore DefaultInstance { get; internal set; } = new FirebaseFirestore();

        public FirebaseFirestoreSettings Settings { get; } = new FirebaseFirestoreSettings();

        // Set by a test: the server is lost and writes fail
        public bool unreachable;

        public CollectionReference Collection(string path)
        {
            return new CollectionReference { store = this, path = path };
        }
    }

    public class FirebaseFirestoreSettings
    {
        public bool PersistenceEnabled { get; set; } = true;
    }

    public class CollectionReference
    {
        internal FirebaseFirestore store;
        internal string path;

        public DocumentReference Document(string id)
        {
            return new DocumentReference { store = store, path = path + "/" + id };
        }

        // A new document with an automatic id
        public DocumentReference Document()
        {
            return Document(Guid.NewGuid().ToString("N").Substring(0, 20));
        }
    }

    public class DocumentReference
    {
        internal FirebaseFirestore store;
        internal string path;

        public Task SetAsync(object documentData)
        {
            if (store.unreachable)
            {
                return Task.FromException(new Exception("Firestore server unreachable"));
            }
            var data = new Dictionary<string, object>((IDictionary<string, object>)documentData);
            store.documents[path] = data;
            Console.WriteLine("firestore: set " + path + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));
            foreach (var listener in store.listeners.Where(l => l.path == path).ToList())
            {
                listener.callback(Snapshot());
            }
            return Task.CompletedTask;
        }

        public void Listen(Action<DocumentSnapshot> callback)
        {
            store.listeners.Add((path, callback));
            callback(Snapshot());
        }

        DocumentSnapshot Snapshot()
        {
            store.documents.TryGetValue(path, out var data);
            return new DocumentSnapshot { data = data };
        }
    }

    public class DocumentSnapshot
    {
        internal Dictionary<string, object> data;

        public bool Exists => data != null;

        public T GetValue<T>(string field)
        {
            return (T)Convert.ChangeType(data[field], typeof(T));
        }
    }
}
