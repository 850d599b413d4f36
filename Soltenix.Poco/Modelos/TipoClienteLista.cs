/*
 * Pairs a CodTipoCliente with its CodTipoClientePadre and a Descripcion, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class TipoClienteLista
    {
        public string CodTipoClientePadre { get; set; }

        public string CodTipoCliente { get; set; }

        public string Descripcion { get; set; }
    }
}
