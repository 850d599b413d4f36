/*
 * Manages TipoVale records. It lists and filters them, and fetches a code, through the gestor
 * built in the constructor, and it inserts or updates a single row directly inside a transaction.
 * Each method opens and disposes its own context on the local connection string. Each method
 * catches its exceptions and reports failure as a return value, either null or the exception
 * message, rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class TipoValeManager
    {
        private IGestorTipoVale _GestorTipoVale;
        private string _CadenaConexion;
        public TipoValeManager()
        {
            _GestorTipoVale = new GestorTipoVale();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// Passes pDescripcion and pListado to the gestor unchanged; returns null on any exception.
        /// </summary>
        public List<TipoValeDto> FiltrarTipoVales<TipoValeDto>(string pDescripcion, bool pListado)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorTipoVale.FiltrarTipoVales<TipoValeDto>(pDescripcion, pListado, context);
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
        /// Returns the code string the gestor computes, unchanged, or null when the gestor throws.
        /// </summary>
        public string ObtenerCodigoTioVale()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorTipoVale.ObtenerCodigoTipoVale(context);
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
        /// Upserts a TipoVale matched by CodTipoVale and returns "OK" or the exception message.
        /// Because of SingleOrDefault, duplicate codes fail with that message instead of one row
        /// being picked.
        /// </summary>
        public string InsertUpdateTipoVale(string pCodTipoVale, string pDescripcion, bool pActivo)
        {

            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    var item = context.TipoVale.Where(pv => pv.CodTipoVale == pCodTipoVale).SingleOrDefault();
                    if (item == null)
                    {
                        {
                            context.TipoVale.Add(new TipoVale()
                            {
                                CodTipoVale = pCodTipoVale,
                                Descripcion = pDescripcion,
                                Activo = pActivo,

                            });
                        }
                    }
                    else
                    {
                        item.Activo = pActivo;
                        item.Descripcion = pDescripcion;
                        item.CodTipoVale = pCodTipoVale;
                    }
                    // Commit follows SaveChanges, so either both succeed or the catch rolls the
                    // transaction back and returns the message.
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
    }
}
