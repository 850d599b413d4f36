/*
 * Bundles a StockInsumoDto and a StockInsumoSaldoActualDto; either reference stays null until
 * assigned.
 */
using Soltenix.Poco.Modelos.Arboles;

namespace Soltenix.Poco.Modelos
{
   public class StockInsumosEntidadDto
    {       
        public StockInsumoDto StockInsumosDto { get; set; }
        public StockInsumoSaldoActualDto StockInsumoSaldoActualDto { get; set; }    
    }
}
