/*
 * Serves configuration values, units, LeyendaRenta entries, the server date and the latest dollar
 * rate. Each call opens and disposes its own context on the local connection string. Reads go
 * through three gestors built in the constructor, while the two writes, to Config and
 * LeyendaRenta, edit entities directly inside a transaction. Several read methods have no catch
 * and let their exceptions reach the caller. The writes and ObtieneUltimaCotizacionDolar turn
 * failures into return values instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class ConfiguracionManager
    {
        /// <summary>
        /// One readonly gestor per data area, each created once per manager instance.
        /// </summary>
        private readonly IGestorConfig _GestorConfig;
        private readonly IGestorUnidad _GestorUnidad;
        private readonly IGestorLeyendaRenta _GestorLeyendaRenta;
        private readonly string _CadenaConexion;
        public ConfiguracionManager()
        {
            _GestorConfig = new GestorConfig();
            _GestorUnidad = new GestorUnidad();
            _GestorLeyendaRenta = new GestorLeyendaRenta();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// Has no try/catch, so an exception from the gestor or the context propagates to the
        /// caller, as in the next two methods.
        /// </summary>
        public List<Config> ObtieneConfiguracion(string variable)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                var result = _GestorConfig.ObtieneConfiguracion(variable, context);
                return result;
            }
        }
        public string ObtieneValorConfig(string pVariable)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                var result = _GestorConfig.ObtieneValorConfig(pVariable, context);
                return result;
            }
        }

        public string ObtieneNombreServidor(string pCodSucrsal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                var result = _GestorConfig.ObtieneNombreServidor(pCodSucrsal, context);
                return result;
            }
        }

        /// <summary>
        /// Upserts a Config row matched by Variable, replacing Tipo and Valor when the row exists.
        /// Returns true once committed, and false after any exception, which also rolls the
        /// transaction back.
        /// </summary>
        public bool ModificaInsertaValorConfig(string pVariable, string pValor, string pTipo)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    // FirstOrDefault tolerates duplicate Variable rows, so only one of them is
                    // updated.
                    var configuracion = context.Config.FirstOrDefault(p => p.Variable.Equals(pVariable));
                    if (configuracion == null)
                    {
                        context.Config.Add(new Config
                        {
                            Variable = pVariable,
                            Valor = pValor,
                            Tipo = pTipo
                        });
                    }
                    else
                    {
                        configuracion.Tipo = pTipo;
                        configuracion.Valor = pValor;
                    }
                    context.SaveChanges();
                    dbTransaction.Commit();

                    return true;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    dbTransaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Fetches every unit through FiltrarUnidad with an empty description and listado true.
        /// With pActivo true, only rows whose Activo is true are kept; with false, all rows are
        /// returned, active or not.
        /// </summary>
        public List<UnidadesDto> ObtieneUnidades(bool pActivo)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                return pActivo
                    ? _GestorUnidad.FiltrarUnidad<UnidadesDto>(string.Empty, true, context).Where(x => x.Activo == true).ToList()
                    : _GestorUnidad.FiltrarUnidad<UnidadesDto>(string.Empty, true, context).ToList();
            }
        }

        /// <summary>
        /// Follows the same rule as ObtieneUnidades: pActivo true keeps only Activo rows, while
        /// false returns the gestor's list directly, without a ToList copy.
        /// </summary>
        public List<LeyendaRentaDto> ObtieneLeyendas(bool pActivo)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                return pActivo ? _GestorLeyendaRenta.ObtieneLeyendaRenta(context).Where(x => x.Activo == true).ToList() : _GestorLeyendaRenta.ObtieneLeyendaRenta(context);
            }
        }

        /// <summary>
        /// Upserts a LeyendaRenta row keyed by CodLeyenda and returns "OK" after commit, or the
        /// exception message after rollback.
        /// </summary>
        public string InsertarLeyenda(string pCodigo, string pLeyenda, bool pActivo)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    var leyenda = context.LeyendaRenta.Where(l => l.CodLeyenda == pCodigo).FirstOrDefault();
                    if (leyenda == null)
                    {
                        context.LeyendaRenta.Add(new LeyendaRenta()
                        {
                            CodLeyenda = pCodigo,
                            Leyenda = pLeyenda,
                            Activo = pActivo
                        });
                    }
                    else
                    {
                        leyenda.CodLeyenda = pCodigo;
                        leyenda.Leyenda = pLeyenda;
                        leyenda.Activo = pActivo;
                    }
                    context.SaveChanges();
                    dbTransaction.Commit();

                    return "OK";
                }
                catch (Exception ex)
                {
                    dbTransaction.Rollback();
                    var error = ex.Message;
                    return error;
                }
            }
        }

        /// <summary>
        /// Has no catch, so a failure while reading the server date propagates to the caller.
        /// </summary>
        public DateTime FechaServidor()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                var result = _GestorConfig.FechaServidor(context);
                return result;
            }
        }

        /// <summary>
        /// Any exception yields 0 instead of an error, so callers receive 0 whenever the lookup
        /// fails.
        /// </summary>
        public decimal ObtieneUltimaCotizacionDolar()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorConfig.ObtieneUltimaCotizacionDolar(context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return 0;
                }
            }
        }
    }
}
