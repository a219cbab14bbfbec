// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry namespace: only the point that block references
// are inserted at. Nothing reads a position, so none is kept.
namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public static readonly Point3d Origin = new Point3d(0, 0, 0);

        public Point3d(double x, double y, double z)
        {
        }
    }
}
