/*
 * Keeps the last block list found in a static field, which PluginEntry.Convertir sets.
 */
using System.Collections.Generic;

namespace BlockConverter
{
    public sealed class BlockRegistry
    {
        public static SortedList<string, BlockItem> Blocks;

        public BlockRegistry()
        {
        }
    }
}
