/*
 * Links a Promocion to a MetodosPago row through a nullable IdPromocion and IdMetodoPago, with its
 * own IdPromMetPago number.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class PromocionMetodosPago
    {
        public int IdPromMetPago { get; set; }
        public Nullable<int> IdPromocion { get; set; }
        public Nullable<int> IdMetodoPago { get; set; }

        public virtual MetodosPago MetodosPago { get; set; }
        public virtual Promocion Promocion { get; set; }
    }
}
