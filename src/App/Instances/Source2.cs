#region ==================================================================== Using directives
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
#endregion ====== Using ==========

#region ==================================================================== Clases que usa Source1
namespace CyvivexGlobal
{
    // constantes de tiempos y colores
    internal static class ConstantesCyvivex
    {
        internal const int TreintaMinutos = 30 * 60 * 1000;  // milisegundos
        internal const int UnSegundo = 1000;  // milisegundos
        internal const int MedioSegundo = 500;  // milisegundos
        internal const int ZeroColor = 0;
        internal const int Byte0 = 0;
        internal const int Byte256 = 256;
    }

    // color por defecto de una capa nueva: blanco de color verdadero
    internal static class ColorHolder432
    {
        internal static Color Color
        { get { return Color.FromColor(System.Drawing.Color.White); } }
    }

    // texto por defecto de una capa nueva
    internal static class TextHolder060
    {
        internal const string Text = "";
    }
}

namespace CyvivexLoadPro
{
    internal static class UsoConCivilCyvivexFD
    {
        // el programa corre en una edición 3D de AutoCAD (Civil 3D, Map 3D, Plant 3D...) según la variable PRODUCT
        internal static bool UsoExeAutocad3d()
        {
            string producto = System.Convert.ToString(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("PRODUCT"));
            return producto.IndexOf("3D", System.StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}

namespace MensajesAdt
{
    internal static class RecursosCyvivexFD
    {
        // prefijo de los mensajes de excepción; el texto está en los recursos de 002
        internal static string MSGaux1
        { get { return BlockConverter.Messages.MSG_exception; } }
    }
}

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
