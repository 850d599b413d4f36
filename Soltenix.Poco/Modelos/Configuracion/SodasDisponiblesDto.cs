/*
 * Soda code, name and non-nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class SodasDisponiblesDto
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
