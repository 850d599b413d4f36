/*
 * Product sales reports over a date range, given as strings. ObtieneProductosVendidosTodasSuc
 * takes no branch and returns a DataTable. ObtieneProductosVendidosGrupo adds a branch and returns
 * a typed list. Both open a new EVNETECEntities context per call and pass it to
 * IGestorReporteProductos. Any exception comes back as null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class ReporteProductosManager
    {
        private IGestorReporteProductos _GestorReporteProductos;

        private readonly string _CadenaConexion;

        public ReporteProductosManager()
        {
            _GestorReporteProductos = new GestorReporteProductos();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// The dates arrive as strings and are passed on without parsing. Their format must be what
        /// the gestor's query expects.
        /// </summary>
        public DataTable ObtieneProductosVendidosTodasSuc(string pCodProductoPadre, string pFechaDesde, string pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returned as the gestor builds it. Its columns are defined there, not here.
                    DataTable Retorno = _GestorReporteProductos.ObtieneProductosVendidosTodasSuc(pCodProductoPadre, pFechaDesde, pFechaHasta, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;
                    // Null, not an empty table, signals failure.
                    return null;
                }
            }
        }

        public List<ProductosVendidosGrupoDto> ObtieneProductosVendidosGrupo(string pCodProductoPadre, string pCodSucursal,
                                                                              string pFechaDesde, string pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same product and date inputs as ObtieneProductosVendidosTodasSuc, plus
                    // pCodSucursal.
                    List<ProductosVendidosGrupoDto> Retorno = _GestorReporteProductos.ObtieneProductosVendidosGrupo(pCodProductoPadre, 
                                                                                                    pCodSucursal, pFechaDesde, 
                                                                                                    pFechaHasta, db);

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
