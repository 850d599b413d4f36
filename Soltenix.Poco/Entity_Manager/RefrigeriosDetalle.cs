/*
 * One product line of a Refrigerios record; it carries the header's CodSucursal and NumRefrigerio,
 * an integer Cantidad and the CodUsuarioRefrigerio user, and refers to the header and its
 * StockProducto.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class RefrigeriosDetalle
    {
        public string CodSucursal { get; set; }
        public int NumRefrigerio { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }
        public string CodUsuarioRefrigerio { get; set; }

        public virtual Refrigerios Refrigerios { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
