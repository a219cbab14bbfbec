/*
 * Drives the plug-in's command path on drawings built with DrawingBuilder: the startup message,
 * the search for dynamic blocks by BlockLoadWindow.SearchPattern, conversion and purging, and the
 * HTML report that PluginEntry.Convertir returns. Each test opens a fresh active document through
 * Drawing.Open and works inside one transaction that it never commits. Results are read back
 * through ConversionReport.LInforme, keyed by block name, and through the BlockInstance objects of
 * the same BlockItem list. The user's choice is passed as a delegate, so a test can deselect
 * blocks or cancel without a window.
 */
using System.Collections.Generic;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BlockConverter.Example;
using cyvivexFuncionesDibujo;
using Xunit;

namespace BlockConverter.Tests
{
    public class BlockConverterTests
    {
        [Fact]
        public void InitializeNamesTheProductAndTheCommand()
        {
            Drawing.Open();
            // Initialize writes its banner to the command line, and CommandLine captures it from
            // the console.
            string linea = Drawing.CommandLine(() => new PluginEntry().Initialize());
            Assert.Contains("Conversor de Bloques Dinámicos 1.5", linea);
            Assert.Contains("cyvivexBlDinAEstatico", linea);
        }

        [Fact]
        public void SearchGroupsTheDynamicReferencesOfEveryLayoutWhoseNameMatches()
        {
            Document doc = Drawing.Open();
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                // The names differ in case and in layout, so a match has to ignore case and cover
                // paper space. The static, ALINEACION and xref blocks are expected to be left out.
                DrawingBuilder.AddBlock(trans, doc.Database, "DIN_ALINEACION_1", 2);
                DrawingBuilder.AddBlock(trans, doc.Database, "din_alineacion_2", 1, layout: BlockTableRecord.PaperSpace);
                DrawingBuilder.AddBlock(trans, doc.Database, "DIN_ALINEACION_ESTATICO", 1, dynamic: false);
                DrawingBuilder.AddBlock(trans, doc.Database, "ALINEACION", 1);
                ObjectId xref = DrawingBuilder.AddBlock(trans, doc.Database, "DIN_ALINEACION_XREF", 1);
                ((BlockTableRecord)trans.GetObject(xref, OpenMode.ForWrite)).IsFromExternalReference = true;

                SortedList<string, BlockItem> lista = BlockFinder.BuscarBloques(doc.Database, trans, BlockLoadWindow.SearchPattern);

                Assert.Equal(new[] { "DIN_ALINEACION_1", "din_alineacion_2" }, lista.Keys);
                Assert.Equal(2, lista["DIN_ALINEACION_1"].NumRefs);
                Assert.Equal(1, lista["din_alineacion_2"].NumRefs);
                // Each reference built here is expected to carry attributes with fields.
                // Conversion later counts these as NumCamposConvert.
                Assert.True(lista["DIN_ALINEACION_1"].ListaRefs[0].TieneCampos);
            }
        }

