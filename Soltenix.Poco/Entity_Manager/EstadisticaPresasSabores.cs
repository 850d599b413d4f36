/*
 * Row keyed by CodSucursal and IdFactur with a CodProducto and CodPresaSabor, holding two int
 * counts and references to StockProducto, Sucursales and Factur.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class EstadisticaPresasSabores
    {
        public string CodSucursal { get;set; }
        public int IdFactur { get;set; }
        public string CodProducto { get;set; }
        public string CodPresaSabor { get;set; }
        public int Cantidad { get;set; }
        public int CantidadPresas { get;set; }

        public virtual StockProducto StockProducto { get;set; }
        public virtual Sucursales Sucursales { get;set; }
        public virtual Factur Factur { get;set; }
    }
}
