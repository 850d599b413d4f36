/*
 * One printable invoice line: description, code, quantity, unit price and line amount. Importe is
 * stored as given, not computed from Cantidad and Unit.
 */
namespace Soltenix.Poco.Modelos
{
    public class FacturDetalleReimpresionDatosFacturaDto
    {
        public string Descripcion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Unit { get; set; }
        public decimal Importe { get; set; }
        public string Codigo { get; set; }
    }
}
