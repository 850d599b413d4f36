/*
 * Links a Promocion to a StockProducto, with its own IdPromoProducto, a nullable IdPromocion and a
 * string IdProducto.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class PromocionProducto
    {
        public int IdPromoProducto { get; set; }
        public Nullable<int> IdPromocion { get; set; }
        public string IdProducto { get; set; }

        public virtual Promocion Promocion { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
