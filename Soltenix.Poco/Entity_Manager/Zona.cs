/*
 * Holds a zone with numeric code, description, branch code, nullable review and active flags and a
 * registration time. It also has its cost record and sets of current and deleted addresses that
 * start empty.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Zona
    {
        public Zona()
        {
            this.DireccionesEliminada = new HashSet<DireccionesEliminada>();
            this.Direcciones = new HashSet<Direcciones>();
        }
    
        public int CodZona { get; set; }
        public string Descripcion { get; set; }
        public string CodSucursal { get; set; }
        public Nullable<bool> Revisado { get; set; }
        public Nullable<System.DateTime> FechaHoraRegistro { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        /// <summary>
        /// ZonaCosto is a single reference and starts null.
        /// </summary>
        public virtual ZonaCosto ZonaCosto { get; set; }
        public virtual ICollection<DireccionesEliminada> DireccionesEliminada { get; set; }
        public virtual ICollection<Direcciones> Direcciones { get; set; }
    }
}
