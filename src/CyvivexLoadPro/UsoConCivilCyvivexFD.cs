#region ==================================================================== Namespaces, interfaces, classes
namespace CyvivexLoadPro
{
    internal static class UsoConCivilCyvivexFD
    {
        // el programa corre en una edición 3D de AutoCAD (Civil 3D, Map 3D, Plant 3D...) según la variable PRODUCT
        internal static bool UsoExeAutocad3d()
        {
            string producto = System.Convert.ToString(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("PRODUCT"));
            return producto.IndexOf("3D", System.StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
#endregion
