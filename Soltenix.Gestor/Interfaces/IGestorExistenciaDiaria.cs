/*
 * Declares the daily-stock contract, and every member takes the caller's EVNETECEntities context.
 * It groups date-based checks and lists, per-template lookups keyed by template and branch codes,
 * and a block of decimal quantity queries. The decimal members share one signature, an insumo code
 * plus a branch code. Each call therefore returns one figure for one pairing, and a caller that
 * wants several figures makes several calls.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorExistenciaDiaria
    {
        bool VerificaExistenciaDiaria(DateTime pFechaExistencia, EVNETECEntities contexto);

        DataTable PlantillasConfirmadas(EVNETECEntities contexto);

        List<InsumosSinConfirmarDto> InsumosSinConfirmar(DateTime pFecha, EVNETECEntities contexto);
        List<InsumosSinConfirmarDto> PlanillasAConfirmar(DateTime pFecha, EVNETECEntities contexto);

        List<ReporteDiferenciaConteoDto> ReporteDiferenciaConteo(DateTime pFechaIni, DateTime pFechaFin, string pCodInsumo, EVNETECEntities contexto);

        /// <summary>
        /// Unlike VerificaExistenciaDiaria and VerificaInsumoConfirmadoParaConteo, this check
        /// returns a string, so callers compare its text rather than test a flag.
        /// </summary>
        string VerificaPlantillaConfirmada(string pCodPlantilla, string pCodSucursal, EVNETECEntities contexto);

        List<PlantillaExistenciaDiariaDto> PlantillaExistenciaDiariaSinConfirmar(string pCodPlantilla, string pCodSucursal, EVNETECEntities contexto);

        List<PlantillaStockInsumosDto> PlantillaStockInsumos(string pCodPlantilla, EVNETECEntities contexto);

        List<PlantillaExistenciaDiariaRepetidaDto> ExistenciasRepetidasInsumos(string pCodInsumo, string pCodSucursal, DateTime pFecha, EVNETECEntities contexto);

        DataTable ObtenerExistenciasRepetidasConformado(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        bool VerificaInsumoConfirmadoParaConteo(string pCodInsumo, string pCodSucursal, string pCodPlantilla, EVNETECEntities contexto);
        /// <summary>
        /// The seven members from here down take identical arguments and return decimal, one
        /// quantity per call for the given insumo and branch.
        /// </summary>
        decimal ObtenerCantidadInicialExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerCantidadIngresoExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerCantidadTransferenciaExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerCantidadSalidaExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerCantidadRefrigerioExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerCantidadControlCalidadExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerCantidadVentasExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);

    }
}
