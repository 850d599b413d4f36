/*
 * Carries one displayed order line: order number, quantity, product code, text, screen, point of
 * sale, delivery and cancelled flags, plus an optional invoice number and closing time.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ComandasEnPantallaDto
    {
        public int ComandasEnPantallaId { get; set; }
        public int Comanda { get; set; }
        public int Cantidad { get; set; }
        public string CodProducto { get; set; }
        public System.DateTime FechaHora { get; set; }
        public string Texto { get; set; }
        public bool Entregado { get; set; }
        public string CodPuntoDeVenta { get; set; }
        public bool Delivery { get; set; }
        public bool FacturaAnulada { get; set; }
        public string Pantalla { get; set; }
        /// <summary>
        /// Factura and FechaHoraCierre are nullable, so they stay null until a value is assigned.
        /// </summary>
        public Nullable<int> Factura { get; set; }
        public Nullable<System.DateTime> FechaHoraCierre { get; set; }
    }
}
