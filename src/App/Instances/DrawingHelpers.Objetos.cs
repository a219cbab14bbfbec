/*
 * Gives the conversion code two small helpers over a drawing transaction: one opens an object by
 * id in the requested mode, the other tells whether an opened object is a block reference, dynamic
 * or not, with null giving false.
 */
#region ==================================================================== Using directives
using Autodesk.AutoCAD.DatabaseServices;
#endregion ====== Using ==========

#region ==================================================================== Namespaces, interfaces, classes
namespace App.Instances
{
    public static partial class DrawingHelpers
    {
        // abre el objeto en la transacción
        internal static DBObject ObtenerObjeto(ObjectId id, Transaction tr, OpenMode modo)
        {
            return tr.GetObject(id, modo);
        }

        internal static bool EsReferenciaBloque(DBObject objeto)
        {
            return objeto is BlockReference;
        }
    }
}
#endregion
