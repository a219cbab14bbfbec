/*
 * Holds fixed product text for the about box and the command-line banner. It also holds one
 * mutable static flag, showIcons, which SelectionWindow writes and BlockItem.Icono reads.
 */
using System;

namespace BlockConverter
{
    public sealed class AppInfo
    {
        internal const string ProductTitle = "Conversor de Bloques Dinámicos";
        internal const string HostVersionRange = "AutoCAD 2013-2016";
        /// <summary>
        /// Starts with a space because callers append it straight after ProductTitle.
        /// </summary>
        internal const string ProductVersion = " 1.5";
        internal const string ReleaseYear = "2015";
        internal const string CompanyName = "Cyvivex S.L.";
        internal const string Copyright = "  © 2015 Cyvivex S.L.";
        internal const string WebsiteUrl = "www.cyvivex.example";
        internal const string SupportEmail = "proyectos@cyvivex.example";
        internal const string ProductBrand = "aCADemia";
        internal const string RegistryRoot = "HKEY_CURRENT_USER\\Software\\Cyvivex";
        internal const string RegistryKey = "BloquesDin";
        internal const string RegistryMarker = "_CYVIVEX_";
        internal const string AnonymizerName = "Anonimizador";
        internal const int LengthLimit = 65;
        internal const string ReportDescription = "Informe de resultados del proceso de conversión.";

        /// <summary>
        /// Static fields start false, so previews stay hidden until CbIcoChecked sets it.
        /// </summary>
        internal static bool showIcons;

        public AppInfo()
        {
        }

        /// <summary>
        /// These are parsed once, when the type is first used.
        /// </summary>
        internal static readonly Uri WebUri = new Uri("http://www.cyvivex.example/");
        internal static readonly Uri SiteUri = new Uri("http://www.cyvivex.example/productos/");
        internal static readonly Uri MailUri = new Uri("mailto:proyectos@cyvivex.example");
    }
}
