/*
 * Links one voucher code, by reference and client, to a product code, article name and int
 * quantity.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ValeProductoDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodCliente { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }
        public string Articulo { get; set; }
    }
}
