/*
 * Holds data only: it has settable public properties and the implicit parameterless constructor,
 * so a copier that matches names, such as TransformarIQueryableADto, can create and fill it.
 * System is imported for FechaRegistro's DateTime.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// A delivery customer's invoiced orders (ObtieneHistorialAtencionDeliveryFacturado): the customer, then the
    /// address of each order.
    /// </summary>
    public class AtencionHistorialFacturadoDto
    {
        public string CodDelivery { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        /// <summary>
        /// Not nullable: a null source value set through reflection leaves DateTime's default value
        /// here.
        /// </summary>
        public DateTime FechaRegistro { get; set; }
        public int Delivery { get; set; }
        public string Direccion { get; set; }
        public string Referencia { get; set; }
        public string Reclamo { get; set; }
        public string Zona { get; set; }
        public string Telefono { get; set; }
        public int CodZona { get; set; }
        public int DireccionDeliveryId { get; set; }
        public string Observaciones { get; set; }
    }
}
