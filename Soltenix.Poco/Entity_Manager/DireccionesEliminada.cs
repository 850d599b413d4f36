/*
 * Property-for-property match of Direcciones, including the Zona reference, with no extra fields
 * for who or when, unlike DireccionesDeliveryEliminada.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class DireccionesEliminada
    {
        public string CodDelivery { get;set; }
        public int DireccionDeliveryId { get;set; }
        public string Descripcion { get;set; }
        public bool Activo { get;set; }
        public int CodZona { get;set; }
        public bool Revisado { get;set; }
        public System.DateTime FechaHoraRegistro { get;set; }
        public string Referencia { get;set; }
        public string CodSucursal { get;set; }

        public virtual Zona Zona { get;set; }
    }
}
