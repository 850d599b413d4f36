/*
 * Manages daily stock counts, which are grouped by template and branch, on top of the gestor
 * objects and an Entity Framework context. Each public method opens its own context from the
 * stored connection string and hands it to a gestor call. Any exception is caught, and the method
 * returns a fallback value instead: null, false, true, 0, the current time or the error text.
 * Query methods return gestor results either directly or converted to a DataTable. The write
 * methods wrap their work in a database transaction. InsertUpdateExistenciaDiaria is meant to be
 * called twice per template, branch and day: once to register the count and once to confirm it and
 * overwrite current stock.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class ExistenciaDiariaManager
    {
        /// <summary>
        /// Holds the query logic for counts and templates; every method except
        /// ObtenerFechaMaximoCajero delegates to it.
        /// </summary>
        private IGestorExistenciaDiaria _GestorExistenciaDiaria;
        /// <summary>
        /// Used only by ObtenerFechaMaximoCajero.
        /// </summary>
        private IGestorCajero _GestorCajero;
        /// <summary>
        /// Read once in the constructor and reused to open a fresh context in every method.
        /// </summary>
        private string _CadenaConexion;

        /// <summary>
        /// Builds the concrete gestores directly, so there is no injection point; one instance can
        /// serve many calls because no context is kept between them.
        /// </summary>
        public ExistenciaDiariaManager()
        {
            _GestorExistenciaDiaria = new GestorExistenciaDiaria();
            _GestorCajero = new GestorCajero();
            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();            
        }

        /// <summary>
        /// Returns the gestor's table unchanged, or null if the query throws.
        /// </summary>
        public DataTable PlantillasConfirmadas()
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable tabla = this._GestorExistenciaDiaria.PlantillasConfirmadas(_context);
                    return tabla;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Adds all rows in one call and saves them with a single SaveChanges inside a transaction,
        /// so the batch is stored whole or not at all.
        /// </summary>
        public bool InsertUpdateConteoPlantilla(List<ConteoPlantilla> pConteoPlantillas)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _context.Database.BeginTransaction())
                {
                    try
                    {
                        // Rows are inserted as given, with no check for an existing count of the
                        // same template, branch and day.
                        _context.ConteoPlantilla.AddRange(pConteoPlantillas);
                        _context.SaveChanges();
                        dbContextTransaction.Commit();
                        return true;
                        
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        // Rolls back and reports false, so a partial batch is never committed.
                        dbContextTransaction.Rollback();
                        return false;
                    }
                }
            }            
        }

        /// <summary>
        /// Converts the gestor's DTO list into a DataTable; the columns come from
        /// InsumosSinConfirmarDto through UtilFunciones.ConvertirListaDataTable.
        /// </summary>
        public DataTable InsumosSinConfirmar(DateTime pFecha)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<InsumosSinConfirmarDto> lista = this._GestorExistenciaDiaria.InsumosSinConfirmar(pFecha, _context);
                    DataTable tabla = UtilFunciones.ConvertirListaDataTable(lista);
                    return tabla;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same DTO type as InsumosSinConfirmar, so both tables come out with the same
        /// column layout.
        /// </summary>
        public DataTable PlanillasAConfirmar(DateTime pFecha)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<InsumosSinConfirmarDto> lista = this._GestorExistenciaDiaria.PlanillasAConfirmar(pFecha, _context);
                    DataTable tabla = UtilFunciones.ConvertirListaDataTable(lista);
                    return tabla;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Passes the date range and item code straight through and returns the list as is, or null
        /// on any exception.
        /// </summary>
        public List<ReporteDiferenciaConteoDto> ReporteDiferenciaConteo(DateTime pFechaIni, DateTime pFechaFin, string pCodInsumo)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ReporteDiferenciaConteoDto> lista = this._GestorExistenciaDiaria.ReporteDiferenciaConteo(pFechaIni,pFechaFin,pCodInsumo, _context);                    
                    return lista;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Verificar que la plantilla que se quiere confirmar no se haya confirmado antes por otro usuario
        /// </summary>
        /// <param name="pCodPlantilla"></param>
        /// <returns>Fecha del conteo</returns>
        public string VerificaPlantillaConfirmada(string pCodPlantilla, string pCodSucursal)
        {
            // Whatever string the gestor returns is passed back unchanged; null is returned only
            // when the call throws.
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string fechaConteo = this._GestorExistenciaDiaria.VerificaPlantillaConfirmada(pCodPlantilla, pCodSucursal, _context);
                    return fechaConteo;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// On any exception this returns true, so a caller that blocks an already confirmed item
        /// also blocks it when the check itself fails.
        /// </summary>
        public Boolean VerificaInsumoConfirmadoParaConteo(string pCodInsumo, string pCodSucursal, string pCodPlantilla)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    bool existe = this._GestorExistenciaDiaria.VerificaInsumoConfirmadoParaConteo(pCodInsumo, pCodSucursal, pCodPlantilla, _context);
                    return existe;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns null on exception; callers need to tell that apart from an empty list.
        /// </summary>
        public List<PlantillaExistenciaDiariaDto> PlantillaExistenciaDiariaSinConfirmar(string pCodPlantilla, string pCodSucursal)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<PlantillaExistenciaDiariaDto> lista = this._GestorExistenciaDiaria.PlantillaExistenciaDiariaSinConfirmar(pCodPlantilla, pCodSucursal, _context);
                    return lista;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes only the template code, with no branch filter, unlike the surrounding template
        /// queries.
        /// </summary>
        public List<PlantillaStockInsumosDto> PlantillaStockInsumos(string pCodPlantilla)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<PlantillaStockInsumosDto> lista = this._GestorExistenciaDiaria.PlantillaStockInsumos(pCodPlantilla, _context);
                    return lista;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// The date, item and branch are forwarded to the gestor as they are; null signals a failed
        /// query.
        /// </summary>
        public List<PlantillaExistenciaDiariaRepetidaDto> ExistenciasRepetidasInsumos(string pCodInsumo, string pCodSucursal, DateTime pFecha)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<PlantillaExistenciaDiariaRepetidaDto> lista = this._GestorExistenciaDiaria.ExistenciasRepetidasInsumos(pCodInsumo, pCodSucursal, pFecha, _context);
                    return lista;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns 0 on exception, which cannot be told apart from a genuine initial quantity of
        /// zero.
        /// </summary>
        public decimal ObtenerCantidadInicialExistenciaInsumo(string pCodInsumo, string pCodSucursal)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    decimal cantInicial = this._GestorExistenciaDiaria.ObtenerCantidadInicialExistenciaInsumo(pCodInsumo,pCodSucursal,_context);
                    return cantInicial;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return 0;
                }
            }
        }

        /// <summary>
        /// Runs seven separate gestor queries on one context and packs the results into a one-row
        /// DataTable; if any query throws, null is returned instead of a partial row.
        /// </summary>
        public DataTable obtieneExistenciasConteoITSRCV(string pCodInsumo, string pCodSucursal)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    decimal cantInicial = this._GestorExistenciaDiaria.ObtenerCantidadInicialExistenciaInsumo(pCodInsumo, pCodSucursal, _context);
                    decimal cantIngreso = this._GestorExistenciaDiaria.ObtenerCantidadIngresoExistenciaInsumo(pCodInsumo, pCodSucursal, _context);
                    // The transfer total is stored in CantTraspaso.
                    decimal cantTransferencia = this._GestorExistenciaDiaria.ObtenerCantidadTransferenciaExistenciaInsumo(pCodInsumo, pCodSucursal, _context);
                    // The outgoing total is stored in CantDesperdiciada, so the column names of
                    // the table differ from the gestor method names.
                    decimal cantSalida = this._GestorExistenciaDiaria.ObtenerCantidadSalidaExistenciaInsumo(pCodInsumo, pCodSucursal, _context);
                    decimal cantRefrigerio = this._GestorExistenciaDiaria.ObtenerCantidadRefrigerioExistenciaInsumo(pCodInsumo, pCodSucursal, _context);
                    decimal cantControlCalidad = this._GestorExistenciaDiaria.ObtenerCantidadControlCalidadExistenciaInsumo(pCodInsumo, pCodSucursal, _context);
                    decimal cantVentas = this._GestorExistenciaDiaria.ObtenerCantidadVentasExistenciaInsumo(pCodInsumo, pCodSucursal, _context);

                    ExistenciasConteoITSRCVDto obj = new ExistenciasConteoITSRCVDto();
                    obj.CodInsumo = pCodInsumo;
                    obj.Inicial = cantInicial;
                    obj.CantIngreso = cantIngreso;
                    obj.CantTraspaso = cantTransferencia;
                    obj.CantDesperdiciada = cantSalida;
                    obj.CantRefrigerio = cantRefrigerio;
                    obj.CantControlCalidad = cantControlCalidad;
                    obj.CantVentas = cantVentas;

                    // A single-item list is needed because the conversion helper works on lists,
                    // which gives a table with exactly one row.
                    List<ExistenciasConteoITSRCVDto> lista = new List<ExistenciasConteoITSRCVDto>();
                    lista.Add(obj);

                    DataTable tabla = UtilFunciones.ConvertirListaDataTable(lista);
                    return tabla;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's table directly, or null if it throws.
        /// </summary>
        public DataTable ObtenerExistenciasRepetidasConformado(string pCodInsumo, string pCodSucursal)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable tabla = this._GestorExistenciaDiaria.ObtenerExistenciasRepetidasConformado(pCodInsumo, pCodSucursal, _context);
                    return tabla;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns "OK" on success, or otherwise the exception message after rollback, so callers
        /// compare against "OK". The first call for a template, branch and calendar day inserts the
        /// header and the detail rows. A later call confirms them, marks the matching rows as
        /// processed and sets current stock.
        /// </summary>
        public string InsertUpdateExistenciaDiaria(List<ExistenciaDiariaDto> pExistenciaDiarias, ConteoPlantillaDto pConteoPlantilla, string pCodUsuario)
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _context.Database.BeginTransaction())
                {
                    try
                    {
                        // Matching compares year, month and day only, so the time part is ignored:
                        // a header stored at 18:30 matches a request dated 08:00 on the same day.
                        ConteoPlantilla conteoPlantilla = _context.ConteoPlantilla.FirstOrDefault(c => c.Fecha.Year == pConteoPlantilla.Fecha.Year
                                                                                                        && c.Fecha.Month == pConteoPlantilla.Fecha.Month
                                                                                                        && c.Fecha.Day == pConteoPlantilla.Fecha.Day
                                                                                                        && c.CodPlantilla == pConteoPlantilla.CodPlantilla
                                                                                                        && c.CodSucursal == pConteoPlantilla.CodSucursal);
                        // There is no header for that day yet, so this is the registration pass.
                        if (conteoPlantilla == null)
                        {
                            // The header starts unconfirmed, with no confirmation time.
                            // pCodUsuario is recorded only here; the confirmation pass does not
                            // use it.
                            _context.ConteoPlantilla.Add(new ConteoPlantilla()
                            {
                                CodSucursal = pConteoPlantilla.CodSucursal,
                                Fecha = pConteoPlantilla.Fecha,
                                CodPlantilla = pConteoPlantilla.CodPlantilla,
                                CodUsuario = pCodUsuario,
                                FechaHoraRegistro = pConteoPlantilla.FechaHoraRegistro,
                                Confirmado = false,
                                FechaHoraConfirmacion = null
                            });

                            var listaExistencias = new List<ExistenciaDiaria>();

                            // Each DTO is copied field by field into a new entity; duplicate items
                            // in the input would become duplicate rows.
                            foreach (var item in pExistenciaDiarias)
                            {
                                ExistenciaDiaria existenciaDiaria = new ExistenciaDiaria()
                                {
                                    CodSucursal = item.CodSucursal,
                                    CodPlantilla = item.CodPlantilla,
                                    CodInsumo = item.CodInsumo,
                                    Fecha = item.Fecha,
                                    CantControlCalidad = item.CantControlCalidad,
                                    CantDesperdiciada = item.CantDesperdiciada,
                                    CantIngreso = item.CantIngreso,
                                    CantRefrigerio = item.CantRefrigerio,
                                    CantTraspaso = item.CantTraspaso,
                                    CantVerificada = item.CantVerificada,
                                    Inicial = item.Inicial,
                                    InventarioFinal = item.InventarioFinal,
                                    Uso = item.Uso,
                                    Ventas = item.Ventas,
                                    Observaciones = item.Observaciones,
                                    Diferencia = item.Diferencia,
                                    FechaConfirmacion = item.FechaConfirmacion,
                                    Pendiente = item.Pendiente,
                                    Procesado = item.Procesado
                                };

                                listaExistencias.Add(existenciaDiaria);
                            }

                            _context.ExistenciaDiaria.AddRange(listaExistencias);
                        }
                        else
                        {
                            // The confirmation branch changes data only through raw SQL, so
                            // automatic change detection and save-time validation are turned off
                            // for this context.
                            _context.Configuration.AutoDetectChangesEnabled = false;
                            _context.Configuration.ValidateOnSaveEnabled = false;

                            // The header update runs only once; a header that is already confirmed
                            // keeps its original confirmation time while the detail rows below are
                            // still processed.
                            if (conteoPlantilla.Confirmado == false)
                            {
                                // Convert with style 112 turns both dates into yyyymmdd text, so
                                // the match is by calendar day, the same as the LINQ lookup above.
                                // ExecuteSqlCommand takes part in the open transaction, so a
                                // rollback undoes it.
                                int actualizarConteoPlantilla = _context.Database.ExecuteSqlCommand(@"update SOLTENIX.ConteoPlantilla set Confirmado = 1, FechaHoraConfirmacion = @p0
                                                                    where Convert(char(8),Fecha,112) = Convert(char(8),@p1,112) and 
                                                                    CodPlantilla = @p2 and CodSucursal = @p3", pConteoPlantilla.FechaHoraConfirmacion, pConteoPlantilla.Fecha, pConteoPlantilla.CodPlantilla, pConteoPlantilla.CodSucursal);
                            }

                            // Items whose row for that day is missing or already processed are
                            // skipped without any error.
                            foreach (var item in pExistenciaDiarias)
                            {


                                // The Procesado == false filter keeps a row from being confirmed
                                // twice and stock from being overwritten again by a repeated call.
                                var existenciaDiaria = _context.ExistenciaDiaria.FirstOrDefault(c => c.Fecha.Year == item.Fecha.Year
                                                                                                    && c.Fecha.Month == item.Fecha.Month
                                                                                                    && c.Fecha.Day == item.Fecha.Day
                                                                                                    && c.CodPlantilla == item.CodPlantilla
                                                                                                    && c.CodSucursal == item.CodSucursal
                                                                                                    && c.CodInsumo == item.CodInsumo
                                                                                                    && c.Procesado == false);
                                if (existenciaDiaria != null)
                                {
                                    // Marks the row as processed and not pending, and stores the
                                    // verified quantity; the WHERE clause uses the same day-level
                                    // key as the lookup, without the Procesado condition.
                                    int actualizarExistenciaDiaria = _context.Database.ExecuteSqlCommand(@"update SOLTENIX.ExistenciaDiaria set Procesado = 1, FechaConfirmacion = @p0, 
                                                                                                Pendiente = 0, CantVerificada = @p5 
                                                                                                where Convert(char(8),Fecha,112) = Convert(char(8),@p1,112) and 
                                                                                                CodPlantilla = @p2 and CodSucursal = @p3 and CodInsumo = @p4", item.FechaConfirmacion, item.Fecha, item.CodPlantilla, item.CodSucursal, item.CodInsumo, item.CantVerificada);

                                    // Stock is overwritten with the verified quantity, not
                                    // adjusted by a difference: a stored 12 with a verified 10
                                    // becomes 10.
                                    int actualizaStockActual = _context.Database.ExecuteSqlCommand(@"update SOLTENIX.StockInsumoSaldoActual set Cantidad = @p0
                                                                                    where CodSucursal = @p1 and CodInsumo = @p2", item.CantVerificada, item.CodSucursal, item.CodInsumo);
                                }
                            }
                        }

                        // This saves the inserts added in the registration pass; the confirmation
                        // pass has already written its changes through SQL before this point.
                        _context.SaveChanges();
                        dbContextTransaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        return error;
                    }
                }
            }
        }

        /// <summary>
        /// If the gestor throws, the current local time is returned, so a failure looks like a
        /// valid date.
        /// </summary>
        public DateTime ObtenerFechaMaximoCajero()
        {
            using (EVNETECEntities _context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DateTime maxFecha = this._GestorCajero.ObtenerFechaMaximoCajero(_context);
                    return maxFecha;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return DateTime.Now;
                }
            }
        }

    }
}
