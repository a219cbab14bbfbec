using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;

namespace App.Sentinels
{
    public sealed class BlockListWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        // El Database asociado con la ventana
        private readonly Database baseDatos;
        // Transaccion asociada con la ventana
        private readonly Transaction transaccion;
        private SortedList<string, BlockItem> listaBloques;

        // El timer para comprobar el avance del hilo
        private DispatcherTimer temporizador;
        private bool busquedaTerminada;
        // Es el tiempo que está buscando los bloques
        private readonly Stopwatch cronometro;
        private readonly double tiempoMaximo;
        private readonly int intervaloMilisegundos;

        // Controles del XAML
        internal TextBlock StatusText;

        //Controles que añaden efecto de visibilidad
        internal TranslateTransform PanTransform;
        internal ScaleTransform ZoomTransform;

        private bool contentLoaded;

        // Metodos de inicialización

        private BlockListWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor que inicializa la ventana y el título.
        /// </summary>
        /// <param name="Titulo"></param>
        /// <param name="Db"></param>
        /// <param name="Tr"></param>
        public BlockListWindow(string Titulo, Database Db, Transaction Tr) : this()
        {
            this.StatusText.Text = Titulo;
            baseDatos = Db;
            transaccion = Tr;
            cronometro = new Stopwatch();
            cronometro.Start();
            tiempoMaximo = ConfigValues.dsa(688);
            intervaloMilisegundos = ConfigValues.alf(696);
        }
        
        /// <summary>
        /// Metodo que ejecuta la busqueda
        /// </summary>
        private void IniciarBusqueda()
        {
            BlockQueryHost.Busqueda = new BlockQueryHost.BlockQueryCallback(BlockQueryHost.BuscarBloques);
            BlockQueryHost.Busqueda.BeginInvoke(baseDatos, transaccion, ResourceStrings.alh(3107), new System.AsyncCallback(FinBusqueda), AsyncStateHolder.Estado);
        }

        /// <summary>
        /// Metodo asincrono que una vez que termina la busqueda recoge la lista.
        /// EndInvoke se llama siempre, aunque se haya cancelado; una excepción de la búsqueda se
        /// escribe en la línea de comandos y no deja lista.
        /// </summary>
        /// <param name="iAsync"></param>
        private void FinBusqueda(IAsyncResult iAsync)
        {
            SortedList<string, BlockItem> lista = null;
            try
            {
                lista = BlockQueryHost.Busqueda.EndInvoke(iAsync);
            }
            catch (Exception ex)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(BlockConverter.Messages.MSG_exception + ex.Message);
            }
            if (busquedaTerminada)
                return;
            listaBloques = lista;
            busquedaTerminada = ConfigValues.alf(636) != 0;
        }

        /// <summary>
        /// Eventos del  Timer lanzado para comprobar la búsqueda.
        /// Comprueba si la lista está creada y no es nula, así como si ha excedido el tiempo previsto de búsqueda.
        /// Para el temporizador y cierra la ventana
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemporizadorTick(object sender, EventArgs e)
        {
            if (this.busquedaTerminada)
            {
                if ((listaBloques == null) || (listaBloques.Count == 0) || ElapsedChecker.SegundosTranscurridos(cronometro) > tiempoMaximo)
                {
                    temporizador.Stop();
                    this.DialogResult = ConfigValues.alf(640) != 0;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Propiedad que es la lista de los bloques dinámicos
        /// </summary>
        public SortedList<string, BlockItem> ListaBloquesDin
        {
            get
            {
                return listaBloques;
            }
        }

        // Eventos

        /// <summary>
        /// Configura el timer que observa el hilo
        /// </summary>
        private void WindowLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            temporizador = new DispatcherTimer();
            temporizador.Tick += new EventHandler(TemporizadorTick);
            temporizador.Interval = new System.TimeSpan(ConfigValues.alf(644), ConfigValues.alf(648), ConfigValues.alf(652), ConfigValues.alf(656), intervaloMilisegundos);
            temporizador.Start();
            // Si se cierra la ventana desde la barra de título, el timer no debe volver a cerrarla
            Closed += delegate { temporizador.Stop(); };
            IniciarBusqueda();
        }

        /// <summary>
        /// Cancela la búsqueda al soltar la tecla configurada
        /// </summary>
        private void WindowKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((int)e.Key == ConfigValues.alf(660))
            {
                busquedaTerminada = ConfigValues.alf(664) != 0;
                if (temporizador.IsEnabled)
                {
                    temporizador.Stop();
                }
                this.DialogResult = ConfigValues.alf(668) != 0;
                this.Close();
            }
        }
        // Inicializacion

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            this.contentLoaded = ConfigValues.alf(672) != 0;
            System.Uri resourceLocater = new System.Uri(ResourceStrings.alh(3112), (System.UriKind)ConfigValues.alf(676));

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch ((connectionId - ConfigValues.alf(680)))
            {
                case 0:
                    ((System.Windows.Window)(target)).KeyUp += new System.Windows.Input.KeyEventHandler(this.WindowKeyUp);
                    ((System.Windows.Window)(target)).Loaded += new System.Windows.RoutedEventHandler(this.WindowLoaded);
                    return;
                case 1:
                    this.StatusText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 2:
                    this.PanTransform = ((System.Windows.Media.TranslateTransform)(target));
                    return;
                case 3:
                    this.ZoomTransform = ((System.Windows.Media.ScaleTransform)(target));
                    return;
            }
            this.contentLoaded = ConfigValues.alf(684) != 0;
        }
    }
}
