/*
 * Manages the portions offered with a product. The connection string is read once, and each public
 * method opens and disposes its own EVNETECEntities context. Reads, deletion and one save go to
 * the portions business layer. InsertaModificaPresas replaces a product's portions directly: it
 * deletes the current ones and adds the given list inside one transaction, so either both steps
 * take effect or neither does. That method reports success as "OK" and failure as the exception
 * message.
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
    public class PresasManager
    {
        #region CONSTRUCTOR
        public PresasManager()
        {
            _GestorPresas = new GestorPresas();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion

        #region VARIABLES
        private readonly IGestorPresas _GestorPresas;
        private readonly string _CadenaConexion;
        #endregion

        #region PROPIEDADES

        public List<PresasDto> ObtienePresasProducto(string codigo)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPresas.ObtienePresaProducto(codigo,_Contexto);
            }
        }


        public List<PresasDisponibles> ObtieneListaPresasDisponibles(string codigo)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPresas.ObtieneListaPresasDisponibles(codigo, _Contexto);
            }
        }

        public bool BorraPresasProducto(string codigo)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPresas.BorraPresasProducto(codigo, _Contexto);
            }
        }

        /// <summary>
        /// Passes the save to the business layer without opening a transaction here.
        /// </summary>
        public bool ModificaInsertaPresas(List<Presas> pListaPresas)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPresas.ModificaInsertaPresas(pListaPresas, _Contexto);
            }
        }

        /// <summary>
        /// pCodProducto chooses which rows are deleted, while each new row takes its codes from its
        /// own item. Items carrying another product's code are therefore added without removing
        /// that product's old rows.
        /// </summary>
        public string InsertaModificaPresas(List<Presas> pListaPresas,string pCodProducto)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                //erase
                using (var transaccion = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Only portions whose code equals pCodProducto exactly are removed.
                        var listaERaserPresas = _Contexto.Presas.Where(x=>x.CodProducto == pCodProducto).ToList();
                        // RemoveRange only marks the rows. The deletes and the inserts below reach
                        // the database together at SaveChanges, inside the open transaction.
                        _Contexto.Presas.RemoveRange(listaERaserPresas);
                        //guardado
                        foreach (var item in pListaPresas)
                        {
                            
                            // Titulo must not be null, since ToUpper on null throws and the whole
                            // replacement is rolled back; null codes are stored as null.
                            _Contexto.Presas.Add(new Presas
                            {
                                CodPresas = item.CodPresas,
                                Titulo = item.Titulo.ToUpper(),
                                CodProducto = string.IsNullOrEmpty(item.CodProducto) ? null : item.CodProducto.ToUpper(),
                                CodProducto2 = string.IsNullOrEmpty(item.CodProducto2) ? null:item.CodProducto2.ToUpper(),
                                Grafico = item.Grafico
                            });
                        }
                        _Contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        // Rolling back restores the removed portions, so a failed replacement
                        // leaves the product's previous list in place; the caller gets the
                        // exception text instead of "OK".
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
