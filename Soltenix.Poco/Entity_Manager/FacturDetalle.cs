/*
 * Line row tied to its Factur by CodSucursal and IdFactur, with decimal Cantidad, Anotado,
 * Descuento and Cobrado for one CodProducto.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class FacturDetalle
    {
        public string CodSucursal { get;set; }
        public int IdFactur { get;set; }
        public string CodProducto { get;set; }
        public decimal Cantidad { get;set; }
        public decimal Anotado { get;set; }
        public decimal Descuento { get;set; }
        public decimal Cobrado { get;set; }

        public virtual Factur Factur { get;set; }
    }
}
