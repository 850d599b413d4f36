/*
 * Lists a CodPromocion under a parent key named CodDescuentoPadre, with Descripcion and a decimal
 * Monto.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class PromocionesLista
    {
        public string CodDescuentoPadre { get; set; }

        public string CodPromocion { get; set; }

        public string Descripcion { get; set; }

        public decimal Monto { get; set; }
    }
}
