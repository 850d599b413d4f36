/*
 * Pairs one Plantilla with one StockInsumo through the CodPlantilla and CodInsumo codes; Activo is
 * nullable, so it may be true, false or unset.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class PlantillaStock
    {
        public string CodPlantilla { get; set; }
        public string CodInsumo { get; set; }
        public Nullable<bool> Activo { get; set; }

        public virtual Plantilla Plantilla { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
    }
}
