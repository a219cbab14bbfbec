/*
 * Holds plain data types for working with an AutoCAD drawing. DrawingSummaryInfo reads and writes
 * summary fields through a builder made from a database. TextStyleDefinition and LayerDefinition
 * hold style and layer settings, with defaults set in their constructors. BlockReferenceInfo
 * checks one object id inside the active document's top transaction and fills its properties only
 * when that id is a dynamic block reference. BlockCatalog gathers object ids and
 * DynamicBlockProperty items for a block, and each DynamicBlockProperty is a copy of one dynamic
 * property taken when it is constructed.
 */
namespace BlockConverter
{
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.Colors;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Geometry;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public static class CadModels
    {
        private static List<Dictionary<string, object>> cachedRecords;

        /// <summary>
        /// Every property getter and setter passes straight through to the builder. The builder is
        /// made once from the database's SummaryInfo, so a setter changes the builder and not the
        /// database directly. The class has no member that copies the builder back to the database.
        /// </summary>
        public sealed class DrawingSummaryInfo
        {
            private readonly DatabaseSummaryInfoBuilder builder;
            private readonly Dictionary<string, string> customProperties;
            private readonly Database database;

            /// <summary>
            /// Uses the database that HostApplicationServices marks as working at the moment of
            /// construction. A later switch of working database does not affect this instance.
            /// </summary>
            public DrawingSummaryInfo() : this(HostApplicationServices.WorkingDatabase)
            {
            }

            public DrawingSummaryInfo(Database db)
            {
                this.database = db;
                this.builder = new DatabaseSummaryInfoBuilder(this.database.SummaryInfo);
                // Copies the custom property table into a dictionary once, at construction, so
                // later changes to the builder's table do not show up here. Each key and value is
                // cast to string, so an entry that is not a string throws InvalidCastException. A
                // null value casts to a null string without error.
                this.customProperties = this.builder.CustomPropertyTable.Cast<DictionaryEntry>().ToDictionary(entry => (string)entry.Key, entry => (string)entry.Value);
            }

            public string Title
            {
                get
                {
                    return this.builder.Title;
                }
                set
                {
                    this.builder.Title = value;
                }
            }

            public string Subject
            {
                get
                {
                    return this.builder.Subject;
                }
                set
                {
                    this.builder.Subject = value;
                }
            }

            public string Author
            {
                get
                {
                    return this.builder.Author;
                }
                set
                {
                    this.builder.Author = value;
                }
            }

            public string Keywords
            {
                get
                {
                    return this.builder.Keywords;
                }
                set
                {
                    this.builder.Keywords = value;
                }
            }

            public string Comments
            {
                get
                {
                    return this.builder.Comments;
                }
                set
                {
                    this.builder.Comments = value;
                }
            }

            public string LastSavedBy
            {
                get
                {
                    return this.builder.LastSavedBy;
                }
                set
                {
                    this.builder.LastSavedBy = value;
                }
            }

            public string HyperlinkBase
            {
                get
                {
                    return this.builder.HyperlinkBase;
                }
                set
                {
                    this.builder.HyperlinkBase = value;
                }
            }

            public string RevisionNumber
            {
                get
                {
                    return this.builder.RevisionNumber;
                }
                set
                {
                    this.builder.RevisionNumber = value;
                }
            }
        }

        /// <summary>
        /// Holds the settings for a text style with no database access of its own. The constructor
        /// sets these defaults: height 1.0, width factor 1.0, oblique angle 0.0 and not annotative.
        /// ArchivoFuente stays null until it is set.
        /// </summary>
        public sealed class TextStyleDefinition
        {
            private double widthFactor;
            private ObjectId styleId;
            private double textHeight;
            private double obliqueAngle;
            private AnnotativeStates annotative;
            private string fontFile;
            private string name;

            /// <summary>
            /// Every default is assigned through the public setters, which only store the value.
            /// None of them checks its range, so any double, including zero or a negative, is
            /// accepted later as well.
            /// </summary>
            public TextStyleDefinition(string un_texto)
            {
                this.Nombre = un_texto;
                this.AlturaTexto = 1.0;
                this.WidthFactor = 1.0;
                this.AngOblicuo = 0.0;
                this.Anotativo = AnnotativeStates.False;
                this.styleId = ObjectId.Null;
            }

            public double AlturaTexto
            {
                get
                {
                    return this.textHeight;
                }
                set
                {
                    this.textHeight = value;
                }
            }

            public double AngOblicuo
            {
                get
                {
                    return this.obliqueAngle;
                }
                set
                {
                    this.obliqueAngle = value;
                }
            }

            public AnnotativeStates Anotativo
            {
                get
                {
                    return this.annotative;
                }
                set
                {
                    this.annotative = value;
                }
            }

            public string ArchivoFuente
            {
                get
                {
                    return this.fontFile;
                }
                set
                {
                    this.fontFile = value;
                }
            }

            public double WidthFactor
            {
                get
                {
                    return this.widthFactor;
                }
                set
                {
                    this.widthFactor = value;
                }
            }

            public string Nombre
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            /// <summary>
            /// Read-only. The constructor sets it to ObjectId.Null, and nothing in the class
            /// assigns it again.
            /// </summary>
            public ObjectId StyleId
            {
                get
                {
                    return this.styleId;
                }
            }
        }

        /// <summary>
        /// Holds the settings for one layer. The four bool? flags (Bloqueada, Desactivada, Trazar,
        /// Inutilizada) start as null rather than false, so an explicit true or false can be told
        /// apart from a flag that was never set.
        /// </summary>
        public sealed class LayerDefinition
        {
            private short colorIndex;
            private LineWeight? lineWeight;
            private ObjectId layerId;
            private bool? locked;
            private Color color;
            private bool? off;
            private string description;
            private string plotStyle;
            private bool? frozen;
            private string name;
            private Transparency transparency;
            private bool? plot;
            private ObjectId linetypeId;

            public LayerDefinition(string nombre)
            {
                this.Nombre = nombre;
                // Color and ColorIndex stay in step only when ColorIndex is set. Setting Color
                // directly, as here, leaves colorIndex unchanged, so after construction it reads 0
                // even though the color is white.
                this.Color = Color.FromColor(System.Drawing.Color.White);
                this.Bloqueada = null;
                this.Desactivada = null;
                this.Trazar = null;
                this.Inutilizada = null;
                this.Descripción = string.Empty;
                // TipoLínea is private and is written only here, so outside code cannot read the
                // linetype id.
                this.TipoLínea = ObjectId.Null;
                // The setter takes a non-nullable LineWeight. Because of that, once this line runs
                // the nullable field is never null, and GetValueOrDefault in the getter always
                // returns a stored value.
                this.LineWeight = LineWeight.ByLayer;
                this.EstiloTrazado = string.Empty;
                this.Transparencia = new Transparency(TransparencyMethod.ByAlpha);
                this.layerId = ObjectId.Null;
            }

            public bool? Bloqueada
            {
                get
                {
                    return this.locked;
                }
                set
                {
                    this.locked = value;
                }
            }

            public Color Color
            {
                get
                {
                    return this.color;
                }
                set
                {
                    this.color = value;
                }
            }

            /// <summary>
            /// Valid values run from 0 to 256. A value outside that range throws before anything is
            /// stored, so both colorIndex and Color keep their earlier values.
            /// </summary>
            public short ColorIndex
            {
                get
                {
                    return this.colorIndex;
                }
                set
                {
                    if ((value < 0) || (value > 256))
                    {
                        throw new Autodesk.AutoCAD.Runtime.Exception(Autodesk.AutoCAD.Runtime.ErrorStatus.OutOfRange);
                    }
                    this.colorIndex = value;
                    // 0 and 256 are mapped to ByBlock and ByLayer respectively. Every other value
                    // becomes an ACI color. For example, setting 7 passes the range check, matches
                    // neither case and gives FromColorIndex(ByAci, 7).
                    switch (this.colorIndex)
                    {
                        case 0:
                            this.Color = Color.FromColorIndex(ColorMethod.ByBlock, 0);
                            return;

                        case 256:
                            this.Color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
                            return;
                    }
                    this.Color = Color.FromColorIndex(ColorMethod.ByAci, this.colorIndex);
                }
            }

            public bool? Desactivada
            {
                get
                {
                    return this.off;
                }
                set
                {
                    this.off = value;
                }
            }

            public string Descripción
            {
                get
                {
                    return this.description;
                }
                set
                {
                    this.description = value;
                }
            }

            public string EstiloTrazado
            {
                get
                {
                    return this.plotStyle;
                }
                set
                {
                    this.plotStyle = value;
                }
            }

            public LineWeight LineWeight
            {
                get
                {
                    return this.lineWeight.GetValueOrDefault();
                }
                set
                {
                    this.lineWeight = value;
                }
            }

            public bool? Inutilizada
            {
                get
                {
                    return this.frozen;
                }
                set
                {
                    this.frozen = value;
                }
            }

            public string Nombre
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            /// <summary>
            /// Read-only. The constructor sets it to ObjectId.Null, and nothing in the class
            /// changes it.
            /// </summary>
            public ObjectId LayerId
            {
                get
                {
                    return this.layerId;
                }
            }

            public Transparency Transparencia
            {
                get
                {
                    return this.transparency;
                }
                set
                {
                    this.transparency = value;
                }
            }

            public bool? Trazar
            {
                get
                {
                    return this.plot;
                }
                set
                {
                    this.plot = value;
                }
            }

            private ObjectId TipoLínea
            {
                get
                {
                    return this.linetypeId;
                }
                set
                {
                    this.linetypeId = value;
                }
            }
        }

        /// <summary>
        /// The Obsolete attribute makes the compiler warn at each use of this class and show the
        /// message text.
        /// </summary>
        [Obsolete("CLASE OBSOLETA. Sustituir por: cyvivexDatosBD")]
        public sealed class BlockReferenceInfo
        {
            private bool isValid;
            private ObjectId objectId;
            private DBObject dbObject;
            private BlockReference blockReference;
            private BlockTableRecord blockTableRecord;
            private DynamicBlockReferencePropertyCollection properties;
            private string referenceName;
            private string blockName;
            private int propertyCount;

            /// <summary>
            /// The object is opened ForRead. Its fields are filled only when it is a BlockReference
            /// and IsDynamicBlock is true, and EsValido is set to true last. An AutoCAD runtime
            /// exception part way through therefore leaves EsValido false, even though some
            /// properties may already hold values. Any other object type leaves everything except
            /// ObjId at its default.
            /// </summary>
            public BlockReferenceInfo(ObjectId ObjId)
            {
                Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                Editor editor = mdiActiveDocument.Editor;
                // Reads inside the caller's open top transaction and leaves it open; with none,
                // trans is null and the calls below throw past the catch.
                Transaction trans = mdiActiveDocument.TransactionManager.TopTransaction;
                // EsValido is set false before the try, so it is false whenever the code does not
                // reach its final assignment.
                this.EsValido = false;
                this.ObjId = ObjId;
                try
                {
                    this.DBObj = trans.GetObject(this.ObjId, OpenMode.ForRead);
                    if (this.DBObj is BlockReference)
                    {
                        this.BlqRef = (BlockReference) this.DBObj;
                        if (this.BlqRef.IsDynamicBlock)
                        {
                            // NombreBloque is read from the dynamic block's definition record,
                            // while NombreRef is the reference's own Name. The two can differ when
                            // the reference uses an anonymous copy of the definition.
                            this.BTR = (BlockTableRecord) trans.GetObject(this.BlqRef.DynamicBlockTableRecord, OpenMode.ForRead);
                            this.PropCol = this.BlqRef.DynamicBlockReferencePropertyCollection;
                            this.NumProps = this.PropCol.Count;
                            this.NombreBloque = this.BTR.Name;
                            this.NombreRef = this.BlqRef.Name;
                            this.EsValido = true;
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exception)
                {
                    // Only AutoCAD runtime exceptions are caught and written to the command line;
                    // others propagate.
                    editor.WriteMessage("Exception Caught: " + exception.Message);
                }
            }

            /// <summary>
            /// Callers should check this before reading BlqRef, BTR or PropCol, because those stay
            /// null unless the object was a dynamic block reference.
            /// </summary>
            public bool EsValido
            {
                get
                {
                    return this.isValid;
                }
                private set
                {
                    this.isValid = value;
                }
            }

            public ObjectId ObjId
            {
                get
                {
                    return this.objectId;
                }
                private set
                {
                    this.objectId = value;
                }
            }

            public DBObject DBObj
            {
                get
                {
                    return this.dbObject;
                }
                private set
                {
                    this.dbObject = value;
                }
            }

            public BlockReference BlqRef
            {
                get
                {
                    return this.blockReference;
                }
                private set
                {
                    this.blockReference = value;
                }
            }

            public BlockTableRecord BTR
            {
                get
                {
                    return this.blockTableRecord;
                }
                private set
                {
                    this.blockTableRecord = value;
                }
            }

            public DynamicBlockReferencePropertyCollection PropCol
            {
                get
                {
                    return this.properties;
                }
                private set
                {
                    this.properties = value;
                }
            }

            public string NombreRef
            {
                get
                {
                    return this.referenceName;
                }
                private set
                {
                    this.referenceName = value;
                }
            }

            public string NombreBloque
            {
                get
                {
                    return this.blockName;
                }
                private set
                {
                    this.blockName = value;
                }
            }

            public int NumProps
            {
                get
                {
                    return this.propertyCount;
                }
                private set
                {
                    this.propertyCount = value;
                }
            }
        }

        /// <summary>
        /// A mutable holder with no logic of its own. Nothing in the class fills ObjectIds or
        /// Items, so callers must add to them. Both collections are created with the instance, so
        /// the getters never return null.
        /// </summary>
        public sealed class BlockCatalog
        {
            private DBObject dbObject;
            private BlockReference blockReference;
            private BlockTableRecord blockTableRecord;
            private string referenceName;
            private string blockName;
            /// <summary>
            /// Readonly and exposed only through a getter. Callers add to and remove from this one
            /// collection and cannot replace it.
            /// </summary>
            private readonly ObjectIdCollection objectIds = new ObjectIdCollection();
            private List<DynamicBlockProperty> items = new List<DynamicBlockProperty>();

            public BlockCatalog()
            {
            }

            public DBObject DBObj
            {
                get
                {
                    return this.dbObject;
                }
                set
                {
                    this.dbObject = value;
                }
            }

            public BlockReference BlqRef
            {
                get
                {
                    return this.blockReference;
                }
                set
                {
                    this.blockReference = value;
                }
            }

            public BlockTableRecord BTR
            {
                get
                {
                    return this.blockTableRecord;
                }
                set
                {
                    this.blockTableRecord = value;
                }
            }

            public string NombreRef
            {
                get
                {
                    return this.referenceName;
                }
                set
                {
                    this.referenceName = value;
                }
            }

            public string NombreBloque
            {
                get
                {
                    return this.blockName;
                }
                set
                {
                    this.blockName = value;
                }
            }

            /// <summary>
            /// Counts Items, not ObjectIds. The two collections are filled separately, so their
            /// counts need not match.
            /// </summary>
            public int ItemCount
            {
                get
                {
                    return this.Items.Count;
                }
            }

            public ObjectIdCollection ObjectIds
            {
                get
                {
                    return this.objectIds;
                }
            }

            public List<DynamicBlockProperty> Items
            {
                get
                {
                    return this.items;
                }
                // The private setter lets only this class replace the list. Outside code can still
                // change the list's contents through the getter.
                private set
                {
                    this.items = value;
                }
            }
        }

        /// <summary>
        /// A copy of one DynamicBlockReferenceProperty taken when it is constructed. The public
        /// fields are plain copies, so later changes to the block reference do not show up here.
        /// </summary>
        public sealed class DynamicBlockProperty
        {
            public ObjectId PropertyId;
            public string PropertyName;
            public string Description;
            public short PropertyType;
            public bool IsVisible;
            public bool IsReadOnly;
            public DynamicBlockReferencePropertyUnitsType UnitsType;
            public object DefaultValue;
            /// <summary>
            /// The object from this initializer is replaced in the constructor by the cloned array.
            /// The cast in AllowedValuesCopy depends on that replacement.
            /// </summary>
            private readonly object allowedValuesCopy = new object();
            private readonly List<object> allowedValues = new List<object>();

            public DynamicBlockProperty(DynamicBlockReferenceProperty p)
            {
                this.PropertyId = p.BlockId;
                this.PropertyName = p.PropertyName;
                this.Description = p.Description;
                this.PropertyType = p.PropertyTypeCode;
                this.IsVisible = p.Show;
                this.IsReadOnly = p.ReadOnly;
                this.UnitsType = p.UnitsType;
                this.DefaultValue = p.Value;
                // GetAllowedValues is called twice: once to fill the list and once for the array
                // returned by AllowedValuesCopy.
                foreach (object item in p.GetAllowedValues())
                {
                    this.allowedValues.Add(item);
                }
                // Clone makes a shallow copy of the array. The array and the list are separate
                // containers that refer to the same element objects. When a property has no
                // allowed values, both are empty.
                this.allowedValuesCopy = p.GetAllowedValues().Clone();
            }

            public object[] AllowedValuesCopy
            {
                get
                {
                    // The allowed values captured at construction; the current value is in
                    // DefaultValue.
                    return (object[]) this.allowedValuesCopy;
                }
            }

            /// <summary>
            /// Returns the live list. A caller that adds to or removes from it changes this
            /// instance, while AllowedValuesCopy stays as it was.
            /// </summary>
            public List<object> AllowedValues
            {
                get
                {
                    return this.allowedValues;
                }
            }
        }
    }
}
