/*
 * Exercises the DrawingHelpers types from App.Instances: reading block references, choosing a
 * layer's color method from an index, and reading custom summary properties. Each test builds its
 * own drawing or database. The reference test depends on the fixed order of the ids that
 * Drawing.References returns: the dynamic DIN reference, then the static FIJO reference, then the
 * erased DIN reference.
 */
using System.Collections.Generic;
using App.Instances;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace BlockConverter.Tests
{
    public class AppInstancesTests
    {
        [Fact]
        public void ReferenceReaderReadsDynamicReferencesAndReportsHostErrors()
        {
            // A single dynamic property, so the reader is expected to report NumProps as 1.
            DynamicBlockReferenceProperty distancia = new DynamicBlockReferenceProperty("Distancia", 1.0);
            ObjectId[] ids = Drawing.References(Drawing.Open(), distancia);

            // ids[0] is the reference to the dynamic block DIN, so both the block name and the
            // reference name are expected to be "DIN".
            DrawingHelpers.BlockReferenceReader lector = new DrawingHelpers.BlockReferenceReader(ids[0]);
            Assert.True(lector.EsValido);
            Assert.Equal("DIN", lector.NombreBloque);
            Assert.Equal("DIN", lector.NombreRef);
            Assert.Equal(1, lector.NumProps);
            Assert.False(new DrawingHelpers.DynamicPropertyInfo(distancia).isHidden);

            // ids[1] points at the static block FIJO, which the reader is expected to treat as not
            // valid.
            Assert.False(new DrawingHelpers.BlockReferenceReader(ids[1]).EsValido);

            // ids[2] was erased. The reader is expected to catch the host exception and print it.
            // The text ends in the Runtime Exception message, which is "e" followed by the
            // ErrorStatus name.
            string linea = Drawing.CommandLine(() => Assert.False(new DrawingHelpers.BlockReferenceReader(ids[2]).EsValido));
            Assert.Equal("Se ha producido una excepción: eWasErased", linea);
        }

        [Theory]
        [InlineData(0, ColorMethod.ByBlock)]
        [InlineData(256, ColorMethod.ByLayer)]
        [InlineData(7, ColorMethod.ByAci)]
        public void LayerColorIndexChoosesTheColorMethod(short indice, ColorMethod metodo)
        {
            DrawingHelpers.LayerDefinition capa = new DrawingHelpers.LayerDefinition("CAPA");
            // A new layer starts as a true color (ByColor) set to white, before any index is
            // given.
            Assert.Equal(ColorMethod.ByColor, capa.Color.ColorMethod);
            Assert.Equal(System.Drawing.Color.White.ToArgb(), capa.Color.ColorValue.ToArgb());
            // Index 0 maps to ByBlock, 256 to ByLayer, and any other index in range (7 here) to
            // ByAci. The index reads back unchanged from both the color and the property.
            capa.ColorIndex = indice;
            Assert.Equal(metodo, capa.Color.ColorMethod);
            Assert.Equal(indice, capa.Color.ColorIndex);
            Assert.Equal(indice, capa.ColorIndex);
        }

        [Fact]
        public void LayerColorIndexOutOfRangeThrows()
        {
            DrawingHelpers.LayerDefinition capa = new DrawingHelpers.LayerDefinition("CAPA");
            // 257 and -1 lie just outside 0..256, so both are expected to throw and leave the
            // color as ByColor.
            Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => capa.ColorIndex = 257);
            Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => capa.ColorIndex = -1);
            Assert.Equal(ColorMethod.ByColor, capa.Color.ColorMethod);
        }

        [Fact]
        public void SummaryInfoEditorReadsStringCustomProperties()
        {
            // "Revisión" holds the string "B", so reading is expected to succeed. CustomProperties
            // reaches the editor's private dictionary through reflection.
            DrawingHelpers.SummaryInfoEditor editor = new DrawingHelpers.SummaryInfoEditor(CadModelsTests.DatabaseWithCustomProperties("B"));
            Assert.Equal("Planta", editor.Title);
            Dictionary<string, string> propiedades = CadModelsTests.CustomProperties(editor);
            Assert.Equal("P-01", propiedades["Proyecto"]);
            Assert.Equal("B", propiedades["Revisión"]);
        }
    }
}
