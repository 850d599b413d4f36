/*
 * Exposes central order operations to callers, opening a fresh EVNETECEntities context per call
 * from the connection string read once in the constructor. Read operations hand that context to
 * the gestor objects and turn any exception into a null, false or true result, so callers never
 * see the error itself. The write operations build their own transaction on the context and commit
 * only after SaveChanges succeeds, rolling back and returning false (or the exception message)
 * otherwise. Creating an order takes the next number from the "PEDIDOS CENTRAL" counter row inside
 * the same transaction as the inserts, and confirming an order updates received quantities and
 * stock balances together.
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
    public class PedidosCentralManager
    {
        /// <summary>
        /// Gestor collaborators are built once per manager instance and only receive a context as
        /// an argument; they never open a connection themselves.
        /// </summary>
        IGestorPedidosCentral _GestorPedidosCentral;
        IGestorNumeroDocumento _GestorNumeroDocumento;
        IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;

        /// <summary>
        /// Read once in the constructor and reused to open a separate context in every public
        /// method.
        /// </summary>
        string _CadenaConexion;

        public PedidosCentralManager()
        {
            _GestorPedidosCentral = new GestorPedidosCentral();
            _GestorNumeroDocumento = new GestorNumeroDocumento();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();

            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }



        /// <summary>
        /// Delegates to the numbering gestor for the counter row named by pVariable; returns null
        /// on any exception.
        /// </summary>
        public NumeroDocumento ObtenerNumeroDocumentoActualMasUno(string pVariable)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var _Doc = _GestorNumeroDocumento.ObtenerNumeroDocumentoActualMasUno(pVariable, _Context);

                    return _Doc;
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's detail list for one branch and order number, or null when the query
        /// throws.
        /// </summary>
        public List<ObtieneDetalleDePedidoDto> ObtieneDetalleDePedido(string pCodSucursal, int pNumPeiddo)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var ltAlertas = _GestorPedidosCentral.ObtieneDetalleDePedido(pCodSucursal, pNumPeiddo, _Context);

                    return ltAlertas;
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Null means the query failed, as distinct from an empty table, so callers should check
        /// for null before reading rows.
        /// </summary>
        public DataTable ObtenerNorsDePedidoPorfecha(DateTime pFecha, string pCodSucursal)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var _Dt = _GestorPedidosCentral.ObtenerNorsDePedidoPorfecha(pFecha, pCodSucursal, _Context);

                    return _Dt;
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Same as ObtenerNorsDePedidoPorfecha with an extra supplier filter passed through to the
        /// gestor.
        /// </summary>
        public DataTable ObtenerNorsDePedidoPorfechaProveedor(DateTime pFecha, string pCodSucursal, string pCodProveedor)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var _Dt = _GestorPedidosCentral.ObtenerNorsDePedidoPorfechaProveedor(pFecha, pCodSucursal, pCodProveedor, _Context);

                    return _Dt;
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        public List<PedidoCentralTempDto> ObtienePedidosTempProveedorSinSap()
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPedidosCentral.ObtienePedidosTempProveedorSinSap(_Context);
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's table for the supplier code, or null on exception.
        /// </summary>
        public DataTable ObtieneCorreoSiEsProveedorExterno(string pCodProveedor)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var _Dt = _GestorPedidosCentral.ObtieneCorreoSiEsProveedorExterno(pCodProveedor, _Context);

                    return _Dt;
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// False covers both a false result from the gestor and any exception it throws.
        /// </summary>
        public bool LimpiaTBLPedidoTMP()
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var _resultado = _GestorPedidosCentral.LimpiaTBLPedidoTMP(_Context);

                    return _resultado;
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's list for the supplier and branch, or null on exception.
        /// </summary>
        public List<ObtieneDatosPedidosEventosPorProveedorDto> ObtieneDatosPedidosEventosPorProveedor(string pCodProveedor, string pCodSucursal)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPedidosCentral.ObtieneDatosPedidosEventosPorProveedor(pCodProveedor, pCodSucursal, _Context);
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        public DataTable ObtieneProveedoresEventos(string pCodProveedor)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPedidosCentral.ObtieneProveedoresEventos(pCodProveedor, _Context);
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Two modes share one serializable transaction: pConfirma false creates a new numbered
        /// order, true confirms an existing one. pPedidoEventos is used only when creating and
        /// pStockInsumoSaldoActualDtos only when confirming.
        /// </summary>
        public bool InsertUpdatePedidosCentral(PedidosCentral pPedidosCentral
                , List<PedidosCentralDetalle> pPedidosCentralDetalles, List<PedidoEventos> pPedidoEventos
                , List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDtos, bool pConfirma)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                // Serializable isolation is requested so the counter read, its increment and the
                // inserts are committed together, or not at all on rollback.
                using (var _Transaction = _Context.Database.BeginTransaction(IsolationLevel.Serializable))
                {
                    try
                    {
                        if (pConfirma == false)
                        {
                            // The match trims and upper-cases the stored name before comparing. If
                            // no row matches, _Doc is null, the next line throws, and the method
                            // rolls back and returns false.
                            var _Doc = _Context.NumeroDocumento.Where(n => n.Variable.Trim().ToUpper() == "PEDIDOS CENTRAL").FirstOrDefault();
                            // For example, a stored Actual of 41 becomes 42, which is written back
                            // and given to the header and every detail line.
                            var _NuevoNumeroDoc = _Doc.Actual + 1;
                            _Doc.Actual = _NuevoNumeroDoc;
                            pPedidosCentral.NumPedido = _NuevoNumeroDoc;

                            _Context.PedidosCentral.Add(pPedidosCentral);

                            // Details must carry the header's new number before AddRange,
                            // otherwise they would be saved with whatever NumPedido the caller
                            // set.
                            foreach (var item in pPedidosCentralDetalles)
                            {
                                item.NumPedido = _NuevoNumeroDoc;
                            }
                            _Context.PedidosCentralDetalle.AddRange(pPedidosCentralDetalles);


                            // Marks existing events as sent when CodEvento, Cantidad, CodInsumo,
                            // CodSucursal and Adicional all match. Only the first match is flagged
                            // and items with no match are skipped silently.
                            foreach (var item in pPedidoEventos)
                            {
                                var _Evento = _Context.PedidoEventos.Where(p
                                                            => p.CodEvento == item.CodEvento
                                                            && p.Cantidad == item.Cantidad
                                                            && p.CodInsumo == item.CodInsumo
                                                            && p.CodSucursal == item.CodSucursal
                                                            && p.Adicional == item.Adicional).FirstOrDefault();
                                if (_Evento != null)
                                    _Evento.Enviado = true;
                            }
                        }
                        else
                        {
                            // The header is located by number and branch; if none exists, setting
                            // Confirmado throws and the whole confirmation is rolled back.
                            var _Dato = _Context.PedidosCentral.Where(p => p.NumPedido == pPedidosCentral.NumPedido
                                                                        && p.CodSucursal == pPedidosCentral.CodSucursal).FirstOrDefault();
                            _Dato.Confirmado = true;
                            _Dato.FechaConfirmada = pPedidosCentral.FechaConfirmada;

                            foreach (var item in pPedidosCentralDetalles)
                            {
                                // Detail lines are matched by insumo, branch and order number;
                                // incoming lines with no stored match are ignored.
                                var _Det = _Context.PedidosCentralDetalle.Where(p
                                    => p.CodInsumo == item.CodInsumo && p.CodSucursal == item.CodSucursal
                                    && p.NumPedido == item.NumPedido).FirstOrDefault();
                                if (_Det != null)
                                {
                                    _Det.CantidadRecibida = item.CantidadRecibida;
                                    // CantidadRecibida is overwritten but Parcial accumulates, so
                                    // a stored 3 plus an incoming 2 leaves 5.
                                    _Det.Parcial = _Det.Parcial + item.Parcial;
                                }
                            }

                            //ACTUALIZAMOS EL SALDOS DE LOS INSUMOS, COMO YA CONFIRMAMOS RECIBIOS FISICAMENTE ENTRAN A LA TABLA PARA EL INVENTARIO
                            _GestorStockInsumoSaldoActual.ActualizaSaldosInsumos(pStockInsumoSaldoActualDtos, _Context);
                        }

                        // All tracked changes from either branch are written in one SaveChanges
                        // call before the commit.
                        _Context.SaveChanges();
                        _Transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        _Transaction.Rollback();
                        var mens = ex.Message;
                        return false;
                    }
                }
            }
        }


        /// <summary>
        /// Mirrors the create path of InsertUpdatePedidosCentral for the temp tables. It draws from
        /// the same "PEDIDOS CENTRAL" counter, so temp and regular orders share one number
        /// sequence.
        /// </summary>
        public bool InsertUpdatePedidosCentralTemp(PedidosCentralTemp pPedidosCentral
            , List<PedidosCentralDetalleTemp> pPedidosCentralDetalles, bool pConfirma)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                using (var _Transaction = _Context.Database.BeginTransaction(IsolationLevel.Serializable))
                {
                    try
                    {
                        if (pConfirma == false)
                        {
                            // A missing counter row makes the next line throw, which rolls back
                            // and returns false.
                            var _Doc = _Context.NumeroDocumento.Where(n => n.Variable.Trim().ToUpper() == "PEDIDOS CENTRAL").FirstOrDefault();
                            var _NuevoNumeroDoc = _Doc.Actual + 1;
                            _Doc.Actual = _NuevoNumeroDoc;
                            pPedidosCentral.NumPedido = _NuevoNumeroDoc;

                            _Context.PedidosCentralTemp.Add(pPedidosCentral);

                            foreach (var item in pPedidosCentralDetalles)
                            {
                                item.NumPedido = _NuevoNumeroDoc;
                            }
                            _Context.PedidosCentralDetalleTemp.AddRange(pPedidosCentralDetalles);
                        }
                        else
                        {
                        }

                        // With pConfirma true nothing is tracked, so this saves nothing and the
                        // method still returns true.
                        _Context.SaveChanges();
                        _Transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        _Transaction.Rollback();
                        var mens = ex.Message;
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Flags every not-yet-generated event whose date string equals the given day as generated,
        /// in one transaction at the default isolation level.
        /// </summary>
        public bool ActualizaPeididosEventos(DateTime pFechaPedido)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                using (var _Transaction = _Context.Database.BeginTransaction())
                {
                    try
                    {
                        // FechaEvento is compared as text, so the date is formatted with two-digit
                        // day and month and a four-digit year; the time part of pFechaPedido is
                        // dropped. The slash in the format is the current culture's date
                        // separator.
                        var _Fecha = pFechaPedido.ToString("dd/MM/yyyy");
                        var _Eventos = _Context.Eventos.Where(e => e.Generado == false && e.FechaEvento == _Fecha).ToList();
                        // When no events match, SaveChanges has nothing to write and the method
                        // still returns true.
                        if (_Eventos.Count > 0)
                        {
                            foreach (var item in _Eventos)
                            {
                                item.Generado = true;
                            }
                        }

                        _Context.SaveChanges();
                        _Transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        _Transaction.Rollback();
                        var mens = ex.Message;
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns "PROCESO CONCLUIDO" on success and otherwise the exception message, so callers
        /// tell success apart by that exact text.
        /// </summary>
        public string ConfirmaEntregaPedidoCentral(string pCodSucursal, int pNumPedido)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                using (var _Transaction = _Context.Database.BeginTransaction())
                {
                    try
                    {
                        // First throws when no order matches branch and number; that message is
                        // what the caller receives.
                        var _Pedido = _Context.PedidosCentral.Where(p => p.CodSucursal == pCodSucursal && p.NumPedido == pNumPedido).First();
                        _Pedido.Entregado = true;

                        _Context.SaveChanges();
                        _Transaction.Commit();


                        return "PROCESO CONCLUIDO";
                    }
                    catch (Exception ex)
                    {
                        _Transaction.Rollback();
                        var mens = ex.Message;
                        return mens;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the gestor's table for the supplier and date, or null on exception.
        /// </summary>
        public DataTable ObtieneSucursalesPorProveedor(string pCodProveedor, DateTime pFecha)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPedidosCentral.ObtieneSucursalesPorProveedor(pCodProveedor, pFecha, _Context);
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds an empty report table without touching the database. Columns added without a type
        /// hold strings; only ENTREGADO and CONFIRMADO are typed as bool.
        /// </summary>
        public DataTable CrearTablaPedidoCentralReporte()
        {
            DataTable _Dt = new DataTable("PEDIDOS_CENTRAL_REPORTE");

            _Dt.Columns.Add("Codigo");
            _Dt.Columns.Add("Nombre del Artículo");
            _Dt.Columns.Add("Unidad");
            _Dt.Columns.Add("Saldo Actual");
            _Dt.Columns.Add("Stock Minimo");
            _Dt.Columns.Add("Stock Maximo");
            _Dt.Columns.Add("Cantidad de Pedido");
            _Dt.Columns.Add("ENTREGADO", typeof(bool));
            _Dt.Columns.Add("CONFIRMADO", typeof(bool));
            return _Dt;
        }

        /// <summary>
        /// Passes the gestor's answer through for the branch.
        /// </summary>
        public bool VerificaPedidosPacialesIsnConfirmar(string pCodSucursal)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPedidosCentral.VerificaPedidosPacialesIsnConfirmar(pCodSucursal, _Context);
                }
                catch (Exception ex)
                {
                    var mens = ex.Message;
                    // A failed check reports true, the same as when the gestor returns true, so an
                    // error is indistinguishable from that result.
                    return true;
                }
            }
        }
    }
}
