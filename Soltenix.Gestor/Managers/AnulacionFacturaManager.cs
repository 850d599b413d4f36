/*
 * Voids or deletes invoices held in FacturTemp and reads the invoice data needed for voiding,
 * using EVNETECEntities contexts built from a connection string read once in the constructor. The
 * read methods open one context per call and pass it to the IGestorAnulacionFactura
 * implementation. The write paths run in one transaction: they record a reason row and add the
 * invoice's CuentasXCobrar back to a ClientesCuentasPorCobrar balance. They also add insumo
 * quantities back to StockInsumoSaldoActual, using the breakdown from
 * IGestorStockInsumoSaldoActual, and drop MaterialUsoProduccionTemporal rows. Then they either
 * delete the invoice or set it to Estado "A". The void methods and
 * GrabaAnulacionFacturaTurnoAnterior call themselves again when a failure happens before commit,
 * and stored procedures cover the previous-shift void, the SFE void result and the SFE
 * voided-invoice insert/update.
 */
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// The three fields are set only in the constructor and are only read after that, so calls
    /// share no changing state. Every public method except DatosFacturaAnulada creates and disposes
    /// its own context, so one call's tracked entities and transaction never carry over into
    /// another call.
    /// </summary>
    public class AnulacionFacturaManager
    {
        #region Declaraciones

        /// <summary>
        /// Holds the concrete GestorAnulacionFactura. Every read and validation method here
        /// forwards to it and passes along the context it just opened.
        /// </summary>
        IGestorAnulacionFactura _GestorAnulacionFactura;
        /// <summary>
        /// Used only to expand invoice product lines into insumo lines before stock is restored in
        /// the delete and void paths.
        /// </summary>
        IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;

        /// <summary>
        /// Read once from ConexionBDCOI.CadenaConexion(). Every new EVNETECEntities in this class
        /// is built from this value, so all methods hit the same database.
        /// </summary>
        string _CadenaConexion;

        #endregion
        #region Constructor
        /// <summary>
        /// Creates the gestor implementations directly instead of receiving them, so any instance
        /// of this manager always uses GestorAnulacionFactura and GestorStockInsumoSaldoActual.
        /// </summary>
        public AnulacionFacturaManager()
        {
            _GestorAnulacionFactura = new Soltenix.Gestor.Negocio.GestorAnulacionFactura();
            _GestorStockInsumoSaldoActual = new Soltenix.Gestor.Negocio.GestorStockInsumoSaldoActual();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        #endregion
        #region Metodos

        /// <summary>
        /// Returns the gestor's result for an invoice found by authorization number, invoice number
        /// and branch. The context lives only for this call and is disposed when the using block
        /// exits.
        /// </summary>
        public List<SfeFacturaParaAnularDto> ObtenerDatosFactura(string pNumAutorizacion, int pFactura, string pCodSucursal)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<SfeFacturaParaAnularDto> retorno = _GestorAnulacionFactura.ObtenerDatosFactura(
                        pNumAutorizacion,
                        pFactura,
                        pCodSucursal,
                        context
                    );
                    return retorno;
                }
                catch (Exception ex)
                {
                    // Any exception in the gestor call ends here. The message is copied to a local
                    // and goes nowhere else, so callers receive null and no exception details.
                    string error = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>
        /// Has the same shape as ObtenerDatosFactura but asks the gestor for previous-shift invoice
        /// data. On any exception it also returns null.
        /// </summary>
        public List<DatosFacturaTurnoAnteriorDto> ObtenerDatosTurnoAnterior(string pNumAutorizacion, int pFactura, string pCodSucursal)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<DatosFacturaTurnoAnteriorDto> retorno = _GestorAnulacionFactura.ObtenerDatosTurnoAnterior(
                        pNumAutorizacion,
                        pFactura,
                        pCodSucursal,
                        context
                    );
                    return retorno;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Looks up SFE invoice data by date instead of authorization number. Like the other
        /// readers, it turns every failure into a null result.
        /// </summary>
        public List<SfeFacturaParaAnularDto> ObtenerDatosFacturaSfe(DateTime pFecha, int pFactura, string pCodSucursal)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<SfeFacturaParaAnularDto> retorno = _GestorAnulacionFactura.ObtenerDatosFacturaSfe(
                        pFecha,
                        pFactura,
                        pCodSucursal,
                        context
                    );
                    return retorno;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Unlike the sibling readers, a failure here propagates to the caller instead of becoming
        /// null.
        /// </summary>
        public ResultadoDto ValidarFacturaManual(int pFactura, string pNumAutorizacion)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    ResultadoDto retorno = _GestorAnulacionFactura.ValidarFacturaManual(
                        pFactura,
                        pNumAutorizacion,
                        context
                    );
                    return retorno;
                }
                catch (Exception ex)
                {
                    // Wraps the exception in a new Exception with the same message and keeps the
                    // original as InnerException, so the caller still sees the full cause chain.
                    throw new Exception(ex.Message, ex);
                }
            }

        }
        /// <summary>
        /// Has the same pattern as ObtenerDatosFacturaSfe but calls the gestor's central variant.
        /// On error it returns null.
        /// </summary>
        public List<SfeFacturaParaAnularDto> ObtenerDatosFacturaSfeCentral(DateTime pFecha, int pFactura, string pCodSucursal)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<SfeFacturaParaAnularDto> retorno = _GestorAnulacionFactura.ObtenerDatosFacturaSfeCentral(
                        pFecha,
                        pFactura,
                        pCodSucursal,
                        context
                    );
                    return retorno;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Removes an invoice completely and returns true only after the transaction commits.
        /// dtFactura must contain at least one row, because its first row supplies IdFactur and
        /// every row supplies Cantidad and CodProducto. If the table is empty, the Rows[0] access
        /// throws, the catch rolls back and the method returns false.
        /// </summary>
        public bool EliminarRegistroFacturaManual(
            DataTable dtFactura,
           string pCodUsuario,
           string pMotivo,
           string pCodSucursal
            )
        {
            // One context and one explicit transaction cover every read and write below, so
            // SaveChanges at the end writes all of them atomically.
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        //FECHA FIJA
                        DateTime fechaFija = context.Database.SqlQuery<DateTime>("select getdate()").First();

                        // IdFactur comes only from the first row, so the code assumes every row in
                        // dtFactura belongs to the same invoice.
                        int idFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"]);

                        // The history row takes its timestamp from the database server's getdate()
                        // read above, not from the application clock.
                        var motivoAnulacion = new HistorialEliminacionFacturasManuales
                        {
                            CodSucursal = pCodSucursal,
                            IdFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"]),
                            Motivo = pMotivo,
                            CodUsuarioEliminacion = pCodUsuario,
                            FechaRegistro = fechaFija
                        };

                        // This is only added to the context here. Like every other change in this
                        // method, it reaches the database at SaveChanges.
                        context.HistorialEliminacionFacturasManuales.Add(motivoAnulacion);

                        //INCREMENTAR CUENTAS POR COBRAR CLIENTE
                        var cuentas = context.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == idFactur && f.CodCliente == "0001")
                            .Select(f => new
                            {
                                f.Factura,
                                f.NumAutorizacion,
                                f.CodCliente,
                                f.CodUsuarioVenta,
                                f.CodSucursal,
                                f.CuentasXCobrar
                            }).FirstOrDefault();

                        // If no FacturTemp row matches this invoice with CodCliente "0001", this
                        // whole balance update is skipped.
                        if (cuentas != null)
                        {
                            // The account is found through the invoice's CodUsuarioVenta value
                            // compared against ClientesCuentasPorCobrar.CodCliente, not through
                            // the invoice's own CodCliente.
                            string cuentaCliente = cuentas.CodUsuarioVenta;

                            decimal totalCuenta = cuentas.CuentasXCobrar;

                            var clienteCobrar = context.ClientesCuentasPorCobrar.Where(c => c.CodCliente == cuentaCliente).FirstOrDefault();

                            if (clienteCobrar != null)
                            {
                                // Adds the invoice's receivable amount back to the balance. For
                                // example, a Saldo of 100 and a CuentasXCobrar of 25 give 125. The
                                // tracked entity is written at SaveChanges.
                                clienteCobrar.Saldo = clienteCobrar.Saldo + totalCuenta;
                            }
                        }

                        //INCREMENTAR CUENTAS POR COBRAR CLIENTE
                        var cuentasCF = context.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == idFactur && f.CodCliente == "0002")
                            .Select(f => new
                            {
                                f.Factura,
                                f.NumAutorizacion,
                                f.CodCliente,
                                f.CodUsuarioVenta,
                                f.CodSucursal,
                                f.CuentasXCobrar
                            }).FirstOrDefault();

                        // This block runs independently of the "0001" block above. In this method
                        // both checks always run, while the void methods below run the "0002"
                        // lookup only when the "0001" lookup finds nothing.
                        if (cuentasCF != null)
                        {
                            string cuentaCliente = cuentasCF.CodUsuarioVenta;

                            decimal totalCuenta = cuentasCF.CuentasXCobrar;

                            var clienteCobrar = context.ClientesCuentasPorCobrar.Where(c => c.CodCliente == cuentaCliente).FirstOrDefault();

                            if (clienteCobrar != null)
                            {
                                clienteCobrar.Saldo = clienteCobrar.Saldo + totalCuenta;
                            }
                        }

                        //INCREMENTAR STOCK DE INSUMO
                        List<DesagragadoProductoDto> ldesagrupado = new List<DesagragadoProductoDto>();
                        // Each DataTable row becomes one product line with its quantity. CodInsumo
                        // is left null here because the breakdown call fills in the insumo lines.
                        foreach (DataRow item in dtFactura.Rows)
                        {
                            DesagragadoProductoDto datos = new DesagragadoProductoDto()
                            {
                                Cantidad = Convert.ToDecimal(item["Cantidad"]),
                                CodProducto = item["CodProducto"].ToString(),
                                CodInsumo = null
                            };
                            ldesagrupado.Add(datos);
                        }
                        // The returned items are matched by CodInsumo. Their Cantidad values are
                        // added to stock, so the breakdown must already scale insumo quantities to
                        // the sold product quantities.
                        List<DesagragadoProductoDto> desagrupado = _GestorStockInsumoSaldoActual.DesagregadoVariosProducto(ldesagrupado);

                        foreach (DesagragadoProductoDto item in desagrupado)
                        {
                            // The lookup is limited to the current branch. An insumo with no
                            // StockInsumoSaldoActual row in that branch is silently skipped.
                            var itemStock = context.StockInsumoSaldoActual.Where(s => s.CodInsumo == item.CodInsumo && s.CodSucursal == pCodSucursal).FirstOrDefault();
                            if (itemStock != null)
                            {
                                // This is an addition, so stock goes back up. If the same insumo
                                // appears twice in the breakdown, it is found as the same tracked
                                // entity and incremented twice.
                                itemStock.Cantidad = itemStock.Cantidad + item.Cantidad;
                            }
                        }

                        //ELIMINA MATERIAL DE USO PROD
                        var materialUsoProd = context.MaterialUsoProduccionTemporal.Where(m => m.IdFactur == idFactur && m.CodSucursal == pCodSucursal).ToList();
                        // Production-material rows are removed before the detail and header rows,
                        // and all three removals are sent in a single SaveChanges.
                        context.MaterialUsoProduccionTemporal.RemoveRange(materialUsoProd);

                        //ELIMINA DETALLE DE FACTURA
                        var factDetalles = context.FacturDetalleTemp.Where(fd => fd.IdFactur == idFactur && fd.CodSucursal == pCodSucursal).ToList();
                        context.FacturDetalleTemp.RemoveRange(factDetalles);

                        //ELIMINA FACTURA
                        var factura = context.FacturTemp.Where(fd => fd.IdFactur == idFactur && fd.CodSucursal == pCodSucursal).ToList();
                        // Removes every FacturTemp row with this IdFactur in the branch, including
                        // any row read above for the balance updates.
                        context.FacturTemp.RemoveRange(factura);


                        // SaveChanges and then Commit is the only path that returns true. Any
                        // exception before or during them reaches the catch, which rolls back and
                        // returns false. The caller is never shown the message.
                        context.SaveChanges();
                        transaction.Commit();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        transaction.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Voids an invoice, keeping its FacturTemp row with Estado "A", and returns a DataTable of
        /// the voided invoice's lines joined to StockProducto. When a failure happens before
        /// commit, it calls itself again with pContador minus one. With the default 9, the attempts
        /// run with 9, 8, ... 0, which makes ten in total, and a failure at 0 returns null. A
        /// failure after commit returns null at once.
        /// </summary>
        public DataTable AnularFacturaSinjornalizar(
            DataTable dtFactura,
            string pCodUsuario,
            string pMotivo,
            string pCodSucursal,
            bool pPreparado,
            bool pSfe,
            int pContador = 9
            )
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    // This local only receives the decremented value in the retry call below. The
                    // number of attempts is governed by pContador.
                    int contador = 10; //maximo 10 intentos
                    // Becomes true right after Commit. It tells the catch that rolling back or
                    // retrying would act on an already-committed transaction.
                    bool confirmado = false;
                    try
                    {
                        //FECHA FIJA
                        DateTime fechaFija = context.Database.SqlQuery<DateTime>("select getdate()").First();

                        int idFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"]);
                        // Comanda is read from the first row as well. It is used later to flag the
                        // on-screen command orders tied to this invoice.
                        int comanda = Convert.ToInt32(dtFactura.Rows[0]["Comanda"]);

                        // Here the reason goes to MotivoAnulacionFactura, whereas the delete path
                        // writes HistorialEliminacionFacturasManuales.
                        var motivoAnulacion = new MotivoAnulacionFactura
                        {
                            CodSucursal = pCodSucursal,
                            IdFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"]),
                            Motivo = pMotivo,
                            CodUsuario = pCodUsuario,
                            FechaHora = fechaFija
                        };

                        context.MotivoAnulacionFactura.Add(motivoAnulacion);

                        //INCREMENTAR CUENTAS POR COBRAR CLIENTE
                        var cuentas = context.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == idFactur && f.CodCliente == "0001")
                            .Select(f => new
                            {
                                f.Factura,
                                f.NumAutorizacion,
                                f.CodCliente,
                                f.CodUsuarioVenta,
                                f.CodSucursal,
                                f.CuentasXCobrar
                            }).FirstOrDefault();

                        // Exactly one of the two balance updates can apply. If a "0001" row
                        // exists, it is used and the "0002" lookup never runs.
                        if (cuentas != null)
                        {
                            string cuentaCliente = cuentas.CodUsuarioVenta;

                            decimal totalCuenta = cuentas.CuentasXCobrar;

                            var clienteCobrar = context.ClientesCuentasPorCobrar.Where(c => c.CodCliente == cuentaCliente).FirstOrDefault();

                            if (clienteCobrar != null)
                            {
                                clienteCobrar.Saldo = clienteCobrar.Saldo + totalCuenta;
                            }
                        }
                        else
                        {
                            //INCREMENTAR CUENTAS POR COBRAR CLIENTE
                            var cuentasCF = context.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == idFactur && f.CodCliente == "0002")
                                .Select(f => new
                                {
                                    f.Factura,
                                    f.NumAutorizacion,
                                    f.CodCliente,
                                    f.CodUsuarioVenta,
                                    f.CodSucursal,
                                    f.CuentasXCobrar
                                }).FirstOrDefault();

                            if (cuentasCF != null)
                            {
                                string cuentaCliente = cuentasCF.CodUsuarioVenta;

                                decimal totalCuenta = cuentasCF.CuentasXCobrar;

                                var clienteCobrar = context.ClientesCuentasPorCobrar.Where(c => c.CodCliente == cuentaCliente).FirstOrDefault();

                                if (clienteCobrar != null)
                                {
                                    clienteCobrar.Saldo = clienteCobrar.Saldo + totalCuenta;
                                }
                            }
                        }

                        //INCREMENTAR STOCK DE INSUMO
                        List<DesagragadoProductoDto> ldesagrupado = new List<DesagragadoProductoDto>();
                        foreach (DataRow item in dtFactura.Rows)
                        {
                            DesagragadoProductoDto datos = new DesagragadoProductoDto()
                            {
                                Cantidad = Convert.ToDecimal(item["Cantidad"]),
                                CodProducto = item["CodProducto"].ToString(),
                                CodInsumo = null
                            };
                            ldesagrupado.Add(datos);
                        }
                        List<DesagragadoProductoDto> desagrupado = _GestorStockInsumoSaldoActual.DesagregadoVariosProducto(ldesagrupado);

                        // Uses the same restock as the delete path. Quantities in dtFactura are
                        // returned to the branch's insumo stock before the invoice is marked.
                        foreach (DesagragadoProductoDto item in desagrupado)
                        {
                            var itemStock = context.StockInsumoSaldoActual.Where(s => s.CodInsumo == item.CodInsumo && s.CodSucursal == pCodSucursal).FirstOrDefault();
                            if (itemStock != null)
                            {
                                itemStock.Cantidad = itemStock.Cantidad + item.Cantidad;
                            }
                        }

                        //ELIMINA MATERIAL DE USO PROD
                        var materialUsoProd = context.MaterialUsoProduccionTemporal.Where(m => m.IdFactur == idFactur && m.CodSucursal == pCodSucursal).ToList();
                        context.MaterialUsoProduccionTemporal.RemoveRange(materialUsoProd);

                        // Unlike the delete path, the invoice header is kept and only its Estado
                        // is changed to "A". Its detail rows also stay in place.
                        FacturTemp facturTemp = context.FacturTemp.Where(fd => fd.IdFactur == idFactur && fd.CodSucursal == pCodSucursal).FirstOrDefault();
                        if (facturTemp != null)
                            facturTemp.Estado = "A";
                        //Pregunta por el tipo de anulacion a sin jornalizar y asigna valores base solo si llega por sfe
                        DateTime fechaExpiracion;
                        string llave;
                        // For an SFE void, the expiration is the application's current time and
                        // the key is an empty string. Otherwise both values come from the
                        // Dosificacion row that matches the invoice's authorization number.
                        if (pSfe)
                        {
                            fechaExpiracion = DateTime.Now;
                            llave = "";
                        }
                        else
                        {
                            // First throws when no Dosificacion matches. facturTemp is also read
                            // here without a null check, so either case sends control to the
                            // catch, which retries.
                            Dosificacion dosificacion = context.Dosificacion.First(d => d.NumAutorizacion == facturTemp.NumAutorizacion);
                            fechaExpiracion = dosificacion.FechaExpiracion;
                            llave = dosificacion.Llave;
                        }

                        // Detail lines are loaded into memory now, before the commit, so the join
                        // after the commit works on a list rather than building a new query over
                        // FacturDetalleTemp.
                        var detalleFactura = context.FacturDetalleTemp.Where(f => f.CodSucursal == facturTemp.CodSucursal && f.IdFactur == facturTemp.IdFactur).ToList();
                        // Command orders are matched by ComandasEnPantallaId equal to the
                        // invoice's IdFactur together with the comanda number taken from the first
                        // row.
                        var comandaFact = context.ComandasEnPantalla.Where(c => c.ComandasEnPantallaId == idFactur && c.Comanda == comanda).ToList();

                        foreach (var item in comandaFact)
                        {
                            item.FacturaAnulada = true;
                        }

                        // A single SaveChanges writes the reason row, balance, stock, material
                        // removals, Estado "A" and FacturaAnulada flags. The commit then makes
                        // them durable together.
                        context.SaveChanges();
                        transaction.Commit();
                        confirmado = true;

                        // This runs after the commit, so a failure while building the result still
                        // leaves the void committed. The catch below then returns null without
                        // trying the void again. detalleFactura is already a list, so the join runs
                        // in memory and enumerates StockProducto from the database.
                        var itemDetalles = detalleFactura.Join(context.StockProducto, r => r.CodProducto, s => s.CodProducto, (r, s) => new
                        {
                            s.Articulo,
                            r.Cantidad,
                            s.Precio,
                            facturTemp.Comanda,
                            facturTemp.Factura,
                            facturTemp.Fecha,
                            facturTemp.Nit,
                            facturTemp.Nombre,
                            facturTemp.Cobrado,
                            llave,
                            facturTemp.NumAutorizacion,
                            facturTemp.Efectivo,
                            facturTemp.Anotado,
                            facturTemp.Descuento,
                            fechaExpiracion,
                            facturTemp.FechaHoraRegistro,
                            facturTemp.Tarjeta,
                            facturTemp.CuentasXCobrar,
                            facturTemp.Cambio,
                            facturTemp.Estado,
                            facturTemp.Vales,
                            facturTemp.IdFactur,
                            s.CodProducto,
                            facturTemp.CodControl,
                            facturTemp.NroHabilitacionCajero
                        }).ToList();
                        // Join is an inner join, so a detail line whose CodProducto has no
                        // StockProducto row is dropped. A product with several StockProducto rows
                        // yields several rows. Each resulting row repeats the invoice header
                        // fields, and the list is turned into the returned DataTable.
                        DataTable d = UtilFunciones.ConvertirListaDataTable(itemDetalles);
                        return d;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        // After a commit, returning null keeps the method from rolling back a
                        // finished transaction or voiding the invoice a second time.
                        if (confirmado)
                            return null;
                        // The transaction is rolled back and disposed before the recursive call.
                        // The outer context stays open until the inner call returns and its using
                        // block ends.
                        transaction.Rollback();
                        transaction.Dispose();
                        return pContador > 0 ? this.AnularFacturaSinjornalizar(dtFactura, pCodUsuario, pMotivo, pCodSucursal, pPreparado, pSfe, contador = pContador - 1) : null;
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same void as AnularFacturaSinjornalizar, but builds the returned table with
        /// DatosFacturaAnulada on the same context, which runs the spDatosAnulaFactura procedure
        /// instead of an in-memory join.
        /// </summary>
        public DataTable AnularFacturaSinjornalizarSFE(
            DataTable dtFactura,
            string pCodUsuario,
            string pMotivo,
            string pCodSucursal,
            bool pPreparado,
            bool pSfe,
            int pContador = 9
            )
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    int contador = 10; //maximo 10 intentos
                    bool confirmado = false;
                    try
                    {
                        //FECHA FIJA
                        DateTime fechaFija = context.Database.SqlQuery<DateTime>("select getdate()").First();

                        int idFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"]);
                        int comanda = Convert.ToInt32(dtFactura.Rows[0]["Comanda"]);

                        var motivoAnulacion = new MotivoAnulacionFactura
                        {
                            CodSucursal = pCodSucursal,
                            IdFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"]),
                            Motivo = pMotivo,
                            CodUsuario = pCodUsuario,
                            FechaHora = fechaFija
                        };

                        context.MotivoAnulacionFactura.Add(motivoAnulacion);

                        //INCREMENTAR CUENTAS POR COBRAR CLIENTE
                        var cuentas = context.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == idFactur && f.CodCliente == "0001")
                            .Select(f => new
                            {
                                f.Factura,
                                f.NumAutorizacion,
                                f.CodCliente,
                                f.CodUsuarioVenta,
                                f.CodSucursal,
                                f.CuentasXCobrar
                            }).FirstOrDefault();

                        if (cuentas != null)
                        {
                            string cuentaCliente = cuentas.CodUsuarioVenta;

                            decimal totalCuenta = cuentas.CuentasXCobrar;

                            var clienteCobrar = context.ClientesCuentasPorCobrar.Where(c => c.CodCliente == cuentaCliente).FirstOrDefault();

                            if (clienteCobrar != null)
                            {
                                clienteCobrar.Saldo = clienteCobrar.Saldo + totalCuenta;
                            }
                        }
                        else
                        {
                            //INCREMENTAR CUENTAS POR COBRAR CLIENTE
                            var cuentasCF = context.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == idFactur && f.CodCliente == "0002")
                                .Select(f => new
                                {
                                    f.Factura,
                                    f.NumAutorizacion,
                                    f.CodCliente,
                                    f.CodUsuarioVenta,
                                    f.CodSucursal,
                                    f.CuentasXCobrar
                                }).FirstOrDefault();

                            if (cuentasCF != null)
                            {
                                string cuentaCliente = cuentasCF.CodUsuarioVenta;

                                decimal totalCuenta = cuentasCF.CuentasXCobrar;

                                var clienteCobrar = context.ClientesCuentasPorCobrar.Where(c => c.CodCliente == cuentaCliente).FirstOrDefault();

                                if (clienteCobrar != null)
                                {
                                    clienteCobrar.Saldo = clienteCobrar.Saldo + totalCuenta;
                                }
                            }
                        }

                        //INCREMENTAR STOCK DE INSUMO
                        List<DesagragadoProductoDto> ldesagrupado = new List<DesagragadoProductoDto>();
                        foreach (DataRow item in dtFactura.Rows)
                        {
                            DesagragadoProductoDto datos = new DesagragadoProductoDto()
                            {
                                Cantidad = Convert.ToDecimal(item["Cantidad"]),
                                CodProducto = item["CodProducto"].ToString(),
                                CodInsumo = null
                            };
                            ldesagrupado.Add(datos);
                        }
                        List<DesagragadoProductoDto> desagrupado = _GestorStockInsumoSaldoActual.DesagregadoVariosProducto(ldesagrupado);

                        foreach (DesagragadoProductoDto item in desagrupado)
                        {
                            var itemStock = context.StockInsumoSaldoActual.Where(s => s.CodInsumo == item.CodInsumo && s.CodSucursal == pCodSucursal).FirstOrDefault();
                            if (itemStock != null)
                            {
                                itemStock.Cantidad = itemStock.Cantidad + item.Cantidad;
                            }
                        }

                        //ELIMINA MATERIAL DE USO PROD
                        var materialUsoProd = context.MaterialUsoProduccionTemporal.Where(m => m.IdFactur == idFactur && m.CodSucursal == pCodSucursal).ToList();
                        context.MaterialUsoProduccionTemporal.RemoveRange(materialUsoProd);

                        // The header is read after the stock and material changes are tracked. If
                        // no header exists, the Dosificacion lookup or the detail query below
                        // reaches the catch.
                        FacturTemp facturTemp = context.FacturTemp.Where(fd => fd.IdFactur == idFactur && fd.CodSucursal == pCodSucursal).FirstOrDefault();
                        if (facturTemp != null)
                            facturTemp.Estado = "A";
                        //Pregunta por el tipo de anulacion a sin jornalizar y asigna valores base solo si llega por sfe
                        DateTime fechaExpiracion;
                        string llave;
                        if (pSfe)
                        {
                            fechaExpiracion = DateTime.Now;
                            llave = "";
                        }
                        else
                        {
                            Dosificacion dosificacion = context.Dosificacion.First(d => d.NumAutorizacion == facturTemp.NumAutorizacion);
                            fechaExpiracion = dosificacion.FechaExpiracion;
                            llave = dosificacion.Llave;
                        }

                        var detalleFactura = context.FacturDetalleTemp.Where(f => f.CodSucursal == facturTemp.CodSucursal && f.IdFactur == facturTemp.IdFactur).ToList();
                        var comandaFact = context.ComandasEnPantalla.Where(c => c.ComandasEnPantallaId == idFactur && c.Comanda == comanda).ToList();

                        foreach (var item in comandaFact)
                        {
                            item.FacturaAnulada = true;
                        }

                        // DatosFacturaAnulada runs after Commit, so the procedure sees the Estado
                        // "A" and the other saved changes.
                        context.SaveChanges();
                        transaction.Commit();
                        confirmado = true;
                        // This call runs outside the committed transaction. An exception here
                        // still reaches the catch, which returns null without a rollback or retry.
                        var dt = DatosFacturaAnulada(idFactur, pCodSucursal, context);
                        return dt;
                        
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        if (confirmado)
                            return null;
                        transaction.Rollback();
                        transaction.Dispose();
                        // The retry goes through AnularFacturaSinjornalizarSFE with the same
                        // arguments, so later attempts also return the DatosFacturaAnulada result.
                        return pContador > 0 ? this.AnularFacturaSinjornalizarSFE(dtFactura, pCodUsuario, pMotivo, pCodSucursal, pPreparado, pSfe, contador = pContador - 1) : null;
                    }
                }
            }
        }
        /// <summary>
        /// Sends the whole DTO to spSfe_FacturasAnuladasKrakenInsertUpdate as one JSON string,
        /// together with pOpciones. The procedure's first result row comes back as a ResultadoDto.
        /// </summary>
        public ResultadoDto Sfe_FacturasAnuladasKrakenInsertUpdate(Sfe_FacturasAnuladasKrakenDto pFfe_FacturasAnuladasKrakenDto, int pOpciones)
        {
            try
            {
                using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
                {
                    // The stored procedure receives the DTO only in this serialized form, so the
                    // JSON property names produced by SerializarJson must match what the procedure
                    // reads.
                    string jEntidad = SerializarJson.Serializar<Sfe_FacturasAnuladasKrakenDto>(pFfe_FacturasAnuladasKrakenDto);
                    string query = "EXEC  [SOLTENIX].[spSfe_FacturasAnuladasKrakenInsertUpdate]   @pEntidad, @pOpciones";

                    SqlParameter Entidad = new SqlParameter("@pEntidad", jEntidad);
                    SqlParameter Opciones = new SqlParameter("@pOpciones", pOpciones);

                    object[] parameters = new object[] { Entidad, Opciones };
                    
                    // First throws if the procedure returns no rows. That exception is wrapped and
                    // rethrown by the catch below, like any other error.
                    var detalleFactura = context.Database.SqlQuery<ResultadoDto>(query, parameters).First();
                    return detalleFactura;
                }
            }
            catch (Exception e)
            {
                // The new exception keeps the original as InnerException. Unlike most readers
                // here, this method never returns null on failure.
                throw new Exception(e.Message, e);
            }
        }
        /// <summary>
        /// Voids an invoice from a previous shift entirely through spAnulaFacturaTurnoPasado inside
        /// an explicit transaction and returns the procedure's rows as a DataTable. It retries
        /// itself on failure, the same way the void methods do: up to ten attempts with the default
        /// pContador, and null after the last failure.
        /// </summary>
        public DataTable GrabaAnulacionFacturaTurnoAnterior(string pNumAutorizacion
            ,int pIdFactur
            ,string pCodSucursal
            ,string pMotivo
            ,string pCodUsuario
            ,string pRazonSocial
            ,string pNit
            ,int pContador = 9
           )
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    int contador = 10; //maximo 10 intentos
                    try
                    {


                        string query = "EXEC  [soltenix].[spAnulaFacturaTurnoPasado]  @pNroHabilitacionCajero, @pIdFactur, @pCodSucursal, @pRazonSocial, @pNit, @pUsuario, @pMotivoAnula";

                        // The value of pNumAutorizacion is what gets bound to the procedure's
                        // @pNroHabilitacionCajero parameter.
                        SqlParameter pNroHabilitacionCajero = new SqlParameter("@pNroHabilitacionCajero", pNumAutorizacion);
                        SqlParameter pIdFactur1 = new SqlParameter("@pIdFactur", pIdFactur);
                        SqlParameter pCodSucursal1 = new SqlParameter("@pCodSucursal", pCodSucursal);
                        SqlParameter pRazonSocial1 = new SqlParameter("@pRazonSocial", pRazonSocial);
                        SqlParameter pNit1 = new SqlParameter("@pNit", pNit);
                        SqlParameter pUsuario = new SqlParameter("@pUsuario", pCodUsuario);
                        SqlParameter pMotivoAnula = new SqlParameter("@pMotivoAnula", pMotivo);

                        object[] parameters = new object[] { pNroHabilitacionCajero, pIdFactur1, pCodSucursal1, pRazonSocial1, pNit1, pUsuario, pMotivoAnula };

                        // ToList runs the procedure at this point, inside the open transaction,
                        // and maps each returned row to AnulaFacturaTurnoPasado by column name.
                        var detalleFactura = context.Database.SqlQuery<AnulaFacturaTurnoPasado>(query, parameters).ToList();

                        DataTable mi_datatable = UtilFunciones.ConvertirListaDataTable(detalleFactura);

                        // Commit comes after the DataTable conversion, so a failure during
                        // conversion still rolls back the procedure's work and triggers a retry.
                        transaction.Commit();
                        return mi_datatable;

                    }

                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        transaction.Rollback();
                        transaction.Dispose();
                        // Each retry opens a new context and transaction and runs the procedure
                        // again with the same arguments. With pContador at 9, there are at most
                        // ten executions before null is returned.
                        return pContador > 0 ? this.GrabaAnulacionFacturaTurnoAnterior(pNumAutorizacion, pIdFactur, pCodSucursal, pMotivo, pCodUsuario, pRazonSocial, pNit, contador = pContador - 1) : null;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the caller's context and does not dispose it, so the caller controls that context's
        /// lifetime and any transaction on it. In AnularFacturaSinjornalizarSFE it runs after the
        /// commit on the same context.
        /// </summary>
        public DataTable DatosFacturaAnulada(
            int pIdFactur,
            string pCodSucursal,
            EVNETECEntities contexto)
        {
            
            // The procedure takes the invoice id and branch as positional parameters in this
            // order.
            string query = "EXEC  [soltenix].[spDatosAnulaFactura]   @pIdFactur, @pCodSucursal";

            SqlParameter Factura = new SqlParameter("@pIdFactur", pIdFactur);
            SqlParameter CodSucursal = new SqlParameter("@pCodSucursal", pCodSucursal);

            object[] parameters = new object[] { Factura, CodSucursal };

            // ToList runs the procedure immediately. Each row is mapped to DatosAnulaFacturaSFEDto
            // by column name before it is converted to the returned DataTable.
            var detalleFactura = contexto.Database.SqlQuery<DatosAnulaFacturaSFEDto>(query, parameters).ToList();

            DataTable mi_datatable = UtilFunciones.ConvertirListaDataTable(detalleFactura);

            return mi_datatable;
        }

        /// <summary>
        /// Lists the SFE voided-invoice records through the gestor with a context that lives only
        /// for this call.
        /// </summary>
        public List<Sfe_FacturasAnuladasKrakenDto> ObtenerSfe_FacturasAnuladasKraken()
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<Sfe_FacturasAnuladasKrakenDto> retorno = _GestorAnulacionFactura.ObtenerSfe_FacturasAnuladasKraken(
                        context
                    );
                    return retorno;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    // As in the other readers, any failure becomes null, so callers cannot tell an
                    // error apart from a null returned by the gestor.
                    return null;
                }
            }

        }
        #endregion  

    }
}
