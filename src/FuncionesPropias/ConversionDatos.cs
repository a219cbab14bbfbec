/*
 * Copies a non-generic dictionary, such as a drawing's custom property table, into a typed string
 * dictionary; every key and value is cast, so a non-string entry throws InvalidCastException,
 * while a null value passes as null.
 */
#region ==================================================================== Using directives
using System.Collections;
using System.Collections.Generic;
using System.Linq;
#endregion ====== Using ==========

#region ==================================================================== Namespaces, interfaces, classes
namespace FuncionesPropias
{
    internal static class ConversionDatos
    {
        // tabla de propiedades de usuario como diccionario de cadenas
        internal static Dictionary<string, string> DiccionarioCadenas(IDictionary tabla)
        {
            return tabla.Cast<DictionaryEntry>().ToDictionary(entrada => (string)entrada.Key, entrada => (string)entrada.Value);
        }
    }
}
#endregion
