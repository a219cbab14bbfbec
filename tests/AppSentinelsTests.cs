/*
 * Checks the App.Sentinels block query and the text helper that depends on a count. The query test
 * places blocks that should be excluded (static, an anonymous-style name, an xref) next to ones
 * that should be kept. It then checks which record names come back and in what order.
 */
using System.Collections.Generic;
using App.Sentinels;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BlockConverter.Example;
using Xunit;

namespace BlockConverter.Tests
{
    public class AppSentinelsTests
    {
        [Fact]
        public void QueryGroupsUsableDynamicReferencesByTheirRecordName()
        {
            Document doc = Drawing.Open();
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                Database db = doc.Database;
                DrawingBuilder.AddBlock(trans, db, "DIN_A", 2);
                DrawingBuilder.AddBlock(trans, db, "DIN_B", 1, layout: BlockTableRecord.PaperSpace);
                DrawingBuilder.AddBlock(trans, db, "DIN_AB", 1);
                DrawingBuilder.AddBlock(trans, db, "DIN_F", 1, dynamic: false);
                DrawingBuilder.AddBlock(trans, db, "*U7", 1);
                ObjectId xref = DrawingBuilder.AddBlock(trans, db, "DIN_X", 1);
                ((BlockTableRecord)trans.GetObject(xref, OpenMode.ForWrite)).IsFromExternalReference = true;

                // "*" matches every name, so DIN_F (static), *U7 and the xref DIN_X can only be
                // left out by the query's other rules.
                SortedList<string, App.Sentinels.BlockItem> lista = BlockQueryHost.BuscarBloques(db, trans, "*");

                // Keys are sorted, so DIN_AB falls between DIN_A and DIN_B. The paper-space block
                // is kept.
                Assert.Equal(new[] { "DIN_A", "DIN_AB", "DIN_B" }, lista.Keys);
                Assert.Equal(2, lista["DIN_A"].NumRefs);
                Assert.True(lista["DIN_A"].ListaRefs[0].TieneCampos);
                // "din_?" must match regardless of case and take exactly one character after the
                // underscore, so DIN_AB drops out.
                Assert.Equal(new[] { "DIN_A", "DIN_B" }, BlockQueryHost.BuscarBloques(db, trans, "din_?").Keys);
            }
        }

        [Theory]
        [InlineData(0, "ninguna")]
        [InlineData(1, "una referencia")]
        [InlineData(5, "5 referencias")]
        public void TextForNoneOneOrMany(int numero, string esperado)
        {
            // The count picks the text: 0 gives the first, 1 the second, and anything else the
            // format with {0} filled in, so 5 gives "5 referencias".
            Assert.Equal(esperado, Auxiliares.TextoSegunCantidad("ninguna", "una referencia", "{0} referencias", numero, numero));
        }
    }
}
