/*
 * Joins CodUsuario and Nombre to a server and region by name, IP and byte ids; IdRegion and
 * IdServidor range from 0 to 255 and default to 0.
 */
namespace Soltenix.Poco.Modelos
{
    public class DatosUsuarioServidorDto
    {
        public string CodUsuario { get; set; }
        public string Nombre { get; set; }
        public string NombreServidor { get; set; }
        public string IpServidor { get; set; }
        public string NombreRegion { get; set; }
        public bool Activo { get; set; }
        public byte IdRegion { get; set; }
        public byte IdServidor { get; set; }
    }
}
