/*
 * Plain holder in which only Recibido is a nullable decimal, so an unset value stays null, while
 * SaldoActual and Cantidad default to 0.
 */
namespace Soltenix.Poco.Modelos
{
    public class ObtieneDetalleTransferenciaSegunNroOperacionDto
    {
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string DescripcionUnidad { get; set; }
        public decimal SaldoActual { get; set; }
        public decimal Cantidad { get; set; }
        public decimal? Recibido { get; set; }
    }
}
