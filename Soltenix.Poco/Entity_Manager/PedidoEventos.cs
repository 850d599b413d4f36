/*
 * One insumo requested for an event at a branch: quantity, optional additional quantity, supplier
 * and a sent flag. It references the event, insumo and branch records.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class PedidoEventos
    {
        public int CodEvento { get; set; }
        public string CodSucursal { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public Nullable<decimal> Adicional { get; set; }
        public bool Enviado { get; set; }
        public string CodProveedor { get; set; }
    
        public virtual Eventos Eventos { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
        public virtual Sucursales Sucursales { get; set; }
    }
}
