using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;

////////////// INTERFAZ DE BLQDIN A ESTATICO

namespace App.Sentinels
{
    //Interaction logic for BlockSelectionWindow.xaml
    public sealed partial class BlockSelectionWindow : Window
    {
        ////////// PARTE PRIVADA
        internal ObservableCollection<BlockItem> Blocks;

        //////// CONSTRUCTORES
        public BlockSelectionWindow(ref ObservableCollection<BlockItem> bloques)
        {
            this.InitializeComponent();
            // A null collection closes the window at once and leaves Blocks null.
            if (bloques == null)
            {
                this.Close();
                return;
            }

            Blocks = bloques;

            // The grid binds to the caller's own collection, so checkbox edits land directly in
            // the caller's items.
            blockGrid.ItemsSource = Blocks;
            infoText.Text = Resources2.ID_cyvivexBlDinAEstatico;
        }


        /// <para>Aplica el valor pasado al estado de check de las filas de
        ///  la UI y en consecuencia al miembro Selec de sus elementos.</para>
        /// <param name="valor">El valor al que se quiere aplicar los checks.</param>
        /// <returns>No devuelve nada.</returns>
        /// <remarks></remarks>
        private void AplicarSeleccion(bool valor)
        {
            // Each Selec assignment raises its own change notice, so the grid updates row by row.
            foreach (BlockItem elemento in Blocks)
            {
                elemento.Selec = valor;
            }
        }


        ////////// PROPIEDADES
        public bool VerInforme
        {
            get
            {
                // Both unchecked and indeterminate (null) read as false.
                bool? estado = reportCheckBox.IsChecked;
                if ((estado.HasValue))
                {
                    return (estado.GetValueOrDefault());
                }
                return false;
            }
        }


        /////////// EVENTOS
        private void BtAceptarClick(object sender, RoutedEventArgs e)
        {
            //event handler del boton aceptar
            DialogResult = true;
            // The caller's ShowDialog returns true only through this path.
            this.Close();
        }

        private void BtCancelarClick(object sender, RoutedEventArgs e)
        {
            //event handler del boton cancelar
            DialogResult = false;
            this.Close();
        }

        private void BtAcercaClick(object sender, RoutedEventArgs e)
        {
            //abre la ventana acerca de
            (new AcercaDe(this.Owner)).Show();
        }

        private void BtNingunoClick(object sender, RoutedEventArgs e)
        {
            //desmarca todos los checkbox
            AplicarSeleccion(false);
        }

        private void BtTodoClick(object sender, RoutedEventArgs e)
        {
            //marca todos los checkbox
            AplicarSeleccion(true);
        }

        /// <summary>
        /// Changes only the shared flag. Icono picks it up the next time it is read.
        /// </summary>
        private void CbIcoChecked(object sender, RoutedEventArgs e)
        {
            AppInfo.IconsEnabled = true;
        }

        private void CbIcoUnchecked(object sender, RoutedEventArgs e)
        {
            AppInfo.IconsEnabled = false;
        }
    }
}
