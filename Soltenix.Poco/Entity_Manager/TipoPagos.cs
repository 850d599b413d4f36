/*
 * Holds a payment type with id, name, active flag and deferred-payment flag, plus the online
 * payment records for it, which start as an empty set.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TipoPagos
    {
        public TipoPagos()
        {
            this.TipoPagosOnLine = new HashSet<TipoPagosOnLine>();
        }
    
        public int TipoPagoId { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
        public bool PagoDiferido { get; set; }
    
        public virtual ICollection<TipoPagosOnLine> TipoPagosOnLine { get; set; }
    }
}
