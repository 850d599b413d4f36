/*
 * Reads, deletes and inserts rows of the Extras table through a context the caller supplies, and
 * lists stock products flagged as extras. Reads either map the whole Extras set or a code-filtered
 * query onto ExtrasDto through UtilFunciones. Each write opens its own transaction on the caller's
 * context. If any exception is thrown, the write rolls back and returns false. The class keeps no
 * state, so the caller owns the context and its lifetime.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorExtras : IGestorExtras
    {
        public List<ExtrasDto> ObtieneExtraProducto(string pCodigo, EVNETECEntities contexto)
        {
            // Only the exact empty string selects the whole table; a null code is not treated as
            // empty and goes to the filtered branch.
            if (pCodigo == string.Empty)
            {
                // The untyped DbSet is passed straight to the mapper, so every Extras row is
                // converted.
                DbSet listaExtras = contexto.Extras;
                var listaDto = UtilFunciones.TransformarIQueryableADto<ExtrasDto>(listaExtras);
                return listaDto.ToList();
            }
            else
            {
                // Substring match on either code column: code "12" keeps a row with CodProducto
                // "A123" or one with CodProducto2 "12B".
                var listaExtras = contexto.Extras.Where(x => x.CodProducto.Contains(pCodigo) ||
                                                                x.CodProducto2.Contains(pCodigo));
                var listaDto = UtilFunciones.TransformarIQueryableADto<ExtrasDto>(listaExtras);
                return listaDto.ToList();
            }
        }

        public List<StockProducto> ObtieneListaProductoExtra(EVNETECEntities contexto)
        {
            // Keeps only stock products whose Extra flag is true; the query runs when ToList
            // executes.
            return contexto.StockProducto.Where(x => x.Extra.Equals(true)).ToList();
        }

        /// <summary>
        /// Deletes in one transaction every extra whose CodProducto equals the code, and returns
        /// false after rolling back on any error.
        /// </summary>
        public bool BorraExtraProducto(string codigo, EVNETECEntities contexto)
        {
            using (var dbContextTransaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    // Exact match on CodProducto only, so rows holding the code only in
                    // CodProducto2 stay; a code with no rows removes nothing and still returns
                    // true.
                    var lista = contexto.Extras.Where(x => x.CodProducto == codigo).ToList();
                    contexto.Extras.RemoveRange(lista);
                    contexto.SaveChanges();
                    dbContextTransaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    dbContextTransaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Every item is added as a new row and none is updated. Titles and codes are upper-cased
        /// and empty codes become null, so "ab1" is stored as "AB1" and "" as null. A null Titulo
        /// throws inside the try, which rolls back and returns false.
        /// </summary>
        public bool ModificaInsertaExtras(List<Extras> pListaExtra, EVNETECEntities contexto)
        {
            using (var dbContextTransaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    foreach (var list in pListaExtra)
                    {
                        contexto.Extras.Add(new Extras
                        {
                            CodExtra = list.CodExtra,
                            Titulo = list.Titulo.ToUpper(),
                            CodProducto = string.IsNullOrEmpty(list.CodProducto) ? null : list.CodProducto.ToUpper(),
                            CodProducto2 = string.IsNullOrEmpty(list.CodProducto2) ? null : list.CodProducto2.ToUpper(),
                            Grafico = list.Grafico
                        });
                    }
                    // One SaveChanges writes the whole list inside the transaction, so either
                    // every row is committed or none is.
                    contexto.SaveChanges();
                    dbContextTransaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    dbContextTransaction.Rollback();
                    return false;
                }
            }
        }
    }
}
