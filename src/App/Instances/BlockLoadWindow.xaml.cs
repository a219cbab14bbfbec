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
        private System.Windows.Threading.DispatcherTimer Dpt1Timer1;
        private System.Windows.Threading.DispatcherTimer Dpt1Timer2;

        private decimal elemGrupo;
        private bool finalizado;

        private readonly System.Diagnostics.Stopwatch SWatch1;
        private readonly double TiempoMinutosGrupo;
        private readonly int TiempoTimer2;
        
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
            SWatch1 = new System.Diagnostics.Stopwatch();
            SWatch1.Start();

            // calculamos numero de eventos del grupo para informar timer2
            TiempoMinutosGrupo = (double)ConstantesCyvivex.TreintaMinutos / 1000.0f;

            TiempoTimer2 = ConstantesCyvivex.UnSegundo / 20;  // 20 divisiones
        }

        private void Dpt1TimerTick1(object sender, EventArgs e)
        {
            Dpt1Timer1.Stop();

            // Lanzar Asincronismo
            lanzarAsincronismo();
        }

        private void Dpt1TimerTick2(object sender, EventArgs e)
        {
            if (finalizado)
            {
                if (listaBloquesDin != null && listaBloquesDin.Count != 0)
                {
                    //el crono no se para si aún quedan elementos en el grupo y no se ha agotado el tiempo
                    if (elemGrupo++ < (int)(TiempoMinutosGrupo / TiempoTimer2)
                        && SWatch1.ElapsedMilliseconds <= TiempoMinutosGrupo)
                    {
                        return;
                    }
                }
                Dpt1Timer2.Stop();
                DialogResult = true;
                Close();
            }
        }

        public SortedList<string, BlockItem> ListaBloquesDin
        { get { return listaBloquesDin; } }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // definimos Timer1 que espera a iniciar el asincronismo mientras carga la ventana para q el cursor sea el de reloj de arena

            Dpt1Timer1 = new System.Windows.Threading.DispatcherTimer();
            Dpt1Timer1.Tick += new EventHandler(Dpt1TimerTick1);
            Dpt1Timer1.Interval = new TimeSpan(0, 0, 0, 0, ConstantesCyvivex.MedioSegundo);  // tiempo entre tics
            Dpt1Timer1.Start();

            // definimos Timer2 que espera que terminen los elementos

            Dpt1Timer2 = new System.Windows.Threading.DispatcherTimer();
            Dpt1Timer2.Tick += new EventHandler(Dpt1TimerTick2);
            Dpt1Timer2.Interval = new TimeSpan(0, 0, 0, 0, TiempoTimer2);  // tiempo entre tics
            Dpt1Timer2.Start();

            // si se cierra la ventana desde la barra de título, Timer2 no debe volver a cerrarla
            Closed += delegate { Dpt1Timer2.Stop(); };
        }

        private void lanzarAsincronismo()
        {
            BlockFinder.Search = new BlockFinder.BlockSearch(BlockFinder.BuscarBloques);
            IAsyncResult ar = BlockFinder.Search.BeginInvoke(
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
