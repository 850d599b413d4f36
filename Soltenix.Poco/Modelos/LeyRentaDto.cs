/*
 * Holds a CodLeyenda with its Leyenda text and a nullable Activo flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class LeyRentaDto
    {
        public string CodLeyenda { get; set; }
        public string Leyenda { get; set; }
        public bool? Activo { get; set; }
    }
}
