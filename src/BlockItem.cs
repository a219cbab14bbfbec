/*
 * Represents one row of the selection list: a block definition with the references found for it.
 * Its Selec flag notifies bindings when it changes, and its preview image is built lazily and
 * shown only when the shared AppInfo.showIcons flag is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.AutoCAD.DatabaseServices;

namespace BlockConverter
{
    public sealed partial class BlockItem : INotifyPropertyChanged
    {
        private bool selec;
        private ImageSource icono;

        public BlockItem()
        {
            ListaRefs = new List<BlockInstance>();
            // Every block starts selected, so accepting the window unchanged keeps all of them
            // selected.
            Selec = true;
        }

        public BlockItem(BlockTableRecord btr, bool opcion = false) : this()
        {
            DBtr = btr;
            ObjId = DBtr.ObjectId;
            NombreBloque = DBtr.Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Selec
        {
            get { return selec; }
            set
            {
                selec = value;
                OnPropertyChanged("Selec");
            }
        }

        public int NumRefs
        {
            // Counts whatever was added to ListaRefs; BlockFinder adds one entry per matching
            // reference.
            get { return ListaRefs.Count; }
        }

        public string NombreBloque { get; private set; }
        public BlockTableRecord DBtr { get; private set; }
        public List<BlockInstance> ListaRefs { get; private set; }
        public ObjectId ObjId { get; private set; }

        public ImageSource Icono
        {
            // Reads the shared static showIcons flag each time it is read. SelectionWindow raises
            // the change for Icono when its checkbox changes that flag.
            get { return GetIcon(AppInfo.showIcons); }
        }

        /// <summary>
        /// Internal so that SelectionWindow can raise changes for Icono, which has no setter of its
        /// own.
        /// </summary>
        internal void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public ImageSource GetIcon(bool mostrar)
        {
            return CrearIcono(mostrar, DBtr, ref icono);
        }

        /// <summary>
        /// Null when mostrar is false; else the record's preview as a WPF image, made on the first
        /// call and kept in icono.
        /// </summary>
        internal static ImageSource CrearIcono(bool mostrar, BlockTableRecord registro, ref ImageSource icono)
        {
            if (!mostrar)
                return null;
            // When the record has no preview, nothing is cached and null is returned, so the check
            // runs again on the next read.
            if (icono == null && registro.PreviewIcon != null)
            {
                using (MemoryStream flujo = new MemoryStream())
                {
                    registro.PreviewIcon.Save(flujo, ImageFormat.Png);
                    // Rewound so that the decoder reads the PNG from its first byte.
                    flujo.Position = 0;
                    // OnLoad decodes everything now, so the image stays valid after the stream is
                    // disposed at the end of the using block.
                    icono = BitmapFrame.Create(flujo, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }
            }
            return icono;
        }
    }
}
