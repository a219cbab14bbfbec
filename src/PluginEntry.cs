/*
 * Registers the AutoCAD command that finds dynamic block references, lets the user pick blocks,
 * converts them and optionally shows the report. Everything runs inside one transaction, and only
 * Convertir commits it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using cyvivexFuncionesDibujo;

namespace BlockConverter
{
    public sealed partial class PluginEntry : IExtensionApplication
    {
        internal const string NombreComando = "cyvivexBlDinAEstatico";

        public PluginEntry()
        {
        }

        public void Initialize()
        {
            // Prints the title, version and command name when the plugin is loaded.
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + AppInfo.ProductTitle + AppInfo.ProductVersion + ". Comando: " + NombreComando + "\n");
        }

        public void Terminate()
        {
        }

        [CommandMethod(NombreComando)]
        public void ConvertirBloquesDinamicos()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // If Convertir returns before committing, disposing the transaction here aborts it and
            // discards any changes made within it.
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                BlockLoadWindow carga = new BlockLoadWindow("Buscando bloques dinámicos...", doc.Database, trans);
                carga.ShowDialog();
                SelectionWindow seleccion = null;
                // The delegate keeps the window in seleccion so that its report checkbox can still
                // be read after the dialog closes.
                string informe = Convertir(doc, trans, carga.ListaBloquesDin, delegate (ObservableCollection<BlockItem> bloques)
                {
                    seleccion = new SelectionWindow(ref bloques);
                    return seleccion.ShowDialog() == true;
                });
                // informe is non-null only after elegir has run, so seleccion is always set when
                // it is read here.
                if (informe != null && seleccion.VerInforme)
                    new ReportViewerWindow(informe).ShowDialog();
            }
        }

        /// <summary>
        /// The command's steps that need no window: keeps the list in BlockRegistry.Blocks, says so on
        /// the command line and ends when it is null or empty, lets elegir choose the blocks, converts
        /// them, commits, and gives the report's HTML (null when nothing was converted).
        /// </summary>
        internal static string Convertir(Document doc, Transaction trans, SortedList<string, BlockItem> lista, Func<ObservableCollection<BlockItem>, bool> elegir)
        {
            // Set before the empty check, so a null or empty search also replaces the previous
            // list.
            BlockRegistry.Blocks = lista;
            if (lista == null || lista.Count == 0)
            {
                doc.Editor.WriteMessage("\nNo hay bloques dinámicos que convertir en el dibujo.\n");
                return null;
            }
            ObservableCollection<BlockItem> bloques = new ObservableCollection<BlockItem>(lista.Values);
            // A false result, such as a cancelled dialog, returns before any conversion or commit.
            if (!elegir(bloques))
                return null;
            ConversionReport informe = ConversorBloques.Convertir(doc, trans, bloques);
            trans.Commit();
            return informe.InformeHtml();
        }
    }
}
