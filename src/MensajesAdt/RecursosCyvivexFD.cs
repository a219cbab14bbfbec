#region ==================================================================== Namespaces, interfaces, classes
namespace MensajesAdt
{
    internal static class RecursosCyvivexFD
    {
        // prefijo de los mensajes de excepción; el texto está en los recursos de BlockConverter
        internal static string MSGaux1
        { get { return BlockConverter.Messages.MSG_exception; } }
    }
}
#endregion
