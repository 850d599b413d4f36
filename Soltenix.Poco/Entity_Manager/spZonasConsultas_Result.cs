/*
 * Row shape for spZonasConsultas: an integer CodZona, a Descripcion and a CodSucursal.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class spZonasConsultas_Result
    {
        public int CodZona { get; set; }
        public string Descripcion { get; set; }
        public string CodSucursal { get; set; }
    }
}
