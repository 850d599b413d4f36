/*
 * Heads an order from a branch to a supplier, with number, date, user, reference and flags for
 * delivered and confirmed. FechaConfirmada is nullable. The constructor starts empty sets for
 * detail lines and partial deliveries, and the detail lines repeat CodSucursal and NumPedido.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class PedidosCentral
    {
        public PedidosCentral()
        {
            this.EntregasParciales = new HashSet<EntregasParciales>();
            this.PedidosCentralDetalle = new HashSet<PedidosCentralDetalle>();
        }
    
        public string CodSucursal { get; set; }
        public int NumPedido { get; set; }
        public System.DateTime Fecha { get; set; }
        public bool Entregado { get; set; }
        public string CodUsuario { get; set; }
        public bool Confirmado { get; set; }
        public string CodProveedor { get; set; }
        public Nullable<System.DateTime> FechaConfirmada { get; set; }
        public string Referencia { get; set; }
    
        public virtual ICollection<EntregasParciales> EntregasParciales { get; set; }
        public virtual ICollection<PedidosCentralDetalle> PedidosCentralDetalle { get; set; }
        public virtual Proveedores Proveedores { get; set; }
    }
}
