/*
 * Flat row for one CronogramaEventosId that ties CodEvento and CodSucursal to a CodProducto and a
 * CodInsumo with a nullable Cantidad, plus display fields NombreSucursal and Articulo.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class CronogramaEventosDto
    {
        public int CronogramaEventosId { get; set; }
        public int CodEvento { get; set; }
        public string CodSucursal { get; set; }
        public int? Cantidad { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string Encargado { get; set; }
        public string Ruta { get; set; }
        /// <summary>
        /// HoraSalida and HoraLlegada are strings, so any time format passes through unchecked.
        /// </summary>
        public string HoraSalida { get; set; }
        public string HoraLlegada { get; set; }
        public DateTime FechaRegistro { get; set; }
        public string Nota { get; set; }
        public string NombreSucursal { get; set; }
        public string Articulo { get; set; }
    }
}
