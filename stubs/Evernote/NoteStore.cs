// Stand-in for the Evernote client library's NoteStore.Client, answered by the in-process stand-in of the service
// (StandIn.cs) that keeps the notebooks and notes of the client's host.
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using Thrift.Transport;
using Evernote.EDAM.Type;
using Evernote.StandIn;

namespace Evernote.EDAM.NoteStore
{
    public class NoteStore
    {
        public class Client
        {
            private readonly Service service;

            public Client(TProtocol prot)
            {
                service = new Service(((THttpClient)prot.Transport).Url);
            }

            public Notebook getDefaultNotebook(string authenticationToken)
            {
                return service.Change(store => store.DefaultNotebook());
            }

            public List<Notebook> listNotebooks(string authenticationToken)
            {
                return service.Load().Notebooks;
            }

            public Notebook createNotebook(string authenticationToken, Notebook notebook)
            {
                return service.Change(store => store.Add(notebook));
            }

            // The notes of the filter's notebook (all when empty) whose title holds Words ignoring case (all when empty),
            // the page from offset of at most maxNotes.
            public NoteList findNotes(string authenticationToken, NoteFilter filter, int offset, int maxNotes)
            {
                // Words is matched here only as a case-insensitive substring of the title, whereas
                // the Evernote service applies its search grammar to the note's content as well.
                IEnumerable<Note> notes = service.Load().Notes.Where(n =>
                    (string.IsNullOrEmpty(filter.NotebookGuid) || n.NotebookGuid == filter.NotebookGuid) &&
                    (string.IsNullOrEmpty(filter.Words) || n.Title.IndexOf(filter.Words, StringComparison.OrdinalIgnoreCase) >= 0));
                return new NoteList { Notes = notes.Skip(offset).Take(maxNotes).ToList() };
            }

            public Note createNote(string authenticationToken, Note note)
            {
                return service.Change(store =>
                {
                    note.Guid = Guid.NewGuid().ToString();
                    if (string.IsNullOrEmpty(note.NotebookGuid))
                    {
                        note.NotebookGuid = store.DefaultNotebook().Guid;
                    }
                    store.Notes.Add(note);
                    return note;
                });
            }

            public Note updateNote(string authenticationToken, Note note)
            {
                return service.Change(store =>
                {
                    // An unknown guid gives ArgumentOutOfRangeException here, where the Evernote
                    // service throws EDAMNotFoundException; getNoteContent gives
                    // NullReferenceException in the same case.
                    store.Notes[store.Notes.FindIndex(n => n.Guid == note.Guid)] = note;
                    return note;
                });
            }

            public string getNoteContent(string authenticationToken, string guid)
            {
                return service.Load().Notes.Find(n => n.Guid == guid).Content;
            }
        }
    }
}
