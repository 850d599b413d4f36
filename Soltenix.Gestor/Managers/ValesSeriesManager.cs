/*
 * Manages ValesSeries records: it lists and filters them through the gestor, and it inserts or
 * updates one series by its reference code inside a transaction. Each call opens its own context
 * on the local connection string. Most methods return null or the exception message on failure.
 * FiltrarValesSeriesVigente has no catch and lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class ValesSeriesManager
    {
        private IGestorValesSeries _GestorValesSeries;
        private string _CadenaConexion;
        public ValesSeriesManager()
        {
            _GestorValesSeries = new GestorValesSeries();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// Returns the gestor's ValesSeriesLista rows, or null if anything throws.
        /// </summary>
        public List<ValesSeriesLista> ObtenerListaValesSeries()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorValesSeries.ObtenerListaValesSeries<ValesSeriesLista>(context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Upserts a series keyed by CodReferencia, setting Fecha and Activo from the arguments.
        /// Returns "OK" after commit, or the exception message after rollback.
        /// </summary>
        public string InsertUpdateTipoValesSeries(string pCodReferencia, DateTime pFecha, bool pActivo)
        {

            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    // SingleOrDefault throws when two series share pCodReferencia, which sends the
                    // call to the catch without saving anything.
                    var item = context.ValesSeries.Where(pv => pv.CodReferencia == pCodReferencia).SingleOrDefault();
                    if (item == null)
                    {
                        {
                            context.ValesSeries.Add(new ValesSeries()
                            {
                                CodReferencia = pCodReferencia,
                                Fecha = pFecha,
                                Activo = pActivo
                            });
                        }
                    }
                    else
                    {
                        item.CodReferencia = pCodReferencia;
                        item.Fecha = pFecha;
                        item.Activo = pActivo;
                    }
                    context.SaveChanges();
                    dbTransaction.Commit();

                    return "OK";
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    dbTransaction.Rollback();
                    dbTransaction.Dispose();
                    return error;
                }
            }
        }

        /// <summary>
        /// Passes the description and the listado flag to the gestor unchanged; returns null on any
        /// exception.
        /// </summary>
        public List<ValesSeriesDto> FiltrarValesSeries<ValesSeriesDto>(string pDescripcion, bool pListado)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorValesSeries.FiltrarValesSeries<ValesSeriesDto>(pDescripcion, pListado, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>
        /// Passes filtroProd to the gestor and returns its ValesLiberadoVigenteDto list; with no
        /// catch, any exception propagates to the caller.
        /// </summary>
        public List<ValesLiberadoVigenteDto> FiltrarValesSeriesVigente<ValesSeValesSeriesListariesDto>(bool filtroProd)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                var result = _GestorValesSeries.FiltrarValesSeriesVigente<ValesLiberadoVigenteDto>(filtroProd,context);
                    return result;
            }

        }
    }
}
