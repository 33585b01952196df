// The in-process stand-in of the Evernote service behind UserStore.Client and NoteStore.Client. It keeps the
// notebooks and notes of each service host as XML in <folder>/<host>/store.xml, so that separate runs of the
// programs see the same data. The folder is EVERNOTE_STANDIN_DIR, else "evernote-standin" under the user's local
// application data. Tokens are not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Evernote.EDAM.Type;

namespace Evernote.StandIn
{
    public class Store
    {
        public string DefaultNotebookGuid;
        public List<Notebook> Notebooks = new List<Notebook>();
        public List<Note> Notes = new List<Note>();

        public Notebook Add(Notebook notebook)
        {
            notebook.Guid = System.Guid.NewGuid().ToString();
            Notebooks.Add(notebook);
            return notebook;
        }

        // A notebook named "default" is made the first time there is none.
        public Notebook DefaultNotebook()
        {
            Notebook notebook = Notebooks.Find(n => n.Guid == DefaultNotebookGuid);
            if (notebook == null)
            {
                notebook = Add(new Notebook { Name = "default" });
                DefaultNotebookGuid = notebook.Guid;
            }
            return notebook;
        }
    }

    internal class Service
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Store));
        private readonly string path;

        public Service(Uri url)
        {
            string dir = Environment.GetEnvironmentVariable("EVERNOTE_STANDIN_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "evernote-standin");
            }
            path = Path.Combine(dir, url.Host, "store.xml");
        }

        public Store Load()
        {
            if (!File.Exists(path))
            {
                return new Store();
            }
            using (FileStream stream = File.OpenRead(path))
            {
                return (Store)serializer.Deserialize(stream);
            }
        }

        // Loads the store, applies the change and saves it.
        public T Change<T>(Func<Store, T> change)
        {
            Store store = Load();
            T result = change(store);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                serializer.Serialize(stream, store);
            }
            return result;
        }
    }
}
