// Stand-in for the Evernote client library's data types, constants and errors (Evernote.EDAM.Type, .NoteStore,
// .Limits, .UserStore, .Error): only the members that enupdate and pomentodo use.
using System;
using System.Collections.Generic;

namespace Evernote.EDAM.Type
{
    public class Notebook
    {
        public string Guid { get; set; }
        public string Name { get; set; }
    }

    public class Note
    {
        public string Guid { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string NotebookGuid { get; set; }
        public List<string> TagNames { get; set; }
        // milliseconds since 1970-01-01 UTC
        public long Created { get; set; }
        public long Updated { get; set; }
    }
}

namespace Evernote.EDAM.NoteStore
{
    public class NoteFilter
    {
        public string NotebookGuid { get; set; }
        public string Words { get; set; }
    }

    public class NoteList
    {
        public List<Evernote.EDAM.Type.Note> Notes { get; set; }
    }
}

namespace Evernote.EDAM.Limits
{
    public static class Constants
    {
        public const int EDAM_USER_NOTES_MAX = 100000;
    }
}

namespace Evernote.EDAM.UserStore
{
    public static class Constants
    {
        public const short EDAM_VERSION_MAJOR = 1;
        public const short EDAM_VERSION_MINOR = 0;
    }
}

namespace Evernote.EDAM.Error
{
    public enum EDAMErrorCode
    {
        /// <summary>
        /// DATA_REQUIRED is the only code in this stub and has the value 0, while the Evernote
        /// library's enum holds many codes numbered from 1.
        /// </summary>
        DATA_REQUIRED
    }

    public class EDAMUserException : Exception
    {
        public EDAMErrorCode ErrorCode { get; set; }
        public string Parameter { get; set; }
    }
}
