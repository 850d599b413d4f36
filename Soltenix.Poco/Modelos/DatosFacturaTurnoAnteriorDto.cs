/*
 * Holds one invoice row from an earlier shift: amounts, state, cashier, order and product, and
 * voucher and client codes. Efectivo, Descuento and Anotado are non-nullable decimals, so an unset
 * amount reads as 0 rather than null; CodVale is a string here.
 */
namespace Soltenix.Poco.Modelos
{
    public class DatosFacturaTurnoAnteriorDto
    {
        public decimal Efectivo { get; set; }
        public decimal Descuento { get; set; }
        public decimal Anotado { get; set; }
        public string Estado { get; set; }
        public string CodUsuario { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public int Comanda { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public string CodReferencia { get; set; }
        public string CodVale { get; set; }
        public string CodCliente { get; set; }
        public int IdFactur { get; set; }
        public string Nit { get; set; }
        public string Nombre { get; set; }
        public string CodControl { get; set; }
    }
}
