/*
 * One UsuarioServidorId link from CodUsuario to a server by IpServidor, with byte IdRegion and
 * IdServidor and an Activo flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class UsuarioServidoresDto
    {
        public int UsuarioServidorId { get; set; }
        public string CodUsuario { get; set; }
        public byte IdRegion { get; set; }
        public string IpServidor { get; set; }
        public bool Activo { get; set; }
        public byte IdServidor { get; set; }
    }
}
