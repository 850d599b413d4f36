/*
 * Handles the Sodas table the same way GestorExtras handles Extras: reads filtered by product
 * code, deletes by code and transactional bulk inserts. It also lists SodasDisponibles filtered by
 * code, and returns active ProductosNroSodas rows joined to stock as a DataTable. Each write opens
 * its own transaction on the caller's context, rolls back on any exception and returns false
 * instead of throwing. No state is shared between calls.
 */
using System;
using Soltenix.Poco.Entity_Manager;
using System.Data.Entity;
using Soltenix.Gestor.Interfaces;
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using System.Linq;
using System.Data;

namespace Soltenix.Gestor.Negocio
{
    public class GestorSodas : IGestorSodas
    {
        public List<SodasDto> ObtieneListaSodasProducto(string codigo, EVNETECEntities contexto)
        {
            // Only the exact empty string returns every row; a null code takes the filtered
            // branch.
            if (codigo == string.Empty)
            {
                DbSet listaSodas = contexto.Sodas;
                var listaDto = UtilFunciones.TransformarIQueryableADto<SodasDto>(listaSodas);
                return listaDto.ToList();
            }
            else
            {
                // Matches the code as a substring of either product column, so "7" keeps
                // CodProducto "P07" or CodProducto2 "7X".
                var listaSodas = contexto.Sodas.Where(x => x.CodProducto.Contains(codigo) ||
                                                                x.CodProducto2.Contains(codigo));
                var listaDto = UtilFunciones.TransformarIQueryableADto<SodasDto>(listaSodas);
                return listaDto.ToList();
            }
        }

        public List<SodasDisponibles> ObtieneListaSodasDisponibles(string codigo, EVNETECEntities contexto)
        {
            // An empty code returns the whole set; otherwise Codigo must contain the code as a
            // substring.
            if (codigo == string.Empty)
                return contexto.SodasDisponibles.ToList();
            else
                return contexto.SodasDisponibles.Where(x => x.Codigo.Contains(codigo)).ToList();
        }

        /// <summary>
        /// Deletes inside one transaction every drink row whose CodProducto equals the code.
        /// CodProducto2 is not checked. Returns false and rolls back if any step throws.
        /// </summary>
        public bool BorraSodasProducto(string codigo, EVNETECEntities contexto)
        {
            using (var dbContextTransaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    // A code matching no rows deletes nothing but still commits and returns true.
                    var lista = contexto.Sodas.Where(x => x.CodProducto == codigo).ToList();
                    contexto.Sodas.RemoveRange(lista);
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
        /// Every item is inserted as a new row and none is updated. Titulo and the codes are
        /// upper-cased, and empty codes become null. A null Titulo throws inside the try, which
        /// rolls back and returns false.
        /// </summary>
        public bool ModificaInsertaSodas(List<Sodas> pListaSodas, EVNETECEntities contexto)
        {
            using (var dbContextTransaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    foreach (var list in pListaSodas)
                    {
                        contexto.Sodas.Add(new Sodas
                        {
                            CodSodas = list.CodSodas,
                            Titulo = list.Titulo.ToUpper(),
                            CodProducto = string.IsNullOrEmpty(list.CodProducto) ? null : list.CodProducto.ToUpper(),
                            CodProducto2 = string.IsNullOrEmpty(list.CodProducto2) ? null : list.CodProducto2.ToUpper(),
                            Grafico = list.Grafico
                        });
                    }
                    // A single SaveChanges inside the transaction stores either the whole list or
                    // nothing.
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

        public DataTable ObtenerProductosNumeroSodas(EVNETECEntities contexto)
        {
            // An inner join on CodProducto drops products with no stock row. A product with
            // several stock rows appears once per stock row. The Activo filter runs in the
            // database before ToList.
            var listaSodas = contexto.ProductosNroSodas.Join(contexto.StockProducto,
                                                        p => p.CodProducto,
                                                        s => s.CodProducto,
                                                        (p, s) => new { p, s }
                                                        ).Where(h => h.p.Activo == true)
                                        .Select(h => new
                                        {
                                            h.p.CodProducto,
                                            h.s.Articulo, h.p.NroSodas, h.p.Activo
                                        }).ToList();


            // The anonymous rows with CodProducto, Articulo, NroSodas and Activo are passed to
            // UtilFunciones.ConvertirListaDataTable to build the returned table.
            var tabla = UtilFunciones.ConvertirListaDataTable(listaSodas);
            return tabla;
        }


    }
}
