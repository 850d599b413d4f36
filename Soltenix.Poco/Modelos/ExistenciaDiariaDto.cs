/*
 * One daily stock row per CodSucursal, Fecha, CodPlantilla and CodInsumo, with opening and closing
 * quantities, movement quantities, usage, sales, a difference, a verified count, and processing
 * state.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ExistenciaDiariaDto
    {
        public string CodSucursal { get; set; }
        public DateTime Fecha { get; set; }
        public string CodPlantilla { get; set; }
        public string CodInsumo { get; set; }
        public decimal Inicial { get; set; }
        /// <summary>
        /// The five movement quantities are nullable, so a missing movement stays null instead of
        /// 0, while Inicial, InventarioFinal, Uso, Ventas and Diferencia always hold a number.
        /// </summary>
        public decimal? CantIngreso { get; set; }
        public decimal? CantTraspaso { get; set; }
        public decimal? CantDesperdiciada { get; set; }
        public decimal? CantRefrigerio { get; set; }
        public decimal? CantControlCalidad { get; set; }
        public decimal InventarioFinal { get; set; }
        public decimal Uso { get; set; }
        public decimal Ventas { get; set; }
        /// <summary>
        /// Diferencia is a stored value; nothing here computes it from the other quantities.
        /// </summary>
        public decimal Diferencia { get; set; }
        public decimal? CantVerificada { get; set; }
        public string Observaciones { get; set; }
        public bool Procesado { get; set; }
        /// <summary>
        /// Pendiente and FechaConfirmacion are nullable, unlike Procesado, so an unset state stays
        /// null.
        /// </summary>
        public bool? Pendiente { get; set; }
        public DateTime? FechaConfirmacion { get; set; }
    }
}
