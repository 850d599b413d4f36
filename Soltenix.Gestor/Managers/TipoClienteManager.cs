/*
 * Wraps the customer-type gestor for filtering and for producing a code, and inserts or updates
 * TipoCliente rows itself inside a transaction. Each method uses its own context built from the
 * connection string read in the constructor; reads return null on failure and the upsert returns
 * "OK" or the error message.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class TipoClienteManager
    {
        private readonly IGestorTipoCliente gestorTipoCliente;
        private readonly string _CadenaConexion;

        public TipoClienteManager()
        {
            gestorTipoCliente = new GestorTipoCliente();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        /// <summary>
        /// TipoClienteDto is a type parameter hiding any class of that name; the caller chooses the
        /// element type. Null on any exception.
        /// </summary>
        public List<TipoClienteDto> FiltrarTipoCliente<TipoClienteDto>(String pDatosBusqueda, bool pTipoBusqueda)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return gestorTipoCliente.FiltrarTipoCliente<TipoClienteDto>(pDatosBusqueda, pTipoBusqueda, bd);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's code text unchanged, without the padding SucursalesManager applies,
        /// or null on failure.
        /// </summary>
        public string ObtenerCodigoTipoCliente()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return gestorTipoCliente.ObtieneCodigoTipoCliente(bd);

                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Keys on pCodigo: an existing row gets the new description and active flag, otherwise a
        /// new row is added. SingleOrDefault throwing on duplicate codes, or a failed save, rolls
        /// back and returns the message.
        /// </summary>
        public string InsertUpdateTipoCliente(string pCodigo, string pDescripcion, bool pActivo)
        {
            using (var bd = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = bd.Database.BeginTransaction())
                {
                    try
                    {
                        var tipoCliente =
                            bd.TipoCliente.Where(pv => pv.CodTipoCliente == pCodigo)
                                .SingleOrDefault();

                        if (tipoCliente == null)
                        {
                            bd.TipoCliente.Add(new TipoCliente
                            {
                                CodTipoCliente = pCodigo,
                                Descripcion = pDescripcion,
                                Activo = pActivo
                            });
                        }
                        else
                        {
                            tipoCliente.Activo = pActivo;
                            tipoCliente.Descripcion = pDescripcion;
                            tipoCliente.CodTipoCliente = pCodigo;
                        }
                        
                        // A single SaveChanges followed by Commit; without the commit, disposing
                        // the transaction at the end of the using block would roll the change
                        // back.
                        bd.SaveChanges();

                        dbContextTransaction.Commit();

                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;

                        dbContextTransaction.Rollback();

                        dbContextTransaction.Dispose();

                        return error;
                    }
                }
            }
        }
    }
}
