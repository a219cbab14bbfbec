// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices namespace: the host (the example or a
// test) sets the active document and the system variables that the plug-in reads.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        private static readonly DocumentCollection documentManager = new DocumentCollection();
        /// <summary>
        /// Starts empty, so reading any variable, PRODUCT included, throws until the host sets it;
        /// AutoCAD has every system variable defined.
        /// </summary>
        private static readonly Dictionary<string, object> systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static DocumentCollection DocumentManager
        {
            get { return documentManager; }
        }

        public static object GetSystemVariable(string name)
        {
            object value;
            if (!systemVariables.TryGetValue(name, out value))
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            return value;
        }

        /// <summary>
        /// Stores any name and value, read-only ones such as PRODUCT included, which AutoCAD
        /// refuses to set.
        /// </summary>
        public static void SetSystemVariable(string name, object value)
        {
            systemVariables[name] = value;
        }
    }

    public sealed class DocumentCollection
    {
        internal DocumentCollection()
        {
        }

        public Document MdiActiveDocument { get; set; }
    }

    public sealed class Document
    {
        /// <summary>The real API opens documents itself; here the host builds one over a database.</summary>
        public Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor();
            TransactionManager = new TransactionManager(database);
        }

        public Database Database { get; private set; }
        public Editor Editor { get; private set; }
        public string Name { get; private set; }
        public TransactionManager TransactionManager { get; private set; }
    }

    public sealed class TransactionManager
    {
        private readonly Database database;
        private readonly Stack<Transaction> open = new Stack<Transaction>();

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        /// <summary>The innermost transaction that is not yet disposed; null when none is.</summary>
        public Transaction TopTransaction
        {
            get
            {
                while (open.Count > 0 && open.Peek().IsDisposed)
                    open.Pop();
                return open.Count > 0 ? open.Peek() : null;
            }
        }

        public Transaction StartTransaction()
        {
            Transaction transaction = new Transaction(database);
            open.Push(transaction);
            return transaction;
        }
    }
}
