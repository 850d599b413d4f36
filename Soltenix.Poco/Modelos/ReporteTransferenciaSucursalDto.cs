/*
 * Six strings only; SaldoActual, Cantidad and Recibido are text here, unlike the decimals in
 * ObtieneDetalleTransferenciaSegunNroOperacionDto.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteTransferenciaSucursalDto
    {
        public string Codigo { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        public string SaldoActual { get; set; }
        public string Cantidad { get; set; }
        public string Recibido { get; set; }
    }
}
