/*
 * Same properties as FacturDetalle in a different declaration order, attached to FacturTemp
 * instead of Factur.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class FacturDetalleTemp
    {
        public int IdFactur { get;set; }
        public string CodSucursal { get;set; }
        public string CodProducto { get;set; }
        public decimal Cantidad { get;set; }
        public decimal Anotado { get;set; }
        public decimal Descuento { get;set; }
        public decimal Cobrado { get;set; }

        public virtual FacturTemp FacturTemp { get;set; }
    }
}
