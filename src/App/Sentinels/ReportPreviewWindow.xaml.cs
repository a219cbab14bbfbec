using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

////////////// INTERFAZ DE BLQDIN A ESTATICO

namespace App.Sentinels
{
    /// <summary>
    /// Lógica de interacción para ReportPreviewWindow.xaml
    /// </summary>
    public sealed partial class ReportPreviewWindow : Window
    {
        ////////// CONSTRUCTORES
        public ReportPreviewWindow()
        {
            this.InitializeComponent();
        }
        public ReportPreviewWindow(string informe) : this()
        {
            // The file name comes from one resource entry, and append is false, so each report
            // overwrites the previous one in the temp folder.
            string ruta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), ResourceStrings.alh(3098));
            // Encoding.UTF8 makes StreamWriter write a byte-order mark before the text.
            using (System.IO.StreamWriter escritor = new System.IO.StreamWriter(ruta, false, System.Text.Encoding.UTF8))
            {
                escritor.Write(informe);
                escritor.Flush();
            }

            // The browser loads the file by path, so the using block above must have closed it
            // first.
            browser.Url = new Uri(ruta);
            browser.IsWebBrowserContextMenuEnabled = false;
            // In a 3D edition of AutoCAD, print and page setup are disabled and preview stays enabled.
            if (Auxiliares.UsoAutocad3d())
            {
                this.previewButton.IsEnabled = true;
                printButton.IsEnabled = false;
                setupButton.IsEnabled = false;
            }
        }


        /// <summary>
        /// Función para guardar el listado como fichero html
        /// </summary>
        /// <remarks></remarks>
        private void BtSalvarClick(object sender, RoutedEventArgs e)
        {
            browser.ShowSaveAsDialog();
        }
        /// <summary>
        /// Función para imprimir el listado en una impresora
        /// </summary>
        /// <remarks></remarks>
        private void BtPrintClick(object sender, RoutedEventArgs e)
        {
            // Under the same condition, printing goes straight out without the print dialog.
            if (Auxiliares.UsoAutocad3d())
            {
                browser.Print();
                return;
            }
            browser.ShowPrintDialog();
        }
        /// <summary>
        /// Función para mostrar y cambiar la configuración de impresoras
        /// </summary>
        /// <remarks></remarks>
        private void BtSetupClick(object sender, RoutedEventArgs e)
        {
            browser.ShowPageSetupDialog();
        }
        /// <summary>
        /// Función para mostrar la vista previa de la impresora por defecto
        /// </summary>
        /// <remarks></remarks>
        private void BtPreviewClick(object sender, RoutedEventArgs e)
        {
            browser.ShowPrintPreviewDialog();
        }
        /// <summary>
        /// función para salir del formulario
        /// </summary>
        /// <remarks></remarks>
        private void BtSalirClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
