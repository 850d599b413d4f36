/*
 * Manages the drinks offered with a product. The connection string is read once, and each method
 * opens its own EVNETECEntities context and disposes it on return. Reads and deletion are handed
 * to the drinks business layer. ModificaInsertaSodas replaces a product's drinks itself, deleting
 * the current rows and adding the given ones within one transaction.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using System.Data.Entity;
using System;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class SodasManager
    {
        #region CONSTRUCTOR
        public SodasManager()
        {
            gestorSodas = new GestorSodas();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion

        #region VARIABLES
        private readonly IGestorSodas gestorSodas;
        private readonly string _CadenaConexion;
        #endregion

        #region PROPIEDADES

        public List<SodasDto> ObtieneListaSodasProducto(string codigo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorSodas.ObtieneListaSodasProducto(codigo,contexto);
            }
        }


        public List<SodasDisponibles> ObtieneListaSodasDisponibles(string codigo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorSodas.ObtieneListaSodasDisponibles(codigo, contexto);
            }
        }

        /// <summary>
        /// Deletion is passed to the business layer as is; no transaction is opened here.
        /// </summary>
        public bool BorraSodasProducto(string codigo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorSodas.BorraSodasProducto(codigo, contexto);
            }
        }

        /// <summary>
        /// Returns true after the commit and false on any failure, discarding the exception. An
        /// empty pListaSodas removes every drink of pCodProducto and adds none. New codes are
        /// upper-cased, so "cola1" is stored as "COLA1".
        /// </summary>
        public bool ModificaInsertaSodas(List<Sodas> pListaSodas,string pCodProducto)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                //erase
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Exact match: only the drinks of this product are removed.
                        var listaERaserSodas = contexto.Sodas.Where(x => x.CodProducto == pCodProducto).ToList();
                        // RemoveRange only marks the rows; the deletions and the additions below
                        // are written together at SaveChanges, inside the transaction.
                        contexto.Sodas.RemoveRange(listaERaserSodas);
                        //guardado
                        foreach (var item in pListaSodas)
                        {
                            // Empty or null codes become null so the columns stay unset; a null
                            // Titulo throws here and rolls back the removal as well.
                            contexto.Sodas.Add(new Sodas
                            {
                                CodSodas = item.CodSodas,
                                Titulo = item.Titulo.ToUpper(),
                                CodProducto = string.IsNullOrEmpty(item.CodProducto) ? null : item.CodProducto.ToUpper(),
                                CodProducto2 = string.IsNullOrEmpty(item.CodProducto2) ? null : item.CodProducto2.ToUpper(),
                                Grafico = item.Grafico
                            });
                        }
                        contexto.SaveChanges();
                        transaccion.Commit();
                        return true;
                    }
                    catch (Exception)
                    {
                        // Rollback also undoes the removal, so after false the product keeps its
                        // previous drinks.
                        transaccion.Rollback();
                        return false;
                    }
                }


            }
        }

        #endregion

    }
}
