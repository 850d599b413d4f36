/*
 * Holds one invoice in a temporary set. It carries the branch, invoice and ticket numbers, the
 * customer and taxpayer data, and the payment split across cash, card, vouchers and receivables.
 * It links to the cashier session and to its dependent temporary records. The temporary child
 * types PagosQrTemp, HistorialEliminacionFacturasManualesTemp and MaterialUsoProduccionTemporal
 * carry the same CodSucursal and IdFactur pair and point back through a FacturTemp property.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class FacturTemp
    {
        /// <summary>
        /// Every child collection is set here, so a new instance never exposes a null collection
        /// and rows can be added at once. A HashSet ignores a second Add of the same object unless
        /// the element type overrides equality. Cajeros and PagosQrTemp are not set here and start
        /// null.
        /// </summary>
        public FacturTemp()
        {
            this.CuponPromoTemp = new HashSet<CuponPromoTemp>();
            this.EmpresaProductoFacturaTemp = new HashSet<EmpresaProductoFacturaTemp>();
            this.EstadisticaPresasSaboresTemp = new HashSet<EstadisticaPresasSaboresTemp>();
            this.FacturacionAtencionMesaTemp = new HashSet<FacturacionAtencionMesaTemp>();
            this.FacturDetalleTemp = new HashSet<FacturDetalleTemp>();
            this.HistorialEliminacionFacturasManualesTemp = new HashSet<HistorialEliminacionFacturasManualesTemp>();
            this.MaterialUsoProduccionTemporal = new HashSet<MaterialUsoProduccionTemporal>();
        }
    
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string NumAutorizacion { get; set; }
        public int Factura { get; set; }
        public int Comanda { get; set; }
        public System.DateTime Fecha { get; set; }
        public string CodCliente { get; set; }
        public string CodControl { get; set; }
        /// <summary>
        /// Anotado and Descuento are nullable, so a missing value stays distinct from zero. Lifted
        /// decimal arithmetic gives null when one side is null: 50 + null yields null, not 50.
        /// </summary>
        public Nullable<decimal> Anotado { get; set; }
        public Nullable<decimal> Descuento { get; set; }
        public decimal Cobrado { get; set; }
        public string Nombre { get; set; }
        public string TipoConsumo { get; set; }
        public Nullable<bool> Vale { get; set; }
        public Nullable<int> NumCanje { get; set; }
        public string CodDescuento { get; set; }
        public string CodUsuario { get; set; }
        public string Nit { get; set; }
        public Nullable<int> Jornalizacion { get; set; }
        public Nullable<System.DateTime> FechaHoraJornalizacion { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }
        public string Estado { get; set; }
        public Nullable<bool> Jornalizado { get; set; }
        public string CodReferencia { get; set; }
        public string CodVale { get; set; }
        public string CodPuntoDeVenta { get; set; }
        /// <summary>
        /// The same cashier session number appears on MaterialUsoProduccionTemporal, which also has
        /// a Cajeros reference.
        /// </summary>
        public int NroHabilitacionCajero { get; set; }
        public bool Moneda { get; set; }
        public decimal CuentasXCobrar { get; set; }
        public decimal Vales { get; set; }
        public decimal Tarjeta { get; set; }
        public Nullable<decimal> CobradoUsd { get; set; }
        public string CodUsuarioVenta { get; set; }
        public decimal Cambio { get; set; }
        public decimal Efectivo { get; set; }
        public string CodDelivery { get; set; }
        public Nullable<int> NDireccion { get; set; }

        public virtual Cajeros Cajeros { get; set; }
        public virtual ICollection<CuponPromoTemp> CuponPromoTemp { get; set; }
        public virtual ICollection<EmpresaProductoFacturaTemp> EmpresaProductoFacturaTemp { get; set; }
        public virtual ICollection<EstadisticaPresasSaboresTemp> EstadisticaPresasSaboresTemp { get; set; }
        public virtual ICollection<FacturacionAtencionMesaTemp> FacturacionAtencionMesaTemp { get; set; }
        public virtual ICollection<FacturDetalleTemp> FacturDetalleTemp { get; set; }
        public virtual ICollection<HistorialEliminacionFacturasManualesTemp> HistorialEliminacionFacturasManualesTemp { get; set; }
        public virtual ICollection<MaterialUsoProduccionTemporal> MaterialUsoProduccionTemporal { get; set; }
        /// <summary>
        /// This is a single reference, not a collection, so at most one QR payment record hangs off
        /// an invoice object.
        /// </summary>
        public virtual PagosQrTemp PagosQrTemp { get; set; }
    }
}
