using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

// The host's active document and the console are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlockConverter.Tests
{
    internal static class Drawing
    {
        /// <summary>A new drawing, made the active document as AutoCAD does when one is opened.</summary>
        internal static Document Open()
        {
            Document doc = new Document(new Database(true, true), "prueba.dwg");
            Application.DocumentManager.MdiActiveDocument = doc;
            return doc;
        }
    }
}
