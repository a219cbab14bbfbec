using System.Collections.Generic;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;

namespace BlockConverter
{
    internal sealed class BlockFinder
    {
        /// <summary>
        /// Static delegate slot; it is null until assigned, so invoking it before then throws.
        /// </summary>
        public static BlockFinder.BlockSearch Search;

        public BlockFinder()
        {
        }

        /// <summary>
        /// The default pattern ".*" reads as a regular expression that matches every block name.
        /// </summary>
        public delegate SortedList<string, BlockItem> BlockSearch(Database db, Transaction trans, string nombre = ".*");

        /// <summary>
        /// The dynamic block references of every layout (model and paper space) whose block name
        /// matches nombre, grouped by block name; empty when there are none.
        /// </summary>
        public static SortedList<string, BlockItem> BuscarBloques(Database db, Transaction trans, string nombre)
        {
            SortedList<string, BlockItem> bloques = new SortedList<string, BlockItem>();
            foreach (ObjectId id in EntidadesDePresentaciones(db, trans))
            {
                BlockInstance instancia = new BlockInstance(id, ref trans);
                if (!instancia.EsReferencia || !instancia.EsDinamico || !CoincideNombre(instancia.NombreBloque, nombre))
                    continue;
                BlockItem bloque;
                if (!bloques.TryGetValue(instancia.NombreBloque, out bloque))
                {
                    bloque = new BlockItem(instancia.DBtr);
                    bloques.Add(instancia.NombreBloque, bloque);
                }
                bloque.ListaRefs.Add(instancia);
            }
            return bloques;
        }

        /// <summary>
        /// The ids of the entities of every layout record (model and paper space).
        /// </summary>
        internal static IEnumerable<ObjectId> EntidadesDePresentaciones(Database db, Transaction trans)
        {
            BlockTable tabla = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
            foreach (ObjectId idRegistro in tabla)
            {
                BlockTableRecord registro = (BlockTableRecord)trans.GetObject(idRegistro, OpenMode.ForRead);
                if (!registro.IsLayout)
                    continue;
                foreach (ObjectId id in registro)
                    yield return id;
            }
        }

        /// <summary>
        /// Whether nombre matches the wildcard pattern: * stands for any run of characters and ? for
        /// one; case is ignored.
        /// </summary>
        internal static bool CoincideNombre(string nombre, string patron)
        {
            string expresion = "^" + Regex.Escape(patron).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(nombre, expresion, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
