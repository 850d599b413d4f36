/*
 * Handles transfers between branches: lookups and reports delegate to a transfer business object
 * with a per-call EVNETECEntities context. InsertUpdatetransferenciaSucursal writes inside one
 * database transaction. It either creates a transfer numbered from the NumeroDocumento counter or
 * confirms an existing one. In both cases it then hands the stock balance list to a second
 * business object on the same context before saving and committing. Failures inside each try
 * become null, false, true or 0, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class TransferenciasSucursalManager
    {
        /// <summary>
        /// Business object for transfer queries; it is created once and given a new context on
        /// every call.
        /// </summary>
        private readonly IGestorTransferenciasSucursal _GestorTransferenciasSucursal;
        /// <summary>
        /// Used only by the write path, to apply stock balance changes within the same context and
        /// transaction.
        /// </summary>
        private readonly IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        private readonly string _CadenaConexion;

        public TransferenciasSucursalManager()
        {
            _GestorTransferenciasSucursal = new GestorTransferenciasSucursal();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        /// <summary>
        /// Report rows for one transfer, identified by branch and operation number; the result is
        /// null when the query fails.
        /// </summary>
        public List<ReporteTransferenciaSucursalDto> ReporteTransferenciaSucursal(string pCodSucursal, int pNumOperacionTransferencia)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ReporteTransferenciaSucursalDto> lista = _GestorTransferenciasSucursal.ReporteTransferenciaSucursal(pCodSucursal, pNumOperacionTransferencia, bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// The business object already returns a DataTable, so no conversion is done here; the
        /// result is null on failure.
        /// </summary>
        public DataTable ObtieneNumeroOperacionFiltradoTransferenciaSucursal(string pSucRecibe, string pSucSale, DateTime pFecha)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable lista = _GestorTransferenciasSucursal.ObtieneNumeroOperacionFiltradoTransferenciaSucursal(pSucRecibe, pSucSale, pFecha, bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// Lines of a transfer keyed by sending branch and operation number, the same pair the
        /// write path uses to find a transfer to confirm.
        /// </summary>
        public List<ObtieneDetalleTransferenciaSegunNroOperacionDto> ObtieneDetalleTransferenciaSegunNroOperacion(string pSucSale, int pNumOperacionTransferencia)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtieneDetalleTransferenciaSegunNroOperacionDto> listaDetalle = _GestorTransferenciasSucursal.ObtieneDetalleTransferenciaSegunNroOperacion(pSucSale, pNumOperacionTransferencia, bd);
                    return listaDetalle;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns false on any failure, so an error reads the same as a false answer from the
        /// business object.
        /// </summary>
        public bool ValidaConfirmacionDeTransferencia(int pNumOperacionTransferencia, DateTime pFecha, string pSucSale)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    Boolean transfereido = _GestorTransferenciasSucursal.ValidaConfirmacionDeTransferencia(pNumOperacionTransferencia, pFecha, pSucSale, bd);
                    return transfereido;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Filters by pFecha and pSucRecibe and returns the business object's DataTable as is; the
        /// result is null on failure.
        /// </summary>
        public DataTable ObtieneSucursalesHicierontransferencia(DateTime pFecha, string pSucRecibe)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable listaSucursales = _GestorTransferenciasSucursal.ObtieneSucursalesHicierontransferencia(pFecha, pSucRecibe, bd);
                    return listaSucursales;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the transfer's operation number, or 0 when a step inside the try fails and the
        /// transaction is rolled back. If the counter's Actual is 41, a new transfer saves header
        /// and lines as 42 and returns 42; confirming transfer 42 returns 42 again.
        /// </summary>
        public int InsertUpdatetransferenciaSucursal(TransferenciaSucursal pTransferenciaSucursal, List<TransferenciaSucursalDetalle> pTransferenciaSucursalDetalle, List<StockInsumoSaldoActualDto> pStockInsumoSaldoActual, bool pConfirmacion)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                // The transaction spans the counter increment, the inserts or updates and the
                // stock balance changes, so they are committed or rolled back together.
                using (DbContextTransaction transaccion = bd.Database.BeginTransaction())
                {
                    int numOpeSM = 0;

                    try
                    {
                        if (!pConfirmacion)
                        {
                            // The counter row is matched on Variable after trimming and
                            // upper-casing; if no row matches, the next line throws and the method
                            // returns 0.
                            NumeroDocumento numeroDocumento = bd.NumeroDocumento.Where(n => n.Variable.Trim().ToUpper() == "TRANSFERENCIA SUCURSAL").FirstOrDefault();
                            // Actual is incremented on the tracked entity; the new value reaches
                            // the database only at SaveChanges, inside this transaction.
                            numOpeSM = numeroDocumento.Actual + 1;
                            numeroDocumento.Actual = numOpeSM;

                            pTransferenciaSucursal.NumOperacionTransferencia = numOpeSM;
                            bd.TransferenciaSucursal.Add(pTransferenciaSucursal);

                            // Every detail line gets the same new number, linking it to the
                            // header; any number the caller set is overwritten.
                            foreach (TransferenciaSucursalDetalle transferencias in pTransferenciaSucursalDetalle)
                            {
                                transferencias.NumOperacionTransferencia = numOpeSM;
                            }

                            bd.TransferenciaSucursalDetalle.AddRange(pTransferenciaSucursalDetalle);
                        }
                        else
                        {
                            // First throws when no transfer has this number and sending branch,
                            // which ends in a rollback and a return of 0.
                            TransferenciaSucursal transferenciaSucursal = bd.TransferenciaSucursal.Where(t => t.NumOperacionTransferencia == pTransferenciaSucursal.NumOperacionTransferencia
                                                                                                         && t.SucSale == pTransferenciaSucursal.SucSale).First();
                            numOpeSM = pTransferenciaSucursal.NumOperacionTransferencia;
                            transferenciaSucursal.Confirmado = true;
                            // Only Confirmado and CodUsuarioRecibe change on the stored header;
                            // other header fields from the caller are ignored.
                            transferenciaSucursal.CodUsuarioRecibe = pTransferenciaSucursal.CodUsuarioRecibe;

                            List<TransferenciaSucursalDetalle> listaTransDetalle = bd.TransferenciaSucursalDetalle.Where(t => t.NumOperacionTransferencia == pTransferenciaSucursal.NumOperacionTransferencia
                                                                                                                        && t.SucSale == pTransferenciaSucursal.SucSale).ToList();
                            // Each stored line takes Recibido from the incoming line with the same
                            // CodInsumo; if two incoming lines share an item the later one wins,
                            // and unmatched stored lines keep their value.
                            foreach (TransferenciaSucursalDetalle transferencia in listaTransDetalle)
                            {
                                foreach (TransferenciaSucursalDetalle transf in pTransferenciaSucursalDetalle)
                                {
                                    if (transferencia.CodInsumo == transf.CodInsumo)
                                        transferencia.Recibido = transf.Recibido;
                                }
                            }
                            
                        }
                        // Runs in both branches on the same context, so whatever it changes there
                        // is saved by the SaveChanges below and covered by the commit.
                        _GestorStockInsumoSaldoActual.ActualizaSaldosInsumos(pStockInsumoSaldoActual, bd);
                        // SaveChanges must come before Commit; an error here skips the commit, and
                        // the catch rolls everything back.
                        bd.SaveChanges();
                        transaccion.Commit();

                        return numOpeSM;
                    }
                    catch (Exception ex)
                    {
                        // Rollback discards anything SaveChanges already sent; the caller learns
                        // of the failure only through the 0 result.
                        transaccion.Rollback();
                        string mensaje = ex.Message;
                        return 0;
                    }
                }
            }                          
        }

        /// <summary>
        /// Transfers between pFechaDesde and pFechaHasta for one branch as DTO rows; the result is
        /// null on failure.
        /// </summary>
        public List<ReporteTransferenciasEntreSucursalesDto> ReporteTransferenciasEntreSucursales(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ReporteTransferenciasEntreSucursalesDto> lista = _GestorTransferenciasSucursal.ReporteTransferenciasEntreSucursales(pFechaDesde, pFechaHasta, pCodSucursal, bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns true on failure, so an error gives the same result as finding unconfirmed
        /// transfers.
        /// </summary>
        public bool ValidaTransferenciasSinConfirmar(string pCodSucursal)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    Boolean transferenciasSinConfirmar = _GestorTransferenciasSucursal.ValidaTransferenciasSinConfirmar(pCodSucursal, bd);
                    return transferenciasSinConfirmar;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return true;
                }
            }
        }

        private DataTable CrearTabla(bool pCentral)
        {
            DataTable dt = new DataTable("dtDatos");
            dt.Columns.Add("Codigo");
            dt.Columns.Add("Nombre del Artículo");
            dt.Columns.Add("Codigo SAP");
            dt.Columns.Add("Nombre del Artículo");
            dt.Columns.Add("Unidad");
            dt.Columns.Add("Cantidad");
            dt.Columns.Add("Fecha y Hora");
            dt.Columns.Add("Usuario");
            dt.Columns.Add("Motivo");
            // The Sucursal column is appended last and only when pCentral is true.
            if (pCentral)
                dt.Columns.Add("Sucursal");

            return dt;
        }


    }
}
