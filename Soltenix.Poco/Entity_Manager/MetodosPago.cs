/*
 * Names a payment method by integer id and description, and lists the promotions tied to it in a
 * set the constructor starts empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System.Collections.Generic;
    
    public partial class MetodosPago
    {
        public MetodosPago()
        {
            this.PromocionMetodosPago = new HashSet<PromocionMetodosPago>();
        }
    
        public int IdMetodoPago { get; set; }
        public string Descripcion { get; set; }
    
        public virtual ICollection<PromocionMetodosPago> PromocionMetodosPago { get; set; }
    }
}
