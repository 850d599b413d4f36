/*
 * Holds a decimal cost for a zone, identified by branch code and zone code.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class ZonaCosto
    {
        public string CodSucursal { get; set; }
        public int CodZona { get; set; }
        public decimal Costo { get; set; }
    
        public virtual Zona Zona { get; set; }
    }
}
