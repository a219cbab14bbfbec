using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace BlockConverter
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class LocalizedText
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal LocalizedText()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("BlockConverter.LocalizedText", typeof(LocalizedText).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string __cyvivexBlDinAEstatico
        {
            get { return ResourceManager.GetString("__cyvivexBlDinAEstatico", resourceCulture); }
        }
    }
}
