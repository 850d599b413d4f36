/*
 * Same scalar properties as EstadisticaPresasSabores, but it references FacturTemp instead of
 * Factur and has no Sucursales reference.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class EstadisticaPresasSaboresTemp
    {
        public string CodSucursal { get;set; }
        public int IdFactur { get;set; }
        public string CodProducto { get;set; }
        public string CodPresaSabor { get;set; }
        public int Cantidad { get;set; }
        public int CantidadPresas { get;set; }

        public virtual FacturTemp FacturTemp { get;set; }
        public virtual StockProducto StockProducto { get;set; }
    }
}
