// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices namespace: a drawing database in memory,
// with a block table, block definitions, references, attributes and summary info. Members marked
// "stand-in" have no setter or constructor in the real API; tests and the example use them to build
// drawings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1
    }

    public enum AnnotativeStates
    {
        False = 1
    }

    public enum LineWeight
    {
        ByLayer = -1
    }

    public enum DynamicBlockReferencePropertyUnitsType
    {
        NoUnits = 0
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        private static long lastValue;
        private readonly long value;

        private ObjectId(long value)
        {
            this.value = value;
        }

        public static ObjectId Null
        {
            get { return new ObjectId(0); }
        }

        internal static ObjectId Next()
        {
            return new ObjectId(Interlocked.Increment(ref lastValue));
        }

        public bool Equals(ObjectId other)
        {
            return value == other.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId && Equals((ObjectId)obj);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return "(" + value + ")";
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return !a.Equals(b);
        }
    }

    public sealed class ObjectIdCollection : IEnumerable
    {
        private readonly List<ObjectId> ids = new List<ObjectId>();

        public int Count
        {
            get { return ids.Count; }
        }

        public void Add(ObjectId id)
        {
            ids.Add(id);
        }

        public void Remove(ObjectId id)
        {
            ids.Remove(id);
        }

        public IEnumerator GetEnumerator()
        {
            return ids.GetEnumerator();
        }
    }

    public sealed class Database
    {
        private readonly Dictionary<ObjectId, DBObject> objects = new Dictionary<ObjectId, DBObject>();

        /// <summary>Always builds the default drawing: a block table with model space and one paper space layout.</summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            BlockTable table = new BlockTable();
            BlockTableId = Register(table);
            table.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            table.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            SummaryInfo = new DatabaseSummaryInfoBuilder().ToDatabaseSummaryInfo();
        }

        public ObjectId BlockTableId { get; private set; }
        public DatabaseSummaryInfo SummaryInfo { get; set; }

        /// <summary>Leaves in ids only those that no block reference still in the drawing points at.</summary>
        public void Purge(ObjectIdCollection ids)
        {
            foreach (BlockReference reference in objects.Values.OfType<BlockReference>().Where(r => !r.IsErased).ToList())
                ids.Remove(reference.BlockTableRecord);
        }

        internal ObjectId Register(DBObject obj)
        {
            obj.ObjectId = ObjectId.Next();
            obj.Database = this;
            objects.Add(obj.ObjectId, obj);
            return obj.ObjectId;
        }

        internal DBObject Find(ObjectId id)
        {
            DBObject obj;
            if (!objects.TryGetValue(id, out obj))
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            return obj;
        }
    }

    public sealed class Transaction : IDisposable
    {
        private readonly Database database;

        internal Transaction(Database database)
        {
            this.database = database;
        }

        public bool IsDisposed { get; private set; }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            return GetObject(id, mode, openErased, false);
        }

        /// <summary>
        /// The mode and the locked-layer flag are ignored, so opening for write checks nothing
        /// here, unlike AutoCAD, which refuses to open an entity on a locked layer for write unless
        /// forced.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            DBObject obj = database.Find(id);
            if (obj.IsErased && !openErased)
                throw new Runtime.Exception(ErrorStatus.WasErased);
            return obj;
        }

        /// <summary>Changes are made in place, so committing keeps them and there is nothing to write.</summary>
        public void Commit()
        {
        }

        /// <summary>Undo is not modelled: what the transaction changed stays changed.</summary>
        public void Abort()
        {
        }

        /// <summary>
        /// Disposing without Commit undoes nothing here, whereas AutoCAD aborts an uncommitted
        /// transaction when it is disposed.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public abstract class DBObject
    {
        private readonly List<Field> fields = new List<Field>();

        public ObjectId ObjectId { get; internal set; }
        internal Database Database { get; set; }
        public bool IsErased { get; private set; }

        public bool HasFields
        {
            get { return fields.Count > 0; }
        }

        public void Erase()
        {
            if (IsErased)
                throw new Runtime.Exception(ErrorStatus.WasErased);
            IsErased = true;
        }

        public ObjectId SetField(Field field)
        {
            fields.Add(field);
            return Database != null ? Database.Register(field) : ObjectId.Null;
        }

        protected void RemoveFields()
        {
            fields.Clear();
        }
    }

    public sealed class Field : DBObject
    {
        /// <summary>
        /// The field code is dropped: this field holds no text and is never evaluated, unlike
        /// AutoCAD's, which keeps and evaluates its code.
        /// </summary>
        public Field(string value)
        {
        }
    }

    public abstract class Entity : DBObject
    {
    }

    public sealed class BlockTable : DBObject, IEnumerable
    {
        private readonly List<BlockTableRecord> records = new List<BlockTableRecord>();

        public ObjectId this[string name]
        {
            get
            {
                BlockTableRecord record = Live().FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
                if (record == null)
                    throw new Runtime.Exception(ErrorStatus.KeyNotFound);
                return record.ObjectId;
            }
        }

        /// <summary>
        /// Duplicate names are accepted here, and the indexer then finds the first live one;
        /// AutoCAD refuses a duplicate record name.
        /// </summary>
        public ObjectId Add(BlockTableRecord record)
        {
            records.Add(record);
            return Database.Register(record);
        }

        public IEnumerator GetEnumerator()
        {
            return Live().Select(r => r.ObjectId).ToList().GetEnumerator();
        }

        private IEnumerable<BlockTableRecord> Live()
        {
            return records.Where(r => !r.IsErased);
        }
    }

    public sealed class BlockTableRecord : DBObject, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        private readonly List<Entity> entities = new List<Entity>();

        public string Name { get; set; }
        /// <summary>Stand-in setter: the real API reads this from the block's parameters.</summary>
        public bool IsDynamicBlock { get; set; }
        /// <summary>Stand-in setter: the real API marks a record attached as an external reference.</summary>
        public bool IsFromExternalReference { get; set; }
        /// <summary>Stand-in setter: the real API marks a record attached as an overlay.</summary>
        public bool IsFromOverlayReference { get; set; }
        public System.Drawing.Bitmap PreviewIcon { get; set; }

        public bool IsLayout
        {
            get
            {
                // Worked out from the name here: *Model_Space, or any name starting with
                // *Paper_Space such as *Paper_Space0; AutoCAD sets this flag for the records that
                // layouts own.
                return string.Equals(Name, ModelSpace, StringComparison.OrdinalIgnoreCase)
                    || Name.StartsWith(PaperSpace, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>Names such as *U12 are anonymous; the layouts, whose names also start with *, are not.</summary>
        public bool IsAnonymous
        {
            get { return Name.StartsWith("*") && !IsLayout; }
        }

        /// <summary>A record that an external reference brought in is named XREF|NAME.</summary>
        public bool IsDependent
        {
            get { return Name.Contains("|"); }
        }

        public bool HasAttributeDefinitions
        {
            get { return entities.Any(e => e is AttributeDefinition && !e.IsErased); }
        }

        public ObjectId AppendEntity(Entity entity)
        {
            entities.Add(entity);
            return Database.Register(entity);
        }

        public IEnumerator GetEnumerator()
        {
            return entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList().GetEnumerator();
        }
    }

    public sealed class AttributeDefinition : Entity
    {
    }

    public sealed class AttributeReference : Entity
    {
        public string TextString { get; set; }

        /// <summary>The text stays as it was last shown, without the fields that made it.</summary>
        public void ConvertFieldToText()
        {
            RemoveFields();
        }
    }

    public sealed class AttributeCollection : IEnumerable
    {
        private readonly BlockReference owner;
        private readonly List<ObjectId> ids = new List<ObjectId>();

        internal AttributeCollection(BlockReference owner)
        {
            this.owner = owner;
        }

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            ObjectId id = owner.Database.Register(attribute);
            ids.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator()
        {
            return ids.GetEnumerator();
        }
    }

    public sealed class DynamicBlockReferenceProperty
    {
        private readonly object[] allowedValues;

        /// <summary>Stand-in constructor: the real API builds these from the block's parameters.</summary>
        public DynamicBlockReferenceProperty(string propertyName, object value, params object[] allowedValues)
        {
            PropertyName = propertyName;
            Value = value;
            this.allowedValues = allowedValues;
            Description = string.Empty;
            Show = true;
        }

        public ObjectId BlockId { get; internal set; }
        public string PropertyName { get; private set; }
        public string Description { get; set; }
        public short PropertyTypeCode { get; set; }
        public bool Show { get; set; }
        public bool ReadOnly { get; set; }
        public DynamicBlockReferencePropertyUnitsType UnitsType { get; set; }
        public object Value { get; set; }

        public object[] GetAllowedValues()
        {
            return (object[])allowedValues.Clone();
        }
    }

    public sealed class DynamicBlockReferencePropertyCollection : IEnumerable
    {
        private readonly List<DynamicBlockReferenceProperty> properties = new List<DynamicBlockReferenceProperty>();

        internal DynamicBlockReferencePropertyCollection()
        {
        }

        public int Count
        {
            get { return properties.Count; }
        }

        /// <summary>Stand-in: the real collection is filled by the host.</summary>
        public void Add(DynamicBlockReferenceProperty property)
        {
            properties.Add(property);
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    public sealed class BlockReference : Entity
    {
        private readonly DynamicBlockReferencePropertyCollection properties = new DynamicBlockReferencePropertyCollection();

        /// <summary>
        /// The position is dropped, unlike AutoCAD, which keeps it as the reference's Position.
        /// </summary>
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        public ObjectId BlockTableRecord { get; private set; }
        public AttributeCollection AttributeCollection { get; private set; }

        public string Name
        {
            get { return Record.Name; }
        }

        public bool IsDynamicBlock
        {
            get { return Record.IsDynamicBlock; }
        }

        /// <summary>The definition that the reference stands for; here, the record it points at.</summary>
        public ObjectId DynamicBlockTableRecord
        {
            get { return BlockTableRecord; }
        }

        public ObjectId AnonymousBlockTableRecord
        {
            get { return BlockTableRecord; }
        }

        public DynamicBlockReferencePropertyCollection DynamicBlockReferencePropertyCollection
        {
            get { return properties; }
        }

        private BlockTableRecord Record
        {
            get { return (BlockTableRecord)Database.Find(BlockTableRecord); }
        }

        /// <summary>Points the reference at a new anonymous record that is not dynamic.</summary>
        public void ConvertToStaticBlock()
        {
            // The new record is empty, with no geometry or attribute definitions, unlike AutoCAD,
            // which copies the block's current geometry into it. It is named from the reference's
            // id: a reference with id (7) moves to a record named *U7. The old definition thereby
            // loses this reference for Purge.
            if (!IsDynamicBlock)
                throw new Runtime.Exception(ErrorStatus.NotApplicable);
            BlockTable table = (BlockTable)Database.Find(Database.BlockTableId);
            BlockTableRecord copy = new BlockTableRecord { Name = "*U" + ObjectId.ToString().Trim('(', ')') };
            BlockTableRecord = table.Add(copy);
        }
    }

    public sealed class DatabaseSummaryInfo
    {
        internal DatabaseSummaryInfo(DatabaseSummaryInfoBuilder builder)
        {
            Builder = builder;
        }

        internal DatabaseSummaryInfoBuilder Builder { get; private set; }
    }

    public sealed class DatabaseSummaryInfoBuilder
    {
        public DatabaseSummaryInfoBuilder()
        {
            CustomPropertyTable = new Hashtable();
        }

        public DatabaseSummaryInfoBuilder(DatabaseSummaryInfo info) : this()
        {
            DatabaseSummaryInfoBuilder from = info.Builder;
            Title = from.Title;
            Subject = from.Subject;
            Author = from.Author;
            Keywords = from.Keywords;
            Comments = from.Comments;
            LastSavedBy = from.LastSavedBy;
            RevisionNumber = from.RevisionNumber;
            HyperlinkBase = from.HyperlinkBase;
            foreach (DictionaryEntry entry in from.CustomPropertyTable)
                CustomPropertyTable.Add(entry.Key, entry.Value);
        }

        public string Title { get; set; }
        public string Subject { get; set; }
        public string Author { get; set; }
        public string Keywords { get; set; }
        public string Comments { get; set; }
        public string LastSavedBy { get; set; }
        public string RevisionNumber { get; set; }
        public string HyperlinkBase { get; set; }
        public IDictionary CustomPropertyTable { get; private set; }

        /// <summary>A copy, so that later edits to this builder leave the database's info alone.</summary>
        public DatabaseSummaryInfo ToDatabaseSummaryInfo()
        {
            return new DatabaseSummaryInfo(new DatabaseSummaryInfoBuilder(new DatabaseSummaryInfo(this)));
        }
    }

    public sealed class HostApplicationServices
    {
        private static readonly HostApplicationServices current = new HostApplicationServices();

        private HostApplicationServices()
        {
        }

        public static HostApplicationServices Current
        {
            get { return current; }
        }

        /// <summary>
        /// Starts null until the host sets it; in AutoCAD it is the database of the drawing being
        /// worked on.
        /// </summary>
        public static Database WorkingDatabase { get; set; }

        /// <summary>A folder under the temp path, made when first asked for.</summary>
        public string UserDataFolder
        {
            get { return System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "AutoCadStandIn")).FullName; }
        }
    }
}
