using System;

namespace App.Sentinels
{
    /// <summary>
    /// Clase estática que contiene todas las constantes de cyvivexConvEstat
    /// </summary>
    ////////////////////////////  CONSTANTES
    public static class AppInfo
    {
        // ESTÁNDAR
        // Nombre de la aplicación
        internal const string AppTitle = "Conversor de Bloques Dinámicos";
        // Título de la ventana
        internal const string WindowTitle = "Conversor de Bloques Dinámicos";
        // Versiones de AutoCAD soportadas
        internal const string SupportedVersions = "AutoCAD 2013-2016";
        internal const string ReleaseYear = "2015";
        // Autor de la aplicación
        internal const string CompanyName = "Cyvivex S.L.";
        // Versión de la aplicación
        internal const string VersionNumber = " 1.5";
        // Derechos de creación de la aplicación
        internal const string Copyright = "  © 2015 Cyvivex S.L.";
        // Página web del fabricante
        internal const string WebsiteUrl = "www.cyvivex.example";
        // correo electrónico de contacto
        internal const string SupportEmail = "proyectos@cyvivex.example";

        // Nombre de la carpeta aCADemia
        internal const string AcademiaName = "aCADemia";
        // Ruta base del registro
        internal const string RegistryKeyPath = "HKEY_CURRENT_USER\\Software\\Cyvivex";
        // Nombre de la subclave
        internal const string RegistrySubKey = "BloquesDin";
        // Nombre de la clave
        internal const string AnonymizerName = "Anonimizador";
        // LOCALES
        // constantes locales
        // estilos y plantillas en las clases correspondientes

        internal const string CompanyTag = "_CYVIVEX_";
        internal const int MaxLabelLength = 65;
        internal const string ReportDescription = "Informe de resultados del proceso de conversión.";
        /// <summary>
        /// Mutable and shared process-wide. The icon checkbox in BlockSelectionWindow writes it and
        /// BlockItem.Icono reads it.
        /// </summary>
        internal static bool IconsEnabled = false;
        /// <summary>
        /// These Uris are built when AppInfo is first used. A malformed resource string throws
        /// TypeInitializationException, and every later access to AppInfo then fails.
        /// </summary>
        internal static readonly Uri WebsiteUri = new Uri(ResourceStrings.alh(2787));
        internal static readonly Uri EmailUri = new Uri(ResourceStrings.alh(2824));
        internal static readonly Uri HelpUri = new Uri(ResourceStrings.alh(2873));
    }
}
