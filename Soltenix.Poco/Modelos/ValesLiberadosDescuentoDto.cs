/*
 * Holds one discount record for a voucher batch: branch, reference, client, backing invoice,
 * registration time, MontoDescuento and MontoTotal; neither amount is derived from the other here.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValesLiberadosDescuentoDto
    {
        public string CodSucursal { get; set; }
        public string CodReferencia { get; set; }
        public string CodCliente { get; set; }
        public int NroFacturaRespaldo { get; set; }
        public DateTime FechaRegistro { get; set; }
        public decimal MontoDescuento { get; set; }
        public decimal MontoTotal { get; set; }
    }
}
