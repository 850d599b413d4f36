/*
 * Row keyed by CodDelivery and DireccionDeliveryId holding a Telefono and an Activo flag, with a
 * reference to ClientesDelivery.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class DireccionesDelivery
    {
        public string CodDelivery { get;set; }
        public int DireccionDeliveryId { get;set; }
        public string Telefono { get;set; }
        public bool Activo { get;set; }

        public virtual ClientesDelivery ClientesDelivery { get;set; }
    }
}
