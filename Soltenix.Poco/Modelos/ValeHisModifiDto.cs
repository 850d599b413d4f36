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
        /// Nullable because not every history row has a quantity; int, as ValesProductos.Cantidad
        /// that the report reads.
        /// </summary>
        public int? CANTIDAD { get; set; }
        public DateTime FECHA_CANJE_VALE { get; set; }
        public int NUM_CANJE { get; set; }
        public string NOMBRE_USUARIO { get; set; }
        /// <summary>
        /// 1 for the voucher that was changed, 2 for the one given instead (an int in the query).
        /// </summary>
        public int TIPO { get; set; }
    }
}
