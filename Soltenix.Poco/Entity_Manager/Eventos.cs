/*
 * Header row keyed by CodEvento that owns five child collections, all created empty in the
 * constructor; CronogramaEventos and EnviaEvento both carry CodEvento back to it. Every date and
 * time field is a string, so nothing here parses, validates or orders them.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Eventos
    {
        public Eventos()
        {
            // Each set starts empty rather than null, so adding children to a new instance needs
            // no null check.
            this.AsignacionProductosInsumos = new HashSet<AsignacionProductosInsumos>();
            this.CronogramaEventos = new HashSet<CronogramaEventos>();
            this.EnviaEvento = new HashSet<EnviaEvento>();
            this.PedidoEventos = new HashSet<PedidoEventos>();
            this.ProductosEventos = new HashSet<ProductosEventos>();
        }

        public int CodEvento { get;set; }
        public System.DateTime FechaRegistro { get;set; }
        /// <summary>
        /// Generado and Enviado are independent flags; nothing here ties one to the other.
        /// </summary>
        public bool Generado { get;set; }
        public string NombreEvento { get;set; }
        public string Ubicacion { get;set; }
        /// <summary>
        /// FechaEvento, FechaPedido and the hour fields compare as text, so for example "9:00"
        /// sorts after "10:00" because '9' comes after '1'.
        /// </summary>
        public string FechaEvento { get;set; }
        public string HoraDesde { get;set; }
        public string HoraHasta { get;set; }
        public string InstalacionInicio { get;set; }
        public string InstalacionFinal { get;set; }
        public string Nit { get;set; }
        public string RazonSocial { get;set; }
        public string Notas { get;set; }
        public string FechaPedido { get;set; }
        public bool Enviado { get;set; }

        public virtual ICollection<AsignacionProductosInsumos> AsignacionProductosInsumos { get;set; }
        public virtual ICollection<CronogramaEventos> CronogramaEventos { get;set; }
        public virtual ICollection<EnviaEvento> EnviaEvento { get;set; }
        public virtual ICollection<PedidoEventos> PedidoEventos { get;set; }
        public virtual ICollection<ProductosEventos> ProductosEventos { get;set; }
    }
}
