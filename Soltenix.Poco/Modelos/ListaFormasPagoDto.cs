/*
 * Payment-method listing row holding point of sale, branch, date, invoice, name, TotalVenta,
 * Descuento, Neto, MedioPago and Turno text. Neto is stored, not derived here.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ListaFormasPagoDto
    {
        public string PuntoVenta { get; set; }
        public string Sucursal { get; set; }
        public DateTime Fecha { get; set; }
        public int Factura { get; set; }
        public string Nombre { get; set; }
        public decimal TotalVenta { get; set; }
        public decimal Descuento { get; set; }
        public decimal Neto { get; set; }
        public string MedioPago { get; set; }
        public string Turno { get; set; }
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
    }
}
