/*
 * Wraps the extras business layer for product add-ons, reading the connection string once in the
 * constructor and opening a fresh EVNETECEntities context for each call, disposed when the call
 * returns. Lookups, deletion and one save are handed to the business layer. InsertaModificaExtras
 * instead writes directly through the context, adding every given extra in one transaction and
 * reporting the outcome as a string rather than a boolean.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class ExtrasManager
    {
        #region CONSTRUCTOR
        public ExtrasManager()
        {
            _GestorExtras = new GestorExtras();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion
        #region VARIABLES
        private readonly IGestorExtras _GestorExtras;
        private readonly string _CadenaConexion;
        #endregion

        #region PROPIEDADES
        public List<ExtrasDto> ObtieneExtraProducto(string codigo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorExtras.ObtieneExtraProducto(codigo, contexto);
            }
        }

        public List<StockProducto> ObtieneListaProductoExtra()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorExtras.ObtieneListaProductoExtra(contexto);
            }
        }

        /// <summary>
        /// The deletion result comes straight from the business layer; no transaction is opened
        /// here.
        /// </summary>
        public bool BorraExtraProducto(string codigoProd)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorExtras.BorraExtraProducto(codigoProd, contexto);
            }
        }

        public bool ModificaInsertaExtras(List<Extras> pListaExtra, EVNETECEntities contexto)
        {
            using (
                contexto =
                    new EVNETECEntities(_CadenaConexion))
            {
                return _GestorExtras.ModificaInsertaExtras(pListaExtra, contexto);
            }
        }

        /// <summary>
        /// Only adds rows: unlike the portion and drink replacements, existing extras for the
        /// product are not removed first. Returns "OK" after the commit, otherwise the exception
        /// message.
        /// </summary>
        public string InsertaModificaExtras(List<Extras> pListaExtra)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // A non-empty CodProducto or CodProducto2 is stored upper-cased, so "abc"
                        // becomes "ABC", while an empty or null code is stored as null.
                        foreach (var item in pListaExtra)
                        {
                            // A null Titulo throws; every insert in
                            // the batch is then rolled back and the message returned instead of
                            // "OK".
                            contexto.Extras.Add(new Extras
                            {
                                CodExtra = item.CodExtra,
                                Titulo = item.Titulo.ToUpper(),
                                CodProducto = string.IsNullOrEmpty(item.CodProducto) ? null : item.CodProducto.ToUpper(),
                                CodProducto2 = string.IsNullOrEmpty(item.CodProducto2) ? null : item.CodProducto2.ToUpper(),
                                Grafico = item.Grafico
                            });
                        }
                        // Nothing is written before this point, so a failure inside the loop
                        // leaves the database untouched; SaveChanges then sends all added rows
                        // together within the transaction.
                        contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        transaccion.Rollback();
                        var error = ex.Message;
                        return error;
                    }
                }


            }
        }

        #endregion
    }
}
