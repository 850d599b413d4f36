/*
 * Reads and saves AdicionDisponibles records, opening and disposing a new EVNETECEntities context
 * for every call on the connection string from ConexionBDCOI. Reading is handed to IGestorAdicion.
 * Saving is done here: each incoming item is matched by CodAdicion, then updated or added, and the
 * whole list is written by one SaveChanges inside a database transaction, so a failure leaves none
 * of it stored.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class AdicionManager
    {
        private readonly IGestorAdicion _GestorAdicion;
        private readonly string _CadenaConexion;

        public AdicionManager()
        {
            _GestorAdicion = new GestorAdicion();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<AdicionDisponibleLista> ObtieneAdicion()
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                // The context is disposed as soon as this returns, so the gestor's List result
                // must already be filled when it comes back.
                return _GestorAdicion.ObtieneAdicion(entity);
            }
        }

        /// <summary>
        /// Adds each new item and updates each existing one, and returns "OK" on success. On any failure it
        /// returns the exception message instead, so callers must compare against "OK".
        /// </summary>
        public string InsertaModificaAdicion(List<AdicionDisponibles> pListaAdicion)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                using (var ctxTransaction = entity.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var item in pListaAdicion)
                        {
                           
                                        // A LINQ query on the DbSet goes to the database and does
                                        // not see entities added earlier in this loop, so a list
                                        // that repeats a new CodAdicion adds it more than once.
                                        var existente = entity.AdicionDisponibles.FirstOrDefault(x => x.CodAdicion == item.CodAdicion);
                                        if (existente != null)
                                        {
                                            // The tracked entity is changed in memory only and
                                            // written later by SaveChanges. A null Nombre throws
                                            // here and ends in the rollback path.
                                            existente.Nombre = item.Nombre.ToUpper();
                                            existente.Activo = item.Activo;
                                        }
                                        else
                                        {
                                        entity.AdicionDisponibles.Add(new AdicionDisponibles()
                                        {
                                            CodAdicion = item.CodAdicion,
                                            Nombre = item.Nombre.ToUpper(),
                                            Activo = item.Activo
                                        });
                                        }
                                     
                        }

                        // An empty list reaches this point with nothing pending and still commits
                        // and returns OK.
                        entity.SaveChanges();

                        ctxTransaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        // Rollback discards whatever SaveChanges wrote. A null pListaAdicion also
                        // lands here, because the foreach throws on it.
                        ctxTransaction.Rollback();
                       String msg= ex.Message;
                        return msg;
                    }
                }
            }
        }
    }
}
