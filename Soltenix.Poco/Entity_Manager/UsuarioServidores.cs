/*
 * Links a user code to a server within a region through IdRegion and IdServidor, both non-nullable
 * bytes, along with an IP string and an active flag.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class UsuarioServidores
    {
        public int UsuarioServidorId { get; set; }
        public string CodUsuario { get; set; }
        public byte IdRegion { get; set; }
        public string IpServidor { get; set; }
        public bool Activo { get; set; }
        public byte IdServidor { get; set; }
    
        public virtual Regiones Regiones { get; set; }
        public virtual Servidores Servidores { get; set; }
    }
}
