/*
 * Client type code, description and nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class TipoClienteDto
    {
        public string CodTipoCliente { get; set; }
        public string Descripcion { get; set; }
        public bool? Activo { get; set; }
    }
}
