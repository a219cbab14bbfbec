namespace BlockConverter
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal sealed class Messages
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Messages()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("privaNix.Resources", typeof(Messages).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ERR_ProgCorreo
        {
            get
            {
                return ResourceManager.GetString("ERR_ProgCorreo", resourceCulture);
            }
        }

        internal static string ERR_progNavegador
        {
            get
            {
                return ResourceManager.GetString("ERR_progNavegador", resourceCulture);
            }
        }

        internal static string InformeMasterTxt
        {
            get
            {
                return ResourceManager.GetString("InformeMasterTxt", resourceCulture);
            }
        }

        internal static string MensajeDesignar
        {
            get
            {
                return ResourceManager.GetString("MensajeDesignar", resourceCulture);
            }
        }

        internal static string MSG_exception
        {
            get
            {
                return ResourceManager.GetString("MSG_exception", resourceCulture);
            }
        }

        internal static string MSG_progDescrp
        {
            get
            {
                return ResourceManager.GetString("MSG_progDescrp", resourceCulture);
            }
        }

        internal static string TIP_btNinguno
        {
            get
            {
                return ResourceManager.GetString("TIP_btNinguno", resourceCulture);
            }
        }

        internal static string TIP_btTodos
        {
            get
            {
                return ResourceManager.GetString("TIP_btTodos", resourceCulture);
            }
        }

        internal static string TIP_informe
        {
            get
            {
                return ResourceManager.GetString("TIP_informe", resourceCulture);
            }
        }

        internal static string CYVIVEX_DIR
        {
            get
            {
                return ResourceManager.GetString("CYVIVEX_DIR", resourceCulture);
            }
        }

        internal static string CYVIVEX_INTERNET
        {
            get
            {
                return ResourceManager.GetString("CYVIVEX_INTERNET", resourceCulture);
            }
        }
    }
}
