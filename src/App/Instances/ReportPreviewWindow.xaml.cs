/*
 * Shows the conversion report's HTML in a browser control and lets the user save, print or preview
 * it. The constructor writes the HTML to a fixed file in the temp folder, replacing any earlier
 * report, and only then points the browser at it. Each button hands its job to one of the
 * browser's own dialogs. On 3D editions of AutoCAD, found by looking for "3D" in the PRODUCT
 * system variable, the preview, print and setup buttons start disabled.
 */
#region ==================================================================== Using directives
using System;
using System.Windows;

using CyvivexLoadPro;
#endregion ====== Using ==========

#region ==================================================================== Namespaces, interfaces, classes
namespace App.Instances
{
    public sealed partial class ReportPreviewWindow : System.Windows.Window
    {
        // se ejecuta al solicitar el programa
        public ReportPreviewWindow()
        {
            InitializeComponent();
        }

        public ReportPreviewWindow(String informe) : this()
        {
            String file = System.IO.Path.GetTempPath() + "cyvivex_informeDPT1.html";
            using (System.IO.StreamWriter escfich = new System.IO.StreamWriter(file, false, System.Text.Encoding.Default))
            {
                escfich.WriteLine(informe);

                escfich.Close();
            }

            // The writer is disposed before this line, so the browser reads the whole file rather
            // than a partly flushed one.
            ReportBrowser.Navigate(file);
            ReportBrowser.AllowWebBrowserDrop = false;

            if (UsoConCivilCyvivexFD.UsoExeAutocad3d())
            {
                PreviewButton.IsEnabled = false;
                PrintButton.IsEnabled = false;
                SetupButton.IsEnabled = false;
            }
        }

        private void BtSalvarClick(object sender, RoutedEventArgs e)
        {
            ReportBrowser.ShowSaveAsDialog();
        }

        private void BtPrintClick(object sender, RoutedEventArgs e)
        {
            // On a 3D edition the report goes straight to the printer with no dialog; elsewhere
            // the user picks the printer first.
            if (UsoConCivilCyvivexFD.UsoExeAutocad3d())
            {
                ReportBrowser.Print();
            }
            else
            {
                ReportBrowser.ShowPrintDialog();
            }
        }

        private void BtSetupClick(object sender, RoutedEventArgs e)
        {
            ReportBrowser.ShowPageSetupDialog();
        }

        private void BtPreviewClick(object sender, RoutedEventArgs e)
        {
            ReportBrowser.ShowPrintPreviewDialog();
        }

        private void BtSalirClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
#endregion
