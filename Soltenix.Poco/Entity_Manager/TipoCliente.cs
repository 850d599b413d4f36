/*
 * Holds a client type with code, description and a nullable Activo flag, plus the
 * receivable-account clients that refer to it, which start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TipoCliente
    {
        public TipoCliente()
        {
            this.ClientesCuentasPorCobrar = new HashSet<ClientesCuentasPorCobrar>();
        }
    
        public string CodTipoCliente { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        public virtual ICollection<ClientesCuentasPorCobrar> ClientesCuentasPorCobrar { get; set; }
    }
}
