/*
 * Region with a string IdRegion, a name and a non-nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{

    public class RegionesDto
    {
        public string IdRegion { get; set; }
        public string NombreRegion { get; set; }
        public bool Activo { get; set; }
    }
}
