/*
 * Sales reports for a date range through IGestorVentasPorRestaurante. TotalTiposVentasRestaurante
 * takes only the range. The three CxC methods return VentasCuentasPorCobrarDto lists and take a
 * branch. Two of them, ObtieneVentasClientesCxC and ObtieneVentasPersonalCxC, take the same
 * parameters in the same order, pCodSucursal, pFechaDesde, pFechaHasta and pCodCliente;
 * ObtieneVentasConsolidadoCxC takes no client code. Every method opens a fresh EVNETECEntities
 * context on the connection string read at construction and turns any exception into null.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Managers
{
    public class VentasPorRestauranteManager
    {
        private IGestorVentasPorRestaurante _GestorVentasPorRestaurante;

        private readonly string _CadenaConexion;

        public VentasPorRestauranteManager()
        {
            _GestorVentasPorRestaurante = new GestorVentasPorRestaurante();
            // Read once per instance, so every call of this manager uses the same database.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<VentasPorRestauranteDto> TotalTiposVentasRestaurante(DateTime pFechaDesde, DateTime pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The range is passed on as given, with no branch or client filter at this
                    // level.
                    List<VentasPorRestauranteDto> Retorno =     _GestorVentasPorRestaurante.TotalTiposVentasRestaurante(   pFechaDesde,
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

        public List<VentasCuentasPorCobrarDto> ObtieneVentasClientesCxC(    string pCodSucursal, DateTime pFechaDesde, 
                                                                            DateTime pFechaHasta, string pCodCliente)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<VentasCuentasPorCobrarDto> Retorno;
                    // Branch, range and client code go to the gestor in that order. Empty or null
                    // codes are not checked here.
                    Retorno = _GestorVentasPorRestaurante.ObtieneVentasClientesCxC( pCodSucursal, pFechaDesde,
                                                                                     pFechaHasta,pCodCliente, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    // Callers get null for any failure and must test for it before binding the
                    // list.
                    return null;
                }
            }
        }

        public List<VentasCuentasPorCobrarDto> ObtieneVentasPersonalCxC(string pCodSucursal, DateTime pFechaDesde,
                                                                         DateTime pFechaHasta, string pCodCliente)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<VentasCuentasPorCobrarDto> Retorno;
                    // Same inputs and DTO as ObtieneVentasClientesCxC, but a different gestor
                    // query, so the two results are built separately.
                    Retorno = _GestorVentasPorRestaurante.ObtieneVentasPersonalCxC(pCodSucursal, pFechaDesde,
                                                                                    pFechaHasta, pCodCliente, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public List<VentasCuentasPorCobrarDto> ObtieneVentasConsolidadoCxC(string pCodSucursal, DateTime pFechaDesde,
                                                                         DateTime pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<VentasCuentasPorCobrarDto> Retorno;
                    // Like the two CxC calls above, but without a client code.
                    Retorno = _GestorVentasPorRestaurante.ObtieneVentasConsolidadoCxC(pCodSucursal, pFechaDesde,
                                                                                    pFechaHasta, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    // Null here means failure, not an empty consolidation.
                    return null;
                }
            }
        }

    }
}
