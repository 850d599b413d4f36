using System;

namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// An invoice of the cashier's shift whose transaction type can be adjusted (spVentaTipoTransaccionConsultas).
    /// </summary>
    public class FacturaAjusteDto
    {
        public int IdFactur { get; set; }
        public int Factura { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public decimal Total { get; set; }
        public int TipoTranId { get; set; }
        public string TipoTransaccion { get; set; }
    }
}
