/*
 * Pairs a non-nullable Fecha with a decimal Cantidad; nothing else.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class HourlyInsumosDto
    {
        public DateTime Fecha { get; set; }
        public decimal Cantidad { get; set; }
    }
}
