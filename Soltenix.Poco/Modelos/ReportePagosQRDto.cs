/*
 * Payment report row with NumTransaccion, NumAutorizacion, Factura, Nombre, Cobrado and Estado.
 * Fecha is kept as a string.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReportePagosQRDto
    {
        public string Sucursal { get; set; }
        public string Fecha { get; set; }
        public string NumTransaccion { get; set; }
        public string NumAutorizacion { get; set; }
        public int Factura { get; set; }
        public string Nombre { get; set; }
        public decimal Cobrado { get; set; }
        public string Estado { get; set; }
        public string CodSucursal { get; set; }
    }
}
