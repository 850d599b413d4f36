/*
 * Row recording the cancellation of one delivery order. It holds the delivery code and number, the
 * authorizing user code, the terminal, the registration timestamp and the reason, plus a virtual
 * link to the related HistorialAtencionDelivery row.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class AnulacionPedidoDelivery
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public string CodUsuarioAutorizo { get; set; }
        public string Terminal { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }
        public string Motivo { get; set; }

        public virtual HistorialAtencionDelivery HistorialAtencionDelivery { get; set; }
    }
}
