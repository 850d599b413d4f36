using System;

namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// Row in the voucher modification history; the upper-case names match the column names for
    /// mapping.
    /// </summary>
    public class ValeHisModifiDto
    {
        public DateTime FECHA_MODIFICACION { get; set; }
        public int COD_VALE { get; set; }
        public string COD_REFERENCIA { get; set; }
        public string ARTICULO { get; set; }
        /// <summary>
        /// Nullable because not every history row has a quantity.
        /// </summary>
        public decimal? CANTIDAD { get; set; }
        public DateTime FECHA_CANJE_VALE { get; set; }
        public int NUM_CANJE { get; set; }
        public string NOMBRE_USUARIO { get; set; }
        public string TIPO { get; set; }
    }
}
