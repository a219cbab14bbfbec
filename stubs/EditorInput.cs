// Stand-in for AutoCAD's Autodesk.AutoCAD.EditorInput namespace: the command line is standard output.
using System;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed class Editor
    {
        internal Editor()
        {
        }

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }
    }
}
