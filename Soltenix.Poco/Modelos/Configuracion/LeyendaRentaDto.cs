/*
 * Legend code, legend text and nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class LeyendaRentaDto
    {
        public string CodLeyenda { get; set; }
        public string Leyenda { get; set; }
        public bool? Activo { get; set; }
    }
}
