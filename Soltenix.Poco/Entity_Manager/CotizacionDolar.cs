/*
 * Holds a decimal Compra with a date and user; Cerrado and FechaRegistro are nullable, so null
 * means unset rather than false or DateTime.MinValue.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class CotizacionDolar
    {
        public System.DateTime FechaCotizacion { get;set; }
        public Nullable<bool> Cerrado { get;set; }
        public decimal Compra { get;set; }
        public string CodUsuario { get;set; }
        public Nullable<System.DateTime> FechaRegistro { get;set; }
    }
}
