/*
 * Shares CodSucursal, NroIngresoSalida and Ingreso with IngresoSalidasAlmacenDetalleDto and adds
 * Fecha, NumFactura, CodUsuario, CodMotivo, CodProveedor and Referencia.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class IngresoSalidasAlmacenDto
    {
        public string CodSucursal { get; set; }
        public int NroIngresoSalida { get; set; }
        public bool Ingreso { get; set; }
        public DateTime Fecha { get; set; }
        /// <summary>
        /// NumFactura is a non-nullable int, so an absent number reads as 0.
        /// </summary>
        public int NumFactura { get; set; }
        public string CodUsuario { get; set; }
        public string CodMotivo { get; set; }
        public string CodProveedor { get; set; }
        public string Referencia { get; set; }
    }
}
