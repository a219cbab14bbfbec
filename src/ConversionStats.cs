/*
 * Holds the counts for one block in a conversion run: converted and failed references and fields,
 * and whether the block was selected and purged. Name and Id are fixed at construction. The other
 * properties start at zero or false and are set afterwards.
 */
namespace BlockConverter
{
    public sealed class ConversionStats
    {
        private readonly string nombre;
        private readonly int id;

        internal ConversionStats(string nombre, int id)
        {
            this.nombre = nombre;
            this.id = id;
            Purgado = false;
            NumCamposConvert = 0;
            NumCamposError = 0;
            NumRefConvert = 0;
            NumRefError = 0;
            Seleccionado = false;
        }

        #region Propiedades
        #region Públicas
        public string Name { get { return nombre; } }
        public int Id { get { return id; } }

        public int NumCamposConvert { get; set; }
        public int NumCamposError { get; set; }
        public int NumRefConvert { get; set; }
        public int NumRefError { get; set; }

        public bool Purgado { get; set; }
        public bool Seleccionado { get; set; }
        #endregion
        #endregion
    }
}
