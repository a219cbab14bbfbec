/*
 * Shows an HTML report in an embedded browser: the HTML is written to lsp.htm in the user data
 * folder and the browser navigates to that file. The buttons open the browser's save, print, page
 * setup and print preview dialogs, or close the window.
 */
namespace BlockConverter
{
    using System.IO;
    using System.Text;
    using System.Windows;
    using Autodesk.AutoCAD.DatabaseServices;

    public sealed partial class ReportViewerWindow : Window
    {
        public ReportViewerWindow()
        {
            this.InitializeComponent();
        }

        public ReportViewerWindow(string html) : this()
        {
            string reportPath = Path.Combine(HostApplicationServices.Current.UserDataFolder, "lsp.htm");
            // Passing false overwrites any earlier lsp.htm instead of appending to it, and
            // Encoding.Default is the system's ANSI code page. The using block closes the file
            // before Navigate reads it.
            using (StreamWriter writer = new StreamWriter(reportPath, false, Encoding.Default))
            {
                writer.WriteLine(html);
                writer.Flush();
            }
            this.ReportBrowser.Navigate(reportPath);
            this.ReportBrowser.AllowNavigation = true;
        }

        private void BtSalvarClick(object sender, RoutedEventArgs e)
        {
            this.ReportBrowser.ShowSaveAsDialog();
        }

        private void BtPrintClick(object sender, RoutedEventArgs e)
        {
            this.ReportBrowser.ShowPrintDialog();
        }

        private void BtSetupClick(object sender, RoutedEventArgs e)
        {
            this.ReportBrowser.ShowPageSetupDialog();
        }

        private void BtPreviewClick(object sender, RoutedEventArgs e)
        {
            this.ReportBrowser.ShowPrintPreviewDialog();
        }

        private void BtSalirClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
