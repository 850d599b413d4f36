/*
 * Carries the same voucher-product link as ValeProductoDto plus product name, user and branch and
 * a nullable PrecioProducto, so a missing price stays null rather than 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ValeProductoPrecioDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodCliente { get; set; }
        public string CodProducto { get; set; }
        public string NombreProducto { get; set; }
        public int Cantidad { get; set; }
        public decimal? PrecioProducto { get; set; }
        public string CodUsuario { get; set; }
        public string CodSucursal { get; set; }
    }
}
