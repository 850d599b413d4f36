/*
 * Promotion id, name and Habilitado flag for listing.
 */
namespace Soltenix.Poco.Modelos.Promociones
{
    public class PromocionLista
    {
        public int IdPromocion { get; set; }

        public string NombrePromocion { get; set; }

        public bool Habilitado { get; set; }
    }

}
