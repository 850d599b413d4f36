/*
 * Code, description, Tipo text and nullable active flag for one reason.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class MotivoSalidaIngresoDto
    {
        public string CodMotivo { get; set; }
        public string Descripcion { get; set; }
        public string Tipo { get; set; }
        public bool? Activo { get; set; }
    }
}
