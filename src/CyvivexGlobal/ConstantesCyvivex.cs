#region ==================================================================== Using directives
using Autodesk.AutoCAD.Colors;
#endregion ====== Using ==========

#region ==================================================================== Namespaces, interfaces, classes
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
#endregion
