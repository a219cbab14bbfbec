using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Interop;
using Autodesk.AutoCAD.DatabaseServices;

////////////// CLASES AUXILIARES DE LA CONVERSION

namespace App.Sentinels
{
    /// <summary>
    /// Textos que el código guarda ocultos. No se descifran aquí: cada petición falla y nombra su id.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string alh(int id)
        {
            throw new NotSupportedException("ResourceStrings.alh(" + id + ")");
        }
    }

    /// <summary>
    /// Valores de configuración que el código guarda ocultos. No se descifran aquí: cada petición
    /// falla y nombra su id.
    /// </summary>
    internal static class ConfigValues
    {
        internal static int alf(int id)
        {
            throw new NotSupportedException("ConfigValues.alf(" + id + ")");
        }

        internal static double dsa(int id)
        {
            throw new NotSupportedException("ConfigValues.dsa(" + id + ")");
        }
    }

    /// <summary>
    /// Búsqueda de los bloques dinámicos que la ventana lanza en otro hilo.
    /// </summary>
    internal static class BlockQueryHost
    {
        internal delegate SortedList<string, BlockItem> BlockQueryCallback(Database baseDatos, Transaction transaccion, string nombre);

        // el delegado se guarda para que la ventana pueda llamar a EndInvoke sobre él
        internal static BlockQueryCallback Busqueda;

        /// <summary>
        /// Las referencias utilizables de bloques dinámicos de todas las presentaciones (espacio
        /// modelo y papel) cuyo nombre coincide con el patrón, agrupadas por nombre de bloque.
        /// </summary>
        internal static SortedList<string, BlockItem> BuscarBloques(Database baseDatos, Transaction transaccion, string nombre)
        {
            SortedList<string, BlockItem> bloques = new SortedList<string, BlockItem>();
            foreach (ObjectId id in BlockConverter.BlockFinder.EntidadesDePresentaciones(baseDatos, transaccion))
            {
                BlockReferenceInfo referencia = new BlockReferenceInfo(id, ref transaccion);
                if (!referencia.EsDinamico || !referencia.EsReferencia || !BlockConverter.BlockFinder.CoincideNombre(referencia.NombreBloque, nombre))
                {
                    continue;
                }
                BlockItem bloque;
                if (!bloques.TryGetValue(referencia.NombreBloque, out bloque))
                {
                    bloque = new BlockItem(referencia.TableRecord);
                    bloques.Add(referencia.NombreBloque, bloque);
                }
                bloque.ListaRefs.Add(referencia);
            }
            return bloques;
        }
    }

    internal static class AsyncStateHolder
    {
        // estado asíncrono que la ventana pasa a BeginInvoke; nadie lo lee
        internal static object Estado;
    }

    internal static class ElapsedChecker
    {
        // tiempo transcurrido en segundos
        internal static double SegundosTranscurridos(Stopwatch cronometro)
        {
            return cronometro.Elapsed.TotalSeconds;
        }
    }

    internal static class Auxiliares
    {
        /// <summary>
        /// El texto para ninguno (numero 0), uno (1) o varios, con argumentos en su formato.
        /// </summary>
        internal static string TextoSegunCantidad(string texto1, string texto2, string texto3, int numero, params object[] argumentos)
        {
            string texto = numero == 0 ? texto1 : (numero == 1 ? texto2 : texto3);
            return string.Format(CultureInfo.CurrentCulture, texto, argumentos);
        }

        // el programa corre en una edición 3D de AutoCAD
        internal static bool UsoAutocad3d()
        {
            return CyvivexLoadPro.UsoConCivilCyvivexFD.UsoExeAutocad3d();
        }
    }

    /// <summary>
    /// Ventana Acerca de, con la ventana dueña que se le pasa.
    /// </summary>
    internal sealed class AcercaDe
    {
        private readonly Window propietario;

        public AcercaDe(Window owner)
        {
            propietario = owner;
        }

        public void Show()
        {
            BlockConverter.AboutHelper.ShowAbout(new WindowInteropHelper(propietario).Handle);
        }
    }
}
