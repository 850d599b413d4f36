/*
 * Plain product row like StockProductoDto, but Precio, CantidadReferencia and Refrigerio are
 * non-nullable, so unset values read as 0 or false. It has no Unidad member and adds a Descripcion
 * string.
 */
namespace Soltenix.Poco.Modelos
{
   public class StockLista
    {
        public string CodProducto { get; set; }
        public string CodProductoPadre { get; set; }
        public bool Activo { get; set; }
        public string Articulo { get; set; }
        public decimal Precio { get; set; }
        public string CodUnidad { get; set; }
        public string CodSap { get; set; }
        public int CantidadReferencia { get; set; }
        public bool Extra { get; set; }
        public bool Refrigerio { get; set; }
        public string Descripcion { get; set; }
    }
}
