/*
 * Presas code, name and non-nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class PresasDisponiblesDto
    {
        public string CodPresas { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
