/*
 * Holds a staff member's personal data, creation and modification dates, active flag, group code,
 * and optional balance and credit. The constructor starts empty sets for accesses, table
 * assignments and their removals, shift closings, invoice cancellation reasons and branch
 * assignments, so new entries need no null checks. GrupoPersonal and Login are single references
 * that stay null until set. Each PersonalSucursal entry carries its own active flag.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class Personal
    {
        public Personal()
        {
            this.Accesos = new HashSet<Accesos>();
            this.AsignacionAtencionMesa = new HashSet<AsignacionAtencionMesa>();
            this.AsignacionAtencionMesaEliminacion = new HashSet<AsignacionAtencionMesaEliminacion>();
            this.CierreTurno = new HashSet<CierreTurno>();
            this.MotivoAnulacionFactura = new HashSet<MotivoAnulacionFactura>();
            this.PersonalSucursal = new HashSet<PersonalSucursal>();
        }
    
        public string CodUsuario { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Direccion { get; set; }
        public string Ci { get; set; }
        public string CiExp { get; set; }
        public string Telefono { get; set; }
        public System.DateTime FechaCrea { get; set; }
        public Nullable<System.DateTime> FechaModif { get; set; }
        public bool Activo { get; set; }
        public string CodSap { get; set; }
        public string Sexo { get; set; }
        public string CodGrupoPersonal { get; set; }
        /// <summary>
        /// Saldo and Credito are nullable, so lifted decimal arithmetic with a missing value yields
        /// null rather than treating it as zero.
        /// </summary>
        public Nullable<decimal> Saldo { get; set; }
        public Nullable<decimal> Credito { get; set; }

        public virtual ICollection<Accesos> Accesos { get; set; }
        public virtual ICollection<AsignacionAtencionMesa> AsignacionAtencionMesa { get; set; }
        public virtual ICollection<AsignacionAtencionMesaEliminacion> AsignacionAtencionMesaEliminacion { get; set; }
        public virtual ICollection<CierreTurno> CierreTurno { get; set; }
        public virtual GrupoPersonal GrupoPersonal { get; set; }
        public virtual Login Login { get; set; }
        public virtual ICollection<MotivoAnulacionFactura> MotivoAnulacionFactura { get; set; }
        public virtual ICollection<PersonalSucursal> PersonalSucursal { get; set; }
    }
}
