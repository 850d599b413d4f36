/*
 * Unit code, its description and a nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class UnidadesDto
    {
        public string CodUnidad { get; set; }
        public string DescripcionUnidad { get; set; }
        public bool? Activo { get; set; }
    }
}
