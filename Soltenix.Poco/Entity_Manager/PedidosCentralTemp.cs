/*
 * Temporary order header with the same fields as PedidosCentral. It has no partial deliveries set,
 * only its temporary detail lines, which the constructor starts empty, and a supplier reference.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class PedidosCentralTemp
    {
        public PedidosCentralTemp()
        {
            this.PedidosCentralDetalleTemp = new HashSet<PedidosCentralDetalleTemp>();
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
    
        public virtual ICollection<PedidosCentralDetalleTemp> PedidosCentralDetalleTemp { get; set; }
        public virtual Proveedores Proveedores { get; set; }
    }
}
