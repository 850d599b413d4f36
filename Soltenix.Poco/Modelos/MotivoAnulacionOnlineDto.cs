/*
 * Byte MotivoAnulacionId (0 to 255) with Descripcion and two flags, ReasignacionPedido and Activo,
 * both false by default.
 */
namespace Soltenix.Poco.Modelos
{
    public class MotivoAnulacionOnlineDto
    {
        public byte MotivoAnulacionId { get; set; }

        public string Descripcion { get; set; }

        public bool ReasignacionPedido { get; set; }

        public bool Activo { get; set; }
    }
}
