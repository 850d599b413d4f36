/*
 * Header with a set of ControlCalidadDetalle lines and a reference to its Sucursales; each detail
 * line carries the same CodSucursal and IdControlCalidad properties as this header.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class ControlCalidad
    {
        public ControlCalidad()
        {
            // Empty set rather than null on a new instance.
            this.ControlCalidadDetalle = new HashSet<ControlCalidadDetalle>();
        }

        public string CodSucursal { get;set; }
        public int IdControlCalidad { get;set; }
        public System.DateTime FechaHora { get;set; }
        public string Observaciones { get;set; }
        public string CodUsuario { get;set; }

        public virtual ICollection<ControlCalidadDetalle> ControlCalidadDetalle { get;set; }
        public virtual Sucursales Sucursales { get;set; }
    }
}
