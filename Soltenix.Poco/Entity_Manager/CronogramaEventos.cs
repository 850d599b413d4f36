/*
 * Row that references an Eventos, a StockProducto and a StockInsumo, with CodEvento, CodProducto
 * and CodInsumo holding the matching codes.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class CronogramaEventos
    {
        public int CodEvento { get;set; }
        public int CronogramaEventosId { get;set; }
        public string CodSucursal { get;set; }
        public Nullable<int> Cantidad { get;set; }
        public string CodProducto { get;set; }
        public string CodInsumo { get;set; }
        public string Encargado { get;set; }
        public string Ruta { get;set; }
        /// <summary>
        /// Times are kept as strings, so no format and no ordering between HoraSalida and
        /// HoraLlegada is enforced here.
        /// </summary>
        public string HoraSalida { get;set; }
        public string HoraLlegada { get;set; }
        public System.DateTime FechaRegistro { get;set; }
        public string Nota { get;set; }

        public virtual Eventos Eventos { get;set; }
        public virtual StockInsumo StockInsumo { get;set; }
        public virtual StockProducto StockProducto { get;set; }
    }
}
