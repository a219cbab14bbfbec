#region ==================================================================== Using directives
using System;
using System.Collections.Generic;
using System.Windows;

using Autodesk.AutoCAD.DatabaseServices;

using CyvivexGlobal;
using BlockConverter;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
#endregion ====== Using ==========

#region ==================================================================== Namespaces, interfaces, classes
namespace App.Instances
{
    public sealed partial class BlockLoadWindow : System.Windows.Window
    {
        private readonly Database db;
        private readonly Transaction tr;
        private SortedList<string, BlockItem> listaBloquesDin;
        private System.Windows.Threading.DispatcherTimer TimerInicio;
        private System.Windows.Threading.DispatcherTimer TimerEspera;

        private decimal elemGrupo;
        private bool finalizado;

        private readonly System.Diagnostics.Stopwatch Cronometro;
        private readonly double TiempoMinutosGrupo;
        private readonly int TiempoTimerEspera;
        
        // se ejecuta al solicitar el programa
        // constructor q inicía la ventana gráfica
        private BlockLoadWindow()
        {
            InitializeComponent();
        }

        public BlockLoadWindow(String mensaje, Database bdat, Transaction dbtr) : this()
        {
            StatusLabel.Text = mensaje;

            // inicializamos db y tr
            db = bdat;
            tr = dbtr;

            // creamos cronómetro
            Cronometro = new System.Diagnostics.Stopwatch();
            Cronometro.Start();

            // calculamos numero de eventos del grupo para informar TimerEspera
            TiempoMinutosGrupo = (double)ConstantesCyvivex.TreintaMinutos / ConstantesCyvivex.UnSegundo;

            TiempoTimerEspera = ConstantesCyvivex.UnSegundo / 20;  // 20 divisiones
        }

        private void TimerInicioTick(object sender, EventArgs e)
        {
            TimerInicio.Stop();

            // Lanzar Asincronismo
            lanzarAsincronismo();
        }

        private void TimerEsperaTick(object sender, EventArgs e)
        {
            if (finalizado)
            {
                if (listaBloquesDin != null && listaBloquesDin.Count != 0)
                {
                    //el crono no se para si aún quedan elementos en el grupo y no se ha agotado el tiempo
                    if (elemGrupo++ < (int)(TiempoMinutosGrupo / TiempoTimerEspera)
                        && Cronometro.ElapsedMilliseconds <= TiempoMinutosGrupo)
                    {
                        return;
                    }
                }
                TimerEspera.Stop();
                DialogResult = true;
                Close();
            }
        }

        public SortedList<string, BlockItem> ListaBloquesDin
        { get { return listaBloquesDin; } }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // definimos TimerInicio que espera a iniciar el asincronismo mientras carga la ventana para q el cursor sea el de reloj de arena

            TimerInicio = new System.Windows.Threading.DispatcherTimer();
            TimerInicio.Tick += new EventHandler(TimerInicioTick);
            TimerInicio.Interval = new TimeSpan(0, 0, 0, 0, ConstantesCyvivex.MedioSegundo);  // tiempo entre tics
            TimerInicio.Start();

            // definimos TimerEspera que espera que terminen los elementos

            TimerEspera = new System.Windows.Threading.DispatcherTimer();
            TimerEspera.Tick += new EventHandler(TimerEsperaTick);
            TimerEspera.Interval = new TimeSpan(0, 0, 0, 0, TiempoTimerEspera);  // tiempo entre tics
            TimerEspera.Start();

            // si se cierra la ventana desde la barra de título, TimerEspera no debe volver a cerrarla
            Closed += delegate { TimerEspera.Stop(); };
        }

        private void lanzarAsincronismo()
        {
            BlockFinder.Search = new BlockFinder.BlockSearch(BlockFinder.BuscarBloques);
            BlockFinder.Search.BeginInvoke(
                                    db,
                                    tr,
                                    "*U*",
                                    new AsyncCallback(procesoTerminado),
                                    null);
        }

        private void procesoTerminado(IAsyncResult resultado)
        {
            // una excepción de la búsqueda se escribe en la línea de comandos y no deja lista, así la ventana se cierra
            try
            {
                listaBloquesDin = BlockFinder.Search.EndInvoke(resultado);
            }
            catch (System.Exception ex)
            {
                AcadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage(MensajesAdt.RecursosCyvivexFD.MSGaux1 + ex.Message);
            }
            finalizado = true;
        }
    }
}
#endregion
