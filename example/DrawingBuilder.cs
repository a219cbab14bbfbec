using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BlockConverter.Example
{
    /// <summary>
    /// Builds drawings in the AutoCAD stand-in, as a user would draw them in AutoCAD.
    /// </summary>
    public static class DrawingBuilder
    {
        /// <summary>
        /// A block definition with one attribute definition, and count references to it in the
        /// layout, each with an attribute that holds a field. Gives the definition's id.
        /// </summary>
        public static ObjectId AddBlock(Transaction trans, Database db, string name, int count, bool dynamic = true, string layout = BlockTableRecord.ModelSpace)
        {
            BlockTable table = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
            BlockTableRecord definition = new BlockTableRecord { Name = name, IsDynamicBlock = dynamic };
            ObjectId definitionId = table.Add(definition);
            definition.AppendEntity(new AttributeDefinition());
            BlockTableRecord space = (BlockTableRecord)trans.GetObject(table[layout], OpenMode.ForWrite);
            for (int i = 0; i < count; i++)
            {
                BlockReference reference = new BlockReference(new Point3d(i, 0, 0), definitionId);
                space.AppendEntity(reference);
                AttributeReference attribute = new AttributeReference { TextString = "13/12/2026" };
                reference.AttributeCollection.AppendAttribute(attribute);
                attribute.SetField(new Field("%<\\AcVar Date \\f \"dd/MM/yyyy\">%"));
            }
            return definitionId;
        }
    }
}
