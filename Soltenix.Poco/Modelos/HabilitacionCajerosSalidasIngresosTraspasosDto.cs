/*
 * One NroHabilitacionCajero record with cashier code and name, a decimal MontoInicio, a bool
 * Turno, Terminal and CodPuntoDeVenta strings, and two DateTime values, FechaHora and FechaConteo,
 * that default to DateTime.MinValue when unset.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class HabilitacionCajerosSalidasIngresosTraspasosDto
    {
        public string CodUsuarioCajero { get; set; }
        public string Nombre { get; set; }
        public decimal MontoInicio { get; set; }
        public bool Turno { get; set; }
        public DateTime FechaHora { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public string Terminal { get; set; }
        public string CodPuntoDeVenta { get; set; }
        public DateTime FechaConteo { get; set; }
    }
}
