/*
 * Holds one product row: scalar columns such as codes, price and unit, plus navigation properties
 * to the many record types that refer to the product. The constructor fills every collection with
 * an empty HashSet, so code can add or enumerate related records on a new instance without null
 * checks. The two single references, ProductosNroSodas and Unidades, start null until set or
 * loaded.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class StockProducto
    {
        /// <summary>
        /// Each HashSet drops an item its element type considers equal to one already present, so
        /// adding the same instance twice leaves one entry. Assigning a new collection through a
        /// setter replaces the empty set created here.
        /// </summary>
        public StockProducto()
        {
            this.AsignacionProductosInsumos = new HashSet<AsignacionProductosInsumos>();
            this.CronogramaEventos = new HashSet<CronogramaEventos>();
            this.EmpresaProducto = new HashSet<EmpresaProducto>();
            this.EnviaEvento = new HashSet<EnviaEvento>();
            this.EstadisticaPresasSabores = new HashSet<EstadisticaPresasSabores>();
            this.EstadisticaPresasSaboresTemp = new HashSet<EstadisticaPresasSaboresTemp>();
            this.Extras = new HashSet<Extras>();
            // Extras, Extras1, Extras2 and Extras3 are four independent sets of the same type, so
            // an item added to one is not in the others.
            this.Extras1 = new HashSet<Extras>();
            this.Extras2 = new HashSet<Extras>();
            this.Extras3 = new HashSet<Extras>();
            this.FacturacionAtencionMesa = new HashSet<FacturacionAtencionMesa>();
            this.FacturacionAtencionMesaTemp = new HashSet<FacturacionAtencionMesaTemp>();
            this.MaterialUsoProduccion = new HashSet<MaterialUsoProduccion>();
            this.MaterialUsoProduccionTemporal = new HashSet<MaterialUsoProduccionTemporal>();
            this.MenusVentas = new HashSet<MenusVentas>();
            this.MenusVentas1 = new HashSet<MenusVentas>();
            this.PantallaCocina = new HashSet<PantallaCocina>();
            this.PedidosPostPago = new HashSet<PedidosPostPago>();
            this.Presas = new HashSet<Presas>();
            this.ProductoQrTransaccionesTemp = new HashSet<ProductoQrTransaccionesTemp>();
            this.ProductosClientesDelivery = new HashSet<ProductosClientesDelivery>();
            this.ProductosEventos = new HashSet<ProductosEventos>();
            this.PromocionProducto = new HashSet<PromocionProducto>();
            this.RecetasDetalle = new HashSet<RecetasDetalle>();
            this.RecetasHistorial = new HashSet<RecetasHistorial>();
            this.RefrigeriosDetalle = new HashSet<RefrigeriosDetalle>();
            this.RefrigeriosDetalleAnulado = new HashSet<RefrigeriosDetalleAnulado>();
            this.Sodas = new HashSet<Sodas>();
        }
    
        /// <summary>
        /// CodProducto and CodProductoPadre are plain strings, and nothing in this class checks
        /// that a parent code names an existing product.
        /// </summary>
        public string CodProducto { get; set; }
        public string CodProductoPadre { get; set; }
        public bool Activo { get; set; }
        public string Articulo { get; set; }
        /// <summary>
        /// Precio, CantidadReferencia and Refrigerio are nullable, so null is kept apart from zero
        /// or false; for example, a null Precio is not a price of 0.
        /// </summary>
        public Nullable<decimal> Precio { get; set; }
        /// <summary>
        /// CodUnidad and the Unidades reference are set independently, and changing one does not
        /// update the other within this class.
        /// </summary>
        public string CodUnidad { get; set; }
        public string CodSap { get; set; }
        public Nullable<int> CantidadReferencia { get; set; }
        public bool Extra { get; set; }
        public Nullable<bool> Refrigerio { get; set; }
    
        /// <summary>
        /// Navigation properties are virtual so that Entity Framework can override them in proxy
        /// subclasses, which allows lazy loading where it is enabled.
        /// </summary>
        public virtual ICollection<AsignacionProductosInsumos> AsignacionProductosInsumos { get; set; }
        public virtual ICollection<CronogramaEventos> CronogramaEventos { get; set; }
        public virtual ICollection<EmpresaProducto> EmpresaProducto { get; set; }
        public virtual ICollection<EnviaEvento> EnviaEvento { get; set; }
        public virtual ICollection<EstadisticaPresasSabores> EstadisticaPresasSabores { get; set; }
        public virtual ICollection<EstadisticaPresasSaboresTemp> EstadisticaPresasSaboresTemp { get; set; }
        public virtual ICollection<Extras> Extras { get; set; }
        public virtual ICollection<Extras> Extras1 { get; set; }
        public virtual ICollection<Extras> Extras2 { get; set; }
        public virtual ICollection<Extras> Extras3 { get; set; }
        public virtual ICollection<FacturacionAtencionMesa> FacturacionAtencionMesa { get; set; }
        public virtual ICollection<FacturacionAtencionMesaTemp> FacturacionAtencionMesaTemp { get; set; }
        public virtual ICollection<MaterialUsoProduccion> MaterialUsoProduccion { get; set; }
        public virtual ICollection<MaterialUsoProduccionTemporal> MaterialUsoProduccionTemporal { get; set; }
        public virtual ICollection<MenusVentas> MenusVentas { get; set; }
        public virtual ICollection<MenusVentas> MenusVentas1 { get; set; }
        public virtual ICollection<PantallaCocina> PantallaCocina { get; set; }
        public virtual ICollection<PedidosPostPago> PedidosPostPago { get; set; }
        public virtual ICollection<Presas> Presas { get; set; }
        public virtual ICollection<ProductoQrTransaccionesTemp> ProductoQrTransaccionesTemp { get; set; }
        public virtual ICollection<ProductosClientesDelivery> ProductosClientesDelivery { get; set; }
        public virtual ICollection<ProductosEventos> ProductosEventos { get; set; }
        /// <summary>
        /// ProductosNroSodas is a single reference rather than a collection, so it starts null.
        /// </summary>
        public virtual ProductosNroSodas ProductosNroSodas { get; set; }
        public virtual ICollection<PromocionProducto> PromocionProducto { get; set; }
        public virtual ICollection<RecetasDetalle> RecetasDetalle { get; set; }
        public virtual ICollection<RecetasHistorial> RecetasHistorial { get; set; }
        public virtual ICollection<RefrigeriosDetalle> RefrigeriosDetalle { get; set; }
        public virtual ICollection<RefrigeriosDetalleAnulado> RefrigeriosDetalleAnulado { get; set; }
        public virtual ICollection<Sodas> Sodas { get; set; }
        public virtual Unidades Unidades { get; set; }
    }
}
