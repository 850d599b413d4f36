/*
 * Row identified by CodDelivery and DireccionDeliveryId and tied to a Zona through CodZona;
 * DireccionesEliminada has the same scalar properties.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class Direcciones
    {
        public string CodDelivery { get;set; }
        public int DireccionDeliveryId { get;set; }
        public string Descripcion { get;set; }
        public bool Activo { get;set; }
        public int CodZona { get;set; }
        public bool Revisado { get;set; }
        /// <summary>
        /// Non-nullable, so an unassigned value is DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime FechaHoraRegistro { get;set; }
        public string Referencia { get;set; }
        public string CodSucursal { get;set; }

        public virtual Zona Zona { get;set; }
    }
}
