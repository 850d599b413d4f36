/*
 * Manages stored dollar exchange quotes. It saves a batch of buying rates, one per quote date, and
 * reads back the latest buying rate. Every method except one opens its own context from the
 * connection string read at construction; the overload that takes a context passes it straight to
 * the gestor. Failures become return values: the exception text for the save, and 0 for the read.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Soltenix.Gestor.Managers
{
   public class CotizacionManager
    {
        private readonly IGestorConfig gestorConfig;
        private readonly IGestorCotizacion gestorCotizacion;
        /// <summary>
        /// Read once at construction and reused for every context this class opens.
        /// </summary>
        private readonly string _CadenaConexion;
        public CotizacionManager()
        {
            gestorConfig = new GestorConfig();
            gestorCotizacion = new GestorCotizacion();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Hands the caller's context to the gestor, so the caller owns that context, its lifetime
        /// and any transaction around it.
        /// </summary>
        public bool UpdateCotizacionCompra(List<CotizacionDolar> pListaCotizacion, EVNETECEntities contexto)
        {
            return gestorCotizacion.UpdateCotizacionCompra(pListaCotizacion, contexto);
        }

        /// <summary>
        /// Upsert keyed on FechaCotizacion.
        /// </summary>
        public string UpdateCotizacionCompra(List<CotizacionDolar> pListaCotizacion)
        {
            // Inserts or updates every item inside one transaction with a single SaveChanges, so
            // the batch is saved whole or not at all. An empty list saves nothing and still
            // returns "OK".
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var item in pListaCotizacion)
                        {
                            // The lookup queries the database, not rows added earlier in this
                            // loop, so two items with the same date both become inserts.
                            var cotizacionTemp = db.CotizacionDolar.FirstOrDefault(x => x.FechaCotizacion == item.FechaCotizacion);
                            if (cotizacionTemp != null)
                            {
                                cotizacionTemp.Cerrado = item.Cerrado;
                                cotizacionTemp.Compra = item.Compra;
                                cotizacionTemp.FechaCotizacion = item.FechaCotizacion;
                                cotizacionTemp.CodUsuario = item.CodUsuario;
                                // FechaRegistro always takes the server's local time, on update
                                // and on insert alike; any value in the item is ignored.
                                cotizacionTemp.FechaRegistro = DateTime.Now;
                            }
                            else
                            {
                                db.CotizacionDolar.Add(new CotizacionDolar
                                {
                                    Cerrado = item.Cerrado,
                                    CodUsuario = item.CodUsuario,
                                    Compra = item.Compra,
                                    FechaCotizacion = item.FechaCotizacion,
                                    FechaRegistro = DateTime.Now
                                });
                            }
                        }
                        db.SaveChanges();
                        dbContextTransaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        dbContextTransaction.Rollback();
                        var mensaje = ex.Message;
                        return mensaje;
                    }
                }
            }
        }
        /// <summary>
        /// Returns 0 on any exception, so a 0 result cannot be told apart from a stored rate of 0.
        /// </summary>
        public decimal ObtieneUltimaCotizacionCompra()
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return gestorCotizacion.ObtieneUltimaCotizacionCompra(db);
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return 0;
                }
            }
        }
    }
}
