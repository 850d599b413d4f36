/*
 * Declares the queries behind daily stock reconstruction for one insumo and branch. Five current
 * counts cover receipts, branch transfers, outputs, refrigerios and quality control. Two methods
 * return start and end existence dates, and one builds the daily report. Six historial forms add a
 * DateTime range and an int month.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorReportesExistenciaDiaria
    {
        /// <summary>
        /// The transfer counts use their own DTO, while the other four movement kinds share
        /// ObtenerReconstruccionIngresosConteoDto.
        /// </summary>
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionIngresosConteo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        List<ObtenerReconstruccionTransferenciasSucursalConteoDto> ObtenerReconstruccionTransferenciasSucursalConteo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionSalidasConteo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionRefrigerioConteo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionControlCalidadConteo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// The end-date form takes a DateTime bound, while ObtieneExistenciaFechaIni takes only
        /// insumo and branch. Both return a DateTime.
        /// </summary>
        DateTime ObtieneExistenciaFechaFin(string pCodInsumo, string pCodSucursal, DateTime pFechaFin, EVNETECEntities contexto);
        DateTime ObtieneExistenciaFechaIni(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// The date is a string and the month is an int here, unlike the DateTime ranges of the
        /// historial methods.
        /// </summary>
        List<ExistenciaDiariaReporteDto> ObtenerExistenciaDiariaReporte(string pPlantilla, string pCodSucursal, string pFecha, int pMes, EVNETECEntities contexto);
        /// <summary>
        /// Each historial method repeats its current counterpart's insumo and branch filters and
        /// adds pFechaIni, pFechaFin and pMes.
        /// </summary>
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionIngresosConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes, EVNETECEntities contexto);
        List<ObtenerReconstruccionTransferenciasSucursalConteoDto> ObtenerReconstruccionTransferenciasSucursalConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes, EVNETECEntities contexto);
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionSalidasConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes, EVNETECEntities contexto);
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionRefrigerioConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes, EVNETECEntities contexto);
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionControlCalidadConteooHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes, EVNETECEntities contexto);
        /// <summary>
        /// Differences appear only in this historial form, and no current-state counterpart is
        /// declared.
        /// </summary>
        List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionDiferenciasConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes, EVNETECEntities contexto);
    }
}
