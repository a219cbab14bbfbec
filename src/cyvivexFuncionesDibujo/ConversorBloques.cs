using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using BlockConverter;

namespace cyvivexFuncionesDibujo
{
    /// <summary>
    /// Converts the selected blocks' references to static blocks and their attribute fields to text,
    /// and purges the dynamic definitions left without references.
    /// </summary>
    internal static class ConversorBloques
    {
        /// <summary>
        /// One ConversionStats per block of the list, numbered by its row; a reference or field that
        /// the host refuses is counted as an error and the run goes on with the next.
        /// </summary>
        internal static ConversionReport Convertir(Document doc, Transaction trans, IList<BlockItem> bloques)
        {
            ConversionReport informe = new ConversionReport(doc.Name);
            for (int fila = 0; fila < bloques.Count; fila++)
            {
                BlockItem bloque = bloques[fila];
                ConversionStats datos = new ConversionStats(bloque.NombreBloque, fila + 1);
                datos.Seleccionado = bloque.Selec;
                informe.LInforme.Add(bloque.NombreBloque, datos);
                if (!bloque.Selec)
                    continue;
                foreach (BlockInstance instancia in bloque.ListaRefs)
                {
                    foreach (AttributeReference atributo in instancia.ListaRefAtrib)
                    {
                        if (!atributo.HasFields)
                            continue;
                        try
                        {
                            ((AttributeReference)trans.GetObject(atributo.ObjectId, OpenMode.ForWrite)).ConvertFieldToText();
                            datos.NumCamposConvert++;
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception)
                        {
                            datos.NumCamposError++;
                        }
                    }
                    try
                    {
                        ((BlockReference)trans.GetObject(instancia.ObjId, OpenMode.ForWrite)).ConvertToStaticBlock();
                        datos.NumRefConvert++;
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception)
                    {
                        datos.NumRefError++;
                    }
                }
                datos.Purgado = Purgar(doc.Database, trans, bloque.ObjId);
            }
            return informe;
        }

        /// <summary>
        /// Erases the definition when nothing references it any more; false when something does, or
        /// when the host refuses to erase it (for example, because it was erased already).
        /// </summary>
        private static bool Purgar(Database db, Transaction trans, ObjectId idBloque)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.Add(idBloque);
            db.Purge(ids);
            if (ids.Count == 0)
                return false;
            try
            {
                trans.GetObject(idBloque, OpenMode.ForWrite).Erase();
                return true;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                return false;
            }
        }
    }
}
