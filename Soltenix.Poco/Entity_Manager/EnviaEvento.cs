/*
 * Row referencing an Eventos, a StockProducto, a StockInsumo and a Sucursales, repeating
 * NombreEvento and FechaEvento as strings alongside CodEvento.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class EnviaEvento
    {
        public int EnviaEventoId { get;set; }
        public string CodSucursal { get;set; }
        public int CodEvento { get;set; }
        public string NombreEvento { get;set; }
        /// <summary>
        /// A string, not a DateTime, matching Eventos.FechaEvento, so no date parsing or validation
        /// happens here.
        /// </summary>
        public string FechaEvento { get;set; }
        public string CodProducto { get;set; }
        public string CodInsumo { get;set; }
        public int Cantidad { get;set; }
        public string HoraSalida { get;set; }
        public string HoraLlegada { get;set; }
        /// <summary>
        /// Plain flag with no timestamp of its own; FechaRegistro is the only DateTime here.
        /// </summary>
        public bool Enviado { get;set; }
        public string Encargado { get;set; }
        public string Ruta { get;set; }
        public System.DateTime FechaRegistro { get;set; }

        public virtual Eventos Eventos { get;set; }
        public virtual StockInsumo StockInsumo { get;set; }
        public virtual StockProducto StockProducto { get;set; }
        public virtual Sucursales Sucursales { get;set; }
    }
}
