/*
 * Declares supply reports: an hourly view for one date and insumo, item consumption for a branch
 * over a date range, and consumption versus recipe. It also declares a parameterless insumo list
 * tied by name to that last report.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorReporteInsumos
    {
        /// <summary>
        /// pMinutos is an int passed with a single date, branch and insumo code.
        /// </summary>
        List<HourlyInsumosDto> HourlyInsumos(DateTime pFecha, string pCodSucursal, int pMinutos, string pCodInsumo, EVNETECEntities contexto);
        List<ConsumoItemsDto> ObtenerConsumoItemsInventario(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto);
        List<ConsumoVsRecetaDto> ObtieneConsumoVsReceta(DateTime pFechaDesde, DateTime pFechaHasta, string pCodInsumo, string pCodPlantilla, EVNETECEntities contexto);
        List<InsumosParaConsumoVsRecetaDto> InsumosParaConsumoVsReceta(EVNETECEntities contexto);
    }
}
