// Stand-in for EvernoteSharp, the wrapper library pomentodo uses over the Evernote client: a factory of the user
// store and the note store, and wrappers that hand the kept token to the clients' calls.
using System;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;
using Evernote.EDAM.Type;
using Evernote.EDAM.NoteStore;
using Evernote.EDAM.UserStore;
using Evernote.EDAM.Error;

namespace EvernoteSharp
{
    public class StoreFactory
    {
        private readonly Uri baseUri;
        private UserStore.Client userStore;
        internal string AuthToken = "";

        public StoreFactory(Uri baseUri, string consumerKey, string consumerSecret)
        {
            this.baseUri = baseUri;
        }

        public UserStoreWrapper CreateUserStore()
        {
            userStore = new UserStore.Client(new TBinaryProtocol(new THttpClient(new Uri(baseUri, "/edam/user"))));
            return new UserStoreWrapper(this, userStore);
        }

        public NoteStoreWrapper CreateNoteStore()
        {
            Uri noteStoreUrl = new Uri(userStore.getNoteStoreUrl(AuthToken));
            return new NoteStoreWrapper(new NoteStore.Client(new TBinaryProtocol(new THttpClient(noteStoreUrl))), AuthToken);
        }
    }

    public class UserStoreWrapper
    {
        private readonly StoreFactory factory;
        private readonly UserStore.Client client;

        internal UserStoreWrapper(StoreFactory factory, UserStore.Client client)
        {
            this.factory = factory;
            this.client = client;
        }

        public bool CheckVersion()
        {
            return client.checkVersion("EvernoteSharp", Evernote.EDAM.UserStore.Constants.EDAM_VERSION_MAJOR, Evernote.EDAM.UserStore.Constants.EDAM_VERSION_MINOR);
        }

        // The password is not checked; the user name becomes the token the note store is used with.
        public void Authenticate(string username, string password)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new EDAMUserException { ErrorCode = EDAMErrorCode.DATA_REQUIRED, Parameter = "username" };
            }
            factory.AuthToken = username;
        }
    }

    public class NoteStoreWrapper
    {
        private readonly NoteStore.Client client;
        private readonly string authToken;

        internal NoteStoreWrapper(NoteStore.Client client, string authToken)
        {
            this.client = client;
            this.authToken = authToken;
        }

        public Notebook GetDefaultNotebook() => client.getDefaultNotebook(authToken);

        public List<Notebook> ListNotebooks() => client.listNotebooks(authToken);

        public Notebook CreateNotebook(Notebook notebook) => client.createNotebook(authToken, notebook);

        public NoteList FindNotes(NoteFilter filter, int offset, int maxNotes) => client.findNotes(authToken, filter, offset, maxNotes);

        public string GetNoteContent(string guid) => client.getNoteContent(authToken, guid);

        public Note CreateNote(Note note) => client.createNote(authToken, note);

        public Note UpdateNote(Note note) => client.updateNote(authToken, note);
    }
}
