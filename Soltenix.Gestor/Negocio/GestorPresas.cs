/*
 * Reads, removes and adds the pieces (Presas) linked to products, and lists available pieces.
 * Reads filter by a substring of the code, or return everything when the code is empty. The delete
 * matches CodProducto exactly, and the insert upper-cases text and stores empty product codes as
 * null. Each write runs in its own transaction and reports success as a bool. The insert only adds
 * rows, so replacing a product's pieces needs BorraPresasProducto to run first.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPresas : IGestorPresas
    {

        /// <summary>
        /// An empty code returns every piece. Otherwise Contains matches partial codes in either
        /// product column, so "A1" matches "A12" and "BA1".
        /// </summary>
        public List<PresasDto> ObtienePresaProducto(string codigo, EVNETECEntities contexto)
        {
            if (codigo == string.Empty)
            {
                var presas = contexto.Presas;
                var presasDto = UtilFunciones.TransformarIQueryableADto<PresasDto>(presas);
                return presasDto.ToList();
            }
            else
            {
                var presas = contexto.Presas.Where(x => x.CodProducto.Contains(codigo) || x.CodProducto2.Contains(codigo));
                var presasDto = UtilFunciones.TransformarIQueryableADto<PresasDto>(presas);
                return presasDto.ToList();
            }
        }



        /// <summary>
        /// Uses the same empty-code rule, but the substring filter applies to CodPresas rather than
        /// to product codes.
        /// </summary>
        public List<PresasDisponibles> ObtieneListaPresasDisponibles(string codigo, EVNETECEntities contexto)
        {
            if (codigo == string.Empty)
            {
                return contexto.PresasDisponibles.ToList();
            }
            else
            {
                var listaPresasDisponibles = contexto.PresasDisponibles.Where(x => x.CodPresas.Contains(codigo)).ToList();
                return listaPresasDisponibles;
            }
        }

        /// <summary>
        /// Removes the pieces of the product whose CodProducto equals the code; CodProducto2 is
        /// not checked.
        /// </summary>
        public bool BorraPresasProducto(string codigo, EVNETECEntities contexto)
        {
            using (var trans = contexto.Database.BeginTransaction())
            {
                try
                {
                    // Only rows whose CodProducto equals the code are matched.
                    var elements = contexto.Presas.Where(x => x.CodProducto == codigo).ToList();
                    // When nothing matches, the empty removal still saves and commits, and the
                    // method returns true.
                    contexto.Presas.RemoveRange(elements);
                    contexto.SaveChanges();
                    trans.Commit();
                    return (true);
                }
                catch (Exception)
                {
                    // Any failure while loading, removing or saving undoes the transaction and is
                    // reported only as false.
                    trans.Rollback();
                    return (false);
                }
            }
        }


        /// <summary>
        /// Adds every entry as a new row and never updates or removes existing pieces. A null
        /// Titulo makes ToUpper throw, which rolls back and returns false.
        /// </summary>
        public bool ModificaInsertaPresas(List<Presas> pListaPresas, EVNETECEntities contexto)
        {
            using (var trans = contexto.Database.BeginTransaction())
            {
                try
                {
                    foreach (var presaBd in pListaPresas)
                    {
                        {
                            contexto.Presas.Add(new Presas()
                            {
                                CodPresas = presaBd.CodPresas,                              
                                Titulo = presaBd.Titulo.ToUpper(),
                                CodProducto =  string.IsNullOrEmpty(presaBd.CodProducto) ? null : presaBd.CodProducto.ToUpper(),
                                CodProducto2 =  string.IsNullOrEmpty(presaBd.CodProducto2) ? null : presaBd.CodProducto2.ToUpper(),
                                Grafico = presaBd.Grafico,                               
                            });
                        }
                    }
                    // All rows are saved in one SaveChanges, so a single bad entry rolls back the
                    // whole list.
                    contexto.SaveChanges();
                    trans.Commit();

                    return true;
                }
                catch (Exception)
                {
                    trans.Rollback();
                    return false;
                }
            }
        }
    }
}
