/*
 * Wraps one drawing entity read through a transaction and classifies it. EsReferencia is true only
 * for a reference to an ordinary block definition, EsDinamico tells whether that definition is
 * dynamic, and NombreBloque names the definition. It also gathers the reference's attribute
 * references and notes whether any of them holds fields. Instances compare equal by ObjectId.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace BlockConverter
{
    public sealed class BlockInstance
    {
        private BlockTableRecord btrRef;

        internal BlockInstance(ObjectId id, ref Transaction trans)
        {
            ObjId = id;
            EsReferencia = false;
            // Opened read-only; the third argument leaves erased objects out and the fourth lets
            // entities on locked layers be opened.
            DBObj = trans.GetObject(ObjId, OpenMode.ForRead, false, true);
            BlRef = DBObj as BlockReference;
            if (BlRef == null)
                return;

            NombreRef = BlRef.Name;
            btrRef = (BlockTableRecord)trans.GetObject(BlRef.BlockTableRecord, OpenMode.ForRead);
            // Layouts, external references, overlays and dependent records stop here, with
            // EsReferencia false and ListaRefAtrib still null.
            if (btrRef.IsLayout || btrRef.IsFromExternalReference || btrRef.IsFromOverlayReference || btrRef.IsDependent)
                return;

            if (BlRef.IsDynamicBlock)
            {
                // For a dynamic reference the name comes from the dynamic definition, so
                // references with different NombreRef values can share one NombreBloque, which is
                // the key BlockFinder groups by.
                DBtr = (BlockTableRecord)trans.GetObject(BlRef.DynamicBlockTableRecord, OpenMode.ForRead, false, true);
                NombreBloque = DBtr.Name;
                EsDinamico = true;
            }
            else
            {
                DBtr = btrRef;
                NombreBloque = btrRef.Name;
                EsDinamico = false;
            }

            TieneAtributos = DBtr.HasAttributeDefinitions;
            ListaRefAtrib = new List<AttributeReference>();
            if (TieneAtributos)
            {
                foreach (ObjectId attId in BlRef.AttributeCollection)
                {
                    AttributeReference attRef = (AttributeReference)trans.GetObject(attId, OpenMode.ForRead, false, true);
                    if (attRef.HasFields)
                        TieneCampos = true;
                    ListaRefAtrib.Add(attRef);
                }
            }
            // Set last, so a true value means every property above has been filled.
            EsReferencia = true;
        }

        public override bool Equals(object objeto)
        {
            if (objeto != null)
            {
                if (objeto as BlockInstance != null)
                {
                    if (((BlockInstance)objeto).ObjId == ObjId)
                        return true;
                }
            }
            return false;
        }

        public BlockReference BlRef { get; private set; }
        public DBObject DBObj { get; private set; }
        public BlockTableRecord DBtr { get; private set; }
        public bool EsDinamico { get; private set; }
        public bool EsReferencia { get; private set; }
        public List<AttributeReference> ListaRefAtrib { get; private set; }
        public string NombreBloque { get; private set; }
        public string NombreRef { get; private set; }
        public ObjectId ObjId { get; private set; }
        public bool TieneAtributos { get; private set; }
        public bool TieneCampos { get; private set; }
    }
}
