/*
 * One CodInsumo row with Familia, Articulo, unit text, CodSap, CodInsumoPadre and Activo, plus a
 * decimal Cantidad and StockMinimo and StockMaximo bounds; nothing here keeps Cantidad between
 * them.
 */
namespace Soltenix.Poco.Modelos
{
    public class DatosIngresosMercaderiaDto
    {
        public string Familia { get; set; }
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string DescripcionUnidad { get; set; }
        public decimal Cantidad { get; set; }
        public decimal StockMinimo { get; set; }
        public decimal StockMaximo { get; set; }
        public string CodSap { get; set; }
        public string CodInsumoPadre { get; set; }
        public bool Activo { get; set; }
    }
}
