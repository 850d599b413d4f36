/*
 * Tree row for payment types. It holds a string parent code over an integer TipoPagoId, with name
 * and nullable PagoDiferido.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class TipoPagoLista
    {
        public string CodTipoPagoPadre { get; set; }

        public int TipoPagoId { get; set; }

        public string Nombre { get; set; }

        public bool? PagoDiferido { get; set; }


    }
}
