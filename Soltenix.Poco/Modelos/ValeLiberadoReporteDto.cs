/*
 * Holds one row of a released-voucher report with upper-case, underscored property names. It
 * carries the same data as ValeLiberadoProductoQrDto less CodTipoVale, CodValeQr and Dato, plus a
 * bool CANJEADO beside the text CANJE.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoReporteDto
    {
        public int NUM_LIBERADO { get; set; }
        public string COD_REFERENCIA { get; set; }
        public string COD_CLIENTE { get; set; }
        public string RAZON_SOCIAL { get; set; }
        public int COD_VALE { get; set; }
        public string DESCRIPCION { get; set; }
        public DateTime FECHA_INICIO { get; set; }
        public DateTime FECHA_EXPIRACION { get; set; }
        public int VALOR { get; set; }
        public int FACTURA_RESPALDO { get; set; }
        public bool CANJEADO { get; set; }
        public string NOMBRES { get; set; }
        public string OBSERVACION { get; set; }
        public string CANJE { get; set; }
        public string SUC_CANJE { get; set; }
        public string SUCURSAL { get; set; }
        public string TIPOCANJE { get; set; }
    }
}
