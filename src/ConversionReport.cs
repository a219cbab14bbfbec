/*
 * Collects per-block ConversionStats keyed by name and turns them into an HTML page. Each total is
 * computed from LInforme every time it is read. The Selected totals count only entries with
 * Seleccionado set; the other totals count every entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using cyvivexFuncionesDibujo;

namespace BlockConverter
{
    public sealed class ConversionReport
    {
        public ConversionReport(string archivo)
        {
            ArchivoDibujo = archivo;
            Titulo = "Informe de conversión";
            // Starts empty, so every total is zero until entries are added.
            LInforme = new System.Collections.Generic.SortedList<string, ConversionStats>();
        }

        #region Propiedades
        #region Privadas
        #endregion

        #region Públicas
        internal System.Collections.Generic.SortedList<string, ConversionStats> LInforme { get; private set; }

        public int BlockCount { get { return LInforme.Count; } }
        /// <summary>
        /// Together with PurgedItemCount, this always adds up to BlockCount.
        /// </summary>
        public int UnpurgedItemCount { get { return LInforme.Count(v => !v.Value.Purgado); } }
        /// <summary>
        /// Unlike SelectedConvertedTotal, this sums every entry. With one selected entry of 3
        /// converted fields and one unselected entry of 2, this gives 5 and SelectedConvertedTotal
        /// gives 3.
        /// </summary>
        public int ConvertedFieldTotal { get { return LInforme.Sum(v => v.Value.NumCamposConvert); } }
        public int SelectedFailedRefsTotal { get { return LInforme.Where(v => v.Value.Seleccionado).Sum(v => v.Value.NumRefError); } }
        public int SelectedRefsTotal { get { return LInforme.Where(v => v.Value.Seleccionado).Sum(v => v.Value.NumRefConvert); } }
        public int SelectedConvertedTotal { get { return LInforme.Where(v => v.Value.Seleccionado).Sum(v => v.Value.NumCamposConvert); } }
        public int SelectedFailedTotal { get { return LInforme.Where(v => v.Value.Seleccionado).Sum(v => v.Value.NumCamposError); } }

        public int SelectedCount { get { return LInforme.Count(v => v.Value.Seleccionado); } }
        public int PurgedItemCount { get { return LInforme.Count(v => v.Value.Purgado); } }
        #endregion

        public string Titulo { get; set; }
        public string ArchivoDibujo { get; set; }
        #endregion

        /// <summary>
        /// The report as a page: Messages.InformeMasterTxt filled with the charset of
        /// Encoding.Default (which ReportViewerWindow writes the file with), the title, the drawing,
        /// the totals and one row per block.
        /// </summary>
        public string InformeHtml()
        {
            StringBuilder filas = new StringBuilder();
            // Rows follow the key order of the SortedList.
            foreach (ConversionStats datos in LInforme.Values)
            {
                // Only the name is HTML-encoded; the other cells are numbers or the Sí/No text
                // from SiNo.
                filas.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td></tr>",
                    WebUtility.HtmlEncode(datos.Name), SiNo(datos.Seleccionado), datos.NumRefConvert, datos.NumRefError,
                    datos.NumCamposConvert, datos.NumCamposError, SiNo(datos.Purgado));
            }
            // The template slots are {0} for the charset, {1} for the title, {2} for the drawing,
            // {3} to {11} for the totals in the order given, and {12} for the rows. A slot above
            // {12} in the template would make string.Format throw.
            return string.Format(Messages.InformeMasterTxt, Encoding.Default.WebName, WebUtility.HtmlEncode(Titulo),
                WebUtility.HtmlEncode(ArchivoDibujo), BlockCount, SelectedCount, SelectedRefsTotal, SelectedFailedRefsTotal,
                SelectedConvertedTotal, SelectedFailedTotal, ConvertedFieldTotal, PurgedItemCount, UnpurgedItemCount, filas);
        }

        private static string SiNo(bool valor)
        {
            return valor ? "Sí" : "No";
        }
    }
}
