/*
 * Holds one delivery address for a delivery code: its id, zone code and name, full Direccion text,
 * reference and phone.
 */
namespace Soltenix.Poco.Modelos
{
    public class ObtieneDatosDireccionesDeliveryDto
    {
        public string CodDelivery { get; set; }
        public string Referencia { get; set; }
        public string Telefono { get; set; }
        public int DireccionDeliveryId { get; set; }
        public int CodZona { get; set; }
        public string Direccion { get; set; }
        public string Zona { get; set; }
    }
}
