/*
 * Carries the same TIPO and Fecha as FacturacionPorDiaDto, without NombreSucursal or Venta.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class FacturacionPorDiaFechasDto
    {
        public string TIPO { get; set; }
        public DateTime Fecha { get; set; }
    }
}
