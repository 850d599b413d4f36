/*
 * Holds one branch row, with name, address, phone, server and region fields, and navigation to the
 * records that refer to the branch. The constructor gives every collection an empty HashSet, so a
 * new branch can take related records without null checks. DatosSucursal and Regiones are single
 * references that start null.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Sucursales
    {
        public Sucursales()
        {
            this.ControlCalidad = new HashSet<ControlCalidad>();
            this.DescuentosSucursales = new HashSet<DescuentosSucursales>();
            this.Dosificacion = new HashSet<Dosificacion>();
            this.EmpresaProducto = new HashSet<EmpresaProducto>();
            this.EnviaEvento = new HashSet<EnviaEvento>();
            this.EstadisticaPresasSabores = new HashSet<EstadisticaPresasSabores>();
            this.ExistenciaDiaria = new HashSet<ExistenciaDiaria>();
            this.HistorialModificacionesVales = new HashSet<HistorialModificacionesVales>();
            this.PedidoEventos = new HashSet<PedidoEventos>();
            this.PersonalSucursal = new HashSet<PersonalSucursal>();
            this.ProductoQrTransaccionesTemp = new HashSet<ProductoQrTransaccionesTemp>();
            this.StockInsumoSaldoActual = new HashSet<StockInsumoSaldoActual>();
            this.SucursalPromocion = new HashSet<SucursalPromocion>();
        }
    
        /// <summary>
        /// CodSucursal is a string code, and the same property name also appears on
        /// SucursalPromocion, Zona and ZonaCosto.
        /// </summary>
        public string CodSucursal { get; set; }
        public string NombreSucursal { get; set; }
        /// <summary>
        /// Activo is nullable, so a branch can have no value at all; a test such as Activo == true
        /// excludes both false and null.
        /// </summary>
        public Nullable<bool> Activo { get; set; }
        public string Servidor { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string SucII { get; set; }
        public string CodTipoRest { get; set; }
        /// <summary>
        /// IdRegion is a nullable byte, holding 0 to 255 or null, and it is set independently of
        /// the Regiones navigation reference.
        /// </summary>
        public Nullable<byte> IdRegion { get; set; }
        public Nullable<int> NroSillas { get; set; }
    
        public virtual ICollection<ControlCalidad> ControlCalidad { get; set; }
        public virtual DatosSucursal DatosSucursal { get; set; }
        public virtual ICollection<DescuentosSucursales> DescuentosSucursales { get; set; }
        public virtual ICollection<Dosificacion> Dosificacion { get; set; }
        public virtual ICollection<EmpresaProducto> EmpresaProducto { get; set; }
        public virtual ICollection<EnviaEvento> EnviaEvento { get; set; }
        public virtual ICollection<EstadisticaPresasSabores> EstadisticaPresasSabores { get; set; }
        public virtual ICollection<ExistenciaDiaria> ExistenciaDiaria { get; set; }
        public virtual ICollection<HistorialModificacionesVales> HistorialModificacionesVales { get; set; }
        public virtual ICollection<PedidoEventos> PedidoEventos { get; set; }
        public virtual ICollection<PersonalSucursal> PersonalSucursal { get; set; }
        public virtual ICollection<ProductoQrTransaccionesTemp> ProductoQrTransaccionesTemp { get; set; }
        public virtual Regiones Regiones { get; set; }
        public virtual ICollection<StockInsumoSaldoActual> StockInsumoSaldoActual { get; set; }
        /// <summary>
        /// Each SucursalPromocion item in this set also carries its own CodSucursal, which this
        /// class does not keep in step with the branch's code.
        /// </summary>
        public virtual ICollection<SucursalPromocion> SucursalPromocion { get; set; }
    }
}
