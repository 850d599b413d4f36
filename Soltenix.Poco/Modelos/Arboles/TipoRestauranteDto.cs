/*
 * Restaurant type code, name and non-nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class TipoRestauranteDto
    {
        public string CodTipoRest { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
