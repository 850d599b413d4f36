/*
 * Plain data holder with only auto-properties and no references to other types, so nothing here
 * validates or links its values.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class ComandasEnPantalla
    {
        public int ComandasEnPantallaId { get;set; }
        public int Comanda { get;set; }
        public int Cantidad { get;set; }
        public string CodProducto { get;set; }
        public DateTime FechaHora { get;set; }
        public string Texto { get;set; }
        public bool Entregado { get;set; }
        public string CodPuntoDeVenta { get;set; }
        public bool Delivery { get;set; }
        public bool FacturaAnulada { get;set; }
        public string Pantalla { get;set; }
        /// <summary>
        /// Nullable, so an unset value stays null instead of the 0 that non-nullable ints such as
        /// Comanda and Cantidad start with.
        /// </summary>
        public Nullable<int> Factura { get;set; }
        public Nullable<System.DateTime> FechaHoraCierre { get;set; }
    }
}
