using Autodesk.AutoCAD.Runtime;

namespace BlockConverter
{
    public sealed partial class PluginEntry : IExtensionApplication
    {
        /// <summary>
        /// The host creates this through IExtensionApplication, so it needs a public parameterless
        /// constructor.
        /// </summary>
        public PluginEntry()
        {
        }
    }
}
