/*
 * Flat record of a restaurant type: code, name and active flag.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class TipoRestaurante
    {
        public string CodTipoRest { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
