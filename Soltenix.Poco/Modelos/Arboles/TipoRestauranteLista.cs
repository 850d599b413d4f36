/*
 * Tree row: a restaurant type code under a parent code, with its name.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class TipoRestauranteLista
    {
        public string CodTipoRestPadre { get; set; }
        public string CodTipoRest { get; set; }
        public string Nombre { get; set; }
    }
}
