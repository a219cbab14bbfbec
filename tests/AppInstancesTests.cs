using System.Collections.Generic;
using App.Instances;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BlockConverter.Example;
using Xunit;

namespace BlockConverter.Tests
{
    public class AppInstancesTests
    {
        [Fact]
        public void ReferenceReaderReadsDynamicReferencesAndReportsHostErrors()
        {
            Document doc = Drawing.Open();
            ObjectId dinamica;
            ObjectId estatica;
            ObjectId borrada;
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                ObjectId definicion = DrawingBuilder.AddBlock(trans, doc.Database, "DIN", 1);
                ObjectId estatico = DrawingBuilder.AddBlock(trans, doc.Database, "FIJO", 0, dynamic: false);
                BlockTableRecord modelo = (BlockTableRecord)trans.GetObject(((BlockTable)trans.GetObject(doc.Database.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                BlockReference referencia = new BlockReference(Point3d.Origin, definicion);
                dinamica = modelo.AppendEntity(referencia);
                referencia.DynamicBlockReferencePropertyCollection.Add(new DynamicBlockReferenceProperty("Distancia", 1.0));
                estatica = modelo.AppendEntity(new BlockReference(Point3d.Origin, estatico));
                BlockReference otra = new BlockReference(Point3d.Origin, definicion);
                borrada = modelo.AppendEntity(otra);
                otra.Erase();
            }

            DrawingHelpers.BlockReferenceReader lector = new DrawingHelpers.BlockReferenceReader(dinamica);
            Assert.True(lector.EsValido);
            Assert.Equal("DIN", lector.NombreBloque);
            Assert.Equal("DIN", lector.NombreRef);
            Assert.Equal(1, lector.NumProps);

            Assert.False(new DrawingHelpers.BlockReferenceReader(estatica).EsValido);

            System.IO.TextWriter original = System.Console.Out;
            System.IO.StringWriter salida = new System.IO.StringWriter();
            System.Console.SetOut(salida);
            try
            {
                Assert.False(new DrawingHelpers.BlockReferenceReader(borrada).EsValido);
            }
            finally
            {
                System.Console.SetOut(original);
            }
            Assert.Equal("Se ha producido una excepción: eWasErased", salida.ToString());
        }

        [Theory]
        [InlineData(0, ColorMethod.ByBlock)]
        [InlineData(256, ColorMethod.ByLayer)]
        [InlineData(7, ColorMethod.ByAci)]
        public void LayerColorIndexChoosesTheColorMethod(short indice, ColorMethod metodo)
        {
            DrawingHelpers.LayerDefinition capa = new DrawingHelpers.LayerDefinition("CAPA");
            Assert.Equal(ColorMethod.ByColor, capa.Color.ColorMethod);
            capa.ColorIndex = indice;
            Assert.Equal(metodo, capa.Color.ColorMethod);
            Assert.Equal(indice, capa.Color.ColorIndex);
            Assert.Equal(indice, capa.ColorIndex);
        }

        [Fact]
        public void LayerColorIndexOutOfRangeThrows()
        {
            DrawingHelpers.LayerDefinition capa = new DrawingHelpers.LayerDefinition("CAPA");
            Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => capa.ColorIndex = 257);
            Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => capa.ColorIndex = -1);
            Assert.Equal(ColorMethod.ByColor, capa.Color.ColorMethod);
        }

        [Fact]
        public void SummaryInfoEditorReadsStringCustomProperties()
        {
            DrawingHelpers.SummaryInfoEditor editor = new DrawingHelpers.SummaryInfoEditor(CadModelsTests.DatabaseWithCustomProperties("B"));
            Assert.Equal("Planta", editor.Title);
            Dictionary<string, string> propiedades = CadModelsTests.CustomProperties(editor);
            Assert.Equal("P-01", propiedades["Proyecto"]);
            Assert.Equal("B", propiedades["Revisión"]);
        }
    }
}
