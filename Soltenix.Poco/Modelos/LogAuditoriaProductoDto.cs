/*
 * Plain holder of Id, Proceso, user and timestamp plus product fields. Nullability is mixed:
 * Activo and Extra are plain bools that default to false, while Precio, CantidadReferencia and
 * Refrigerio are nullable, so those three can be null.
 */
using System;

namespace Soltenix.Poco.Modelos
{
   public class LogAuditoriaProductoDto
    {
        public int Id { get; set; }
        public string Proceso { get; set; }
        public string CodUsuario { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public string CodProducto { get; set; }
        public string CodProductoPadre { get; set; }
        public bool Activo { get; set; }
        public string Articulo { get; set; }
        public Nullable<decimal> Precio { get; set; }
        public string CodUnidad { get; set; }
        public string CodSap { get; set; }
        public Nullable<int> CantidadReferencia { get; set; }
        public bool Extra { get; set; }
        public Nullable<bool> Refrigerio { get; set; }
    }
}
