/*
 * Flat row of strings and an int PortalDireccionId, holding no references to other types.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class DireccionesOnLine
    {
        public string CodDelivery { get;set; }
        public int PortalDireccionId { get;set; }
        public string Descripcion { get;set; }
        public string Referencia { get;set; }
        public string CodSucursal { get;set; }
    }
}
