/*
 * Mirrors the three fields of the AdicionDisponibles row type, with a non-nullable flag.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class AdicionDisponiblesDto
    {
        public string CodAdicion { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
