/*
 * Reads one selected block reference through the caller's transaction and records what a
 * conversion needs: the reference, the block record that backs it, its name and its attribute
 * references. The constructor stops early and leaves EsDinamico false for any object that is not a
 * block reference, or whose dynamic definition is anonymous, comes from an external reference or
 * is a layout. Every property is read-only from outside, so all state is fixed once construction
 * ends.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;


////////////// CADA BLOQUEREFERENCE REPRESENTA UNA REF DE UN BLOQUE DINAMICO

namespace App.Sentinels
{
    public sealed class BlockReferenceInfo
    {
        ///////////// PROPIEDADES
        BlockTableRecord btrDinamico;
        BlockReference blRef;
        DBObject dbObj;
        BlockTableRecord tableRecord;
        bool esDinamico;
        bool esReferencia;
        List<AttributeReference> listaRefAtrib;
        string nombreBloque;
        string nombreRef;
        ObjectId objId;
        bool tieneAtributos;
        bool tieneCampos;

        ////////// PARTE PRIVADA
        ///////// CONSTRUCTORES
        internal BlockReferenceInfo(ObjectId id, ref Transaction tr)
        {
            // objeto abierto lo tengo yo, porque vengo del hilo de la UI a partir de la seleccion en un formulario modal
            ObjId = id;


            // Set false first so that every early return below leaves the item marked as unusable;
            // only reaching the end of the constructor sets it true.
            EsDinamico = false;
            // The two true arguments open the object even if it is erased or sits on a locked
            // layer.
            DBObj = tr.GetObject(ObjId, OpenMode.ForRead, true, true);
            BlRef = DBObj as BlockReference;
            // Any other kind of object stops here, with NombreRef, TableRecord and ListaRefAtrib
            // left null.
            if (BlRef == null)
            {
                return;
            }
            NombreRef = BlRef.Name;
            /////PREGUNTA LO NUEVO PARA INSERTS EN LAYOUT

            btrDinamico = tr.GetObject(BlRef.DynamicBlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            // Anonymous, external-reference and layout definitions are rejected here, again
            // leaving EsDinamico false.
            if ((btrDinamico.IsAnonymous) || ((btrDinamico.IsFromExternalReference) || (btrDinamico.IsLayout)))
            {
                return;
            }
            // For a dynamic block, the anonymous record is the one behind this reference's current
            // state, so its name, not the dynamic definition's, becomes NombreBloque and
            // EsReferencia is true.
            if (BlRef.IsDynamicBlock)
            {
                TableRecord = tr.GetObject(BlRef.AnonymousBlockTableRecord, OpenMode.ForRead, true, true) as BlockTableRecord;
                NombreBloque = TableRecord.Name;
                EsReferencia = true;
            }
            else
            {
                // For an ordinary block, the record and the name come straight from the
                // definition.
                TableRecord = btrDinamico;
                NombreBloque = btrDinamico.Name;
                EsReferencia = false;
            }
            TieneAtributos = TableRecord.HasAttributeDefinitions;
            // From here on the list is never null; it stays empty when the definition has no
            // attribute definitions.
            ListaRefAtrib = new List<AttributeReference>();
            if (TieneAtributos)
            {
                foreach (ObjectId idAtributo in BlRef.AttributeCollection)
                {
                    AttributeReference atributo = tr.GetObject(idAtributo, OpenMode.ForRead, true, true) as AttributeReference;
                    // One attribute with fields is enough to set TieneCampos, and nothing resets
                    // it to false.
                    if (atributo.HasFields)
                    {
                        TieneCampos = true;
                    }
                    ListaRefAtrib.Add(atributo);
                }
            }
            // Ordinary blocks reach this line too, so EsDinamico means the reference passed every
            // check, not that it is a dynamic block.
            EsDinamico = true;
        }

        //////// SOBREESCRITURAS
        public override bool Equals(object objeto)
        {
            // True only for a BlockReference whose ObjectId text equals ObjId's; another
            // BlockReferenceInfo with the same id still compares unequal.
            if ((objeto != null && (objeto as BlockReference != null && ((objeto as BlockReference).ObjectId.ToString() == ObjId.ToString()))))
            {
                return true;
            }
            return false;
        }

        public BlockReference BlRef
        {
            get
            {
                return blRef;
            }
            private set
            {
                blRef = value;
            }
        }
        public DBObject DBObj
        {
            get
            {
                return dbObj;
            }
            private set
            {
                dbObj = value;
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
        public bool EsDinamico
        {
            get
            {
                return esDinamico;
            }
            private set
            {
                esDinamico = value;
            }
        }
        public bool EsReferencia
        {
            get
            {
                return esReferencia;
            }
            private set
            {
                esReferencia = value;
            }
        }
        public List<AttributeReference> ListaRefAtrib
        {
            get
            {
                return listaRefAtrib;
            }
            private set
            {
                listaRefAtrib = value;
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
        public string NombreRef
        {
            get
            {
                return nombreRef;
            }
            private set
            {
                nombreRef = value;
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
        public bool TieneAtributos
        {
            get
            {
                return tieneAtributos;
            }
            private set
            {
                tieneAtributos = value;
            }
        }
        public bool TieneCampos
        {
            get
            {
                return tieneCampos;
            }
            private set
            {
                tieneCampos = value;
            }
        }
    }
}
