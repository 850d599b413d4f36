/*
 * Holds a Cantidad and Saldo for one product and Empresas over a FechaInicio to FechaFinal span,
 * with three child sets created empty in the constructor. EmpresaProductoLog carries FechaFinal,
 * Cantidad, Saldo and Activo too, so a log row can record those values at a FechaModificacion.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class EmpresaProducto
    {
        public EmpresaProducto()
        {
            this.EmpresaProductoLog = new HashSet<EmpresaProductoLog>();
            this.EmpresaProductoFactura = new HashSet<EmpresaProductoFactura>();
            this.EmpresaProductoFacturaTemp = new HashSet<EmpresaProductoFacturaTemp>();
        }

        public int Id { get;set; }
        public string Nit { get;set; }
        public string CodProducto { get;set; }
        public string CodSucursal { get;set; }
        public System.DateTime FechaInicio { get;set; }
        public System.DateTime FechaFinal { get;set; }
        public decimal Cantidad { get;set; }
        /// <summary>
        /// Nothing here ties Saldo to Cantidad or keeps it at or above zero.
        /// </summary>
        public decimal Saldo { get;set; }
        public bool Activo { get;set; }

        public virtual Empresas Empresas { get;set; }
        public virtual ICollection<EmpresaProductoLog> EmpresaProductoLog { get;set; }
        public virtual StockProducto StockProducto { get;set; }
        public virtual Sucursales Sucursales { get;set; }
        public virtual ICollection<EmpresaProductoFactura> EmpresaProductoFactura { get;set; }
        public virtual ICollection<EmpresaProductoFacturaTemp> EmpresaProductoFacturaTemp { get;set; }
    }
}
