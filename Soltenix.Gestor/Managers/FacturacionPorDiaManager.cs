/*
 * Invoicing reports for a date range. Each public method opens its own EVNETECEntities context on
 * the connection string read at construction. It passes the range, and the branch or month where
 * the method takes them, to IGestorFacturacionPorDia together with that context, and returns the
 * gestor's list. Calls share only the gestor and the connection string, so they can be made in any
 * order. Any exception inside a call is caught and comes back as null.
 */
using Soltenix.Comun.Utils;
using System;
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class FacturacionPorDiaManager
    {
        /// <summary>
        /// Built once in the constructor. Every report goes through this gestor, which gets the
        /// open context as its last argument.
        /// </summary>
        private IGestorFacturacionPorDia _GestorFacturacionPorDia;

        private readonly string _CadenaConexion;

        public FacturacionPorDiaManager() {
            _GestorFacturacionPorDia = new GestorFacturacionPorDia();
            // Read once per instance, so a changed connection setting reaches only managers
            // created afterwards.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<FacturacionPorDiaDto> ObtenerFacturacionPorDia(DateTime pFechaDesde, DateTime pFechaHasta)
        {
            // A fresh context for each call, disposed when the method returns, so no context or
            // cached entity is shared between reports.
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<FacturacionPorDiaDto> Retorno = _GestorFacturacionPorDia.ObtenerFacturacionPorDia(pFechaDesde,pFechaHasta, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    // The caller gets null, not the exception, for any failure in the connection
                    // or the query, so callers must test for null before using the list.
                    return null;
                }
            }
        }

        public List<FacturacionPorDiaFechasDto> ObtenerFacturacionPorDiaFechas(DateTime pFechaDesde, DateTime pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same range as ObtenerFacturacionPorDia, but a different DTO, so the two are
                    // separate queries in separate contexts.
                    List<FacturacionPorDiaFechasDto> Retorno = _GestorFacturacionPorDia.ObtenerFacturacionPorDiaFechas(pFechaDesde, pFechaHasta, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public List<ReporteVentasPorMesDto> ReporteVentasPorMes(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, string pMes)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // pCodSucursal and pMes are passed on untouched with the range. Any filtering
                    // by them happens in the gestor, not here.
                    List<ReporteVentasPorMesDto> Retorno = _GestorFacturacionPorDia.ReporteVentasPorMes(pFechaDesde, pFechaHasta, pCodSucursal, pMes, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public List<DavinciDto> ReporteExportarDavinci(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Takes the range and branch but no month. The list is returned as the gestor
                    // builds it.
                    List<DavinciDto> Retorno = _GestorFacturacionPorDia.ReporteExportarDavinci(pFechaDesde, pFechaHasta, pCodSucursal, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public List<GerenciaDeOperacionesDto> ReporteGerenciaDeOperaciones(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same shape as ReporteExportarDavinci: range plus branch, one context, null
                    // on any exception.
                    List<GerenciaDeOperacionesDto> Retorno = _GestorFacturacionPorDia.ReporteGerenciaDeOperaciones(pFechaDesde, pFechaHasta, pCodSucursal, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public List<TotalDeclaradoDto> ReporteTotalDeclarado(DateTime pFechaDesde, DateTime pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Takes only the range, with no branch filter at this level.
                    List<TotalDeclaradoDto> Retorno = _GestorFacturacionPorDia.ReporteTotalDeclarado(pFechaDesde, pFechaHasta, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

    }
}
