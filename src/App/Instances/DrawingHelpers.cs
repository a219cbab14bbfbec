#region ==================================================================== Using directives, global objects, help
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

using CyvivexGlobal;
using FuncionesPropias;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
#endregion ====== Using, global ==========

#region ==================================================================== Namespaces, interfaces, classes
namespace App.Instances
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Resources;
    using System.Globalization;
    using System.ComponentModel;
    using System.IO;
    using System.CodeDom.Compiler;
    using System.Diagnostics;

    internal sealed class SharedDefaults
    {
        private static readonly object syncobj;
        private static readonly int valorMaxDefault;
        private static readonly int valorMinDefault;

        private static readonly MemoryStream _DatosVisor;
        private static readonly MemoryStream _DatosVisor2;
        private static readonly byte _DatosUsuario;

        static SharedDefaults()
        {
            valorMaxDefault = int.MaxValue;
            valorMinDefault = int.MinValue;

            _DatosVisor = new MemoryStream(0);
            _DatosVisor2 = new MemoryStream(0);

            syncobj = new object();
        }

        public SharedDefaults()
        {
        }
    }

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class LocalizedText
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal LocalizedText()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("cyvivexConvEstado190.RecursosCyvivex", typeof(LocalizedText).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ERR_ProgCorreo
        {
            get
            {
                return ResourceManager.GetString("ERR_ProgCorreo", resourceCulture);
            }
        }

        internal static string ERR_progNavegador
        {
            get
            {
                return ResourceManager.GetString("ERR_progNavegador", resourceCulture);
            }
        }

        internal static string InformeMasterTxt
        {
            get
            {
                return ResourceManager.GetString("InformeMasterTxt", resourceCulture);
            }
        }

        internal static string MensajeDesignar
        {
            get
            {
                return ResourceManager.GetString("MensajeDesignar", resourceCulture);
            }
        }

        internal static string MSG_exception
        {
            get
            {
                return ResourceManager.GetString("MSG_exception", resourceCulture);
            }
        }

        internal static string MSG_progDescrp
        {
            get
            {
                return ResourceManager.GetString("MSG_progDescrp", resourceCulture);
            }
        }

        internal static string TIP_btNinguno
        {
            get
            {
                return ResourceManager.GetString("TIP_btNinguno", resourceCulture);
            }
        }

        internal static string TIP_btTodos
        {
            get
            {
                return ResourceManager.GetString("TIP_btTodos", resourceCulture);
            }
        }

        internal static string TIP_informe
        {
            get
            {
                return ResourceManager.GetString("TIP_informe", resourceCulture);
            }
        }

        internal static string CYVIVEX_DIR
        {
            get
            {
                return ResourceManager.GetString("CYVIVEX_DIR", resourceCulture);
            }
        }

        internal static string CYVIVEX_INTERNET
        {
            get
            {
                return ResourceManager.GetString("CYVIVEX_INTERNET", resourceCulture);
            }
        }
    }

    // campos con valores mutables para crear nuevos registros en las tablas
    public static partial class DrawingHelpers
    {
        private static List<Dictionary<string, object>> listaNuevosDatosUD;

        // clase para leer y modificar la información de resumen del dibujo
        public sealed class SummaryInfoEditor
        {
            private readonly DatabaseSummaryInfoBuilder _InfoBuilder;
            private readonly Dictionary<string, string> _PropiedadesUsuario;
            private readonly Database _BaseDatos;

            public SummaryInfoEditor() : this(HostApplicationServices.WorkingDatabase)
            { }

            public SummaryInfoEditor(Database bdat)
            {
                _BaseDatos = bdat;
                _InfoBuilder = new DatabaseSummaryInfoBuilder(_BaseDatos.SummaryInfo);
                _PropiedadesUsuario = ConversionDatos.DiccionarioCadenas(_InfoBuilder.CustomPropertyTable);
            }

            public string Title { get => _InfoBuilder.Title; set => _InfoBuilder.Title = value; }

            public string Subject { get => _InfoBuilder.Subject; set => _InfoBuilder.Subject = value; }

            public string Author { get => _InfoBuilder.Author; set => _InfoBuilder.Author = value; }

            public string Keywords { get => _InfoBuilder.Keywords; set => _InfoBuilder.Keywords = value; }

            public string Comments { get => _InfoBuilder.Comments; set => _InfoBuilder.Comments = value; }

            public string LastSavedBy { get => _InfoBuilder.LastSavedBy; set => _InfoBuilder.LastSavedBy = value; }

            public string RevisionNumber { get => _InfoBuilder.RevisionNumber; set => _InfoBuilder.RevisionNumber = value; }

            public string HyperlinkBase { get => _InfoBuilder.HyperlinkBase; set => _InfoBuilder.HyperlinkBase = value; }
        }

        // calse para gestionar los atributos del DPT1 de CYVIVEX que vamos a crear
        public sealed class TextStyleDefinition
        {
            private readonly ObjectId _ObjId;
            private double _AlturaTexto;
            private double _WidthFactor;
            private string _ArchivoFuente;
            private string _Nombre;
            private double _AngOblicuo;
            private AnnotativeStates _Anotativo;

            public TextStyleDefinition(string estilo)
            {
                this.Nombre = estilo;

                this.AlturaTexto = 2.5;  // valores por defecto
                this.WidthFactor = 1.0;
                this.AngOblicuo = ConstantesCyvivex.ZeroColor;
                this.Anotativo = AnnotativeStates.False;

                this._ObjId = ObjectId.Null;
            }

            public double AlturaTexto
            { get { return _AlturaTexto; } set { _AlturaTexto = value; } }

            public string ArchivoFuente
            { get { return _ArchivoFuente; } set { _ArchivoFuente = value; } }

            public string Nombre
            { get { return _Nombre; } set { _Nombre = value; } }

            public double AngOblicuo
            { get { return _AngOblicuo; } set { _AngOblicuo = value; } }

            public AnnotativeStates Anotativo
            { get { return _Anotativo; } set { _Anotativo = value; } }

            public double WidthFactor
            { get { return _WidthFactor; } set { _WidthFactor = value; } }

            public ObjectId TextStyleId // esta la tengo q llamar luego
            { get { return _ObjId; } }
        }

        // calse para gestionar los atributos del DPT2 de CYVIVEX que vamos a crear
        public sealed class LayerDefinition
        {
            private readonly ObjectId _ObjId;
            private bool? _Bloqueada;
            private Color _Color;
            private short _ColorValor;
            private bool? _Desactivada;
            private string _Descripcion;
            private string _EstiloTrazado;
            private LineWeight? _LineaTraza;
            private bool? _Inutilizada;
            private string _Nombre;
            private bool? _Trazar;
            private Transparency _Transparency;
            private ObjectId _TipoLinea;

            public LayerDefinition(string Nombre)
            {
                this.Nombre = Nombre;
                this.Color = Color.FromColor(System.Drawing.Color.White);
                this.Bloqueada = null;
                this.Desactivada = null;
                this.Inutilizada = null;
                this.Trazar = null;

                this.EstiloTrazado = string.Empty;
                this.TipoLínea = ObjectId.Null;
                this.LineWeightValue = LineWeight.ByLayer;
                this.Descripción = string.Empty;
                this.Transparencia = new Transparency(TransparencyMethod.ByLayer);
                this._ObjId = ObjectId.Null;
            }

            public bool? Bloqueada { get => _Bloqueada; set => _Bloqueada = value; }

            public Color Color { get => _Color; set => _Color = value; }

            public short ColorIndex
            {
                get => _ColorValor;
                set
                {
                    if (value < ConstantesCyvivex.ZeroColor || value > ConstantesCyvivex.ColorPorCapa)
                    {
                        throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.OutOfRange);
                    }
                    else
                    {
                        _ColorValor = value;
                        switch (_ColorValor)
                        {
                            case ConstantesCyvivex.ColorPorCapa:
                                _Color = Color.FromColorIndex(ColorMethod.ByLayer, 0);
                                break;

                            case ConstantesCyvivex.ColorPorBloque:
                                _Color = Color.FromColorIndex(ColorMethod.ByBlock, 0);
                                break;

                            default:
                                _Color = Color.FromColorIndex(ColorMethod.ByAci, _ColorValor);  // 255 incluido arriba rojo 1, amarillo 2, verde 3, azul 4
                                break;
                        }
                    }
                }
            }

            public bool? Desactivada { get => _Desactivada; set => _Desactivada = value; }

            public string Descripción { get => _Descripcion; set => _Descripcion = value; }

            public string EstiloTrazado { get => _EstiloTrazado; set => _EstiloTrazado = value; }

            public LineWeight LineWeightValue
            {
                get => _LineaTraza.GetValueOrDefault();
                set => _LineaTraza = value;
            }

            public bool? Inutilizada { get => _Inutilizada; set => _Inutilizada = value; }

            public string Nombre { get => _Nombre; set => _Nombre = value; }

            public ObjectId LayerId   // esta la tengo q llamar luego
            { get => _ObjId; }

            public Transparency Transparencia { get => _Transparency; set => _Transparency = value; }

            public bool? Trazar { get => _Trazar; set => _Trazar = value; }

            private ObjectId TipoLínea { get => _TipoLinea; set => _TipoLinea = value; }
        }

        // clase con los datos de uno de los bloques q me lleguen, sean estáticos, dinámicos o anónimos
        [Obsolete("CLASE OBSOLETA. Sustituir por: cyvivexDatosBD")]
        public sealed class BlockReferenceReader
        {
            private bool _esValido;
            private ObjectId _objId;
            private DBObject _DBObj;
            private BlockReference _BlqRef;
            private BlockTableRecord _BTR;
            private DynamicBlockReferencePropertyCollection _PropCol;
            private string _NombreRef;
            private string _NombreBloque;
            private int _numProps;

            public BlockReferenceReader(ObjectId Objid)
            {
                Document acaDoc = AcadApp.DocumentManager.MdiActiveDocument;
                Editor ed = acaDoc.Editor;

                Autodesk.AutoCAD.ApplicationServices.TransactionManager tm = acaDoc.TransactionManager;  //trans
                Transaction tr = tm.StartTransaction();  //trans

                this._esValido = false;
                this._objId = Objid;

                try
                {
                    this._DBObj = DrawingHelpers.ObtenerObjeto(this._objId, tr, OpenMode.ForRead);
                    if (DrawingHelpers.EsReferenciaBloque(this._DBObj))
                    {
                        this._BlqRef = this._DBObj as BlockReference;
                        if (this._BlqRef.IsDynamicBlock)
                        {
                            this._BTR = tr.GetObject(this._BlqRef.DynamicBlockTableRecord, OpenMode.ForRead) as BlockTableRecord;  //trans

                            this._PropCol = this._BlqRef.DynamicBlockReferencePropertyCollection;

                            // actualizamos los datos
                            this._NombreRef = this._BlqRef.Name;  // nombre de referencia
                            this._NombreBloque = this._BTR.Name;  // nombre del bloque
                            this._numProps = this._PropCol.Count;

                            this._esValido = true;  //hacia delante q puede y no se reiniciará el proceso de captura del objeto
                            tr.Commit();  //trans
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    ed.WriteMessage(MensajesAdt.RecursosCyvivexFD.MSGaux1 + ex.Message);
                }
                finally
                {
                    tr.Dispose();  //trans
                }
            }

            public bool EsValido
            { get => _esValido; private set => _esValido = value; }

            public ObjectId ObjId
            { get => _objId; private set => _objId = value; }

            public DBObject DBObj
            { get => _DBObj; private set => _DBObj = value; }

            public BlockReference BlqRef
            { get => _BlqRef; private set => _BlqRef = value; }

            public BlockTableRecord BTR
            { get => _BTR; private set => _BTR = value; }

            public DynamicBlockReferencePropertyCollection PropCol
            { get => _PropCol; private set => _PropCol = value; }

            public string NombreRef
            { get => _NombreRef; private set => _NombreRef = value; }

            public string NombreBloque
            { get => _NombreBloque; private set => _NombreBloque = value; }

            public int NumProps
            { get => _numProps; private set => _numProps = value; }
        }

        // clase con las propiedades de UN bloque dinámico
        public sealed class BlockReferenceInfo
        {
            private readonly ObjectIdCollection _idCol = new ObjectIdCollection();
            private DBObject _DBObj;
            private BlockReference _BlqRef;
            private BlockTableRecord _BTR;
            private string _NombreRef;
            private string _NombreBloque;
            private List<DynamicPropertyInfo> _LisDinPropUB = new List<DynamicPropertyInfo>();

            public BlockReferenceInfo()
            { }

            public DBObject DBObj
            { get => _DBObj; set => _DBObj = value; }

            public BlockReference BlqRef
            { get => _BlqRef; set => _BlqRef = value; }

            public BlockTableRecord BTR
            { get => _BTR; set => _BTR = value; }

            public string NombreRef
            { get => _NombreRef; set => _NombreRef = value; }

            public string NombreBloque
            { get => _NombreBloque; set => _NombreBloque = value; }

            public int PropertyCount
            { get => DynamicProperties.Count; }

            public ObjectIdCollection ObjectIds
            { get => _idCol; }

            public List<DynamicPropertyInfo> DynamicProperties
            { get => _LisDinPropUB; private set => _LisDinPropUB = value; }
        }

        public sealed class DynamicPropertyInfo
        {
            public ObjectId propertyId;
            public string propertyName;
            public string propertyDescription;
            public short propertyType;
            public bool isReadOnly;
            public bool isHidden;
            public DynamicBlockReferencePropertyUnitsType unitsType;
            public object defaultValue;
            private readonly object _PropiedadValorConversion = new object();
            private readonly List<object> _PropiedadValoresPrueba = new List<object>();

            public DynamicPropertyInfo(DynamicBlockReferenceProperty eDbo)
            {
                this.propertyId = eDbo.BlockId;
                this.propertyName = eDbo.PropertyName;
                this.propertyDescription = eDbo.Description;
                this.propertyType = eDbo.PropertyTypeCode;
                this.isReadOnly = eDbo.ReadOnly;
                this.isHidden = !eDbo.Show;
                this.unitsType = eDbo.UnitsType;
                this.defaultValue = eDbo.Value;

                foreach (object s in eDbo.GetAllowedValues())
                {
                    ValueList.Add(s);
                }

                this._PropiedadValorConversion = eDbo.GetAllowedValues().Clone();
            }

            public object[] ValueArray
            { get { return (object[])_PropiedadValorConversion; } }

            public List<object> ValueList
            { get { return _PropiedadValoresPrueba; } }
        }
    }
}
#endregion
