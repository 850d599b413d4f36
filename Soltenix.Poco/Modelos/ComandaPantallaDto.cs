/*
 * Plain data holder with no logic; its int, bool and DateTime members are non-nullable, so an
 * unset Comanda or Factura reads as 0, each flag as false and FechaHora as DateTime.MinValue.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ComandaPantallaDto
    {
        public int Comanda { get; set; }
        public int Cantidad { get; set; }
        public string CodProducto { get; set; }
        public DateTime FechaHora { get; set; }
        public string Texto { get; set; }
        public bool Entregado { get; set; }
        public string CodPuntoDeVenta { get; set; }
        public int Factura { get; set; }
        public bool Delivery { get; set; }
        public bool FacturaAnulada { get; set; }
        public string Pantalla { get; set; }

    }
}
