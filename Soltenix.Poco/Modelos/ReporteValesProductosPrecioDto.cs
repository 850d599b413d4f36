/*
 * Holds one report row of a product voucher with its price: reference and voucher code, client,
 * product, int quantity, decimal price, state, branch and user. FechaInicio and FechaExpiracion
 * are nullable, so report rows may lack them.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteValesProductosPrecioDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string CodProducto { get; set; }
        public string NombreProducto { get; set; }
        public int Cantidad { get; set; }
        public decimal PrecioProducto { get; set; }
        public string Estado { get; set; }
        public string CodSucursal { get; set; }
        public string NombreSucursal { get; set; }
        public string CodUsuario { get; set; }
        public DateTime? FechaInicio { get; set; }
        public DateTime? FechaExpiracion { get; set; }

    }
}
