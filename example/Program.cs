using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace BlockConverter.Example
{
    /// <summary>
    /// Plays AutoCAD's part: builds a drawing from the arguments (NAME=N: a dynamic block NAME with N
    /// references), makes it the active document, loads the plug-in and runs the command's steps
    /// that need no window, with the load window's pattern and every block selected, as the
    /// selection window opens. Prints what the command line shows and the report's HTML.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Database db = new Database(true, true);
            Document doc = new Document(db, "ejemplo.dwg");
            Application.DocumentManager.MdiActiveDocument = doc;
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                foreach (string arg in args)
                {
                    string[] partes = arg.Split('=');
                    int numero;
                    if (partes.Length != 2 || !int.TryParse(partes[1], out numero) || numero < 0)
                    {
                        Console.Error.WriteLine("Uso: NOMBRE=N ... (un bloque dinámico NOMBRE con N referencias)");
                        return 2;
                    }
                    DrawingBuilder.AddBlock(trans, db, partes[0], numero);
                }
                trans.Commit();
            }

            new PluginEntry().Initialize();
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                SortedList<string, BlockItem> lista = BlockFinder.BuscarBloques(db, trans, BlockLoadWindow.SearchPattern);
                string informe = PluginEntry.Convertir(doc, trans, lista, bloques => true);
                if (informe != null)
                    Console.WriteLine(informe);
            }
            return 0;
        }
    }
}
