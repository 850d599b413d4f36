/*
 * Carries the data of one invoice line needed to void it: invoice, order and customer identifiers,
 * payment amounts, the product line, Cuf, QrcodeString, legend, company Nit and per-product
 * totals. Payment amounts are nullable decimals while product-line amounts are not, so a missing
 * payment reads as null but a missing quantity reads as 0.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DatosAnulaFacturaSFEDto
    {
        public string CodControl { get; set; }
        public int Comanda { get; set; }
        public int Factura { get; set; }
        /// <summary>
        /// Fecha, FechaHoraRegistro and EmissionDate are separate DateTime values; none is derived
        /// from another here.
        /// </summary>
        public DateTime Fecha { get; set; }
        public string Nit { get; set; }
        public string Nombre { get; set; }
        public decimal? Cobrado { get; set; }
        public string NumAutorizacion { get; set; }
        public decimal? Efectivo { get; set; }
        public decimal? Anotado { get; set; }
        public decimal? Descuento { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public decimal? Tarjeta { get; set; }
        public decimal? CuentasXCobrar { get; set; }
        public decimal? Cambio { get; set; }
        public string Estado { get; set; }
        public string Articulo { get; set; }
        public string CodProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Vales { get; set; }
        public int IdFactur { get; set; }
        public string CodCliente { get; set; }
        public int NroHabilitacionCajero { get; set; }
        /// <summary>
        /// Moneda is a bool, so only two currency states can be carried.
        /// </summary>
        public bool Moneda { get; set; }
        public string Cuf { get; set; }
        /// <summary>
        /// TipoMetodoPago is a plain int; no allowed values are enforced here.
        /// </summary>
        public int TipoMetodoPago { get; set; }
        public string QrcodeString { get; set; }
        public string Legend { get; set; }
        public DateTime EmissionDate { get; set; }
        public string NitEmpresa { get; set; }
        public decimal TotalProd { get; set; }
        public decimal DescuentoProd { get; set; }
        public decimal CantidadProd { get; set; }
    }
}
