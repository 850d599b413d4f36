/*
 * Holds a promotion amount type by numeric id and description, with the promotion benefits that
 * refer to it, initialized to an empty set.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TipoMontoPromocion
    {
        public TipoMontoPromocion()
        {
            this.BeneficiosPromocion = new HashSet<BeneficiosPromocion>();
        }
    
        public int IdTipoMontoPromocion { get; set; }
        public string DescripcionTipoPromo { get; set; }
    
        public virtual ICollection<BeneficiosPromocion> BeneficiosPromocion { get; set; }
    }
}
