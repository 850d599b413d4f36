/*
 * Declares stock-movement reports over the caller's context, and most take a branch code and a
 * DateTime pair. The ingreso and salidas reports come in matching sucursal and central pairs with
 * identical parameters. Each salidas report returns the same DTO type as its ingreso counterpart,
 * so a change to either DTO affects both reports.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorIngresoSalidasAlmacen
    {
        List<DatosIngresosMercaderiaDto> ObtenerDatosIngresosMercaderia(string pCodProveedor, EVNETECEntities contexto);
        List<ReporteIngresoSucursalDatosDto> ReporteIngresoSucursalDatos(string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto);
        List<ReporteIngresosCentralDatosDto> ReporteIngresosCentralDatos(string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto);
        List<SalidaAlmancenReporteDto> SalidaAlmancenReporte(int pNroIngresoSalida, string pCodSucursal, EVNETECEntities contexto);
        List<FiltroFechasSalidasAlmacenDto> FiltroFechasSalidasAlmacen(DateTime pFecha1, DateTime pFecha2, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// Returns ReporteIngresoSucursalDatosDto, the same type as ReporteIngresoSucursalDatos.
        /// </summary>
        List<ReporteIngresoSucursalDatosDto> ReporteSalidasSucursalDatos(string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto);
        List<ReporteIngresosCentralDatosDto> ReporteSalidasCentralDatos(string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto);
    }
}
