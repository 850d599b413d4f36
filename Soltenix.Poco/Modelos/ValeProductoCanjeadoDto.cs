/*
 * Holds one redeemed product voucher: the voucher and its product, client and business name,
 * redemption number and branch, invoice date, and the batch's description and validity dates. All
 * dates are non-nullable, so FechaFactura reads as DateTime.MinValue if never set.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValeProductoCanjeadoDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string Nombre { get; set; }
        public string Articulo { get; set; }
        public int Cantidad { get; set; }
        public string CodCliente { get; set; }
        public int NumCanje { get; set; }
        public string CodSucursalCanjeado { get; set; }
        public DateTime FechaFactura { get; set; }
        public string CodProducto { get; set; }
        public string RazonSocial { get; set; }
        public int NumLiberado { get; set; }
        public string Descripcion { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
    }
}
