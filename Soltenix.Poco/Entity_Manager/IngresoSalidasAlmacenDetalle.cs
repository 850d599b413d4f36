/*
 * One item of a warehouse movement: the insumo, date, quantity moved and a stored SaldoActual
 * balance. It references its header and the insumo's StockInsumo record.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class IngresoSalidasAlmacenDetalle
    {
        public string CodSucursal { get; set; }
        public int NroIngresoSalida { get; set; }
        public bool Ingreso { get; set; }
        public string CodInsumo { get; set; }
        public System.DateTime Fecha { get; set; }
        public decimal Cantidad { get; set; }
        public decimal SaldoActual { get; set; }
    
        public virtual IngresoSalidasAlmacen IngresoSalidasAlmacen { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
    }
}
