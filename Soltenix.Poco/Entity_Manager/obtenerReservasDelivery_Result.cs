/*
 * Holds one row of a delivery reservations result: delivery number, description and registration
 * time.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class obtenerReservasDelivery_Result
    {
        public int Delivery { get; set; }
        public string Descripcion { get; set; }
        public System.DateTime FechaRegistro { get; set; }
    }
}
