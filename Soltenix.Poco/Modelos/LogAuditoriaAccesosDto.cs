/*
 * Plain holder with an int Id, two user codes (CodUsuario and CodUsuarioModificado), TipoAcceso,
 * Perfil and Detalle text, and a non-nullable timestamp.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class LogAuditoriaAccesosDto
    {
        public int Id { get; set; }
        public string CodUsuario { get; set; }
        public string CodUsuarioModificado { get; set; }
        public string TipoAcceso { get; set; }
        public string Perfil { get; set; }
        public string Detalle { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
    }
}
