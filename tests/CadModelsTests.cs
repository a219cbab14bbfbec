/*
 * Tests the CadModels layer, summary-info and reference-reading types. It also holds two helpers
 * that AppInstancesTests reuses: one builds a database with custom summary properties, the other
 * reads the private string dictionary of a summary reader. The reference test checks that the
 * reader works inside a transaction the caller has already started and leaves that transaction
 * open.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace BlockConverter.Tests
{
    public class CadModelsTests
    {
        [Theory]
        [InlineData(0, ColorMethod.ByBlock, 0)]
        [InlineData(256, ColorMethod.ByLayer, 256)]
        [InlineData(1, ColorMethod.ByAci, 1)]
        public void LayerColorIndexChoosesTheColorMethod(short indice, ColorMethod metodo, short esperado)
        {
            CadModels.LayerDefinition capa = new CadModels.LayerDefinition("CAPA");
            // The same index-to-method mapping is checked here against the color's own index.
            capa.ColorIndex = indice;
            Assert.Equal(metodo, capa.Color.ColorMethod);
            Assert.Equal(esperado, capa.Color.ColorIndex);
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(257)]
        public void LayerColorIndexOutOfRangeThrowsAndKeepsTheColor(short indice)
        {
            CadModels.LayerDefinition capa = new CadModels.LayerDefinition("CAPA");
            // The color is kept before the failed set, so Assert.Same can prove the throwing
            // setter replaced nothing.
            Color antes = capa.Color;
            Autodesk.AutoCAD.Runtime.Exception error = Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => capa.ColorIndex = indice);
            // Both -1 and 257 are expected to report OutOfRange.
            Assert.Equal(Autodesk.AutoCAD.Runtime.ErrorStatus.OutOfRange, error.ErrorStatus);
            Assert.Same(antes, capa.Color);
        }

        internal static Database DatabaseWithCustomProperties(object valor)
        {
            Database db = new Database(true, true);
            // The builder starts from the database's current summary. valor is an object so that a
            // test can store a non-string value.
            DatabaseSummaryInfoBuilder builder = new DatabaseSummaryInfoBuilder(db.SummaryInfo);
            builder.Title = "Planta";
            builder.CustomPropertyTable.Add("Proyecto", "P-01");
            builder.CustomPropertyTable.Add("Revisión", valor);
            // Writing the built summary back is what makes the database carry the new title and
            // properties.
            db.SummaryInfo = builder.ToDatabaseSummaryInfo();
            return db;
        }

        internal static Dictionary<string, string> CustomProperties(object summary)
        {
            // Returns the first non-public instance field typed Dictionary<string, string>, or
            // null when the type has none.
            foreach (FieldInfo campo in summary.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (campo.FieldType == typeof(Dictionary<string, string>))
                    return (Dictionary<string, string>)campo.GetValue(summary);
            }
            return null;
        }

        [Fact]
        public void SummaryInfoReadsStringCustomPropertiesAndRefusesOthers()
        {
            CadModels.DrawingSummaryInfo info = new CadModels.DrawingSummaryInfo(DatabaseWithCustomProperties("B"));
            Assert.Equal("Planta", info.Title);
            Dictionary<string, string> propiedades = CustomProperties(info);
            // Both custom properties are strings, so both are expected to be kept.
            Assert.Equal(2, propiedades.Count);
            Assert.Equal("B", propiedades["Revisión"]);

            // An int value (2) for "Revisión" is expected to make the constructor throw
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => new CadModels.DrawingSummaryInfo(DatabaseWithCustomProperties(2)));
        }

        [Fact]
        public void ObsoleteReferenceInfoReadsADynamicReferenceInTheCallersTransaction()
        {
            Document doc = Drawing.Open();
            // Two dynamic properties, so NumProps is expected to be 2.
            ObjectId[] ids = Drawing.References(doc, new DynamicBlockReferenceProperty("Distancia", 1.0), new DynamicBlockReferenceProperty("Visibilidad", "A", "A", "B"));

            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                CadModels.BlockReferenceInfo info = new CadModels.BlockReferenceInfo(ids[0]);
                Assert.True(info.EsValido);
                Assert.Equal("DIN", info.NombreBloque);
                Assert.Equal(2, info.NumProps);
                // ids[1] is the reference to the static block FIJO.
                Assert.False(new CadModels.BlockReferenceInfo(ids[1]).EsValido);
                Assert.False(trans.IsDisposed);
                Assert.Same(trans, doc.TransactionManager.TopTransaction);
            }
        }
    }
}
