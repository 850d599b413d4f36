/*
 * Stores a decimal Cantidad of a CodInsumo for a CodSucursal, with a required FechaRegistro and an
 * optional FechaCierre, referring only to StockInsumo.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class StockInsumoSucursalMensual
    {
        public string CodSucursal { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public Nullable<System.DateTime> FechaCierre { get; set; }
        public System.DateTime FechaRegistro { get; set; }

        public virtual StockInsumo StockInsumo { get; set; }
    }
}
