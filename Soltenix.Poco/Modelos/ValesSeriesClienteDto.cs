/*
 * Holds a series reference with batch number, start date and backing invoice number.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValesSeriesClienteDto
    {
        public string CodReferencia { get; set; }
        public int NumLiberado { get; set; }
        public DateTime FechaInicio { get; set; }
        public int FacturaRespaldo { get; set; }
    }
}
