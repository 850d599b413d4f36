/*
 * Holds a proveedor by CodProveedor with name, address, phone, notes, CodSap and two nullable
 * flags, Activo and Produccion, and the PedidosCentral and PedidosCentralTemp rows that refer to
 * it.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Proveedores
    {
        public Proveedores()
        {
            // Both order sets start empty, so they can be read or added to right after
            // construction without a null check.
            this.PedidosCentral = new HashSet<PedidosCentral>();
            this.PedidosCentralTemp = new HashSet<PedidosCentralTemp>();
        }

        public string CodProveedor { get; set; }
        public string NombreProveedor { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Observaciones { get; set; }
        public string CodSap { get; set; }
        public Nullable<bool> Activo { get; set; }
        public Nullable<bool> Produccion { get; set; }

        public virtual ICollection<PedidosCentral> PedidosCentral { get; set; }
        public virtual ICollection<PedidosCentralTemp> PedidosCentralTemp { get; set; }
    }
}
