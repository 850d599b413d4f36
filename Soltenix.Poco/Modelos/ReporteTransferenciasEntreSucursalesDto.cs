/*
 * Plain row with a Fecha, article data, SucursalSale and SucursalRecibe, decimal Cantidad and
 * Recibido, and a Confirmado flag. Nothing here compares Recibido with Cantidad or sets
 * Confirmado.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteTransferenciasEntreSucursalesDto
    {
        public DateTime Fecha { get; set; }
        public string CodSap { get; set; }
        public string Articulo { get; set; }
        public string DescripcionUnidad { get; set; }
        public string SucursalSale { get; set; }
        public decimal Cantidad { get; set; }
        public string SucursalRecibe { get; set; }
        public decimal Recibido { get; set; }
        public bool Confirmado { get; set; }
        public string Familia { get; set; }
        public string CodInsumoPadre { get; set; }

    }
}
