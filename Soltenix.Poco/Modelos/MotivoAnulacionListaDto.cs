/*
 * Holds MotivoAnulacionId and MotivoAnulacionPadre as strings, unlike the byte id in
 * MotivoAnulacionOnlineDto.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class MotivoAnulacionListaDto
    {
        public string MotivoAnulacionPadre { get; set; }

        public string MotivoAnulacionId { get; set; }

        public string Descripcion { get; set; }       
    }
}
