/*
 * One CodInsumo line of an NroIngresoSalida at a CodSucursal, flagged by the Ingreso bool, with a
 * decimal Cantidad and a SaldoActual that is stored, not computed.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class IngresoSalidasAlmacenDetalleDto
    {
        public string CodSucursal { get; set; }
        public int NroIngresoSalida { get; set; }
        public bool Ingreso { get; set; }
        public string CodInsumo { get; set; }
        public DateTime Fecha { get; set; }
        public decimal Cantidad { get; set; }
        public decimal SaldoActual { get; set; }
    }
}
