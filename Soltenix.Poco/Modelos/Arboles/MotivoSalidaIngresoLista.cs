/*
 * Tree row: a reason code placed under a parent code, with its description.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class MotivoSalidaIngresoLista
    {
        public string CodMotivoPadre { get; set; }
        public string CodMotivo { get; set; }
        public string Descripcion { get; set; }
    }
}
