/*
 * Pairs a delivery code with a complaint id and its description.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReclamosDeliveryDto
    {
        public string CodDelivery { get; set; }
        public int IdReclamo { get; set; }
        public string Descripcion { get; set; }
    }
}
