/*
 * Report row for online payments. It holds the date, client, authorization number, integer invoice
 * id and number, branch name and code, payment type and a decimal MONTO.
 */
using System;

namespace Soltenix.Poco.Modelos.ReporteVentas
{
    public class RepTipoPagoOnLineDto
    {
        public DateTime FECHA { get; set; }
        public string CLIENTE { get; set; }
        public string NROAUTORIZACION { get; set; }
        public int IDFACTURA { get; set; }
        public int FACTURA { get; set; }
        public string SUCURSAL { get; set; }
        public string TIPOPAGO { get; set; }
        public string COD_SUCURSAL { get; set; }
        /// <summary>
        /// Decimal rather than double, so sums of amounts stay exact.
        /// </summary>
        public decimal MONTO { get; set; }
    }
}
