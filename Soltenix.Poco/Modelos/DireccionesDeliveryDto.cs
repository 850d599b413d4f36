/*
 * Holds one delivery address as a single Direccion string, together with phone, reference, branch
 * code and an active flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class DireccionesDeliveryDto
    {
        public int DireccionDeliveryId { get; set; }
        public string CodDelivery { get; set; }
        public string Telefono { get; set; }
        public string Referencia { get; set; }
        public bool Activo { get; set; }
        public string CodSucursal { get; set; }
        public string Direccion { get; set; }
    }
}
