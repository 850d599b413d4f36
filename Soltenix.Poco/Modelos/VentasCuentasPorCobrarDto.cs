/*
 * Sales line row with Fecha and Hora as separate strings, plus user, client, invoice, branch,
 * product, Cantidad, Importe, Descuento and Total. Total is stored, not computed.
 */
namespace Soltenix.Poco.Modelos
{
    public class VentasCuentasPorCobrarDto
    {
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string Usuario { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public int Factura { get; set; }
        public string Sucursal { get; set; }
        public string Producto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Importe { get; set; }
        public decimal Descuento { get; set; }
        public decimal Total { get; set; }
    }
}
