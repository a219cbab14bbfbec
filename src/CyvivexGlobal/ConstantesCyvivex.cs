/*
 * Timing constants in milliseconds and AutoCAD colour indices, where 0 means by block and 256 by
 * layer; the waiting window divides them to size its timers, for example 1000 / 20 = 50 ms a tick.
 */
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
        internal const int ColorPorBloque = 0;
        internal const int ColorPorCapa = 256;
    }
}
#endregion
