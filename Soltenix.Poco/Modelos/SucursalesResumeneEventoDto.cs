/*
 * One AsignacionProductosInsumosId row tying a CodEvento and CodSucursal to a CodProducto and
 * CodInsumo with a nullable Cantidad, Articulo, NombreSucursal and FechaRegistro.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class SucursalesResumeneEventoDto
    {
        public int AsignacionProductosInsumosId { get; set; }
        public int CodEvento { get; set; }
        public string CodSucursal { get; set; }
        public DateTime FechaRegistro { get; set; }
        public int? Cantidad { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string NombreSucursal { get; set; }
    }
}
