/*
 * Record of amounts, flags and timestamps with a Login navigation and three collections. The
 * constructor creates the collections empty, so callers can add to them on a new instance without
 * a null check.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class Cajeros
    {
        public Cajeros()
        {
            // HashSet uses default equality and no Equals override is declared here, so adding the
            // same instance twice keeps it once.
            this.Factur = new HashSet<Factur>();
            this.FacturTemp = new HashSet<FacturTemp>();
            this.MaterialUsoProduccionTemporal = new HashSet<MaterialUsoProduccionTemporal>();
        }

        public string CodSucursal { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public string CodUsuarioCajero { get; set; }
        public bool Activo { get; set; }
        public string Terminal { get; set; }
        public System.DateTime FechaHora { get; set; }
        public decimal MontoInicio { get; set; }
        public string CodUsuario { get; set; }
        /// <summary>
        /// Nothing here keeps Cerrado and the nullable FechaHoraCerrado in step.
        /// </summary>
        public bool Cerrado { get; set; }
        public Nullable<System.DateTime> FechaHoraCerrado { get; set; }
        public decimal DeclaradoBs { get; set; }
        public decimal DeclaradoUs { get; set; }
        public bool Turno { get; set; }
        public string CodPuntoDeVenta { get; set; }
        public bool CierreTurno { get; set; }
        public decimal CotizCompra { get; set; }
        public decimal Diferencia { get; set; }
        public Nullable<bool> AtencionMesa { get; set; }
        public Nullable<int> NroTurno { get; set; }
        /// <summary>
        /// Virtual, so Entity Framework proxies can lazy-load it. Nothing here says whether
        /// CodUsuario or CodUsuarioCajero is the value that matches it.
        /// </summary>
        public virtual Login Login { get; set; }
        public virtual ICollection<Factur> Factur { get; set; }
        public virtual ICollection<FacturTemp> FacturTemp { get; set; }
        public virtual ICollection<MaterialUsoProduccionTemporal> MaterialUsoProduccionTemporal { get; set; }
    }
}
