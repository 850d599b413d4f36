/*
 * Holds a nullable CantidadTotal for one CodInsumo with optional FechaCierre and FechaRegistro
 * dates and a reference back to its StockInsumo.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class StockInsumoConsolidadoMensual
    {
        public string CodInsumo { get; set; }
        public Nullable<decimal> CantidadTotal { get; set; }
        public Nullable<System.DateTime> FechaCierre { get; set; }
        public Nullable<System.DateTime> FechaRegistro { get; set; }

        public virtual StockInsumo StockInsumo { get; set; }
    }
}
