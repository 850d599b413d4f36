/*
 * A flat row linking a product to one component item, each with its own code, SAP code and name,
 * plus the component quantity, its unit code and two reference-quantity fields of different types.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosInsumosRecetasDto
    {
        public string CodProducto { get; set; }
        public string SapProducto { get; set; }
        public string NombreProducto { get; set; }
        public string Articulo { get; set; }
        public decimal CantReferencia { get; set; }
        /// <summary>
        /// Unlike the decimal CantReferencia above, this one is a nullable int. The two are
        /// separate values and neither is filled from the other.
        /// </summary>
        public int? CantidadReferencia { get; set; }
        public string CodInsumo { get; set; }
        public string SapInsumo { get; set; }
        public string NombreInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public string CodUnidad { get; set; }
    }
}
