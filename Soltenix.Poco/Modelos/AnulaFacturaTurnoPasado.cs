/*
 * Flat record that mixes invoice-level values (control code, NIT, name, payment amounts, dates,
 * status) with one item's article, quantity, price, Vales, invoice id and product code. One
 * instance therefore carries header and item together. It only holds values; nothing is computed.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class AnulaFacturaTurnoPasado
    {
        public string CodControl { get; set; }
        public int Comanda { get; set; }
        public int Factura { get; set; }
        public DateTime Fecha { get; set; }
        public string Nit { get; set; }
        public string Nombre { get; set; }
        /// <summary>
        /// The payment amounts are nullable and stay null when unset, while the item-level
        /// Cantidad, Precio and Vales below are plain decimals that default to 0.
        /// </summary>
        public decimal? Monto { get; set; }
        public string Llave { get; set; }
        public string NumAutorizacion { get; set; }
        public decimal? Efectivo { get; set; }
        public decimal? Anotado { get; set; }
        public decimal? Descuento { get; set; }
        /// <summary>
        /// Non-nullable DateTime fields read as DateTime.MinValue if never assigned.
        /// </summary>
        public DateTime FechaExpiracion { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public decimal? Tarjeta { get; set; }
        public decimal? CuentasXCobrar { get; set; }
        public decimal? Cambio { get; set; }
        public string Estado { get; set; }

        public string Articulo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Vales { get; set; }
        public int IdFactur { get; set; }
        public string CodProducto { get; set; }
    }
}
