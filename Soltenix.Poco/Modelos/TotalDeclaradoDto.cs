/*
 * Per-branch row with two declared pairs (DECLARADO_BS/US and DECLARADO_BS1/US1), TOTAL_BS,
 * TOTAL_US and TURNO. FECHA is a string, while FECHA_HORA and FECHA_HORA2 are DateTime.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class TotalDeclaradoDto
    {
        public string NOMBRE_SUCURSAL { get; set; }
        public string FECHA { get; set; }
        public decimal DECLARADO_BS { get; set; }
        public decimal DECLARADO_US { get; set; }
        public decimal DECLARADO_BS1 { get; set; }
        public decimal DECLARADO_US1 { get; set; }
        public decimal TOTAL_BS { get; set; }
        public decimal TOTAL_US { get; set; }
        public string TURNO { get; set; }
        public DateTime FECHA_HORA { get; set; }
        public DateTime FECHA_HORA2 { get; set; }
    }
}
