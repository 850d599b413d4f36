/*
 * Identifies one invoice by CodSucursal and IdFactur, with CodUsuario, NroHabilitacionCajero,
 * Motivo text and FechaHoraRegistro.
 */
using System;

namespace Soltenix.Poco.Modelos.Ventas.NotasCredito
{
    public class NotaCreditoDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodUsuario { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public string Motivo { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
    }
}
