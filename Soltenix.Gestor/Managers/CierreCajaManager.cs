/*
 * Closes a cashier's session and supplies the totals and invoice data used at cash close. Most
 * methods open a context, delegate to GestorCierreCaja, and replace any failure with a default
 * (null, 0 or false). Closing has two routes. Two methods call stored procedures and read a result
 * code. InsertUpdateCierreCajero does the work in code: inside one transaction it marks the
 * cashier closed and moves that cashier's invoices, with their detail, flavour statistics,
 * production material and table-service rows, from the temporary tables into the permanent ones.
 * GrabaCambioTipoPago edits a temporary invoice, so it works only on invoices that a close has not
 * yet moved.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class CierreCajaManager
    {
        /// <summary>
        /// Created once and given a new context on every call, so it holds no database state
        /// between calls.
        /// </summary>
        private IGestorCierreCaja _GestorCierreCaja;
        private string _CadenaConexion;

        public CierreCajaManager()
        {
            _GestorCierreCaja = new GestorCierreCaja();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Runs spCierreCajaCajeroCentral and maps its first result row: a Success value of 0 gives
        /// true, and any other value gives false. An exception also gives false, including the one
        /// First throws when the procedure returns no rows, so false does not tell the caller which
        /// of these happened.
        /// </summary>
        public bool SpInsertUpdateCierreCajeroCentral(int pNroHabilitacionCajero, string pCodSucursal, decimal pDeclaradoBs, decimal pDeclaradoUs, decimal pDiferencia)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The placeholders are positional in the EXEC text, and each must match the
                    // name of one SqlParameter built below.
                    var spCommand = "EXEC  [soltenix].[spCierreCajaCajeroCentral] @pNroHabilitacionCajero, @pCodSucursal, @pDeclaradoBs, @pDeclaradoUs, @pDiferencia";

                    var pNroHabilitacionCajeroSql = new SqlParameter("@pNroHabilitacionCajero", pNroHabilitacionCajero);
                    var pCodSucursalSql = new SqlParameter("@pCodSucursal", pCodSucursal);
                    var pDeclaradoBsSql = new SqlParameter("@pDeclaradoBs", pDeclaradoBs);
                    var pDeclaradoUsSql = new SqlParameter("@pDeclaradoUs", pDeclaradoUs);
                    var pDiferenciaSql = new SqlParameter("@pDiferencia", pDiferencia);

                    // ResultadoDto is filled from the result columns by name, so the procedure
                    // must return a column named Success. First takes only the first row and
                    // ignores any others.
                    var resultado = dbContext.Database.SqlQuery<ResultadoDto>(spCommand, pNroHabilitacionCajeroSql, pCodSucursalSql, pDeclaradoBsSql, pDeclaradoUsSql, pDiferenciaSql).First();

                    if (resultado.Success == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's invoice number for the cashier and date, with pMax and
        /// pReconstruccion passed through unchanged. A failure returns 0, which callers cannot tell
        /// apart from a real result of 0.
        /// </summary>
        public int FacturaMaxMinCajero(int pNroHabilitacionCajero,string pCodSucursal,DateTime pFecha,bool pMax,bool pReconstruccion)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.FacturaMaxMinCajero(pNroHabilitacionCajero,pCodSucursal,pFecha,pMax,pReconstruccion,dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's totals DTO, or null on any failure; pManual only selects what the
        /// gestor counts.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajero(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha,bool pManual,bool pReconstruccion)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.TotalVentasSistemaCajero(pNroHabilitacionCajero,pCodSucursal,pFecha,pManual,pReconstruccion,dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern as TotalVentasSistemaCajero, with pMoneda in place of pManual; null means
        /// the query failed.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajeroMoneda(int pNroHabilitacionCajero,string pCodSucursal,DateTime pFecha,bool pMoneda,bool pReconstruccion)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.TotalVentasSistemaCajeroMoneda(pNroHabilitacionCajero,pCodSucursal,pFecha,pMoneda,pReconstruccion,dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Totals filtered by the pTipo string, which is passed to the gestor without checking.
        /// Returns null on failure.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasCajeroClasificado(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha,string pTipo,bool pReconstruccion)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.TotalVentasCajeroClasificado(pNroHabilitacionCajero,pCodSucursal,pFecha,pTipo,pReconstruccion,dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes no date, unlike the other totals; the gestor works from cashier, branch and
        /// pReconstruccion alone. Returns null on failure.
        /// </summary>
        public TotalVentasSistemaCajeroDto NroFacturasEmpresaProductoFactura(int pNroHabilitacionCajero, string pCodSucursal,bool pReconstruccion)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.NroFacturasEmpresaProductoFactura(pNroHabilitacionCajero, pCodSucursal, pReconstruccion, dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// Closes a cashier session in code. Inside one transaction it updates the cashier row,
        /// copies every temporary invoice and its related rows into the permanent tables, deletes
        /// the temporary rows and saves everything with a single SaveChanges. It returns true after
        /// commit. Any error returns false after rollback, including First finding no cashier for
        /// the number and branch.
        /// </summary>
        public bool InsertUpdateCierreCajero(int pNroHabilitacionCajero, string pCodSucursal, decimal pDeclaradoBs, decimal pDeclaradoUs, decimal pDiferencia)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            using (var dbCxtTransaction = dbContext.Database.BeginTransaction())
            {
                try
                {
                    // The close time comes from the database server, not the client, and the
                    // cashier close time and every invoice's FechaHoraJornalizacion share this one
                    // value.
                    var fecha = dbContext.Database.SqlQuery<DateTime>("select getdate()").First();

                    //Cajero...
                    var cajero = dbContext.Cajeros.Where(c => c.NroHabilitacionCajero == pNroHabilitacionCajero
                    && c.CodSucursal == pCodSucursal).First();
                    // The cashier entity is tracked by the context, so these flag and amount
                    // changes are written only by the final SaveChanges, together with the invoice
                    // moves.
                    cajero.Activo = false;
                    cajero.Cerrado = true;
                    cajero.FechaHoraCerrado = fecha;
                    cajero.DeclaradoBs = pDeclaradoBs;
                    cajero.DeclaradoUs = pDeclaradoUs;
                    cajero.Diferencia = pDiferencia;

                    // The permanent rows are collected here and queued after the loop; nothing is
                    // written until SaveChanges.
                    var factur = new List<Factur>();
                    var facturDetalle = new List<FacturDetalle>();
                    var estadisticaPresasSabores = new List<EstadisticaPresasSabores>();
                    var materialUsoProduccion = new List<MaterialUsoProduccion>();

                    // The temporary rows fetched for each invoice are gathered here so that they
                    // can all be removed once the loop ends.
                    var facturDetalleTemp = new List<FacturDetalleTemp>();
                    var estadisticaPresasSaboresTemp = new List<EstadisticaPresasSaboresTemp>();

                    var materialUsoProduccionTemporal = new List<MaterialUsoProduccionTemporal>();

                    // Loads all temporary invoices for this cashier and branch. With none, the
                    // loop does not run, and the cashier is still closed.
                    var facturTemporal = dbContext.FacturTemp.Where(f => f.NroHabilitacionCajero == pNroHabilitacionCajero
                       && f.CodSucursal == pCodSucursal).ToList();

                    // Ends up holding the CodUsuario of the first invoice processed; it is the
                    // only key later used to pick table-service rows.
                    var codUsuario = string.Empty;

                    foreach (var item in facturTemporal)
                    {

                        // A field-by-field copy into the permanent invoice that keeps IdFactur, so
                        // that the copied detail rows still point to it. Jornalizado is forced to
                        // true, and the jornalization time is set to the shared server time.
                        var pago = new Factur
                        {
                            IdFactur = item.IdFactur,
                            NumAutorizacion = item.NumAutorizacion,
                            CodSucursal = item.CodSucursal,
                            Factura = item.Factura,
                            Comanda = item.Comanda,
                            CodCliente = item.CodCliente,
                            CodControl = item.CodControl,
                            Cambio = item.Cambio,
                            Efectivo = item.Efectivo,
                            Anotado = item.Anotado,
                            Cobrado = item.Cobrado,
                            CuentasXCobrar = item.CuentasXCobrar,
                            Vales = item.Vales,
                            Tarjeta = item.Tarjeta,
                            Descuento = item.Descuento,
                            Nombre = item.Nombre,
                            TipoConsumo = item.TipoConsumo,
                            Vale = item.Vale,
                            NumCanje = item.NumCanje,
                            CodDescuento = item.CodDescuento,
                            CodUsuario = item.CodUsuario,
                            Nit = item.Nit,
                            Jornalizacion = item.Jornalizacion,
                            FechaHoraJornalizacion = fecha,
                            FechaHoraRegistro = item.FechaHoraRegistro,
                            Estado = item.Estado,
                            Jornalizado = true,
                            CodReferencia = item.CodReferencia,
                            CodVale = item.CodVale,
                            CodPuntoDeVenta = item.CodPuntoDeVenta,
                            NroHabilitacionCajero = item.NroHabilitacionCajero,
                            Moneda = item.Moneda,
                            CobradoUsd = item.CobradoUsd,
                            CodUsuarioVenta = item.CodUsuarioVenta,
                            Fecha = item.Fecha,
                            NDireccion = item.NDireccion,
                            CodDelivery = item.CodDelivery
                        };
                        factur.Add(pago);

                        // Detail rows are matched by branch and IdFactur and fetched once per
                        // invoice, so N invoices cost N queries here, plus N for statistics and N
                        // for material.
                        var detallesPagoTemp = dbContext.FacturDetalleTemp.Where(f => f.CodSucursal == item.CodSucursal
                            && f.IdFactur == item.IdFactur).ToList();

                        foreach (var detalle in detallesPagoTemp)
                        {
                            var detallePago = new FacturDetalle
                            {
                                IdFactur = detalle.IdFactur,
                                CodSucursal = detalle.CodSucursal,
                                Anotado = detalle.Anotado,
                                Cobrado = detalle.Cobrado,
                                Descuento = detalle.Descuento,
                                CodProducto = detalle.CodProducto,
                                Cantidad = detalle.Cantidad
                            };
                            facturDetalle.Add(detallePago);
                        }

                        // The original temporary rows are kept so that they can be deleted after
                        // being copied.
                        facturDetalleTemp.AddRange(detallesPagoTemp);

                        var estadisticaPresasSaboresTemporal = dbContext.EstadisticaPresasSaboresTemp.Where(f => f.CodSucursal == item.CodSucursal
                            && f.IdFactur == item.IdFactur).ToList();

                        foreach (var presaSaborTemp in estadisticaPresasSaboresTemporal)
                        {
                            var presaSabor = new EstadisticaPresasSabores
                            {
                                IdFactur = presaSaborTemp.IdFactur,
                                CodSucursal = presaSaborTemp.CodSucursal,
                                CodProducto = presaSaborTemp.CodProducto,
                                CodPresaSabor = presaSaborTemp.CodPresaSabor,
                                Cantidad = presaSaborTemp.Cantidad,
                                CantidadPresas = presaSaborTemp.CantidadPresas
                            };
                            estadisticaPresasSabores.Add(presaSabor);
                        }

                        // Same copy-then-remember pattern as the detail rows, for the flavour
                        // statistics of this invoice.
                        estadisticaPresasSaboresTemp.AddRange(estadisticaPresasSaboresTemporal);

                        // Rows must match the given cashier and branch, this invoice, and this
                        // invoice's own cashier number, so they are kept only when both cashier
                        // numbers agree.
                        var materialUsoProduccionCajeroTemporal = dbContext.MaterialUsoProduccionTemporal.Where(m => m.NroHabilitacionCajero == pNroHabilitacionCajero && 
                        m.CodSucursal==pCodSucursal && m.IdFactur==item.IdFactur && m.NroHabilitacionCajero==item.NroHabilitacionCajero).ToList();

                        // Sets the production type per invoice from the payment columns. For
                        // example, CuentasXCobrar 50 and Vales 0 gives "P", and Vales 20 and
                        // CuentasXCobrar 0 gives "V". Both positive or both zero keep the default
                        // "F".
                        var codtipoProduccion = "F";

                        //MATERIAL DE PRODUCCION SOLO RECETAS O INSUMOS COBRADOS..
                        if (item.CuentasXCobrar > 0 && item.Vales == 0)
                            codtipoProduccion = "P";
                        else if (item.Vales > 0 && item.CuentasXCobrar == 0)
                            codtipoProduccion = "V";

                        foreach (var materialProduccion in materialUsoProduccionCajeroTemporal)
                        {
                            // The cashier number goes into Jornalizacion, and Fecha takes the
                            // cashier row's FechaHora, not the close time read from the server.
                            var materialUsoProduccionCajero = new MaterialUsoProduccion
                            {
                                Jornalizacion = materialProduccion.NroHabilitacionCajero,
                                IdFactur = materialProduccion.IdFactur,
                                CodSucursal = materialProduccion.CodSucursal,
                                CodProducto = materialProduccion.CodProducto,
                                CodInsumo = materialProduccion.CodInsumo,
                                Cantidad = materialProduccion.Cantidad,
                                Fecha = cajero.FechaHora,
                                CodTipoProduccion = codtipoProduccion
                            };
                            materialUsoProduccion.Add(materialUsoProduccionCajero);

                        }

                        // These material rows are removed from the temporary table after the loop,
                        // whether or not they were copied.
                        materialUsoProduccionTemporal.AddRange(materialUsoProduccionCajeroTemporal);

                        // Only the first invoice sets the user code; later invoices with a
                        // different CodUsuario do not change it.
                        if (codUsuario == string.Empty)
                        {
                            codUsuario = item.CodUsuario;
                        }
                    }

                    //PARA LOS CLIENTES DE MESAS..
                    var facturacionAtencionMesaTemp = dbContext.FacturacionAtencionMesaTemp.Where(f => f.CodUsuario==codUsuario).ToList();
                    // Table-service rows are picked by CodUsuario alone, not by cashier or branch.
                    // When none exist, this block adds and removes nothing.
                    if (facturacionAtencionMesaTemp.Count>0)
                    {
                        var facturacionAtencionMesa = new List<FacturacionAtencionMesa>();

                        foreach (var facturacionAtencionMesaTemporal in facturacionAtencionMesaTemp)
                        {
                            var facturacionAtencion = new FacturacionAtencionMesa
                            {
                                CodProducto= facturacionAtencionMesaTemporal.CodProducto,
                                CodSucursal= facturacionAtencionMesaTemporal.CodSucursal,
                                CodUsuario= facturacionAtencionMesaTemporal.CodUsuario,
                                Fecha= facturacionAtencionMesaTemporal.Fecha,
                                IdFactur= facturacionAtencionMesaTemporal.IdFactur,
                                NombreCliente = facturacionAtencionMesaTemporal.NombreCliente,
                                NroMesa = facturacionAtencionMesaTemporal.NroMesa
                            };
                            facturacionAtencionMesa.Add(facturacionAtencion);
                        }

                        // Removing the temporary rows and adding their copies both wait for the
                        // same SaveChanges, so the move succeeds or fails as one step.
                        dbContext.FacturacionAtencionMesaTemp.RemoveRange(facturacionAtencionMesaTemp);
                        dbContext.FacturacionAtencionMesa.AddRange(facturacionAtencionMesa);
                    }
                    // All removals and additions are only queued at this point. The single
                    // SaveChanges writes them, with the cashier update, inside the open
                    // transaction.
                    dbContext.FacturDetalleTemp.RemoveRange(facturDetalleTemp);
                    dbContext.MaterialUsoProduccionTemporal.RemoveRange(materialUsoProduccionTemporal);
                    dbContext.EstadisticaPresasSaboresTemp.RemoveRange(estadisticaPresasSaboresTemp);
                    dbContext.FacturTemp.RemoveRange(facturTemporal);

                    dbContext.Factur.AddRange(factur);
                    dbContext.FacturDetalle.AddRange(facturDetalle);
                    // Empty lists added through AddRange simply add nothing, so this check only
                    // skips a call that would have no effect.
                    if (estadisticaPresasSabores.Count>0)
                        dbContext.EstadisticaPresasSabores.AddRange(estadisticaPresasSabores);
                    dbContext.MaterialUsoProduccion.AddRange(materialUsoProduccion);

                    // If SaveChanges throws, Commit is skipped and the catch rolls back, so the
                    // cashier stays open and the temporary rows stay in place.
                    dbContext.SaveChanges();
                    dbCxtTransaction.Commit();
                    return true;

                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    // The rollback undoes the database work, and the tracked changes are dropped
                    // when the context is disposed at the end of the using block.
                    dbCxtTransaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// The same pattern as SpInsertUpdateCierreCajeroCentral, but it calls spCierreCajaCajero.
        /// Success 0 gives true, and anything else, including an exception or an empty result,
        /// gives false.
        /// </summary>
        public bool SpInsertUpdateCierreCajero(int pNroHabilitacionCajero, string pCodSucursal, decimal pDeclaradoBs, decimal pDeclaradoUs, decimal pDiferencia)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var spCommand = "EXEC  [soltenix].[spCierreCajaCajero] @pNroHabilitacionCajero, @pCodSucursal, @pDeclaradoBs, @pDeclaradoUs, @pDiferencia";

                    var pNroHabilitacionCajeroSql = new SqlParameter("@pNroHabilitacionCajero", pNroHabilitacionCajero);
                    var pCodSucursalSql = new SqlParameter("@pCodSucursal", pCodSucursal);
                    var pDeclaradoBsSql = new SqlParameter("@pDeclaradoBs", pDeclaradoBs);
                    var pDeclaradoUsSql = new SqlParameter("@pDeclaradoUs", pDeclaradoUs);
                    var pDiferenciaSql = new SqlParameter("@pDiferencia", pDiferencia);

                    var resultado = dbContext.Database.SqlQuery<ResultadoDto>(spCommand, pNroHabilitacionCajeroSql, pCodSucursalSql, pDeclaradoBsSql,pDeclaradoUsSql, pDiferenciaSql).First();

                    if (resultado.Success == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's table of dosificaciones for invoice changes, or null on any
        /// failure.
        /// </summary>
        public System.Data.DataTable ObtieneDosificacionesCambioFactura()
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.ObtieneDosificacionesCambioFactura(dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Looks up an invoice by authorisation number and invoice number through the gestor, and
        /// returns null if it is not found by the gestor or if the query throws.
        /// </summary>
        public DatosFacturaCambioPagoDto ObtieneDatosFacturaCambioPago(string pNumAutorizacion, int pFactura)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCierreCaja.ObtieneDatosFacturaCambioPago(pNumAutorizacion, pFactura, dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Overwrites only the Tarjeta amount of one temporary invoice and leaves the other payment
        /// columns as stored. Once a close has moved the invoice out of FacturTemp, First finds
        /// nothing, throws, and the method returns false.
        /// </summary>
        public bool GrabaCambioTipoPago(string pCodSucursal, int pIdFactur,decimal pMontoFactura)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            using (var dbCxtTransaction = dbContext.Database.BeginTransaction())
            {
                try
                {
                    var factura = dbContext.FacturTemp.Where(f => f.CodSucursal == pCodSucursal && f.IdFactur == pIdFactur).First();
                    factura.Tarjeta = pMontoFactura;
                    // The update runs inside an explicit transaction. If SaveChanges fails, the
                    // catch rolls it back and the stored invoice keeps its previous Tarjeta value.
                    dbContext.SaveChanges();
                    dbCxtTransaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    dbCxtTransaction.Rollback();
                    return false;
                }
            }
        }
    }
}
