/*
 * Describes an insumo by CodInsumo, with a parent code, article name, two unit codes, an
 * equivalence factor and CodSap and CodProveedor codes. It owns seventeen child collections
 * covering stock balances, orders, recetas, production material, events, plantillas and transfers,
 * plus one StockInsumoConsolidadoMensual reference and two Unidades references.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class StockInsumo
    {
        public StockInsumo()
        {
            // The constructor sets all seventeen collections to empty HashSets, so child rows can
            // be added right after construction; adding a row that the set already holds is
            // ignored.
            this.AsignacionProductosInsumos = new HashSet<AsignacionProductosInsumos>();
            this.CronogramaEventos = new HashSet<CronogramaEventos>();
            this.Desagregado = new HashSet<Desagregado>();
            this.EnviaEvento = new HashSet<EnviaEvento>();
            this.ExistenciaDiaria = new HashSet<ExistenciaDiaria>();
            this.IngresoSalidasAlmacenDetalle = new HashSet<IngresoSalidasAlmacenDetalle>();
            this.MaterialUsoProduccion = new HashSet<MaterialUsoProduccion>();
            this.MaterialUsoProduccionTemporal = new HashSet<MaterialUsoProduccionTemporal>();
            this.PedidoEventos = new HashSet<PedidoEventos>();
            this.PedidosCentralDetalle = new HashSet<PedidosCentralDetalle>();
            this.PedidosCentralDetalleTemp = new HashSet<PedidosCentralDetalleTemp>();
            this.PlantillaStock = new HashSet<PlantillaStock>();
            this.RecetasDetalle = new HashSet<RecetasDetalle>();
            this.RecetasHistorial = new HashSet<RecetasHistorial>();
            this.StockInsumoSaldoActual = new HashSet<StockInsumoSaldoActual>();
            this.StockInsumoSucursalMensual = new HashSet<StockInsumoSucursalMensual>();
            this.TransferenciaSucursalDetalle = new HashSet<TransferenciaSucursalDetalle>();
        }

        public string CodInsumo { get; set; }
        /// <summary>
        /// CodInsumoPadre is another insumo code kept as a plain string with no reference property
        /// in this class, so finding the parent needs a lookup by that code.
        /// </summary>
        public string CodInsumoPadre { get; set; }
        public string Articulo { get; set; }
        public Nullable<bool> Activo { get; set; }
        /// <summary>
        /// Equivalencia is nullable, so code that uses it as a factor has to handle null; as a
        /// decimal it keeps values like 0.125 exact.
        /// </summary>
        public Nullable<decimal> Equivalencia { get; set; }
        public string CodUnidad { get; set; }
        public string CodUnidad2 { get; set; }
        public string CodSap { get; set; }
        /// <summary>
        /// CodProveedor is a plain code with no Proveedores reference in this class.
        /// </summary>
        public string CodProveedor { get; set; }

        public virtual ICollection<AsignacionProductosInsumos> AsignacionProductosInsumos { get; set; }
        public virtual ICollection<CronogramaEventos> CronogramaEventos { get; set; }
        public virtual ICollection<Desagregado> Desagregado { get; set; }
        public virtual ICollection<EnviaEvento> EnviaEvento { get; set; }
        public virtual ICollection<ExistenciaDiaria> ExistenciaDiaria { get; set; }
        public virtual ICollection<IngresoSalidasAlmacenDetalle> IngresoSalidasAlmacenDetalle { get; set; }
        public virtual ICollection<MaterialUsoProduccion> MaterialUsoProduccion { get; set; }
        public virtual ICollection<MaterialUsoProduccionTemporal> MaterialUsoProduccionTemporal { get; set; }
        public virtual ICollection<PedidoEventos> PedidoEventos { get; set; }
        public virtual ICollection<PedidosCentralDetalle> PedidosCentralDetalle { get; set; }
        public virtual ICollection<PedidosCentralDetalleTemp> PedidosCentralDetalleTemp { get; set; }
        public virtual ICollection<PlantillaStock> PlantillaStock { get; set; }
        public virtual ICollection<RecetasDetalle> RecetasDetalle { get; set; }
        public virtual ICollection<RecetasHistorial> RecetasHistorial { get; set; }
        /// <summary>
        /// A single reference, not a collection, so at most one consolidated monthly row is
        /// reachable from an insumo, unlike the per-sucursal monthly rows.
        /// </summary>
        public virtual StockInsumoConsolidadoMensual StockInsumoConsolidadoMensual { get; set; }
        public virtual ICollection<StockInsumoSaldoActual> StockInsumoSaldoActual { get; set; }
        public virtual ICollection<StockInsumoSucursalMensual> StockInsumoSucursalMensual { get; set; }
        /// <summary>
        /// Two references of the same Unidades type, matching the two unit codes; the second is
        /// named Unidades1 because a class cannot have two members with one name.
        /// </summary>
        public virtual Unidades Unidades { get; set; }
        public virtual Unidades Unidades1 { get; set; }
        public virtual ICollection<TransferenciaSucursalDetalle> TransferenciaSucursalDetalle { get; set; }
    }
}
