/*
 * Holds a voucher series by reference code, date and active flag. Its three sets, for released
 * vouchers, current released vouchers and voucher products, are all started empty by the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class ValesSeries
    {
        public ValesSeries()
        {
            this.ValesLiberados = new HashSet<ValesLiberados>();
            this.ValesLiberadosVigentes = new HashSet<ValesLiberadosVigentes>();
            this.ValesProductos = new HashSet<ValesProductos>();
        }
    
        public string CodReferencia { get; set; }
        /// <summary>
        /// Fecha is non-nullable and stays at DateTime.MinValue until it is set.
        /// </summary>
        public System.DateTime Fecha { get; set; }
        public bool Activo { get; set; }
    
        public virtual ICollection<ValesLiberados> ValesLiberados { get; set; }
        public virtual ICollection<ValesLiberadosVigentes> ValesLiberadosVigentes { get; set; }
        public virtual ICollection<ValesProductos> ValesProductos { get; set; }
    }
}
