/*
 * Serves a branch's events over a database context that each method opens and disposes on its own.
 * The two event queries pass their context to the events gestor, and the product breakdown goes to
 * the stock gestor. Read methods turn any exception into a null result.
 * InsertUpdateEventosSucursal does its writes inside one transaction, which covers document
 * numbering, the warehouse exit record and the stock deductions, and it reports the outcome as a
 * string.
 */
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
    /// <summary>
    /// Entry point for a branch's events; each call opens its own context from the SOLTENIX
    /// connection string.
    /// </summary>
    public class EventosSucursalManager
    {
        /// <summary>
        /// Created once in the constructor and shared by every call; the context it works on is
        /// passed in per call.
        /// </summary>
        IGestorEventosSucursal _GestorEventosSucursal;
        IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        private readonly string _CadenaConexion;
        public EventosSucursalManager()
        {
            _GestorEventosSucursal = new GestorEventosSucursal();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _CadenaConexion = Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Returns null on any failure, so callers cannot tell an error from a missing result.
        /// </summary>
        public DataTable ObtieneEventosPorFecha(string pFechaEvento)
        {
            using (EVNETECEntities dataBase = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable result = _GestorEventosSucursal.ObtieneEventosPorFecha(pFechaEvento, dataBase);

                    return result;
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern as ObtieneEventosPorFecha: the context lives only for this call and errors
        /// come back as null.
        /// </summary>
        public DataTable ObtieneProductosInsumosByEvento(int pCodEvento)
        {
            using (EVNETECEntities dataBase = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable result = _GestorEventosSucursal.ObtieneProductosInsumosByEvento(pCodEvento, dataBase);

                    return result;
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Hands the list to the stock gestor without passing the context opened here, and returns
        /// null on any exception.
        /// </summary>
        public List<DesagragadoProductoDto> DesagragadoProductos(List<DesagragadoProductoDto> pDesagragadoProductoDtos)
        {
            using (EVNETECEntities dataBase = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<DesagragadoProductoDto> result = _GestorStockInsumoSaldoActual.DesagregadoVariosProducto(pDesagragadoProductoDtos);

                    return result;
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns "OK" after commit, or the exception message after rollback, so callers must
        /// compare the string rather than catch errors.
        /// </summary>
        public string InsertUpdateEventosSucursal(List<EnviaEvento> pEnviaEventos, List<IngresoSalidasAlmacenDetalle> pIngresoSalidasAlmacenDetalles, string pCodSucursal, string pCodUsuario)
        {
            using (EVNETECEntities dataBase = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = dataBase.Database.BeginTransaction())
                {
                    try
                    {
                        // First() throws if either counter row is absent, which the catch below
                        // turns into a rollback and a returned message.
                        Poco.Entity_Manager.NumeroDocumento enviaEvento = dataBase.NumeroDocumento.Where(n => n.Variable.TrimEnd() == "ENVIA EVENTOS").First();
                        Poco.Entity_Manager.NumeroDocumento salidaAlmacen = dataBase.NumeroDocumento.Where(n => n.Variable.TrimEnd() == "SALIDA ALMACEN").First();

                        int enviaEventoId = enviaEvento.Actual;
                        // The exit number is reserved up front so every detail line and the header
                        // share it. For example, Actual 7 gives exit 8, and 8 is written back as
                        // the new counter.
                        int nroIngresoSalidaAlmacen = salidaAlmacen.Actual + 1;

                        // Loaded now so the deductions below are tracked and saved in the same
                        // SaveChanges call.
                        List<StockInsumoSaldoActual> stockInsumoSaldoActuals = dataBase.StockInsumoSaldoActual.Where(s => s.CodSucursal == pCodSucursal).ToList();

                        bool primero = true;
                        foreach (var enviaEvento1 in pEnviaEventos)
                        {
                            // Events get consecutive ids after the stored counter: with Actual 40
                            // and three events they get 41, 42 and 43, and 43 is saved.
                            enviaEventoId++;
                            enviaEvento1.EnviaEventoId = enviaEventoId;

                            // Only one exit header is created per call, dated from the first
                            // event's FechaRegistro; no header is added when pEnviaEventos is
                            // empty.
                            if (primero)
                            {
                                IngresoSalidasAlmacen ingresoSalidas = new IngresoSalidasAlmacen
                                {
                                    CodMotivo = "06",
                                    CodProveedor = null,
                                    CodSucursal = pCodSucursal,
                                    CodUsuario = pCodUsuario,
                                    Fecha = enviaEvento1.FechaRegistro.Date,
                                    Ingreso = false,
                                    NroIngresoSalida = nroIngresoSalidaAlmacen,
                                    NumFactura = nroIngresoSalidaAlmacen,
                                    Referencia = "Eventos"
                                };
                                dataBase.IngresoSalidasAlmacen.Add(ingresoSalidas);
                            }
                            primero = false;
                        }

                        // Each detail is stamped with the shared exit number and its quantity is
                        // subtracted from the branch stock.
                        foreach (var insumo in pIngresoSalidasAlmacenDetalles)
                        {
                            insumo.NroIngresoSalida = nroIngresoSalidaAlmacen;

                            foreach (var stockInsumo in stockInsumoSaldoActuals)
                            {
                                // Every stock row with a matching CodInsumo is reduced: quantity 5
                                // lowers it by 5. Details repeating an insumo subtract again, and
                                // insumos with no stock row change nothing.
                                if (stockInsumo.CodInsumo == insumo.CodInsumo)
                                    stockInsumo.Cantidad += insumo.Cantidad * -1;
                            }
                        }

                        dataBase.EnviaEvento.AddRange(pEnviaEventos);
                        dataBase.IngresoSalidasAlmacenDetalle.AddRange(pIngresoSalidasAlmacenDetalles);

                        // Counters advance only here, so a failure before SaveChanges leaves them
                        // untouched.
                        enviaEvento.Actual = enviaEventoId;
                        salidaAlmacen.Actual = nroIngresoSalidaAlmacen;

                        dataBase.SaveChanges();
                        transaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        // Discards the counter updates, the inserted rows and the stock changes
                        // together.
                        transaction.Rollback();
                        string s = ex.Message;
                        return s;
                    }
                }
            }
        }
    }
}
