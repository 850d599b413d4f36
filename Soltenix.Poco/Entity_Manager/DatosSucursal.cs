/*
 * Holds Correo1 and Correo2 for the Sucursales identified by CodSucursal.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class DatosSucursal
    {
        public string CodSucursal { get;set; }
        public string Correo1 { get;set; }
        public string Correo2 { get;set; }

        public virtual Sucursales Sucursales { get;set; }
    }
}
