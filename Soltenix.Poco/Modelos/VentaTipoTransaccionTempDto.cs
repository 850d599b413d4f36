/*
 * Initializers give each new instance TipoRegistro 'V', Estado "Original" and Activo true, and
 * object initializers can override them.
 */
namespace Soltenix.Poco.Modelos
{
    public class VentaTipoTransaccionTempDto
    {
        public int TipoTranId { get; set; }
        public string UsuarioId { get; set; }
        public char TipoRegistro { get; set; } = 'V';
        public string Estado { get; set; } = "Original";
        public bool Activo { get; set; } = true;
    }
}
