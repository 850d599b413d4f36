/*
 * Per-invoice row for sales tied to an Empresa: branch, cashier, Nit, RazonSocial, Total,
 * MontoPromocion, Neto, MedioPago, Turno, and the CodSucursal and IdFactur pair. Neto is stored,
 * not computed.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteVentasEmpresaDeliveryDto
    {
        public string Empresa { get; set; }
        public string NombreSucursal { get; set; }
        public string Cajero { get; set; }
        public DateTime Fecha { get; set; }
        public int Factura { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public decimal Total { get; set; }
        public decimal MontoPromocion { get; set; }
        public decimal Neto { get; set; }
        public string MedioPago { get; set; }
        public string Turno { get; set; }
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
    }
}
