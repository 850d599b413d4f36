/*
 * Payment type with integer id, name and nullable PagoDiferido and Activo flags.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class TipoPagoDto
    {
        public int TipoPagoId { get; set; }
        public string Nombre { get; set; }
        public bool? PagoDiferido { get; set; }
        public bool? Activo { get; set; }
    }
}
