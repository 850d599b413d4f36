/*
 * Forwards insumo report queries to a business object created once in the constructor, opening a
 * new EVNETECEntities context on a stored connection string for each call. HourlyInsumos converts
 * its DTO list to a DataTable, while the other three return their lists as they come. All four
 * return null when anything inside their try fails.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Managers
{
    public class ReportesInsumosManager
    {
        /// <summary>
        /// Created once and reused; every call passes it the context to use.
        /// </summary>
        IGestorReporteInsumos _GestorReporteInsumos;
        string _CadenaConexion;

        public ReportesInsumosManager()
        {
            _GestorReporteInsumos = new GestorReporteInsumos();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
         
        /// <summary>
        /// pFecha, pCodSucursal, pMinutos and pCodInsumo are forwarded in that order without
        /// validation; the rows become a DataTable with HourlyInsumosDto's columns.
        /// </summary>
        public DataTable HourlyInsumos(DateTime pFecha, string pCodSucursal, int pMinutos, string pCodInsumo)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<HourlyInsumosDto> lista = _GestorReporteInsumos.HourlyInsumos(pFecha, pCodSucursal, pMinutos, pCodInsumo, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<HourlyInsumosDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Consumption between pFechaDesde and pFechaHasta for one branch, returned as a list; it
        /// is null on failure, so callers must test it before iterating.
        /// </summary>
        public List<ConsumoItemsDto> ObtenerConsumoItemsInventario(DateTime pFechaDesde, DateTime pFechaHasta,string pCodSucursal)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ConsumoItemsDto> lista = _GestorReporteInsumos.ObtenerConsumoItemsInventario(pFechaDesde, pFechaHasta, pCodSucursal,bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes an item and a plantilla code but no branch, and does no comparison itself: the
        /// rows come back ready from the business object.
        /// </summary>
        public List<ConsumoVsRecetaDto> ObtieneConsumoVsReceta(DateTime pFechaDesde, DateTime pFechaHasta, string pCodInsumo, string pCodPlantilla)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ConsumoVsRecetaDto> lista = _GestorReporteInsumos.ObtieneConsumoVsReceta(pFechaDesde, pFechaHasta, pCodInsumo, pCodPlantilla,bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes no filters; only the context is passed, so the list comes wholly from the business
        /// object's own query.
        /// </summary>
        public List<InsumosParaConsumoVsRecetaDto> InsumosParaConsumoVsReceta()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<InsumosParaConsumoVsRecetaDto> lista = _GestorReporteInsumos.InsumosParaConsumoVsReceta(bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }
    }
}