        [Fact]
        public void ConversionConvertsPurgesAndASecondRunCountsOnlyErrors()
        {
            Document doc = Drawing.Open();
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                Database db = doc.Database;
                ObjectId a = DrawingBuilder.AddBlock(trans, db, "DIN_ALINEACION_A", 2);
                ObjectId anidado = DrawingBuilder.AddBlock(trans, db, "DIN_ALINEACION_ANIDADO", 1);
                DrawingBuilder.AddBlock(trans, db, "DIN_ALINEACION_NO", 1);
                // CONTENEDOR has no references of its own. Adding a reference to
                // DIN_ALINEACION_ANIDADO inside its definition keeps that block in use, so it is
                // expected not to be purged.
                ObjectId contenedor = DrawingBuilder.AddBlock(trans, db, "CONTENEDOR", 0, dynamic: false);
                ((BlockTableRecord)trans.GetObject(contenedor, OpenMode.ForWrite)).AppendEntity(new BlockReference(Point3d.Origin, anidado));
                // Values come sorted by name (A, ANIDADO, NO), so index 2 is DIN_ALINEACION_NO,
                // the one deselected.
                List<BlockItem> bloques = new List<BlockItem>(BlockFinder.BuscarBloques(db, trans, BlockLoadWindow.SearchPattern).Values);
                bloques[2].Selec = false;

                ConversionReport informe = ConversorBloques.Convertir(doc, trans, bloques);

                ConversionStats convertido = informe.LInforme["DIN_ALINEACION_A"];
                // The order is converted refs, failed refs, converted fields, failed fields. Two
                // references with one field each give 2, 0, 2, 0.
                Assert.Equal(new[] { 2, 0, 2, 0 }, new[] { convertido.NumRefConvert, convertido.NumRefError, convertido.NumCamposConvert, convertido.NumCamposError });
                Assert.True(convertido.Purgado);
                // Passing true lets GetObject open the definition even though the purge erased it.
                Assert.True(trans.GetObject(a, OpenMode.ForRead, true).IsErased);
                BlockInstance instancia = bloques[0].ListaRefs[0];
                Assert.False(instancia.BlRef.IsDynamicBlock);
                Assert.False(instancia.ListaRefAtrib[0].HasFields);
                Assert.False(informe.LInforme["DIN_ALINEACION_ANIDADO"].Purgado);
                ConversionStats noElegido = informe.LInforme["DIN_ALINEACION_NO"];
                Assert.False(noElegido.Seleccionado);
                Assert.Equal(0, noElegido.NumRefConvert);
                // The reference of the deselected block must stay dynamic.
                Assert.True(bloques[2].ListaRefs[0].BlRef.IsDynamicBlock);

                // A rerun on the same list finds the references already static. Both count as
                // errors, no fields are found, and nothing is purged again.
                ConversionStats segunda = ConversorBloques.Convertir(doc, trans, bloques).LInforme["DIN_ALINEACION_A"];
                Assert.Equal(new[] { 0, 2, 0, 0 }, new[] { segunda.NumRefConvert, segunda.NumRefError, segunda.NumCamposConvert, segunda.NumCamposError });
                Assert.False(segunda.Purgado);
            }
        }

        [Fact]
        public void CommandStepsReportEveryBlockAndTheTotalsInHtml()
        {
            Document doc = Drawing.Open();
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                DrawingBuilder.AddBlock(trans, doc.Database, "DIN_ALINEACION_A", 2);
                DrawingBuilder.AddBlock(trans, doc.Database, "DIN_ALINEACION_B", 1);
                SortedList<string, BlockItem> lista = BlockFinder.BuscarBloques(doc.Database, trans, BlockLoadWindow.SearchPattern);

                // The delegate stands in for the user's choice: it deselects the second block and
                // returns true to go on.
                string html = PluginEntry.Convertir(doc, trans, lista, bloques =>
                {
                    bloques[1].Selec = false;
                    return true;
                });

                // Convertir is expected to publish the very list it was given as
                // BlockRegistry.Blocks.
                Assert.Same(lista, BlockRegistry.Blocks);
                Assert.Contains("charset=" + Encoding.Default.WebName, html);
                Assert.Contains("<p>Dibujo: prueba.dwg</p>", html);
                // The row columns are the name, whether selected, the four ConversionStats counts
                // and whether purged. The unselected B row is all zeros and "No".
                Assert.Contains("<tr><td>DIN_ALINEACION_A</td><td>Sí</td><td>2</td><td>0</td><td>2</td><td>0</td><td>Sí</td></tr>", html);
                Assert.Contains("<tr><td>DIN_ALINEACION_B</td><td>No</td><td>0</td><td>0</td><td>0</td><td>0</td><td>No</td></tr>", html);
                Assert.Contains("<tr><th>Bloques dinámicos encontrados</th><td>2</td></tr>", html);
                Assert.Contains("<tr><th>Bloques seleccionados</th><td>1</td></tr>", html);
                Assert.Contains("<tr><th>Referencias convertidas</th><td>2</td></tr>", html);
                // Only the selected block is purged, so the totals give one purged and one left.
                Assert.Contains("<tr><th>Bloques purgados</th><td>1</td></tr>", html);
                Assert.Contains("<tr><th>Bloques sin purgar</th><td>1</td></tr>", html);
            }
        }

        [Fact]
        public void CommandStepsEndWithoutBlocksOrWhenTheChoiceIsCancelled()
        {
            Document doc = Drawing.Open();
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                // A value that is not null shows that Convertir really assigned null.
                string html = "sin ejecutar";
                // With an empty list the command is expected to print a message and return null.
                string linea = Drawing.CommandLine(() => html = PluginEntry.Convertir(doc, trans, new SortedList<string, BlockItem>(), bloques => true));
                Assert.Null(html);
                Assert.Contains("No hay bloques dinámicos", linea);

                DrawingBuilder.AddBlock(trans, doc.Database, "DIN_ALINEACION_A", 1);
                SortedList<string, BlockItem> lista = BlockFinder.BuscarBloques(doc.Database, trans, BlockLoadWindow.SearchPattern);
                // A choice that returns false cancels: the result is null and the reference stays
                // dynamic.
                Assert.Null(PluginEntry.Convertir(doc, trans, lista, bloques => false));
                Assert.True(lista.Values[0].ListaRefs[0].BlRef.IsDynamicBlock);
            }
        }
    }
}
