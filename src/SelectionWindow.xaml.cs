/*
 * Modal dialog where the user picks which blocks to convert. The grid is bound to the same
 * BlockItem objects that PluginEntry.Convertir passes on. Ticking rows or using the All/None
 * buttons therefore changes their Selec directly. DialogResult tells the caller whether to
 * proceed, and VerInforme tells it whether to show the report.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interop;

namespace BlockConverter
{
    public sealed partial class SelectionWindow : Window
    {
        internal ObservableCollection<BlockItem> blocks;

        private SelectionWindow()
        {
            InitializeComponent();
        }

        public SelectionWindow(ref ObservableCollection<BlockItem> lista) : this()
        {
            if (lista == null)
            {
                Close();
                return;
            }
            blocks = lista;
            // Bound directly, so no copy is made and edits in the grid land on the caller's items.
            blocksGrid.ItemsSource = blocks;
            statusText.Text = LocalizedText.__cyvivexBlDinAEstatico;
        }

        private void SetAllSelected(bool valor)
        {
            foreach (BlockItem bloque in blocks)
            {
                // The Selec setter raises PropertyChanged, so the grid's checkboxes update without
                // a refresh.
                bloque.Selec = valor;
            }
        }

        public bool VerInforme
        {
            get
            {
                // IsChecked is null when the box is indeterminate, and that state counts as not
                // checked.
                bool? marcado = showReportCheck.IsChecked;
                if (marcado.HasValue)
                    return marcado.Value;
                return false;
            }
        }

        private void BtAceptarClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns this value, and the elegir callback in PluginEntry compares it
            // with true.
            DialogResult = true;
            Close();
        }

        private void BtCancelarClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void BtAcercaClick(object sender, RoutedEventArgs e)
        {
            // Passing this window's handle makes the window the owner of the about box.
            AboutHelper.ShowAbout(new WindowInteropHelper(this).Handle);
        }

        private void BtNingunoClick(object sender, RoutedEventArgs e)
        {
            SetAllSelected(false);
        }

        private void BtTodoClick(object sender, RoutedEventArgs e)
        {
            SetAllSelected(true);
        }

        /// <summary>
        /// Sets the flag, then raises the Icono change on every item so that the rows already
        /// drawn show or hide their previews at once.
        /// </summary>
        private void CbIcoChecked(object sender, RoutedEventArgs e)
        {
            AppInfo.showIcons = true;
            RefreshIcons();
        }

        private void CbIcoUnchecked(object sender, RoutedEventArgs e)
        {
            AppInfo.showIcons = false;
            // With the flag false, Icono returns null, but each item keeps its built preview, so
            // checking the box again reuses it.
            RefreshIcons();
        }

        private void RefreshIcons()
        {
            foreach (BlockItem bloque in blocks)
            {
                bloque.OnPropertyChanged("Icono");
            }
        }
    }
}
