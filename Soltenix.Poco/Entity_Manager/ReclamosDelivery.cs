/*
 * Records a reclamo, by IdReclamo, against a CodDelivery with a description and a required
 * registration date.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class ReclamosDelivery
    {
        public string CodDelivery { get; set; }
        public int IdReclamo { get; set; }
        public string Descripcion { get; set; }
        public System.DateTime FechaRegistro { get; set; }
    }
}
