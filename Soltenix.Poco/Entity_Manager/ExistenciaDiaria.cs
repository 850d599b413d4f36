/*
 * One count line per CodInsumo under a ConteoPlantilla, sharing its CodSucursal, Fecha and
 * CodPlantilla, with decimal movement and result columns. The Cant movement columns are nullable,
 * so a null movement is distinct from zero; InventarioFinal, Uso, Ventas and Diferencia are
 * non-nullable.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class ExistenciaDiaria
    {
        public string CodSucursal { get;set; }
        public System.DateTime Fecha { get;set; }
        public string CodPlantilla { get;set; }
        public string CodInsumo { get;set; }
        public decimal Inicial { get;set; }
        public Nullable<decimal> CantIngreso { get;set; }
        public Nullable<decimal> CantTraspaso { get;set; }
        public Nullable<decimal> CantDesperdiciada { get;set; }
        public Nullable<decimal> CantRefrigerio { get;set; }
        public Nullable<decimal> CantControlCalidad { get;set; }
        public decimal InventarioFinal { get;set; }
        public decimal Uso { get;set; }
        public decimal Ventas { get;set; }
        /// <summary>
        /// Stored, not computed here: nothing ties Diferencia to the other columns, so unless it is
        /// assigned it stays 0.
        /// </summary>
        public decimal Diferencia { get;set; }
        public Nullable<decimal> CantVerificada { get;set; }
        public string Observaciones { get;set; }
        public bool Procesado { get;set; }
        public Nullable<bool> Pendiente { get;set; }
        public Nullable<System.DateTime> FechaConfirmacion { get;set; }

        public virtual ConteoPlantilla ConteoPlantilla { get;set; }
        public virtual Plantilla Plantilla { get;set; }
        public virtual StockInsumo StockInsumo { get;set; }
        public virtual Sucursales Sucursales { get;set; }
    }
}
