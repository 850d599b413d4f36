/*
 * Heads a refrigerio numbered NumRefrigerio within a CodSucursal, with time, Comanda, CodUsuario,
 * a bool Turno and an Anulado flag, and owns its RefrigeriosDetalle and RefrigeriosDetalleAnulado
 * lines.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Refrigerios
    {
        public Refrigerios()
        {
            // Both line sets start empty, so lines can be added right after construction.
            this.RefrigeriosDetalle = new HashSet<RefrigeriosDetalle>();
            this.RefrigeriosDetalleAnulado = new HashSet<RefrigeriosDetalleAnulado>();
        }

        public string CodSucursal { get; set; }
        public int NumRefrigerio { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }
        public int Comanda { get; set; }
        public string CodUsuario { get; set; }
        /// <summary>
        /// Turno and Anulado are plain bools, so each holds only true or false, never null.
        /// </summary>
        public bool Turno { get; set; }
        public bool Anulado { get; set; }

        public virtual ICollection<RefrigeriosDetalle> RefrigeriosDetalle { get; set; }
        public virtual ICollection<RefrigeriosDetalleAnulado> RefrigeriosDetalleAnulado { get; set; }
    }
}
