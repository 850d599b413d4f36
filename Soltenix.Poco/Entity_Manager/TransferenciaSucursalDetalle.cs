/*
 * Holds one supply line of a branch transfer, where NumOperacionTransferencia, SucSale and
 * SucRecibe repeat the header fields of the same names.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class TransferenciaSucursalDetalle
    {
        public int NumOperacionTransferencia { get; set; }
        public string SucSale { get; set; }
        public string SucRecibe { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal SaldoActual { get; set; }
        /// <summary>
        /// Recibido is nullable, so a null value stays distinct from a received quantity of 0.
        /// </summary>
        public Nullable<decimal> Recibido { get; set; }
    
        public virtual StockInsumo StockInsumo { get; set; }
        public virtual TransferenciaSucursal TransferenciaSucursal { get; set; }
    }
}
