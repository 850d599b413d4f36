/*
 * Records a product line tied to NroTransaccionBancaria, with origin and destination account
 * numbers, Cantidad, Importe, CiCliente and a registration time. Facturado is a plain bool, so a
 * new instance starts as false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ProductoQrTransaccionesTempDto
    {
        public string NroTransaccionBancaria { get; set; }
        public string CodProducto { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public string NroCuentaOrigen { get; set; }
        public string NroCuentaDestino { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Importe { get; set; }
        public string CiCliente { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public bool Facturado { get; set; }
        public string CodSucursal { get; set; }
    }
}
