/*
 * Links one delivery address (zone name and code, street, reference, phone) to both a delivery
 * code and a customer code.
 */
namespace Soltenix.Poco.Modelos
{
    public class DireccionesClienteDeliveryDto
    {
        public int DireccionDeliveryId { get; set; }
        public string Zona { get; set; }
        public string Calle { get; set; }
        public string Referencia { get; set; }
        public string Telefono { get; set; }
        public string CodDelivery { get; set; }
        public int CodZona { get; set; }
        public string CodCliente { get; set; }
    }
}
