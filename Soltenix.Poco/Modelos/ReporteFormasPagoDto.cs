/*
 * Per-invoice payment report row with cashier, Nit, RazonSocial, amounts, MedioPago, Turno and
 * NroLote. Unlike FacturTempDto, Anotado and Descuento are non-nullable here, so a missing value
 * reads as 0.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteFormasPagoDto
    {
        public string NombreSucursal { get; set; }
        public string Cajero { get; set; }
        public DateTime Fecha { get; set; }
        public int Factura { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public decimal Anotado { get; set; }
        public decimal Descuento { get; set; }
        public decimal Cobrado { get; set; }
        public string MedioPago { get; set; }
        public string Turno { get; set; }
        public string NroLote { get; set; }
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
    }
}
