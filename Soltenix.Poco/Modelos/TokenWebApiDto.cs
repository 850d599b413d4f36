/*
 * Carries the idEmpresa and llaveAutorizacion strings as two plain properties.
 */
namespace Soltenix.Poco.Modelos
{
    public class TokenWebApiDto
    {
        public string idEmpresa { get; set; }
        public string llaveAutorizacion { get; set; }
    }
}
