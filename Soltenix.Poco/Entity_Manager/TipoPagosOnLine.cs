/*
 * Records one online payment amount for a delivery, tied to a payment type through both TipoPagoId
 * and the TipoPagos reference.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class TipoPagosOnLine
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public int TipoPagoId { get; set; }
        public decimal Monto { get; set; }
        public int PortalId { get; set; }
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string CodDescuento { get; set; }
        public Nullable<System.DateTime> FechaRegistro { get; set; }
    
        public virtual TipoPagos TipoPagos { get; set; }
        /// <summary>
        /// TipoPagosOnLine1 and TipoPagosOnLine2 are two references to this same type; each is set
        /// on its own, and both start null.
        /// </summary>
        public virtual TipoPagosOnLine TipoPagosOnLine1 { get; set; }
        public virtual TipoPagosOnLine TipoPagosOnLine2 { get; set; }
    }
}
