// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime namespace: AutoCAD can't run here, so this holds
// only what the plug-in, its tests and its example call.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; private set; }
    }

    public enum ErrorStatus
    {
        InvalidInput = 1,
        KeyNotFound,
        NotApplicable,
        OutOfRange,
        WasErased
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base("e" + errorStatus)
        {
            ErrorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus { get; private set; }
    }
}
