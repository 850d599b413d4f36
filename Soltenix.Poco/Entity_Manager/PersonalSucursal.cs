/*
 * Links a user to a branch with an active flag, and references both the Personal and Sucursales
 * records.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PersonalSucursal
    {
        public string CodUsuario { get; set; }
        public string CodSucursal { get; set; }
        public bool Activo { get; set; }
    
        public virtual Personal Personal { get; set; }
        public virtual Sucursales Sucursales { get; set; }
    }
}
