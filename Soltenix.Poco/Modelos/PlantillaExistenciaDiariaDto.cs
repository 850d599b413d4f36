/*
 * Template row of daily stock for one CodInsumo with Articulo, DescripcionUnidad and Familia, the
 * same quantity fields as ExistenciaDiariaDto, and a Fecha.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class PlantillaExistenciaDiariaDto
    {
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string DescripcionUnidad { get; set; }
        public decimal Inicial { get; set; }
        /// <summary>
        /// Movement quantities and CantVerificada are nullable, so null and 0 stay distinct, while
        /// Inicial, InventarioFinal, Uso, Ventas and Diferencia default to 0.
        /// </summary>
        public decimal? CantIngreso { get; set; }
        public decimal? CantTraspaso { get; set; }
        public decimal? CantDesperdiciada { get; set; }
        public decimal? CantRefrigerio { get; set; }
        public decimal? CantControlCalidad { get; set; }
        public decimal InventarioFinal { get; set; }
        public decimal Uso { get; set; }
        public decimal Ventas { get; set; }
        public decimal Diferencia { get; set; }
        public decimal? CantVerificada { get; set; }
        public string Observaciones { get; set; }
        public string Familia { get; set; }
        /// <summary>
        /// Fecha is a non-nullable DateTime, so a row built without it reads as DateTime.MinValue.
        /// </summary>
        public DateTime Fecha { get; set; }
    }
}
