/*
 * Report row that combines a bank transaction number, article and account numbers with Cantidad,
 * Importe and Precio. Fecha is a string, so it sorts and compares as text.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteEmpresaProductoFacturaQRDto
    {
        public string Sucursal { get; set; }
        public string Fecha { get; set; }
        public string NroTransaccionBancaria { get; set; }
        public string Articulo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Importe { get; set; }
        public string NroCuentaOrigen { get; set; }
        public string NroCuentaDestino { get; set; }
        public string CiCliente { get; set; }
        public string CodProducto { get; set; }
        public decimal Precio { get; set; }
    }
}
