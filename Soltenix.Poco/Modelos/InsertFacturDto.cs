/*
 * Flat bag that combines invoice header values with a single article line (Articulo, Cantidad,
 * Precio, CodProducto), so one instance holds one header plus one line. It has no behavior and no
 * defaults beyond those of the types.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class InsertFacturDto
    {
        public string CodControl { get; set; }
        public int Comanda { get; set; }
        public int Factura { get; set; }
        public DateTime Fecha { get; set; }
        public string Nit { get; set; }
        public string Nombre { get; set; }
        public decimal Monto { get; set; }
        public string Llave { get; set; }
        public string NumAutorizacion { get; set; }
        /// <summary>
        /// NumCanje, Anotado and Descuento are non-nullable here but nullable on FacturTempDto. A
        /// null from there must be turned into a value, for example with ?? 0, before it is
        /// assigned.
        /// </summary>
        public int NumCanje { get; set; }
        public decimal Efectivo { get; set; }
        public decimal Anotado { get; set; }
        public decimal Descuento { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public decimal Tarjeta { get; set; }
        public decimal CuentasXCobrar { get; set; }
        public decimal Cambio { get; set; }
        public string Estado { get; set; }
        public string Articulo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Vales { get; set; }
        public int IdFactur { get; set; }
        public string CodProducto { get; set; }
    }
}
