/*
 * Row of TIPO, NombreSucursal, Fecha and a decimal Venta amount, with no logic.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class FacturacionPorDiaDto
    {
        public string TIPO { get; set; }
        public string NombreSucursal { get; set; }
        public DateTime Fecha { get; set; }
        public decimal Venta { get; set; }
    }
}
