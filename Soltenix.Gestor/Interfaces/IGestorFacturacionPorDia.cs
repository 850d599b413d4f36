/*
 * Declares date-range reports. Every member takes a pFechaDesde/pFechaHasta DateTime pair and the
 * caller's context and returns a typed DTO list. Three of them also filter by a branch code
 * string.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System;
namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorFacturacionPorDia
    {
        List<FacturacionPorDiaDto> ObtenerFacturacionPorDia(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto);
        List<FacturacionPorDiaFechasDto> ObtenerFacturacionPorDiaFechas(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto);
        /// <summary>
        /// The month is passed as a string alongside the DateTime range, so callers supply both.
        /// </summary>
        List<ReporteVentasPorMesDto> ReporteVentasPorMes(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, string pMes, EVNETECEntities contexto);
        List<DavinciDto> ReporteExportarDavinci(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto);
        List<GerenciaDeOperacionesDto> ReporteGerenciaDeOperaciones(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto);
        List<TotalDeclaradoDto> ReporteTotalDeclarado(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto);
    }
}
