/*
 * Header row keyed by CodSucursal and IdFactur, the pair that FacturDetalle, CuponPromo,
 * EstadisticaPresasSabores and FacturacionAtencionMesa carry back to it. Amounts are split over
 * Cobrado, Efectivo, Tarjeta, Vales, CuentasXCobrar and Cambio, none checked against each other
 * here. Eight child sets start empty in the constructor, while the single references Cajeros,
 * ModificaFacturasManuales and PagosQr are null on a new instance until set.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Factur
    {
        public Factur()
        {
            this.AnulacionTurnoAnterior = new HashSet<AnulacionTurnoAnterior>();
            this.CuponPromo = new HashSet<CuponPromo>();
            this.EmpresaProductoFactura = new HashSet<EmpresaProductoFactura>();
            this.EstadisticaPresasSabores = new HashSet<EstadisticaPresasSabores>();
            this.FacturDetalle = new HashSet<FacturDetalle>();
            this.HistorialEliminacionFacturasManuales = new HashSet<HistorialEliminacionFacturasManuales>();
            this.FacturacionAtencionMesa = new HashSet<FacturacionAtencionMesa>();
            this.ReimpresionFacturas = new HashSet<ReimpresionFacturas>();
        }

        public string CodSucursal { get;set; }
        public int IdFactur { get;set; }
        public string NumAutorizacion { get;set; }
        /// <summary>
        /// Factura and Comanda are non-nullable ints, so they read 0 on a new instance.
        /// </summary>
        public int Factura { get;set; }
        public int Comanda { get;set; }
        public System.DateTime Fecha { get;set; }
        public string CodCliente { get;set; }
        public string CodControl { get;set; }
        /// <summary>
        /// Nullable on the header while FacturDetalle holds Anotado and Descuento as non-nullable
        /// decimals, so a header can hold null where each line holds a number.
        /// </summary>
        public Nullable<decimal> Anotado { get;set; }
        public Nullable<decimal> Descuento { get;set; }
        public decimal Cobrado { get;set; }
        public string Nombre { get;set; }
        public string TipoConsumo { get;set; }
        public Nullable<bool> Vale { get;set; }
        public Nullable<int> NumCanje { get;set; }
        public string CodDescuento { get;set; }
        public string CodUsuario { get;set; }
        public string Nit { get;set; }
        public Nullable<int> Jornalizacion { get;set; }
        public Nullable<System.DateTime> FechaHoraJornalizacion { get;set; }
        public System.DateTime FechaHoraRegistro { get;set; }
        public string Estado { get;set; }
        /// <summary>
        /// Jornalizado, Jornalizacion and FechaHoraJornalizacion are all nullable and set
        /// independently; nothing here keeps them consistent.
        /// </summary>
        public Nullable<bool> Jornalizado { get;set; }
        public string CodReferencia { get;set; }
        public string CodVale { get;set; }
        public string CodPuntoDeVenta { get;set; }
        public int NroHabilitacionCajero { get;set; }
        /// <summary>
        /// A bool, so only two states can be told apart; CobradoUsd is a separate nullable amount.
        /// </summary>
        public bool Moneda { get;set; }
        /// <summary>
        /// Separate columns with no total enforced; for example Cobrado 100 with Efectivo 80 and
        /// Tarjeta 20 is stored without checking that the parts add up.
        /// </summary>
        public decimal CuentasXCobrar { get;set; }
        public decimal Vales { get;set; }
        public decimal Tarjeta { get;set; }
        public Nullable<decimal> CobradoUsd { get;set; }
        public string CodUsuarioVenta { get;set; }
        public decimal Cambio { get;set; }
        public decimal Efectivo { get;set; }
        public string CodDelivery { get;set; }
        /// <summary>
        /// Null rather than 0 when unset.
        /// </summary>
        public Nullable<int> NDireccion { get;set; }

        public virtual ICollection<AnulacionTurnoAnterior> AnulacionTurnoAnterior { get;set; }
        public virtual Cajeros Cajeros { get;set; }
        public virtual ICollection<CuponPromo> CuponPromo { get;set; }
        public virtual ICollection<EmpresaProductoFactura> EmpresaProductoFactura { get;set; }
        public virtual ICollection<EstadisticaPresasSabores> EstadisticaPresasSabores { get;set; }
        public virtual ICollection<FacturDetalle> FacturDetalle { get;set; }
        public virtual ICollection<HistorialEliminacionFacturasManuales> HistorialEliminacionFacturasManuales { get;set; }
        public virtual ModificaFacturasManuales ModificaFacturasManuales { get;set; }
        public virtual PagosQr PagosQr { get;set; }
        public virtual ICollection<FacturacionAtencionMesa> FacturacionAtencionMesa { get;set; }
        public virtual ICollection<ReimpresionFacturas> ReimpresionFacturas { get;set; }
    }
}
