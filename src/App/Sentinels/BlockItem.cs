using System.Windows.Media;
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.AutoCAD.DatabaseServices;


////////////// ELEMENTO DE LA LISTA DE BLOQUES DINAMICOS A CONVERTIR
//////////////      CONTIENE UNA O VARIAS REFERENCIAS DEL BLOQUE EN CONCRETO
namespace App.Sentinels {
    public sealed partial class BlockItem : INotifyPropertyChanged
    {
        /// propiedades: nombre del bloque y un booleano si lo he escogido para procesar (es el checkbox)
        ///
        /// ///////// PROPIEDADES
        ///
        ObjectId objId;
        bool selec;
        ImageSource icono;
        string nombreBloque;
        BlockTableRecord tableRecord;
        List<BlockReferenceInfo> listaRefs;

        public bool Selec
        {
            get
            {
                return (selec);
            }
            set
            {
                selec = value;
                OnPropertyChanged("Selec");
            }
        }
        public int NumRefs
        {
            get
            {
                return ListaRefs.Count;
            }
        }
        public string NombreBloque
        {
            get
            {
                return nombreBloque;
            }
            private set
            {
                nombreBloque = value;
            }
        }
        /// <summary>
        /// Worked out on every read from the shared AppInfo.IconsEnabled flag, not stored per item.
        /// </summary>
        public System.Windows.Media.ImageSource Icono
        {
            get
            {
                return ObtenerIcono(AppInfo.IconsEnabled);
            }
        }
        /// <summary>
        /// Built from the current reference count on every read. The count is passed both as the
        /// number and as the format argument, e.g. 3 and { 3 }.
        /// </summary>
        public string RefInfo
        {
            get
            {
                return Auxiliares.TextoSegunCantidad(ResourceStrings.alh(2496), ResourceStrings.alh(2563), ResourceStrings.alh(2630),
                    ListaRefs.Count, ListaRefs.Count);
            }
        }
        public BlockTableRecord TableRecord
        {
            get
            {
                return tableRecord;
            }
            private set
            {
                tableRecord = value;
            }
        }
        public List<BlockReferenceInfo> ListaRefs
        {
            get
            {
                return listaRefs;
            }
            private set
            {
                listaRefs = value;
            }
        }
        public ObjectId ObjId
        {
            get
            {
                return objId;
            }
            private set
            {
                objId = value;
            }
        }

        ///////////////CONSTRUCTORES
        public BlockItem()
        {
            // An empty list here keeps NumRefs and RefInfo from failing on an item with no
            // references.
            ListaRefs = new List<BlockReferenceInfo>();
            Selec = false;
        }
        /// <summary>
        /// Copies the id and name from registro, which must not be null, and takes the selection
        /// flag.
        /// </summary>
        public BlockItem(BlockTableRecord registro, bool seleccionado = false) : this()
        {
            TableRecord = registro;
            ObjId = TableRecord.ObjectId;
            NombreBloque = TableRecord.Name;
            Selec = seleccionado;
        }


        ////////////// IMPLEMENTACION INTERFACE
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propiedad)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propiedad));
        }

        /// <summary>
        /// Nulo si mostrar es falso; si no, la vista previa del registro, creada una vez y guardada en icono.
        /// </summary>
        public ImageSource ObtenerIcono(bool mostrar)
        {
            return BlockConverter.BlockItem.CrearIcono(mostrar, TableRecord, ref icono);
        }
    }
}
