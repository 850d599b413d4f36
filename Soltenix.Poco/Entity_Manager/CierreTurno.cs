/*
 * Record of integer count fields, a decimal Total, nullable integer counts and a virtual
 * navigation to one Personal row.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class CierreTurno
    {
        public string CodSucursal { get; set; }
        public int NroTurno { get; set; }
        public bool Turno { get; set; }
        public System.DateTime Fecha { get; set; }
        public int Precinto { get; set; }
        /// <summary>
        /// Total is stored on its own; nothing in this class computes it from the integer count
        /// fields below.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Each of these int fields defaults to 0, so a field that was never set looks the same as
        /// a zero count.
        /// </summary>
        public int Bs200 { get; set; }
        public int Bs100 { get; set; }
        public int Bs50 { get; set; }
        public int Bs20 { get; set; }
        public int Bs10 { get; set; }
        public int Bs5 { get; set; }
        public int BS2 { get; set; }
        public int Bs1 { get; set; }
        public int Bs050 { get; set; }
        public int Bs020 { get; set; }
        public int Bs010 { get; set; }
        public int Us20 { get; set; }
        public int Us10 { get; set; }
        public int Us5 { get; set; }
        public int Us2 { get; set; }
        public int Us1 { get; set; }
        public string CodUsuario { get; set; }
        public string Observaciones { get; set; }
        /// <summary>
        /// These are nullable, so null means the value was not recorded rather than zero, unlike
        /// the int fields above.
        /// </summary>
        public Nullable<int> CantPersonal { get; set; }
        public Nullable<int> PerFaltante { get; set; }
        public Nullable<int> PerLicencia { get; set; }
        public virtual Personal Personal { get; set; }
    }
}
