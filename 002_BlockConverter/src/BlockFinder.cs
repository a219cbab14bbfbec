using System.Collections.Generic;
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
    }
}
