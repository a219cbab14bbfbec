using System.Collections.Generic;

////////////// ESTADO DE LOS BLOQUES DINAMICOS DE UNA TARJETA

namespace App.Sentinels
{
    /// <summary>
    /// Blocks is static and starts null, so every user shares one list, which must be assigned
    /// before use.
    /// </summary>
    public sealed class BlockRegistry
    {/// Lista que contiene el diccionario de identificadores y estados de los BD de la tarjeta actual
        /// Solo puede haber un BlockRegistry por instancia de AutoCAD
        /////////// PROPIEDADES


        public static SortedList<string, BlockItem> Blocks;


    }
}
