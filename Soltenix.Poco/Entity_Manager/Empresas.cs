/*
 * Holds Nit, Nombre and contact strings with the EmpresaProducto rows that reference it; Activo is
 * nullable, so null is distinct from false.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Empresas
    {
        public Empresas()
        {
            this.EmpresaProducto = new HashSet<EmpresaProducto>();
        }

        public string Nit { get;set; }
        public string Nombre { get;set; }
        public string Direccion { get;set; }
        public string Telefono { get;set; }
        public Nullable<bool> Activo { get;set; }
        public System.DateTime FechaRegistro { get;set; }

        public virtual ICollection<EmpresaProducto> EmpresaProducto { get;set; }
    }
}
