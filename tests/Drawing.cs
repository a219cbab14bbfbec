using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BlockConverter.Example;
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

        /// <summary>
        /// In model space: a reference to the dynamic block DIN with these properties, a reference
        /// to the static block FIJO, and an erased reference to DIN, in that order.
        /// </summary>
        internal static ObjectId[] References(Document doc, params DynamicBlockReferenceProperty[] propiedades)
        {
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                ObjectId dinamico = DrawingBuilder.AddBlock(trans, doc.Database, "DIN", 0);
                ObjectId estatico = DrawingBuilder.AddBlock(trans, doc.Database, "FIJO", 0, dynamic: false);
                BlockTable tabla = (BlockTable)trans.GetObject(doc.Database.BlockTableId, OpenMode.ForRead);
                BlockTableRecord modelo = (BlockTableRecord)trans.GetObject(tabla[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                BlockReference referencia = new BlockReference(Point3d.Origin, dinamico);
                foreach (DynamicBlockReferenceProperty propiedad in propiedades)
                    referencia.DynamicBlockReferencePropertyCollection.Add(propiedad);
                BlockReference borrada = new BlockReference(Point3d.Origin, dinamico);
                ObjectId[] ids = { modelo.AppendEntity(referencia), modelo.AppendEntity(new BlockReference(Point3d.Origin, estatico)), modelo.AppendEntity(borrada) };
                borrada.Erase();
                trans.Commit();
                return ids;
            }
        }

        /// <summary>What the action writes on the command line.</summary>
        internal static string CommandLine(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter salida = new StringWriter();
            Console.SetOut(salida);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return salida.ToString();
        }
    }
}
