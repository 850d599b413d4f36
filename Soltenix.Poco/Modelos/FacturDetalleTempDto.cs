/*
 * Holds one product's quantity on an invoice, keyed by invoice id and branch, with its Anotado,
 * Descuento and Cobrado decimal amounts.
 */
namespace Soltenix.Poco.Modelos
{
    public class FacturDetalleTempDto
    {
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string CodProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Anotado { get; set; }
        public decimal Descuento { get; set; }
        public decimal Cobrado { get; set; }
    }
}
