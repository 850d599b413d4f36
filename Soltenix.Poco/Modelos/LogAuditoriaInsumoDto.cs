/*
 * Plain holder with no logic: Id, Proceso, user and timestamp, then the insumo fields. Activo and
 * Equivalencia are nullable, so null stays distinct from false or zero. CodUnidad and CodUnidad2
 * are two separate unit codes.
 */
using System;

namespace Soltenix.Poco.Modelos
{
   public class LogAuditoriaInsumoDto
    {
        public int Id { get; set; }
        public string Proceso { get; set; }
        public string CodUsuario { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public string CodInsumo { get; set; }
        public string CodInsumoPadre { get; set; }
        public string Articulo { get; set; }
        public Nullable<bool> Activo { get; set; }
        public Nullable<decimal> Equivalencia { get; set; }
        public string CodUnidad { get; set; }
        public string CodUnidad2 { get; set; }
        public string CodSap { get; set; }
        public string CodProveedor { get; set; }
    }
}
