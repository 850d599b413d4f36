/*
 * Holds a user account: code, password fields, an options string, expiry and modification dates,
 * and active and blocked flags. The constructor creates empty sets for cashier sessions,
 * table-service invoices (regular and temporary), voucher change history and cancellation reasons,
 * so these can be filled without null checks. HistorialLogin and Personal are single references
 * that start null.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class Login
    {
        public Login()
        {
            this.Cajeros = new HashSet<Cajeros>();
            this.FacturacionAtencionMesa = new HashSet<FacturacionAtencionMesa>();
            this.FacturacionAtencionMesaTemp = new HashSet<FacturacionAtencionMesaTemp>();
            this.HistorialModificacionesVales = new HashSet<HistorialModificacionesVales>();
            this.MotivoAnulacionFactura = new HashSet<MotivoAnulacionFactura>();
        }
    
        public string CodUsuario { get; set; }
        public string Pass { get; set; }
        public string Opciones { get; set; }
        /// <summary>
        /// FechaExp always holds a value, while FechaMod is nullable.
        /// </summary>
        public System.DateTime FechaExp { get; set; }
        public Nullable<System.DateTime> FechaMod { get; set; }
        public bool Activo { get; set; }
        public bool Bloqueado { get; set; }
        public string PassJefeTurno { get; set; }

        public virtual ICollection<Cajeros> Cajeros { get; set; }
        public virtual ICollection<FacturacionAtencionMesa> FacturacionAtencionMesa { get; set; }
        public virtual ICollection<FacturacionAtencionMesaTemp> FacturacionAtencionMesaTemp { get; set; }
        public virtual HistorialLogin HistorialLogin { get; set; }
        public virtual ICollection<HistorialModificacionesVales> HistorialModificacionesVales { get; set; }
        public virtual Personal Personal { get; set; }
        public virtual ICollection<MotivoAnulacionFactura> MotivoAnulacionFactura { get; set; }
    }
}
