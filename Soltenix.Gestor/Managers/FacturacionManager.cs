/*
 * Handles the sales side of a point-of-sale terminal: it looks up cashier, product and delivery
 * data, saves a sale with its stock, counter and table side effects, logs electronic-invoice
 * traffic, and prints invoices, vouchers and receivable slips. Most data-access methods open their
 * own EVNETECEntities context on _CadenaConexion, then either hand it to a gestor object or run
 * LINQ or a SOLTENIX stored procedure, and dispose it before returning. GrabaFactura returns a
 * DataTable of printable rows, and ImprimirFactura(DataTable, ...) reads those columns by name, so
 * the two must agree on column names. The two invoice builders, ImprimirFactura(DataTable, ...)
 * and ArmaFacturaSfe, share the c:\xmlpos folder and overwrite the QR image and schema file there
 * on every call. Failures come back in different ways depending on the method: null, false, 0, a
 * ResultadoDto with Success -2, or a rethrown exception.
 */
using Soltenix.Gestor.Factories;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using Soltenix.Poco.Modelos.Ventas;
using Soltenix.Comun.ImpuestosInternos;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static Soltenix.Comun.Utils.UtilFunciones;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// An instance keeps no open connection or transaction between calls. The only state carried
    /// from one call to the next is the devuelto property and the files under c:\xmlpos. The
    /// recursive retries in the save methods call back into the same instance, so they reuse its
    /// gestors and connection string.
    /// </summary>
    public class FacturacionManager
    {
        /// <summary>
        /// The gestor fields are set only by the parameterless constructor. Most callers hand a
        /// gestor the context opened for the current call, so the gestor shares that call's
        /// transaction only where the method opened one. The two insumo lookups call
        /// _GestorFacturacion without any context.
        /// </summary>
        IGestorFacturacion _GestorFacturacion;
        IGestorCajero _GestorCajero;
        IGestorSodas _GestorSodas;
        IGestorMenusVenta _GestorMenusVenta;
        IGestorDelivery _GestorDelivery;
        IGestorClientesEventual _GestorClientesEventual;
        IGestorPantallas _GestorPantallas;
        IGestorConfig _GestorConfig;
        IGestorSucursal _GestorSucursal;
        IGestorDosificacion _GestorDosificacion;
        /// <summary>
        /// Set once in either constructor. Every context this class creates is built from it, so
        /// one manager instance works against one database for its whole lifetime.
        /// </summary>
        private readonly string _CadenaConexion;
        /// <summary>
        /// Only EnvioPortalWebPost uses this field, to send the portal post.
        /// </summary>
        ClienteWebApi _ClienteWebApi;
        /// <summary>
        /// ObtenerFacturaPorId sets this on success. When the gestor call throws, the property
        /// keeps whatever an earlier call stored, even though the method returns null. After a
        /// failure, read the return value, not this property.
        /// </summary>
        public virtual Factur devuelto { get; set; }

        /// <summary>
        /// Field initializers run for both constructors. ImprimirFactura(string) therefore works
        /// even on an instance built from a connection string alone.
        /// </summary>
        private FacturacionFactory factoryFac = new FacturacionEspecifica();

        /// <summary>
        /// Reads the connection string and creates one instance of each gestor and the web client
        /// up front. Each manager instance gets its own set of these objects.
        /// </summary>
        public FacturacionManager()
        {
            // Whatever ConexionBDCOI.CadenaConexion returns at this moment is kept for the
            // instance's lifetime. A later change to that value does not reach an existing
            // manager.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _GestorFacturacion = new GestorFacturacion();
            _GestorCajero = new GestorCajero();
            _GestorSodas = new GestorSodas();
            _GestorMenusVenta = new GestorMenusVenta();
            _GestorDelivery = new GestorDelivery();
            _GestorClientesEventual = new GestorClientesEventual();
            _GestorPantallas = new GestorPantallas();
            _GestorConfig = new GestorConfig();
            _GestorSucursal = new GestorSucursal();
            _GestorDosificacion = new GestorDosificacion();
            _ClienteWebApi = new ClienteWebApi(0);
        }
        /// <summary>
        /// This overload sets only the connection string. Every gestor field and _ClienteWebApi
        /// stay null, so any method that goes through a gestor or the web client throws
        /// NullReferenceException when the instance comes from here. Only the methods that query
        /// _Contexto directly work.
        /// </summary>
        public FacturacionManager(string pCadena)
        {
            _CadenaConexion = pCadena;
        }
        /// <summary>
        /// Chooses a printing implementation through factoryFac by tipoFacturacion and returns what
        /// that implementation's ImprimirFactura produces. FacturacionEspecifica.iFactoryImp
        /// decides which values of tipoFacturacion are accepted and what happens for the others.
        /// </summary>
        public string ImprimirFactura(string tipoFacturacion)
        {
            IFacturacionFactory iFacDoc = factoryFac.iFactoryImp(tipoFacturacion);
            return iFacDoc.ImprimirFactura();
        }
        /// <summary>
        /// Stores the result in the public devuelto property as well as returning it. Any failure
        /// returns null.
        /// </summary>
        public Factur ObtenerFacturaPorId(int idFactura)
        {
            // The context is disposed when the using block ends, so the returned Factur is
            // detached from it. Any lazy navigation property on that entity can no longer load
            // from this context.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    devuelto = _GestorFacturacion.ObtenerFacturaPorId(idFactura, _Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return null;
            }
        }

        /// <summary>
        /// Delegates to _GestorFacturacion without opening a context here, and pFacturar passes
        /// straight through. Any exception is swallowed and the method returns null, so callers
        /// must null-check before iterating the breakdown.
        /// </summary>
        public List<DesagragadoProductoDto> DesagregadoProductosInsumos(int pCantidad, string pCodProducto, string pCodSucursal, bool pFacturar = false)
        {
            try
            {
                var devuelto = _GestorFacturacion.DesagregadoProductosInsumos(pCantidad, pCodProducto, pCodSucursal, pFacturar);
                return devuelto;
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as DesagregadoProductosInsumos: no context is opened here, and any
        /// exception turns into a null result that callers have to check for.
        /// </summary>
        public List<InsumosFaltantesDeProductoDto> ObtenerInsumosFaltantesDeProducto(int pCantidad, string pCodProducto, string pCodSucursal)
        {
            try
            {
                var devuelto = _GestorFacturacion.ObtenerInsumosFaltantesDeProducto(pCantidad, pCodProducto, pCodSucursal);
                return devuelto;
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// The gestor gets the per-call context. The returned DataTable is an in-memory object that
        /// is complete before the context is disposed, so it stays usable afterwards. On failure
        /// the method returns null.
        /// </summary>
        public DataTable ObtenerDatosDeCajero(string pCodUsuario, string pCodSucursal)
        {
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var devuelto = _GestorCajero.ObtenerDatosDeCajero(pCodUsuario, pCodSucursal, _Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return null;
            }
        }

        /// <summary>
        /// Unlike the other lookups, this one rethrows wrapped, so the caller sees database errors.
        /// </summary>
        public List<CajeroHabilitadoDto> VerificaCajeroHabiltado(int pNroHabilitacionCajero, string pCodSucursal)
        {
            // Passes the enabling number and branch to _GestorCajero together with the per-call
            // context.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var devuelto = _GestorCajero.VerificaCajeroHabiltado(pNroHabilitacionCajero, pCodSucursal, _Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                    // The wrapper keeps the original exception as InnerException, so its type and
                    // stack trace can still be reached from the caller's catch.
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns the DataTable that _GestorSodas builds with this call's context, or null on any
        /// exception.
        /// </summary>
        public DataTable ObtenerProductosNumeroSodas()
        {
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var devuelto = _GestorSodas.ObtenerProductosNumeroSodas(_Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up the NIT and business name of an occasional client by CI through
        /// _GestorClientesEventual, and returns null on any exception.
        /// </summary>
        public DataTable ObtieneNitRazonClienteEventualPorCi(string pCi)
        {
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var devuelto = _GestorClientesEventual.ObtieneNitRazonClienteEventualPorCi(pCi, _Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the screens that _GestorPantallas links to a product at a point of sale, or null
        /// on any exception.
        /// </summary>
        public List<PantallasPorProductoDto> ObtenerPantallasPorProducto(string pCodProducto, string pCodPuntoVenta)
        {
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var devuelto = _GestorPantallas.ObtenerPantallasPorProducto(pCodProducto, pCodPuntoVenta, _Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return null;
            }
        }

        /// <summary>
        /// Pairs each Hamburguesas row with its ProductosHamburguesa rows on CodHamburguesa. Both
        /// sides are context queries, so the join runs in the database as an inner join. A
        /// hamburger with no products is left out. A hamburger with three products yields three
        /// DTOs that share CodHamburguesa and Descripcion.
        /// </summary>
        public List<ProductoHamburguesaDto> ObtenerListadoDetalleHamburguesaProducto()
        {
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var productoHamburguesaDtoLista = _Contexto.Hamburguesas.Join(_Contexto.ProductosHamburguesa,
                        h => h.CodHamburguesa,
                        p => p.CodHamburguesa,
                        (h, p) => new ProductoHamburguesaDto()
                        {
                            CodHamburguesa = h.CodHamburguesa,
                            CodProducto = p.CodProducto,
                            Descripcion = h.Descripcion
                        }).ToList();
                    return productoHamburguesaDtoLista;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns false both for "no priority" and for a failed query.
        /// </summary>
        public bool ObtenerPrioridadParaDelivery(int pNumDelivery)
        {
            // Delegates to _GestorDelivery with the per-call context.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var devuelto = _GestorDelivery.ObtenerPrioridadParaDelivery(pNumDelivery, _Contexto);
                    return devuelto;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                }
                return false;
            }
        }

        /// <summary>
        /// Updates the terminal of the active cashier for this user and branch. When no such
        /// cashier exists, the null dereference rolls back and the method returns false, the same
        /// as a database error.
        /// </summary>
        public bool ActualizaTerminalCajero(string pCodUsuario, string pCodSucursal, string pTerminal)
        {
            // The query has no ordering, so when several active cashier rows match the user and
            // branch, the database decides which one is first. Only that one row receives the
            // terminal.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The explicit transaction wraps a single SaveChanges. A failed save is rolled
                // back and reported as false.
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        var cajero = _Contexto.Cajeros.Where(c => c.CodUsuarioCajero == pCodUsuario && c.CodSucursal == pCodSucursal && c.Activo == true).FirstOrDefault();
                        cajero.Terminal = pTerminal;
                        _Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                        dbContextTransaction.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts screen orders with ids taken as MAX(ComandasEnPantallaId) + 1, +2 and so on.
        /// Example: max 40 and three rows give ids 41, 42 and 43. Two concurrent calls can read the
        /// same max, and the second SaveChanges then fails and returns false with nothing inserted.
        /// </summary>
        public bool InsertaComandasEnPantalla(List<ComandasEnPantallaDto> pComandasEnPantallaDtos)
        {
            // An empty list still reads the maximum, inserts nothing, commits and returns true. A
            // null list throws in the foreach and returns false.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // isnull makes an empty table start numbering at 1.
                        int pContador = _Contexto.Database.SqlQuery<int>("Select isnull(max(ComandasEnPantallaId), 0) from soltenix.ComandasEnPantalla").First();
                        var diccionarioComandaEnPantalla = new List<ComandasEnPantalla>();
                        // Ids are handed out in list order, so the first DTO gets the lowest new
                        // id and the last DTO gets the highest.
                        foreach (var pComandasEnPantallaDto in pComandasEnPantallaDtos)
                        {
                            pContador++;
                            var comandasEnPantalla = new ComandasEnPantalla()
                            {
                                Comanda = pComandasEnPantallaDto.Comanda,
                                Cantidad = pComandasEnPantallaDto.Cantidad,
                                CodProducto = pComandasEnPantallaDto.CodProducto,
                                Texto = pComandasEnPantallaDto.Texto,
                                Entregado = pComandasEnPantallaDto.Entregado,
                                Pantalla = pComandasEnPantallaDto.Pantalla,
                                Factura = pComandasEnPantallaDto.Factura,
                                FechaHora = pComandasEnPantallaDto.FechaHora,
                                ComandasEnPantallaId = pContador,
                                CodPuntoDeVenta = pComandasEnPantallaDto.CodPuntoDeVenta,
                                Delivery = pComandasEnPantallaDto.Delivery,
                                FacturaAnulada = pComandasEnPantallaDto.FacturaAnulada,
                                FechaHoraCierre = pComandasEnPantallaDto.FechaHoraCierre,
                            };
                            diccionarioComandaEnPantalla.Add(comandasEnPantalla);
                        }
                        // AddRange only marks the rows for insertion. The INSERTs run in
                        // SaveChanges inside the transaction opened above, so after a Rollback
                        // none of the rows from a failed call remain.
                        _Contexto.ComandasEnPantalla.AddRange(diccionarioComandaEnPantalla);
                        _Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                        dbContextTransaction.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Saves a sale and everything attached to it in one EF transaction: the header, detail
        /// lines, ingredient use, stock decrements, piece/flavour statistics, delivery links and
        /// table assignments. It returns the printable rows (joined with StockProducto) as a
        /// DataTable. On DbUpdateException it rolls back and calls itself again with pContador - 1,
        /// so the default of 9 allows up to ten attempts in total. When pContador reaches 0 it
        /// returns null. Any other exception also returns null.
        /// </summary>
        public DataTable GrabaFactura(FacturTempDto pFacturTempDto,
                                           List<FacturDetalleTempDto> pFacturDetalleTempDtos,
                                           List<MaterialUsoProduccionTemporalDto> pMaterialUsoProduccionTemporalDtos,
                                           List<EstadisticaPresasSaboresDto> pEstadisticaPresasSaboresDtos,
                                           int pNumDelivery,
                                           int pNumComandaDelivery,
                                           List<AsignacionAtencionMesa> pFacturacionAtencionMesaTemps,
                                           int pContador = 9)
        {
            // One context serves the whole save, and it tracks every entity change below until the
            // single SaveChanges. Before that call, this context only runs queries.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                // Only the recursive call reads pContador1. Its initial 10 is never passed
                // anywhere.
                int pContador1 = 10;
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // The value from _GestorConfig.FechaServidor is stamped into
                        // FechaHoraRegistro. It is also returned as Fecha, FechaHoraRegistro and,
                        // when there is no dosage, FechaExpiracion on the printable rows, so every
                        // printed timestamp comes from this one value.
                        var fechaServidor = _GestorConfig.FechaServidor(_Contexto);
                        // The counters FACTUR, COMANDA and NUMERO CANJE are read here and written
                        // back later in the same transaction. If two terminals read the same
                        // Actual, the later SaveChanges fails with a duplicate key, and the
                        // DbUpdateException retry takes fresh counter values.
                        var _devueltoFacturaDto = _Contexto.NumeroDocumento.Where(n => n.Variable == "FACTUR").First();
                        // First throws InvalidOperationException when a counter row is missing,
                        // here and for the neighbouring counters. That is not a DbUpdateException,
                        // so it goes to the generic catch and the method returns null without
                        // retrying.
                        var _comanda = _Contexto.NumeroDocumento.Where(n => n.Variable == "COMANDA").First();
                        var _canje = _Contexto.NumeroDocumento.Where(n => n.Variable == "NUMERO CANJE").First();
                        // comandaTemporal stays 0 unless the sale has table assignments. The Count
                        // check below also means a null pFacturacionAtencionMesaTemps throws at
                        // once, so a sale without tables must pass an empty list.
                        var comandaTemporal = 0;
                        // A table-service sale keeps the comanda the caller already assigned
                        // instead of drawing a new one from COMANDA.
                        if (pFacturacionAtencionMesaTemps.Count > 0)
                        {
                            comandaTemporal = pFacturTempDto.Comanda;
                        }
                        // When no dosage matches, dosificacion is null and the steps below treat
                        // the sale as unnumbered: no invoice number, no control code, an empty
                        // llave, and authorization "0" on the printable rows.
                        var dosificacion = _Contexto.Dosificacion.Where(d => d.NumAutorizacion == pFacturTempDto.NumAutorizacion && d.CodSucursal == pFacturTempDto.CodSucursal).FirstOrDefault();
                        int pNumFactura = 0;
                        // An invoice number is drawn only when a dosage exists for this
                        // authorization and branch and the sale has a positive Cobrado. Otherwise
                        // pNumFactura stays 0, and later the canje number takes its place.
                        if (dosificacion != null && pFacturTempDto.Cobrado > 0)
                            if (!dosificacion.RManual)
                                pNumFactura = dosificacion.Actual + 1;
                            else
                                pNumFactura = pFacturTempDto.Factura;
                        // Example: FACTUR.Actual = 1520 gives IdFactur 1521, and 1521 is written
                        // back to the counter further down.
                        int pNumIdFActur = _devueltoFacturaDto.Actual + 1;
                        // The canje number is computed for every sale, but the canje counter is
                        // written back only for voucher sales. Example: NUMERO CANJE Actual 88
                        // gives 89. A non-voucher sale with no invoice number still shows 89 in
                        // Factura on its printable rows, while the stored header keeps Factura 0
                        // and the counter stays at 88.
                        int pNroNumCanje = _canje.Actual + 1;
                        int pNroComanda = 0;
                        // Comanda source, in order: a delivery reuses pNumComandaDelivery, a table
                        // sale reuses the temporary comanda, and anything else takes
                        // COMANDA.Actual + 1. Only that last case advances the counter.
                        if (pNumDelivery == 0)
                            if (pFacturacionAtencionMesaTemps.Count > 0)
                                pNroComanda = comandaTemporal;
                            else
                                pNroComanda = _comanda.Actual + 1;
                        else //viene del delivery entonces la comanda se debe utilizar la misma que llego del delivery
                            pNroComanda = pNumComandaDelivery;
                        // ToShortDateString follows the current culture, so the control code
                        // depends on the machine's date format.
                        string pFecha = pFacturTempDto.Fecha.ToShortDateString();
                        // llave is also returned on the printable rows as Llave, and it stays
                        // empty when there is no dosage.
                        string llave = string.Empty;
                        if(dosificacion != null)
                            llave = dosificacion.Llave;
                        // codigoDeControl stays empty for a manual dosage, for a missing dosage,
                        // and for a sale whose Cobrado is zero or negative.
                        string codigoDeControl = string.Empty;
                        // In manual dosage (RManual) the invoice number comes from the caller and
                        // no control code is computed. CodControl stays empty.
                        if (dosificacion != null && pFacturTempDto.Cobrado > 0)
                            codigoDeControl = (!dosificacion.RManual) ? CodigoControl.Codigo_Control(pFacturTempDto.NumAutorizacion, pNumFactura, pFacturTempDto.Nit, pFecha, pFacturTempDto.Cobrado, llave) : string.Empty;
                        // The FACTUR counter advances on every save that reaches SaveChanges,
                        // whatever kind of sale it is.
                        _devueltoFacturaDto.Actual = pNumIdFActur;
                        // For a manual dosage, the counter is set to the caller's number instead
                        // of being incremented. Example: Actual 120 and a manual invoice 95 leave
                        // Actual at 95.
                        if (dosificacion != null && pFacturTempDto.Cobrado > 0)
                            dosificacion.Actual = pNumFactura;
                        if (pNumDelivery == 0 && pFacturacionAtencionMesaTemps.Count == 0)
                            _comanda.Actual = pNroComanda;
                        // The canje counter advances for every voucher sale, even one that also
                        // has an invoice number.
                        if (pFacturTempDto.Vale == true)
                        {
                            _canje.Actual = pNroNumCanje;
                        }
                        // A voucher sale with no positive Cobrado is stored with authorization "0"
                        // and its canje number in Factura. This keeps such sales out of the dosage
                        // sequence.
                        FacturTemp devueltoFacturaTemp = new FacturTemp
                        {
                            IdFactur = pNumIdFActur,
                            NumAutorizacion = (pFacturTempDto.Vale == true && pFacturTempDto.Cobrado <= 0) ? "0" : pFacturTempDto.NumAutorizacion,
                            CodSucursal = pFacturTempDto.CodSucursal,
                            Factura = (pFacturTempDto.Vale == true && pFacturTempDto.Cobrado <= 0)? pNroNumCanje : pNumFactura,
                            Comanda = pNroComanda,
                            CodCliente = pFacturTempDto.CodCliente,
                            CodControl = codigoDeControl,
                            Cambio = pFacturTempDto.Cambio,
                            Efectivo = pFacturTempDto.Efectivo,
                            Anotado = pFacturTempDto.Anotado,
                            Cobrado = pFacturTempDto.Cobrado < 0 ? 0 : pFacturDetalleTempDtos.Sum(x => x.Cobrado),
                            CuentasXCobrar = pFacturTempDto.CuentasXCobrar,
                            Vales = pFacturTempDto.Vales,
                            Tarjeta = pFacturTempDto.Tarjeta,
                            Descuento = pFacturDetalleTempDtos.Sum(x => x.Descuento),
                            Nombre = pFacturTempDto.Nombre,
                            TipoConsumo = pFacturTempDto.TipoConsumo,
                            Vale = pFacturTempDto.Vale,
                            NumCanje =(pFacturTempDto.Vale == true)? pNroNumCanje : 0,
                            CodDescuento = pFacturTempDto.CodDescuento,
                            CodUsuario = pFacturTempDto.CodUsuario,
                            Nit = pFacturTempDto.Nit,
                            Jornalizacion = pFacturTempDto.Jornalizacion,
                            FechaHoraJornalizacion = null,
                            FechaHoraRegistro = fechaServidor,
                            Estado = pFacturTempDto.Estado,
                            Jornalizado = true,
                            CodReferencia = pFacturTempDto.CodReferencia,
                            CodVale = pFacturTempDto.CodVale,
                            CodPuntoDeVenta = pFacturTempDto.CodPuntoDeVenta,
                            NroHabilitacionCajero = pFacturTempDto.NroHabilitacionCajero,
                            Moneda = pFacturTempDto.Moneda,
                            CobradoUsd = pFacturTempDto.Cobrado < 0 ? 0 : pFacturTempDto.CobradoUsd,
                            CodUsuarioVenta = pFacturTempDto.CodUsuarioVenta,
                            Fecha = pFacturTempDto.Fecha,
                            NDireccion = pFacturTempDto.NDireccion,
                            CodDelivery = pFacturTempDto.CodDelivery,
                        };
                        // The header built above takes Cobrado as the sum of these detail Cobrado
                        // values (0 when the DTO's Cobrado is negative) and Descuento as the sum
                        // of detail discounts. The stored totals therefore follow the lines, not
                        // the header DTO.
                        var diccionarioFacturDetalle = new List<FacturDetalleTemp>();
                        // Every detail line is keyed to the new IdFactur. CodSucursal is copied
                        // from each detail DTO, not from the header.
                        foreach (var pFacturDetalleTempDto in pFacturDetalleTempDtos)
                        {
                            var devuelto = new FacturDetalleTemp
                            {
                                IdFactur = pNumIdFActur,
                                CodSucursal = pFacturDetalleTempDto.CodSucursal,
                                Anotado = pFacturDetalleTempDto.Anotado,
                                Cobrado = pFacturDetalleTempDto.Cobrado,
                                Descuento = pFacturDetalleTempDto.Descuento,
                                CodProducto = pFacturDetalleTempDto.CodProducto,
                                Cantidad = pFacturDetalleTempDto.Cantidad
                            };
                            diccionarioFacturDetalle.Add(devuelto);
                        }

                        // Usage rows are keyed to the new IdFactur in the same way, and each one
                        // keeps its DTO's own branch and NroHabilitacionCajero.
                        var diccionarioMaterialUsoProduccionProducto = new List<MaterialUsoProduccionTemporal>();
                        foreach (var pMaterialUsoProduccionTemporalDto in pMaterialUsoProduccionTemporalDtos)
                        {
                            var devuelto = new MaterialUsoProduccionTemporal
                            {
                                IdFactur = pNumIdFActur,
                                CodSucursal = pMaterialUsoProduccionTemporalDto.CodSucursal,
                                CodProducto = pMaterialUsoProduccionTemporalDto.CodProducto,
                                CodInsumo = pMaterialUsoProduccionTemporalDto.CodInsumo,
                                Cantidad = pMaterialUsoProduccionTemporalDto.Cantidad,
                                CodTipoProduccion = pMaterialUsoProduccionTemporalDto.CodTipoProduccion,
                                NroHabilitacionCajero = pMaterialUsoProduccionTemporalDto.NroHabilitacionCajero
                            };
                            diccionarioMaterialUsoProduccionProducto.Add(devuelto);
                        }
                        // Stock is decremented once for each usage row with no floor, so a balance
                        // can go negative. Insumos with no StockInsumoSaldoActual row for the
                        // branch are skipped silently.
                        foreach (var item in pMaterialUsoProduccionTemporalDtos)
                        {
                            // When two usage rows name the same insumo and branch, the second
                            // query returns the entity the context already tracks, with the first
                            // decrement still applied. Example: stock 10 and rows of 3 and 2 end
                            // at 5.
                            var StockInsumoSaldoActual = _Contexto.StockInsumoSaldoActual.Where(s => s.CodInsumo == item.CodInsumo && s.CodSucursal == item.CodSucursal).FirstOrDefault();
                            if (StockInsumoSaldoActual != null)
                                StockInsumoSaldoActual.Cantidad = StockInsumoSaldoActual.Cantidad - item.Cantidad;

                        }
                        // Each statistics row is keyed to the new IdFactur and keeps its DTO's
                        // CodSucursal, CodProducto and piece counts.
                        var diccionarioEstadisticaPresasSabores = new List<EstadisticaPresasSaboresTemp>();
                        foreach (var pEstadisticaPresasSaboresDto in pEstadisticaPresasSaboresDtos)
                        {
                            var devuelto = new EstadisticaPresasSaboresTemp
                            {
                                CodPresaSabor = pEstadisticaPresasSaboresDto.CodPresaSabor,
                                IdFactur = pNumIdFActur,
                                CodSucursal = pEstadisticaPresasSaboresDto.CodSucursal,
                                CodProducto = pEstadisticaPresasSaboresDto.CodProducto,
                                Cantidad = pEstadisticaPresasSaboresDto.Cantidad,
                                CantidadPresas = pEstadisticaPresasSaboresDto.CantidadPresas
                            };
                            diccionarioEstadisticaPresasSabores.Add(devuelto);
                        }

                        // For delivery sales, every history row of that delivery is linked to this
                        // invoice. The last row's Delivery and CodDelivery overwrite the header's
                        // NDireccion and CodDelivery, which replaces the values taken from the
                        // DTO.
                        if (pNumDelivery != 0) //si es viene de delivery actualizo la tabla para auditar la factura
                        {
                            // All history rows with this delivery number are loaded and changed,
                            // whatever their branch, because the filter uses Delivery alone.
                            var historialDelivery = _Contexto.HistorialAtencionDelivery.Where(h => h.Delivery == pNumDelivery).ToList();
                            foreach (var item in historialDelivery)
                            {
                                item.IdFactur = pNumIdFActur;
                                item.Facturado = true;
                                item.EnUso = true;
                                devueltoFacturaTemp.NDireccion = item.Delivery;
                                devueltoFacturaTemp.CodDelivery = item.CodDelivery;
                            }
                            // The client product rows of the delivery also receive the invoice id.
                            // This filter also uses Delivery only.
                            var productosClientesDelivery = _Contexto.ProductosClientesDelivery.Where(p => p.Delivery == pNumDelivery).ToList();
                            foreach (var item in productosClientesDelivery)
                            {
                                item.IdFactur = pNumIdFActur;
                            }
                        }
                        // Add and AddRange only queue the inserts. The header, details and usage
                        // rows reach the database in the same SaveChanges further down, inside the
                        // transaction.
                        _Contexto.FacturTemp.Add(devueltoFacturaTemp);
                        _Contexto.FacturDetalleTemp.AddRange(diccionarioFacturDetalle);
                        _Contexto.MaterialUsoProduccionTemporal.AddRange(diccionarioMaterialUsoProduccionProducto);
                        // The guard skips AddRange only for an empty list. A null list fails
                        // earlier, in the foreach.
                        if (pEstadisticaPresasSaboresDtos.Count > 0)
                            _Contexto.EstadisticaPresasSaboresTemp.AddRange(diccionarioEstadisticaPresasSabores);

                        // A table-service sale writes one FacturacionAtencionMesaTemp row for each
                        // distinct assignment and deletes the assignments it came from.
                        if (pFacturacionAtencionMesaTemps.Count > 0)
                        {
                            // Distinct works on the anonymous type's field values. Several
                            // assignments that share product, table, client and user therefore
                            // yield a single FacturacionAtencionMesaTemp row.
                            var facturaAtecionMesa = pFacturacionAtencionMesaTemps.Select(f => new
                            {
                                CodSucursal = pFacturTempDto.CodSucursal,
                                IdFactur = pNumIdFActur,
                                Fecha = pFacturTempDto.Fecha,
                                CodProducto = f.CodProducto,
                                NroMesa = f.NroMesa,
                                NombreCliente = f.NombreCliente,
                                CodUsuario = f.CodUsuario,
                            }).Distinct().ToList();
                            var listaFactuaAtencionMesasTemps = new List<FacturacionAtencionMesaTemp>();
                            foreach (var item in facturaAtecionMesa)
                            {
                                FacturacionAtencionMesaTemp facturaAtncionMesa = new FacturacionAtencionMesaTemp
                                {
                                    CodProducto = item.CodProducto,
                                    CodSucursal = item.CodSucursal,
                                    CodUsuario = item.CodUsuario,
                                    Fecha = item.Fecha,
                                    IdFactur = item.IdFactur,
                                    NombreCliente = item.NombreCliente,
                                    NroMesa = item.NroMesa
                                };
                                listaFactuaAtencionMesasTemps.Add(facturaAtncionMesa);
                            }
                            _Contexto.FacturacionAtencionMesaTemp.AddRange(listaFactuaAtencionMesasTemps);
                            var listaAsignacionAtencionMesas = new List<AsignacionAtencionMesa>();
                            // The table assignments consumed by this sale are removed in the same
                            // transaction, so they disappear only if the invoice commits.
                            foreach (var item in pFacturacionAtencionMesaTemps)
                            {
                                // An id that no longer exists yields an empty list and is skipped.
                                // If another terminal deletes the row between this query and
                                // SaveChanges, EF raises DbUpdateConcurrencyException, a
                                // DbUpdateException, and the retry then finds nothing to remove.
                                var lista = _Contexto.AsignacionAtencionMesa.Where(a => a.AsignacionAtencionMesaId == item.AsignacionAtencionMesaId).ToList();
                                if (lista.Count > 0)
                                    _Contexto.AsignacionAtencionMesa.RemoveRange(lista);
                            }

                        }
                        // SaveChanges runs before the join so that a duplicate-key failure raises
                        // DbUpdateException here and triggers the retry. The join only shapes
                        // print data and writes nothing.
                        _Contexto.SaveChanges();
                        // This is an inner join on CodProducto, so a detail line whose product has
                        // no StockProducto row is missing from the printed result. A product with
                        // several stock rows prints more than once.
                        var join1 = pFacturDetalleTempDtos.Join(_Contexto.StockProducto,
                                                      r => r.CodProducto,
                                                      s => s.CodProducto,
                                                       (r, s) => new
                                                       {
                                                           CodControl = codigoDeControl,
                                                           Comanda = pNroComanda,
                                                           Factura = (pNumFactura == 0) ? pNroNumCanje : pNumFactura,
                                                           Fecha = fechaServidor,
                                                           pFacturTempDto.Nit,
                                                           pFacturTempDto.Nombre,
                                                           Monto = (pFacturTempDto.Cobrado < 0) ? 0 : pFacturTempDto.Cobrado,
                                                           Llave = llave,
                                                           NumAutorizacion = (dosificacion != null) ? dosificacion.NumAutorizacion : "0",
                                                           NumCanje = (pFacturTempDto.Vale == true) ? pNroNumCanje : 0,
                                                           pFacturTempDto.Efectivo,
                                                           pFacturTempDto.Anotado,
                                                           pFacturTempDto.Descuento,
                                                           FechaExpiracion = (dosificacion != null) ? dosificacion.FechaExpiracion : fechaServidor,
                                                           FechaHoraRegistro = fechaServidor,
                                                           pFacturTempDto.Tarjeta,
                                                           pFacturTempDto.CuentasXCobrar,
                                                           pFacturTempDto.Cambio,
                                                           pFacturTempDto.Estado,
                                                           s.Articulo,
                                                           r.Cantidad,
                                                           s.Precio,
                                                           pFacturTempDto.Vales,
                                                           IdFactur = pNumIdFActur,
                                                           s.CodProducto
                                                       });
                        // pFacturDetalleTempDtos is an in-memory list, so this join is LINQ to
                        // Objects. ToList here reads the StockProducto table through the context
                        // and matches the rows in memory, still inside the transaction. Monto
                        // repeats the DTO's Cobrado (0 if negative) on every row. The property
                        // names, such as Factura, Monto and Articulo, are the column names
                        // ImprimirFactura(DataTable, ...) reads.
                        var result = Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(join1.ToList());
                        // Commit comes after the printable rows are built. A failure while reading
                        // StockProducto or converting the rows therefore rolls back the whole sale
                        // through the generic catch.
                        dbContextTransaction.Commit();
                        return result;
                    }
                    catch (DbUpdateException ex)
                    {
                        dbContextTransaction.Rollback();
                        // The transaction is rolled back and disposed before the recursive call,
                        // while this method's context is still open. The retry opens its own
                        // context and transaction and reads every counter again.
                        dbContextTransaction.Dispose();
                        string exMessage = ex.Message;
                        // Example with the default 9: the calls see 9, 8, and so on down to 0, and
                        // the failure at 0 returns null. A deeper call's rows or null are passed
                        // straight up the chain.
                        if (pContador > 0)
                        {
                            pContador1 = pContador - 1;
                            // The retry passes the same DTO lists, so the header, details, usage,
                            // statistics and table rows are rebuilt from scratch against fresh
                            // counter values.
                            var _facturaCreada = GrabaFactura(pFacturTempDto, pFacturDetalleTempDtos, pMaterialUsoProduccionTemporalDtos, pEstadisticaPresasSaboresDtos, pNumDelivery, pNumComandaDelivery, pFacturacionAtencionMesaTemps, pContador1);
                            return _facturaCreada;
                        }
                        return null;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the sale through spInsertFactur, which receives every list as JSON. Within this
        /// method, the counters and all inserts are left to the procedure. A result row with
        /// Factura == 0 means failure, and Llave then carries the message. When Comanda holds 2627
        /// or 2601 (SQL Server duplicate-key errors), the call retries with pContador - 1, up to
        /// six attempts by default. After that it throws DbUpdateException. Other failures are
        /// rethrown as plain Exception carrying only the message.
        /// </summary>
        public DataTable GrabaFacturaJson(FacturTempDto pFacturTempDto,
                                           List<FacturDetalleTempDto> pFacturDetalleTempDtos,
                                           List<MaterialUsoProduccionTemporalDto> pMaterialUsoProduccionTemporalDtos,
                                           List<EstadisticaPresasSaboresDto> pEstadisticaPresasSaboresDtos,
                                           int pNumDelivery,
                                           int pNumComandaDelivery,
                                           List<AsignacionAtencionMesa> pFacturacionAtencionMesaTemps,
                                           int pContador = 5,
                                           bool pActivaSfe = false,
                                           FacturaKrakenResponseDto pFacturaEmitidaKrakenResponseDto = null)
        {
            // The DTOs are sent as JSON and the procedure does the numbering and inserts, so this
            // context tracks no entities and only runs the query.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                int pContador1 = 6;
                try
                {

                    // The header, detail and usage lists are always serialized, whatever their
                    // size. Only the statistics, table and response arguments fall back to an
                    // empty string.
                    string pFacturTemp = SerializarJson.Serializar(pFacturTempDto);
                    string pFacturDetalleTemp = SerializarJson.Serializar<FacturDetalleTempDto>(pFacturDetalleTempDtos);
                    string pMaterialUsoProduccionTemporal = SerializarJson.Serializar<IEnumerable<MaterialUsoProduccionTemporalDto>>(pMaterialUsoProduccionTemporalDtos);
                    // Empty lists are sent as "" instead of "[]", so the procedure has to handle
                    // an empty string for these two parameters and for the electronic-invoice
                    // response.
                    string pEstadisticaPresasSabores = "";
                    if (pEstadisticaPresasSaboresDtos != null && pEstadisticaPresasSaboresDtos.Count > 0)
                    {
                        pEstadisticaPresasSabores = SerializarJson.Serializar<EstadisticaPresasSaboresDto>(pEstadisticaPresasSaboresDtos);
                    }
                    string pFacturacionAtencionMesaTemp = "";
                    if (pFacturacionAtencionMesaTemps != null && pFacturacionAtencionMesaTemps.Count > 0)
                    {
                        pFacturacionAtencionMesaTemp = SerializarJson.Serializar<AsignacionAtencionMesa>(pFacturacionAtencionMesaTemps);
                    }
                    string pFacturaEmitidaKraken = "";
                    if (pFacturaEmitidaKrakenResponseDto != null)
                    {
                        pFacturaEmitidaKraken = SerializarJson.Serializar(pFacturaEmitidaKrakenResponseDto);
                    }
                    // The EXEC text passes arguments by position, so the placeholder order must
                    // match the procedure's parameter list. The SqlParameter names only bind
                    // values to the placeholders.
                    string strSQL = @"  EXEC  [SOLTENIX].[spInsertFactur]  @nvcFacturTemp, @nvcFacturDetalleTemp, @nvcMaterialUsoProduccionTemporal, 
                                    @nvcEstadisticaPresasSabores, @intNumDelivery, @intNumComandaDelivery, @nvcFacturacionAtencionMesaTemp, @pSfe, @pFacturaEmitidaKrakenResponseDto";
                    SqlParameter NvcFacturTemp = new SqlParameter("@nvcFacturTemp", pFacturTemp);
                    SqlParameter NvcFacturDetalleTemp = new SqlParameter("@nvcFacturDetalleTemp", pFacturDetalleTemp);
                    SqlParameter NvcMaterialUsoProduccionTemporal = new SqlParameter("@nvcMaterialUsoProduccionTemporal", pMaterialUsoProduccionTemporal);
                    SqlParameter NvcEstadisticaPresasSabores = new SqlParameter("@nvcEstadisticaPresasSabores", pEstadisticaPresasSabores);
                    SqlParameter IntNumDelivery = new SqlParameter("@intNumDelivery", pNumDelivery);
                    SqlParameter IntNumComandaDelivery = new SqlParameter("@intNumComandaDelivery", pNumComandaDelivery);
                    SqlParameter NvcFacturacionAtencionMesaTemp = new SqlParameter("@nvcFacturacionAtencionMesaTemp", pFacturacionAtencionMesaTemp);
                    // A bool parameter is sent as SQL bit, so pActivaSfe arrives as 1 or 0.
                    SqlParameter PSfe = new SqlParameter("@pSfe", pActivaSfe);
                    SqlParameter PFacturaEmitidaKrakenResponseDto = new SqlParameter("@pFacturaEmitidaKrakenResponseDto", pFacturaEmitidaKraken);
                    object[] parameters = new object[] { NvcFacturTemp, NvcFacturDetalleTemp,
                                        NvcMaterialUsoProduccionTemporal, NvcEstadisticaPresasSabores,
                                        IntNumDelivery, IntNumComandaDelivery, NvcFacturacionAtencionMesaTemp,
                                        PSfe, PFacturaEmitidaKrakenResponseDto};
                    // ToList runs the procedure and reads every result row. No transaction is
                    // opened on this side, so whether the save is atomic depends on the procedure
                    // itself.
                    var devolverResultado = _Contexto.Database.SqlQuery<InsertFacturDto>(strSQL, parameters).ToList();
                    var pResultado = devolverResultado.FirstOrDefault();
                    // FirstOrDefault returns null when the procedure produces no row. Reading
                    // Factura then throws NullReferenceException, which ends up in the generic
                    // catch.
                    if (pResultado.Factura == 0)
                        if (pResultado.Comanda == 2627 || pResultado.Comanda == 2601)
                            throw new DbUpdateException(pResultado.Llave);
                        else
                            throw new Exception(pResultado.Llave);

                    // On success, every row the procedure returned becomes a row of the DataTable.
                    var result = Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(devolverResultado);
                    return result;
                }
                catch (DbUpdateException ex)
                {
                    string exMessage = ex.Message;

                    // Example with the default 5: the calls see 5, 4, 3, 2, 1 and 0, and a
                    // duplicate-key result at 0 throws. Each retry serializes the same DTOs again.
                    if (pContador > 0)
                    {
                        pContador1 = pContador - 1;
                        // The retry omits pFacturaEmitidaKrakenResponseDto, so a retried call
                        // sends "" for @pFacturaEmitidaKrakenResponseDto even when the first
                        // attempt carried a response.
                        var _facturaCreada = GrabaFacturaJson(pFacturTempDto,
                            pFacturDetalleTempDtos, pMaterialUsoProduccionTemporalDtos, pEstadisticaPresasSaboresDtos,
                            pNumDelivery, pNumComandaDelivery, pFacturacionAtencionMesaTemps,
                            pContador1, pActivaSfe);
                        // An exception from the nested call is raised inside this catch block, not
                        // inside the try. This method's other catch clause therefore does not see
                        // it, and it reaches the caller as thrown.
                        return _facturaCreada;
                    }
                    // After the last attempt, only the message is kept. The new DbUpdateException
                    // carries no inner exception.
                    throw new DbUpdateException(ex.Message);
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                    // Rethrowing as a plain Exception keeps only the message. The original type,
                    // such as NullReferenceException when no row came back, and its stack trace
                    // are not passed on.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// This is the spInsertFacturCentral variant of GrabaFacturaJson. It takes no delivery,
        /// statistics or table data. It uses the same Factura == 0 failure rule and the same
        /// 2627/2601 retry. Its retry also drops the electronic-invoice response.
        /// </summary>
        public DataTable GrabaFacturaJsonCentral(FacturTempDto pFacturTempDto,
                                    List<FacturDetalleTempDto> pFacturDetalleTempDtos,
                                    List<MaterialUsoProduccionTemporalDto> pMaterialUsoProduccionTemporalDtos,
                                    int pContador = 5,
                                    bool pActivaSfe = false,
                                    FacturaKrakenResponseDto pFacturaEmitidaKrakenResponseDto = null)
        {
            // Follows the same flow as GrabaFacturaJson with five arguments. The header, detail
            // and usage lists are always serialized, and the response falls back to an empty
            // string.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                int pContador1 = 6;
                try
                {
                    string pFacturTemp = SerializarJson.Serializar(pFacturTempDto);
                    string pFacturDetalleTemp = SerializarJson.Serializar<FacturDetalleTempDto>(pFacturDetalleTempDtos);
                    string pMaterialUsoProduccionTemporal = SerializarJson.Serializar<IEnumerable<MaterialUsoProduccionTemporalDto>>(pMaterialUsoProduccionTemporalDtos);
                    string pFacturaEmitidaKraken = "";
                    if (pFacturaEmitidaKrakenResponseDto != null)
                    {
                        pFacturaEmitidaKraken = SerializarJson.Serializar(pFacturaEmitidaKrakenResponseDto);
                    }
                    // The arguments are positional, so their order must match the parameters of
                    // spInsertFacturCentral.
                    string strSQL = @"  EXEC  [SOLTENIX].[spInsertFacturCentral]  @nvcFacturTemp, @nvcFacturDetalleTemp, @nvcMaterialUsoProduccionTemporal, 
                                    @pSfe, @pFacturaEmitidaKrakenResponseDto";
                    SqlParameter NvcFacturTemp = new SqlParameter("@nvcFacturTemp", pFacturTemp);
                    SqlParameter NvcFacturDetalleTemp = new SqlParameter("@nvcFacturDetalleTemp", pFacturDetalleTemp);
                    SqlParameter NvcMaterialUsoProduccionTemporal = new SqlParameter("@nvcMaterialUsoProduccionTemporal", pMaterialUsoProduccionTemporal);
                    SqlParameter PSfe = new SqlParameter("@pSfe", pActivaSfe);
                    SqlParameter PFacturaEmitidaKrakenResponseDto = new SqlParameter("@pFacturaEmitidaKrakenResponseDto", pFacturaEmitidaKraken);
                    object[] parameters = new object[] { NvcFacturTemp, NvcFacturDetalleTemp,
                                        NvcMaterialUsoProduccionTemporal, PSfe, PFacturaEmitidaKrakenResponseDto};
                    // No transaction is opened on this side either, so saving all parts together
                    // is left to the procedure.
                    var devolverResultado = _Contexto.Database.SqlQuery<InsertFacturDto>(strSQL, parameters).ToList();
                    var pResultado = devolverResultado.FirstOrDefault();
                    // When no row comes back, this throws NullReferenceException, which surfaces
                    // as a plain Exception.
                    if (pResultado.Factura == 0)
                        if (pResultado.Comanda == 2627 || pResultado.Comanda == 2601)
                            throw new DbUpdateException(pResultado.Llave);
                        else
                            throw new Exception(pResultado.Llave);

                    var result = Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(devolverResultado);
                    return result;
                }
                catch (DbUpdateException ex)
                {
                    string exMessage = ex.Message;

                    // Example with the default 5: six attempts in all, the last one at 0. Each
                    // retry passes pActivaSfe on.
                    if (pContador > 0)
                    {
                        pContador1 = pContador - 1;
                        var _facturaCreada = GrabaFacturaJsonCentral(pFacturTempDto,
                        pFacturDetalleTempDtos, pMaterialUsoProduccionTemporalDtos, pContador1, pActivaSfe);
                        return _facturaCreada;
                    }
                    // After the last attempt, the caller receives a DbUpdateException that carries
                    // only the procedure's message.
                    throw new DbUpdateException(ex.Message);
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                    // Any other failure reaches the caller as a plain Exception that carries only
                    // the message.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Saves the whole sale (VentaDto: header, lines, ingredient use, statistics, table
        /// assignments, transaction types, company/online payment links and the electronic-invoice
        /// response) as one JSON document through spVentaInsertUpdate, inside one transaction. It
        /// returns the same printable rows as GrabaFacturaJson (InsertFacturDto, one per line). A
        /// missing row or IdFactur == 0 means failure, with Llave carrying the message; Comanda
        /// 2627/2601 (duplicate key) rolls back and retries with pContador - 1.
        /// </summary>
        public DataTable GrabaVentaJson(VentaDto pVentaDto, int pNroPedidoDelivery, int pNumComanda, int pEstadoOrigen, bool pActivaSfe, int pContador = 5)
        {
            // Unlike the other JSON savers, this method opens a transaction on the context before
            // running the procedure. EF's SqlQuery runs inside that transaction, so the
            // procedure's work is committed only after the result row has been checked.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // @pOpciones is fixed at 1 for this call. Only the delivery number,
                        // comanda, origin state and electronic-invoice flag vary.
                        string strSQL = @"  EXEC  [SOLTENIX].[spVentaInsertUpdate]  @pEntidad, @pOpciones, @pNroPedidoDelivery, @pNumComanda, @pEstadoOrigen, @pSfe";
                        // The whole VentaDto travels as the single JSON string that SerializarJson
                        // produces. A property added to VentaDto therefore changes what the
                        // procedure receives without any change here.
                        SqlParameter PEntidad = new SqlParameter("@pEntidad", SerializarJson.Serializar(pVentaDto));
                        SqlParameter POpciones = new SqlParameter("@pOpciones", 1);
                        SqlParameter PNroPedidoDelivery = new SqlParameter("@pNroPedidoDelivery", pNroPedidoDelivery);
                        SqlParameter PNumComanda = new SqlParameter("@pNumComanda", pNumComanda);
                        SqlParameter PEstadoOrigen = new SqlParameter("@pEstadoOrigen", pEstadoOrigen);
                        SqlParameter PSfe = new SqlParameter("@pSfe", pActivaSfe);
                        object[] parameters = new object[] { PEntidad, POpciones, PNroPedidoDelivery, PNumComanda, PEstadoOrigen, PSfe };
                        var devolverResultado = _Contexto.Database.SqlQuery<InsertFacturDto>(strSQL, parameters).ToList();
                        var pResultado = devolverResultado.FirstOrDefault();
                        // A null first row is checked explicitly here, so an empty result ends as
                        // a plain Exception with its own message instead of a
                        // NullReferenceException.
                        if (pResultado == null || pResultado.IdFactur == 0)
                            if (pResultado != null && (pResultado.Comanda == 2627 || pResultado.Comanda == 2601))
                                throw new DbUpdateException(pResultado.Llave);
                            else
                                throw new Exception(pResultado == null ? "spVentaInsertUpdate no devolvio la venta grabada" : pResultado.Llave);

                        // Commit happens only after the result check. When the procedure reports
                        // an error through IdFactur 0, its work is rolled back in a catch below.
                        dbContextTransaction.Commit();
                        return Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(devolverResultado);
                    }
                    catch (DbUpdateException ex)
                    {
                        // The rollback undoes whatever the failed attempt wrote. The retry then
                        // runs on a fresh context and transaction while this one is still open.
                        dbContextTransaction.Rollback();
                        if (pContador > 0)
                            return GrabaVentaJson(pVentaDto, pNroPedidoDelivery, pNumComanda, pEstadoOrigen, pActivaSfe, pContador - 1);
                        throw new DbUpdateException(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is rolled back and rethrown carrying only the message.
                        dbContextTransaction.Rollback();
                        throw new Exception(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Records an external (FarmaCorp) voucher redeemed as a receivable through
        /// spValesExternosInsertUpdate; pOpciones 1 inserts it. The sale is already decided when
        /// this runs, so like InsertaLogKraken it never throws: a failure rolls back and comes
        /// back as Success = -2 with the message.
        /// </summary>
        public ResultadoDto GrabaValeExternoFarmaCorp(ValesExternosDto pValesExternosDto, int pOpciones)
        {
            // pOpciones goes to the procedure unchanged. The only outcome that commits is a
            // returned row with Success 0.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        string strSQL = @"  EXEC  [SOLTENIX].[spValesExternosInsertUpdate]  @pEntidad, @pOpciones";
                        SqlParameter PEntidad = new SqlParameter("@pEntidad", SerializarJson.Serializar(pValesExternosDto));
                        SqlParameter POpciones = new SqlParameter("@pOpciones", pOpciones);
                        var pResultado = _Contexto.Database.SqlQuery<ResultadoDto>(strSQL, PEntidad, POpciones).FirstOrDefault();
                        // A missing row and any non-zero Success, duplicate keys included, take
                        // the same path: rollback and Success -2, with no retry.
                        if (pResultado == null || pResultado.Success != 0)
                            throw new Exception(pResultado == null ? "spValesExternosInsertUpdate no devolvio resultado" : pResultado.MensajeError);
                        dbContextTransaction.Commit();
                        return pResultado;
                    }
                    catch (Exception ex)
                    {
                        dbContextTransaction.Rollback();
                        return new ResultadoDto() { Data = "", MensajeError = ex.Message, Success = -2 };
                    }
                }
            }
        }

        /// <summary>
        /// Adds pCantidad, which can be negative, to the Saldo of the first EmpresaProducto with
        /// that code. pIdProductoQR is not used. A missing product throws inside the try, rolls
        /// back, and returns false.
        /// </summary>
        public bool UpdateSaldoEmpresaProducto(int pIdProductoQR, string pCodProducto, decimal pCantidad)
        {
            // Example: Saldo 100 and pCantidad -3 leave 97. Nothing sets a lower limit, so the
            // balance can go below zero.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Only the first matching EmpresaProducto changes. When several rows share
                        // the code, the database decides which one is first, since the query has
                        // no ordering.
                        var EmpresaProducto = _Contexto.EmpresaProducto.Where(p => p.CodProducto == pCodProducto).FirstOrDefault();
                        EmpresaProducto.Saldo = EmpresaProducto.Saldo + pCantidad;
                        _Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                        dbContextTransaction.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Calls spSfe_ControlFacturasKrakenInsertUpdate with the DTO as JSON. pOpciones selects
        /// the operation inside the procedure. Success 0 means success. 2627/2601 (duplicate key)
        /// retries only while pContador &gt; 0, and the default of 0 means it never retries and
        /// throws DbUpdateException at once.
        /// </summary>
        public ResultadoDto Sfe_ControlFacturasKrakenInsertUpdate(Sfe_ControlFacturasKrakenDto pSfe_ControlFacturasKrakenDto, int pOpciones, int pContador = 0)
        {
            // pContador1 is replaced by pContador - 1 only on the retry path.
            int pContador1 = 6;
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string pEntidad = SerializarJson.Serializar(pSfe_ControlFacturasKrakenDto);
                    string strSQL = @"  EXEC  [SOLTENIX].[spSfe_ControlFacturasKrakenInsertUpdate]  @pEntidad, @pOpciones";
                    SqlParameter PEntidad = new SqlParameter("@pEntidad", pEntidad);
                    SqlParameter POpciones = new SqlParameter("@pOpciones", pOpciones);
                    object[] parameters = new object[] { PEntidad, POpciones };
                    // The query is not materialized until FirstOrDefault, so the procedure runs at
                    // that point, inside the try.
                    var devolverResultado = _Contexto.Database.SqlQuery<ResultadoDto>(strSQL, parameters);
                    // When no row comes back, FirstOrDefault returns null and reading Success
                    // throws NullReferenceException. The generic catch then rethrows it as a plain
                    // Exception.
                    var pResultado = devolverResultado.FirstOrDefault();
                    // Success carries either 0 or an error number. Only 2627 and 2601 become
                    // DbUpdateException, and every other non-zero value becomes a plain Exception
                    // carrying MensajeError.
                    if (pResultado.Success != 0)
                        if (pResultado.Success == 2627 || pResultado.Success == 2601)
                            throw new DbUpdateException(pResultado.MensajeError);
                        else
                            throw new Exception(pResultado.MensajeError);

                    return pResultado;
                }
                catch (DbUpdateException ex)
                {
                    // Example: pContador 2 allows attempts at 2, 1 and 0, three in all. With the
                    // default 0, the first duplicate key is final.
                    if (pContador > 0)
                    {
                        pContador1 = pContador - 1;
                        return Sfe_ControlFacturasKrakenInsertUpdate(pSfe_ControlFacturasKrakenDto, pOpciones, pContador1);
                    }
                    // Thrown after the last attempt, carrying only the message.
                    throw new DbUpdateException(ex.Message);
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes a log row through the same procedure with option 3. Unlike the control method it
        /// never throws. Every failure, including a duplicate key, comes back as Success = -2 with
        /// the message.
        /// </summary>
        public ResultadoDto InsertaLogKraken(LogKrakenDto pLogKrakenDto)
        {
            // Uses the same procedure as Sfe_ControlFacturasKrakenInsertUpdate, with @pOpciones
            // fixed at 3 and a fresh context for the single call.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string pEntidad = SerializarJson.Serializar(pLogKrakenDto);
                    string strSQL = @"  EXEC  [SOLTENIX].[spSfe_ControlFacturasKrakenInsertUpdate]  @pEntidad, @pOpciones";
                    SqlParameter PEntidad = new SqlParameter("@pEntidad", pEntidad);
                    SqlParameter POpciones = new SqlParameter("@pOpciones", 3);
                    object[] parameters = new object[] { PEntidad, POpciones };
                    var devolverResultado = _Contexto.Database.SqlQuery<ResultadoDto>(strSQL, parameters);
                    var pResultado = devolverResultado.FirstOrDefault();
                    // DbUpdateException derives from Exception, so the duplicate-key case lands in
                    // the single catch below like any other failure.
                    if (pResultado.Success != 0)
                        if (pResultado.Success == 2627 || pResultado.Success == 2601)
                            throw new DbUpdateException(pResultado.MensajeError);
                        else
                            throw new Exception(pResultado.MensajeError);

                    return pResultado;
                }
                catch (Exception ex)
                {
                    // A missing result row also ends up here, with the NullReferenceException
                    // message in MensajeError.
                    ResultadoDto resultadoDto = new ResultadoDto()
                    {
                        Data = "",
                        MensajeError = ex.Message,
                        Success = -2
                    };
                    return resultadoDto;
                }
            }
        }

        /// <summary>
        /// Same as InsertaLogKraken but with option 4. Failures also return Success = -2 instead of
        /// throwing.
        /// </summary>
        public ResultadoDto ActualizaLogKraken(LogKrakenDto pLogKrakenDto)
        {
            // Identical to InsertaLogKraken except that @pOpciones is 4.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string pEntidad = SerializarJson.Serializar(pLogKrakenDto);
                    string strSQL = @"  EXEC  [SOLTENIX].[spSfe_ControlFacturasKrakenInsertUpdate]  @pEntidad, @pOpciones";
                    SqlParameter PEntidad = new SqlParameter("@pEntidad", pEntidad);
                    SqlParameter POpciones = new SqlParameter("@pOpciones", 4);
                    object[] parameters = new object[] { PEntidad, POpciones };
                    var devolverResultado = _Contexto.Database.SqlQuery<ResultadoDto>(strSQL, parameters);
                    var pResultado = devolverResultado.FirstOrDefault();
                    // Any non-zero Success, duplicate keys included, ends up in the catch below
                    // and comes back as Success -2.
                    if (pResultado.Success != 0)
                        if (pResultado.Success == 2627 || pResultado.Success == 2601)
                            throw new DbUpdateException(pResultado.MensajeError);
                        else
                            throw new Exception(pResultado.MensajeError);

                    return pResultado;
                }
                catch (Exception ex)
                {
                    ResultadoDto resultadoDto = new ResultadoDto()
                    {
                        Data = "",
                        MensajeError = ex.Message,
                        Success = -2
                    };
                    return resultadoDto;
                }
            }
        }

        /// <summary>
        /// Builds the dosage-era receipt from the rows returned by GrabaFactura. Header fields come
        /// from row 0, and every row is one item, so an empty table throws. It writes the QR image
        /// and the schema under c:\xmlpos, prints unless pReimprimir is set, and returns one row
        /// with the ticket text split into detalle, pie1 and pie2 plus the QR bytes.
        /// </summary>
        public DataTable ImprimirFactura(DataTable pFacturTempDto,
                SucursalDto pSucursalDto,
                string pCiudad,
                string pCiudadCentral,
                string pNitEmpresa,
                string ActividadEconomica,
                string pNombreCajero,
                string pPuntoDeVenta,
                string pLeyenda,
                string pNombreEmpresa,
                bool pReimprimir = false)
        {
            // Every header value comes from the first row and is read by column name. The table
            // must therefore carry the columns of GrabaFactura's printable rows, and a renamed
            // column throws ArgumentException here.
            string pNumFactura = pFacturTempDto.Rows[0]["Factura"].ToString();

            string pNumAutorizacion = pFacturTempDto.Rows[0]["NumAutorizacion"].ToString();
            string pConsumoMonto = pFacturTempDto.Rows[0]["Monto"].ToString();
            string pEfectivo = pFacturTempDto.Rows[0]["Efectivo"].ToString();
            string pAnotado = pFacturTempDto.Rows[0]["Anotado"].ToString();
            // Example: Vales 20.00 with Descuento 5.00 gives a pDescuento of 20.00. Vales 0 with
            // Descuento 5.00 gives 5.00.
            decimal valesMonto = Convert.ToDecimal(pFacturTempDto.Rows[0]["Vales"]);
            // When vouchers were used, their amount replaces the Descuento column as the discount
            // that is shown and subtracted.
            string pDescuento = (valesMonto > 0) ? valesMonto.ToString() : pFacturTempDto.Rows[0]["Descuento"].ToString();
            // FechaExpiracion is the dosage's expiry, or the registration date when the sale had
            // no dosage, because that is how GrabaFactura fills this column.
            DateTime vFechaExpiracion = Convert.ToDateTime(pFacturTempDto.Rows[0]["FechaExpiracion"].ToString());
            string pCuentasxCobrar = pFacturTempDto.Rows[0]["CuentasXCobrar"].ToString();
            string pCambio = pFacturTempDto.Rows[0]["Cambio"].ToString();
            string pTarjeta = pFacturTempDto.Rows[0]["Tarjeta"].ToString();
            // The date is turned into text and parsed back using the current culture both ways, so
            // the round trip holds on one machine. The printed date and time also follow that
            // culture.
            DateTime pFechaHoraRegistro = Convert.ToDateTime(pFacturTempDto.Rows[0]["FechaHoraRegistro"].ToString());
            string pCliente = pFacturTempDto.Rows[0]["Nombre"].ToString();
            string pNumComanda = pFacturTempDto.Rows[0]["Comanda"].ToString();
            string pCodigoCliente = pFacturTempDto.Rows[0]["Nit"].ToString();
            string pEstado = pFacturTempDto.Rows[0]["Estado"].ToString();
            string pCodigoControl = pFacturTempDto.Rows[0]["CodControl"].ToString();
            // tabla ends up as the same object as detalle, so the empty table created here is
            // replaced.
            DataTable tabla = new DataTable();
            // The returned table has a fixed shape: one row with the columns detalle, grafico,
            // pie1 and pie2. The same shape is written to factura.xml as a schema.
            DataTable detalle = new DataTable("dtdetalle");
            DataColumn categoria = new DataColumn("detalle", typeof(string));
            detalle.Columns.Add(categoria);
            detalle.Columns.Add("grafico", System.Type.GetType("System.Byte[]"));
            detalle.Columns.Add("pie1", typeof(string));
            detalle.Columns.Add("pie2", typeof(string));
            // generaQR and the schema file are written into this folder, so it has to exist before
            // they are.
            if (!Directory.Exists(@"c:\xmlpos"))
            {
                DirectoryInfo di = Directory.CreateDirectory(@"c:\xmlpos");
            }
            // Two builders receive the ticket in parallel. The text that builds up in
            // ticket.ticket is cut into the returned columns, while p1 is the object whose
            // PrintTicket call prints. A line added to only one of them appears only in that
            // output.
            Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura p1 = new Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura();
            p1.FontSizePedido = 12;
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");
            p1.AddHeaderLine("SERVICIOS IXVINIA S.A.");
            ticket.TextoCentro("SERVICIOS IXVINIA S.A.");
            p1.AddBoldHeaderLine("Sucursal " + pSucursalDto.SucII.ToString());
            p1.AddHeaderLine(pSucursalDto.Direccion.Trim());
            p1.AddHeaderLine("Telef. " + pSucursalDto.Telefono.Trim() + " " + pCiudad + " - Bolivia");
            p1.AddHeaderLine("FACTURA");
            p1.AddHeaderLine("----------------------------------------");
            ticket.TextoCentro("Sucursal " + pSucursalDto.SucII.ToString());
            ticket.TextoCentro(p1.centrarTexto(pSucursalDto.Direccion.Trim()));
            ticket.TextoCentro("Telef. " + pSucursalDto.Telefono.Trim() + " " + pCiudad + " - Bolivia");
            ticket.TextoCentro("FACTURA");
            ticket.TextoCentro("----------------------------------------");
            p1.AddHeaderLine("Actividad Ecónomica: " + ActividadEconomica);
            p1.AddHeaderLine("N.I.T. " + pNitEmpresa);
            // For a sale with no invoice number, the Factura column holds the canje number, so
            // this line prints the canje number.
            p1.AddHeaderLine("FACTURA No: " + pNumFactura);
            // NumAutorizacion is "0" when the sale had no dosage.
            p1.AddHeaderLine("AUTORIZACION No: " + pNumAutorizacion);
            p1.AddHeaderLine("----------------------------------------");
            p1.AddSubHeaderLine("Fecha:  " + pFechaHoraRegistro.ToShortDateString() + "  Hora:  " + pFechaHoraRegistro.ToLongTimeString());
            p1.AddSubHeaderLine("NIT/CI: " + pCodigoCliente.Trim());
            p1.AddSubHeaderLine("Señor(es): " + pCliente.Trim());

            ticket.LiteralImporte(p1.centrarTexto("Actividad Ecónomica: " + ActividadEconomica));
            ticket.TextoCentro("N.I.T. " + pNitEmpresa);
            ticket.TextoCentro("FACTURA No: " + pNumFactura.ToString());
            ticket.TextoCentro("AUTORIZACION No: " + pNumAutorizacion);
            ticket.TextoCentro("----------------------------------------");
            ticket.TextoIzquierda("Fecha:  " + pFechaHoraRegistro.ToShortDateString() + "  Hora:  " + pFechaHoraRegistro.ToLongTimeString());
            ticket.LiteralImporte("NIT/CI: " + pCodigoCliente.Trim());
            ticket.LiteralImporte("Señor(es): " + pCliente.Trim());

            // Estado "A" adds the annulment banner here and again in the footer.
            if (pEstado == "A")
            {
                p1.AddSubHeaderLine("----------------------------------------");
                p1.AddSubHeaderLine("     ***  A  N  U  L  A  D  A  ***");
                p1.AddSubHeaderLine("=----------------------------------------");
                ticket.LiteralImporte("----------------------------------------");
                ticket.LiteralImporte("     ***  A  N  U  L  A  D  A  ***");
                ticket.LiteralImporte("=----------------------------------------");
            }
            p1.AddSubHeaderLine("----------------------------------------");
            ticket.LiteralImporte("----------------------------------------");
            // The gross total is rebuilt from Precio × Cantidad of the rows, not read from Monto.
            // Example: 2 × 15.50 plus 1 × 8 = 39.00.
            double diccionarioproducto = 0;
            ticket.EncabezadoVenta(false);
            // Each row is one item. When Cantidad is fractional, Convert.ToInt32 rounds it half to
            // even for the printed quantity (2.5 prints as 2), while the amounts use the exact
            // value.
            foreach (DataRow drproducto in pFacturTempDto.Rows)
            {
                p1.AddItem(Convert.ToInt32(drproducto["Cantidad"]).ToString(),
                            drproducto["Articulo"].ToString(),
                            p1.textoDecimal(Convert.ToDecimal(Convert.ToDecimal(drproducto["Precio"]) *
                            Convert.ToDecimal(drproducto["Cantidad"]))),
                            p1.textoDecimal(Convert.ToDecimal(drproducto["Precio"])));

                ticket.AgregaArticulo(drproducto["Articulo"].ToString(),
                    Convert.ToInt32(drproducto["Cantidad"]),
                     Convert.ToDouble(drproducto["Precio"]),
                    Convert.ToDouble(Convert.ToDouble(drproducto["Precio"]) *
                    Convert.ToDouble(drproducto["Cantidad"])));
                // The gross is summed as a double and is cast to decimal only for formatting and
                // for the QR payload.
                diccionarioproducto += Convert.ToDouble(Convert.ToDouble(drproducto["Precio"]) *
                    Convert.ToDouble(drproducto["Cantidad"]));
            }
            ticket.LiteralImporte("----------------------------------------");
            // Net = gross − discount. Example: 39.00 − 5.00 = 34.00.
            double diccionario;
            if (Convert.ToDouble(pDescuento) != 0)
                diccionario = diccionarioproducto - Convert.ToDouble(pDescuento);
            else
                diccionario = diccionarioproducto;
            // The QR payload is pipe-separated in this order: company NIT, invoice number,
            // authorization, date, gross total, net total, control code, customer NIT, three fixed
            // 0.00 fields, and the discount. Any change to this order changes what the QR encodes.
            string _Diccionario = pNitEmpresa.Trim() + "|" + pNumFactura.ToString().Trim() + "|" + pNumAutorizacion.Trim() + "|" + pFechaHoraRegistro.ToShortDateString() + "|" + p1.textoDecimal((decimal)diccionarioproducto) + "|" + p1.textoDecimal((decimal)diccionario).Trim() + "|" + pCodigoControl.Trim() + "|" + pCodigoCliente + "|0.00|0.00|0.00|" + p1.textoDecimal(Convert.ToDecimal(pDescuento)).Trim();
            // The following steps load c:\xmlpos\codigoqr.jpg, so generaQR must have written that
            // file into the folder passed here.
            Soltenix.Comun.Utils.UtilFunciones.generaQR(_Diccionario, 2, 15, @"c:\xmlpos\");
            // Image.FromFile keeps the file locked until the image is disposed. The next print
            // regenerates the same codigoqr.jpg, so that write depends on this image having been
            // released.
            p1.HeaderImage = Image.FromFile(@"c:\xmlpos\codigoqr.jpg");

            // IMPORTE TOTAL is the gross. The discount line and TOTAL FACTURA follow it, and all
            // three use the same computed values that went into the QR.
            p1.AddTotal("IMPORTE TOTAL:          Bs.   ", p1.textoDecimal((decimal)diccionarioproducto));
            ticket.AgregaTotales("IMPORTE TOTAL:        Bs.   ", diccionarioproducto);
            // The discount label shows whether the amount came from vouchers or from the Descuento
            // column.
            if (Convert.ToDecimal(pDescuento) != 0)
            {
                string detalleVales = (valesMonto > 0) ? "[Desc. Vale] " : "[Desc.] ";
                p1.AddTotal(detalleVales + ": Bs. ", p1.textoDecimal(Convert.ToDecimal(pDescuento)));
                ticket.AgregaTotales(detalleVales + ": Bs. ", (double)Convert.ToDecimal(pDescuento));
            }
            p1.AddTotal("TOTAL FACTURA:          Bs. ", p1.textoDecimal((decimal)diccionario));
            ticket.AgregaTotales("TOTAL FACTURA:        Bs. ", diccionario);
            // Each payment amount is parsed back from its string form, and a zero amount leaves
            // its line out. Example: Efectivo 50, Tarjeta 0 and CuentasXCobrar 0 print only the
            // EFECTIVO line.
            decimal diccionarioLL = Convert.ToDecimal(pEfectivo);
            decimal diccionario1 = Convert.ToDecimal(pTarjeta);
            decimal pDescripcion = (valesMonto > 0) ? valesMonto : Convert.ToDecimal(pDescuento);
            decimal diccionario2 = Convert.ToDecimal(pCuentasxCobrar);
            decimal pDatos = Convert.ToDecimal(pCambio);
            if (diccionarioLL != 0)
            {
                p1.AddTotal("EFECTIVO:               Bs. ", p1.textoDecimal((decimal)diccionarioLL));
                ticket.AgregaTotales("EFECTIVO:             Bs. ", (double)diccionarioLL);
            }
            if (diccionario1 != 0)
            {
                p1.AddTotal("Tarjeta:                Bs. ", p1.textoDecimal((decimal)diccionario1));
                ticket.AgregaTotales("Tarjeta:              Bs. ", (double)diccionario1);
            }
            if (diccionario2 != 0)
            {
                p1.AddTotal("Cuentas por Cobrar:   Bs. ", p1.textoDecimal((decimal)diccionario2));
                ticket.AgregaTotales("Cuentas por Cobrar: Bs. ", (double)diccionario2);
            }

            // Change is printed only for sales with no receivable amount.
            if (pDatos != 0 && diccionario2 == 0)
            {
                p1.AddTotal("CAMBIO:                  Bs. ", p1.textoDecimal((decimal)pDatos));
                ticket.AgregaTotales("CAMBIO:                Bs. ", (double)pDatos);
            }

            // The amount in words is built from the net total's string form, so it follows TOTAL
            // FACTURA.
            p1.AddSumaryLine("SON: " + Soltenix.Comun.Utils.NumeroLiteral.ToCardinal(diccionario.ToString()).ToUpper());
            ticket.LiteralImporte("SON: " + Soltenix.Comun.Utils.NumeroLiteral.ToCardinal(diccionario.ToString()).ToUpper());
            p1.AddSumaryLine("----------------------------------------");
            ticket.TextoIzquierda("----------------------------------------");
            // CodControl is empty for manual dosages and unnumbered sales, so this label prints
            // with nothing after it.
            p1.AddSumaryLine("CODIGO DE CONTROL: " + pCodigoControl);
            ticket.TextoIzquierda("CODIGO DE CONTROL: " + pCodigoControl);

            p1.AddSumaryLine("FECHA LIMITE DE EMISION: " + vFechaExpiracion.ToShortDateString());
            p1.AddSumaryLine("");
            ticket.TextoIzquierda("FECHA LIMITE DE EMISION: " + vFechaExpiracion.ToShortDateString());
            ticket.TextoIzquierda("");
            // The schema file is rewritten on every call with the same four columns.
            string rutaXml = @"c:\xmlpos\factura.xml";
            detalle.WriteXmlSchema(rutaXml);
            tabla = detalle;
            DataRow dr = detalle.NewRow();
            // The ticket buffer is cut into three sections, detalle, pie1 and pie2. Clearing
            // ticket.ticket after each one keeps the sections from repeating text.
            dr["detalle"] = ticket.ticket;
            // The QR file is read a second time, into a Bitmap held by a PictureBox, and
            // re-encoded as JPEG in memory for the grafico column.
            PictureBox logo = new PictureBox();
            logo.Image = new Bitmap(@"c:\xmlpos\codigoqr.jpg");
            System.IO.MemoryStream qrGrafico = new MemoryStream();
            logo.Image.Save(qrGrafico, System.Drawing.Imaging.ImageFormat.Jpeg);
            // GetBuffer returns the whole internal buffer, which can be longer than the JPEG and
            // carries trailing zero bytes.
            dr["grafico"] = qrGrafico.GetBuffer();
            ticket.ticket = "";
            // The blank lines and legal text below are added to p1 and to the ticket text
            // separately. In the ticket text, this block ends up in pie1.
            p1.AddFooterLine("");
            p1.AddFooterLine("");
            p1.AddFooterLine("");
            p1.AddFooterLine("  \"ESTA FACTURA CONTRIBUYE AL DESARROLLO");
            p1.AddFooterLine("   DEL PAÍS, EL USO ILÍCITO DE ÉSTA SERÁ");
            p1.AddFooterLine("   SANCIONADO DE ACUERDO A LEY\"");
            p1.AddFooterLine("");
            p1.AddFooterLine(pLeyenda.Trim());
            ticket.TextoIzquierda("");
            ticket.TextoIzquierda("");
            ticket.TextoIzquierda("  \"ESTA FACTURA CONTRIBUYE AL DESARROLLO");
            ticket.TextoIzquierda("   DEL PAÍS, EL USO ILÍCITO DE ÉSTA SERÁ");
            ticket.TextoIzquierda("   SANCIONADO DE ACUERDO A LEY\"");
            p1.AddFooterLine("");
            ticket.TextoIzquierda("");
            ticket.ImpresionInicio(pLeyenda.Trim());
            ticket.TextoIzquierda("");
            // pie1 ends after the legend. The annulment banner, cashier, comanda and terminal make
            // up pie2.
            dr["pie1"] = ticket.ticket;
            ticket.ticket = "";
            if (pEstado == "A")
            {
                p1.AddFooterLine("***  A  N  U  L  A  D  A  ***");
                ticket.TextoIzquierda("***  A  N  U  L  A  D  A  ***");
            }
            p1.AddFooterLine("");
            p1.AddFooterLine("Cajero: " + pNombreCajero);
            p1.AddFooterLinePedido("Pedido: " + pNumComanda.ToString());
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("Cajero: " + pNombreCajero);
            ticket.TextoIzquierda("Pedido: " + pNumComanda.ToString());
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            p1.AddFooterLine(p1.centrarTexto("Terminal:" + pPuntoDeVenta));
            ticket.AgregaSaltoLinea();
            ticket.TextoCentro("Terminal:" + pPuntoDeVenta);
            ticket.AgregaSaltoLinea();
            p1.AddFooterLine(" ");
            p1.AddFooterLine(" ");
            dr["pie2"] = ticket.ticket;
            ticket.ticket = "";
            // The returned table always holds exactly one row.
            detalle.Rows.Add(dr);
            // These lines come after pie2 was captured, so the dashed line reaches only p1's
            // printout. The ticket copy is cleared next and never stored.
            if (pPuntoDeVenta == "PEDIDOS")
            {
                p1.AddFooterLine("----------------------------------------");
                ticket.TextoIzquierda("----------------------------------------");
            }
            ticket.ticket = "";
            if (!pReimprimir)
                p1.PrintTicket(p1.NombreImpresora(), pTipoImpresion: false);
            // The PEDIDOS terminal never cuts paper, and reprints neither print nor cut. They only
            // return the table.
            if (pPuntoDeVenta != "PEDIDOS" && !pReimprimir)
                ticket.CortaTicket();
            tabla = detalle;
            return tabla;
        }

        /// <summary>
        /// Prints the full electronic-invoice receipt (unless ReimprimirFactura) and returns its
        /// text for the digital copy. With pImprimeTextoPie (config WIMP_TEXTPIEFAC) the active
        /// footer texts pConfigImpresionFacturaDtos are added to the footer.
        /// </summary>
        public DataTable ImprimirFacturaSfe(FacturaRequestKrakenDto pFacturaRequestKrakenDto,
                DatosComplementoImpresionDto pDatosComplementoImpresionDto,
                List<ConfigImpresionFacturaDto> pConfigImpresionFacturaDtos,
                bool pImprimeTextoPie)
        {
            // Full layout with printing on: pRecortado false, pImprimir true.
            return ArmaFacturaSfe(pFacturaRequestKrakenDto, pDatosComplementoImpresionDto, pConfigImpresionFacturaDtos, pImprimeTextoPie, false, true);
        }

        /// <summary>
        /// Prints the short receipt (the "factura corta" option): one row per item, no branch
        /// address or phone, no payment breakdown, change, tax-credit line or promotion text.
        /// Nothing is returned; the digital copy comes from GeneraCopiaDigital.
        /// </summary>
        public void ImprimirFacturaSfeRecortado(FacturaRequestKrakenDto pFacturaRequestKrakenDto,
                DatosComplementoImpresionDto pDatosComplementoImpresionDto,
                List<ConfigImpresionFacturaDto> pConfigImpresionFacturaDtos,
                bool pImprimeTextoPie)
        {
            // Short layout with printing on. The table that ArmaFacturaSfe builds is discarded.
            ArmaFacturaSfe(pFacturaRequestKrakenDto, pDatosComplementoImpresionDto, pConfigImpresionFacturaDtos, pImprimeTextoPie, true, true);
        }

        /// <summary>
        /// Builds the full receipt without printing or cutting: the table (detalle, grafico,
        /// pie1, pie2) and c:\xmlpos\codigoqr.jpg that the form writes into the PDF copy.
        /// </summary>
        public DataTable GeneraCopiaDigital(FacturaRequestKrakenDto pFacturaRequestKrakenDto,
                DatosComplementoImpresionDto pDatosComplementoImpresionDto,
                List<ConfigImpresionFacturaDto> pConfigImpresionFacturaDtos,
                bool pImprimeTextoPie)
        {
            // Full layout with nothing printed or cut. The QR file and the schema are still
            // written to c:\xmlpos.
            return ArmaFacturaSfe(pFacturaRequestKrakenDto, pDatosComplementoImpresionDto, pConfigImpresionFacturaDtos, pImprimeTextoPie, false, false);
        }

        /// <summary>
        /// Builds the electronic-invoice receipt from the request sent to the invoicing service
        /// plus local data. Totals come from the request details. The QR encodes UrlParaQr as
        /// given. The returned text (ticket) is always the full invoice; pRecortado shortens only
        /// the printed ticket, and pImprimir false builds without printing or cutting.
        /// </summary>
        private DataTable ArmaFacturaSfe(FacturaRequestKrakenDto pFacturaRequestKrakenDto,
                DatosComplementoImpresionDto pDatosComplementoImpresionDto,
                List<ConfigImpresionFacturaDto> pConfigImpresionFacturaDtos,
                bool pImprimeTextoPie,
                bool pRecortado,
                bool pImprimir)
        {
            // invoiceNumber is printed exactly as the request gives it.
            var pNumFactura = pFacturaRequestKrakenDto.invoiceNumber;
            // Example: a line with subtotal 30 and discount 5 plus a line with subtotal 12 and no
            // discount give pSubTotalVenta 42, pSubTotalEnBaseDescuento 47 and
            // diccionarioCanjeGrati 5.
            decimal pSubTotalVenta = 0, pSubTotalEnBaseDescuento = 0, diccionarioCanjeGrati = 0;
            foreach (var item in pFacturaRequestKrakenDto.details)
            {
                pSubTotalVenta += item.subtotal;
                // subtotal + discountAmount rebuilds the pre-discount amount of each line, while
                // the discount sum becomes the default discount.
                pSubTotalEnBaseDescuento += (item.subtotal + item.discountAmount);
                diccionarioCanjeGrati += item.discountAmount;
            }

            string pConsumoMonto = pSubTotalVenta.ToString();
            string pEfectivo = pDatosComplementoImpresionDto.Efectivo.ToString();
            // Vales comes from the local complement data, not from the request.
            decimal valesMonto = pDatosComplementoImpresionDto.Vales;
            // The voucher amount is capped at the sale subtotal, so a larger voucher never prints
            // more discount than the sale. Example: a 50.00 voucher on a 34.00 sale prints 34.00.
            if (valesMonto > pSubTotalVenta)
            {
                valesMonto = pSubTotalVenta;
            }
            // Example with the lines above: Vales 0 gives a pDescuento of 5.00. Vales 20 gives 20,
            // and the line discounts then play no part in the totals.
            string pDescuento = (valesMonto > 0) ? valesMonto.ToString() : diccionarioCanjeGrati.ToString();
            string pSimple = pSubTotalEnBaseDescuento.ToString();
            string pCuentasxCobrar = pDatosComplementoImpresionDto.CuentasPorCobrar.ToString();
            string pTarjeta = pDatosComplementoImpresionDto.Tarjeta.ToString();
            // The header date and time come from FechaEmision in the complement data.
            DateTime pFechaHoraRegistro = pDatosComplementoImpresionDto.FechaEmision;
            string pCliente = pFacturaRequestKrakenDto.name;
            string pNumComanda = pDatosComplementoImpresionDto.Comanda.ToString();
            string pCodigoCliente = pFacturaRequestKrakenDto.documentNumber;
            string pEstado = pDatosComplementoImpresionDto.Estado.ToString();
            DataTable tabla = new DataTable();
            DataTable detalle = new DataTable("dtdetalle");
            DataColumn categoria = new DataColumn("detalle", typeof(string));
            detalle.Columns.Add(categoria);
            detalle.Columns.Add("grafico", Type.GetType("System.Byte[]"));
            detalle.Columns.Add("pie1", typeof(string));
            detalle.Columns.Add("pie2", typeof(string));
            if (!Directory.Exists(@"c:\xmlpos"))
            {
                DirectoryInfo di = Directory.CreateDirectory(@"c:\xmlpos");
            }
            Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura p1 = new Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura();
            p1.FontSizePedido = 12;
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");
            p1.AddHeaderLine(pDatosComplementoImpresionDto.NombreEmpresa);
            ticket.TextoCentro(pDatosComplementoImpresionDto.NombreEmpresa);
            p1.AddBoldHeaderLine("Sucursal " + pFacturaRequestKrakenDto.branchNumber.ToString());
            // The short layout drops the address and phone only from p1. The ticket text below
            // still carries them.
            if (!pRecortado)
            {
                p1.AddHeaderLine(pDatosComplementoImpresionDto.DireccionSucursal.Trim());
                p1.AddHeaderLine("Telef. " + pDatosComplementoImpresionDto.TelefonoSucursal.Trim() + " " + pDatosComplementoImpresionDto.CiudadSucursal + " - Bolivia");
            }
            p1.AddHeaderLine("FACTURA");
            p1.AddHeaderLine("(Con derecho a Crédito Fiscal)");
            p1.AddHeaderLine("----------------------------------------");

            ticket.TextoCentro("Sucursal " + pFacturaRequestKrakenDto.branchNumber.ToString());
            ticket.TextoCentro(p1.centrarTexto(pDatosComplementoImpresionDto.DireccionSucursal.Trim()));
            ticket.TextoCentro("Telef. " + pDatosComplementoImpresionDto.TelefonoSucursal.Trim() + " " + pDatosComplementoImpresionDto.CiudadSucursal + " - Bolivia");
            ticket.TextoCentro("FACTURA");
            ticket.TextoCentro("(Con derecho a Crédito Fiscal)");
            ticket.TextoCentro("----------------------------------------");

            p1.AddHeaderLine("N.I.T. " + pDatosComplementoImpresionDto.NitEmpresa);
            p1.AddHeaderLine("FACTURA No: " + pNumFactura);
            // The authorization line shows Cuf from the complement data.
            p1.AddHeaderLine("COD. AUTORIZACION: " + pDatosComplementoImpresionDto.Cuf);
            p1.AddHeaderLine("----------------------------------------");
            // The complement after the NIT appears only in p1's line. The ticket's NIT/CI line
            // leaves it out.
            var _comp = string.IsNullOrEmpty(pDatosComplementoImpresionDto.Complemento) ? "" : " - " + pDatosComplementoImpresionDto.Complemento.Trim();
            p1.AddSubHeaderLine("Fecha:  " + pFechaHoraRegistro.ToShortDateString() + "  Hora:  " + pFechaHoraRegistro.ToLongTimeString());
            p1.AddSubHeaderLine("NIT/CI: " + pCodigoCliente.Trim() + _comp);
            p1.AddSubHeaderLine("Señor(es): " + pCliente.Trim());

            ticket.TextoCentro("N.I.T. " + pDatosComplementoImpresionDto.NitEmpresa);
            ticket.TextoCentro("FACTURA No: " + pNumFactura.ToString());
            ticket.LiteralImporte("COD. AUTORIZACION: " + pDatosComplementoImpresionDto.Cuf);
            ticket.TextoCentro("----------------------------------------");
            ticket.TextoIzquierda("Fecha:  " + pFechaHoraRegistro.ToShortDateString() + "  Hora:  " + pFechaHoraRegistro.ToLongTimeString());
            ticket.LiteralImporte("NIT/CI: " + pCodigoCliente.Trim());
            ticket.LiteralImporte("Señor(es): " + pCliente.Trim());
            if (pEstado == "A")
            {
                p1.AddSubHeaderLine("----------------------------------------");
                p1.AddSubHeaderLine("     ***  A  N  U  L  A  D  A  ***");
                p1.AddSubHeaderLine("=----------------------------------------");
                ticket.LiteralImporte("----------------------------------------");
                ticket.LiteralImporte("     ***  A  N  U  L  A  D  A  ***");
                ticket.LiteralImporte("=----------------------------------------");
            }
            p1.AddSubHeaderLine("----------------------------------------");
            ticket.LiteralImporte("----------------------------------------");
            double diccionarioproducto = 0;
            ticket.EncabezadoVentaSfe();
            foreach (var item in pFacturaRequestKrakenDto.details)
            {
                string pArticuloDetalle = "";
                string pSIN = "Unidad";
                decimal pIce = 0;
                // Concepts are cut to 23 characters to fit the ticket column.
                if (item.concept.Trim().Length > 23)
                    pArticuloDetalle = item.concept.ToString().Trim().Substring(0, 23);
                else
                    pArticuloDetalle = item.concept.ToString().Trim();
                // The short ticket prints one classic row per item (quantity, concept, unit
                // price, subtotal) instead of the three-row SFE block.
                if (pRecortado)
                    p1.AddItem(p1.textoDecimal(item.quantity), pArticuloDetalle, p1.textoDecimal(item.subtotal), p1.textoDecimal(item.unitPrice));
                else
                    p1.AddItemSfe(p1.textoDecimal(item.quantity),
                            item.productCode.Trim(),
                            pArticuloDetalle,
                            p1.textoDecimal(item.unitPrice),
                            p1.textoDecimal(item.discountAmount),
                            p1.textoDecimal(pIce),
                            p1.textoDecimal(item.subtotal),
                            pSIN);
                // The ticket text always gets the full SFE row, whatever pRecortado is.
                ticket.AgregaArticuloSinIceSfe(p1.textoDecimal(item.quantity),
                    item.productCode.Trim(),
                            pArticuloDetalle,
                    p1.textoDecimal(item.unitPrice),
                    p1.textoDecimal(item.discountAmount),
                    p1.textoDecimal(item.subtotal),
                    pSIN);
                // The gross here is unitPrice × quantity, not subtotal, so each line's discount is
                // subtracted later as a single total.
                diccionarioproducto += Convert.ToDouble(Convert.ToDouble(item.unitPrice) *
                    Convert.ToDouble(item.quantity));
            }

            ticket.LiteralImporte("----------------------------------------");
            // Example: line A with quantity 2, unitPrice 17.50, discount 5 and subtotal 30, plus
            // line B at 12 with no discount, gives gross 47 and net 42. That net equals the sum of
            // the subtotals.
            double diccionario;
            if (Convert.ToDouble(pDescuento) != 0)
                diccionario = diccionarioproducto - Convert.ToDouble(pDescuento);
            else
                diccionario = diccionarioproducto;
            // The QR content here is UrlParaQr alone. None of the totals computed above go into
            // it, unlike in ImprimirFactura(DataTable, ...).
            string _Diccionario = pDatosComplementoImpresionDto.UrlParaQr;
            Soltenix.Comun.Utils.UtilFunciones.generaQR(_Diccionario, 2, 15, @"c:\xmlpos\");
            // Image.FromFile locks the file until PrintTicket disposes the image, so it is loaded
            // only when the ticket is printed.
            if (pImprimir && !pDatosComplementoImpresionDto.ReimprimirFactura)
                p1.HeaderImage = Image.FromFile(@"c:\xmlpos\codigoqr.jpg");

            // When the discount covers the whole sale or a voucher was used, the gross is shown as
            // the subtotal. Otherwise the subtotal is already net of the discount.
            if (Convert.ToDouble(pDescuento) == diccionarioproducto || valesMonto > 0)
            {
                // Example: gross 47 with Vales 20 prints SUB TOTAL 47, GIFTCARD 20 and MONTO A
                // PAGAR 27. Gross 47 with line discounts of 5 prints SUB TOTAL 42 and MONTO A
                // PAGAR 42, with no separate discount line. The full-discount test compares
                // doubles exactly.
                p1.AddTotal("SUB TOTAL:            Bs. ", p1.textoDecimal((decimal)diccionarioproducto));
                ticket.AgregaTotales("SUB TOTAL:            Bs. ", diccionarioproducto);
            }
            else
            {
                p1.AddTotal("SUB TOTAL:            Bs. ", p1.textoDecimal((decimal)diccionarioproducto - Convert.ToDecimal(pDescuento)));
                ticket.AgregaTotales("SUB TOTAL:            Bs. ", diccionarioproducto - Convert.ToDouble(pDescuento));
            }
            // Only voucher sales print a discount line, labelled GIFTCARD. Line discounts never
            // get a line of their own in this layout.
            if (valesMonto > 0)
            {
                string detalleVales = (valesMonto > 0) ? "GIFTCARD" : "[Desc.] ";
                p1.AddTotal(detalleVales + ": ", p1.textoDecimal(Convert.ToDecimal(pDescuento)));
                ticket.AgregaTotales(detalleVales + ": ", (double)Convert.ToDecimal(pDescuento));
            }
            p1.AddTotal("MONTO A PAGAR:        Bs. ", p1.textoDecimal((decimal)diccionario));
            ticket.AgregaTotales("MONTO A PAGAR:        Bs. ", diccionario);
            // The tax-credit line always repeats the amount payable.
            if (!pRecortado)
            {
                p1.AddTotal("CREDITO FISCAL:       Bs. ", p1.textoDecimal((decimal)diccionario));
                ticket.AgregaTotales("CREDITO FISCAL:       Bs. ", diccionario);
            }
            // Each payment line prints when its amount is non-zero and the layout is full.
            decimal diccionarioLL = Convert.ToDecimal(pEfectivo);
            decimal diccionario1 = Convert.ToDecimal(pTarjeta);
            decimal pDescripcion = (valesMonto > 0) ? valesMonto : Convert.ToDecimal(pDescuento);
            decimal diccionario2 = Convert.ToDecimal(pCuentasxCobrar);
            // Cambio is used as the complement data gives it, without parsing.
            decimal pDatos = pDatosComplementoImpresionDto.Cambio;
            if (diccionarioLL != 0 && !pRecortado)
            {
                p1.AddTotal("EFECTIVO:             Bs. ", p1.textoDecimal((decimal)diccionarioLL));
                ticket.AgregaTotales("EFECTIVO:             Bs. ", (double)diccionarioLL);
            }
            if (diccionario1 != 0 && !pRecortado)
            {
                p1.AddTotal("Tarjeta:              Bs. ", p1.textoDecimal((decimal)diccionario1));
                ticket.AgregaTotales("Tarjeta:              Bs. ", (double)diccionario1);
            }
            if (diccionario2 != 0 && !pRecortado)
            {
                p1.AddTotal("Cuentas por Cobrar:   Bs. ", p1.textoDecimal((decimal)diccionario2));
                ticket.AgregaTotales("Cuentas por Cobrar:   Bs. ", (double)diccionario2);
            }

            // Change is suppressed for fully discounted sales, voucher sales and receivable sales.
            if (pDatos != 0 && diccionario2 == 0 && Convert.ToDouble(pDescuento) != diccionarioproducto && valesMonto <= 0 && !pRecortado)
            {
                p1.AddTotal("CAMBIO:               Bs. ", p1.textoDecimal(pDatos));
                ticket.AgregaTotales("CAMBIO:               Bs. ", (double)pDatos);
            }
            // The amount in words follows MONTO A PAGAR, since both come from the same net value.
            p1.AddSumaryLine("SON: " + Soltenix.Comun.Utils.NumeroLiteral.ToCardinal(diccionario.ToString()).ToUpper());
            ticket.LiteralImporte("SON: " + Soltenix.Comun.Utils.NumeroLiteral.ToCardinal(diccionario.ToString()).ToUpper());
            p1.AddSumaryLine("----------------------------------------");
            ticket.TextoIzquierda("----------------------------------------");
            // The schema is written even when nothing is printed.
            string rutaXml = @"c:\xmlpos\factura.xml";
            detalle.WriteXmlSchema(rutaXml);
            tabla = detalle;
            DataRow dr = detalle.NewRow();
            dr["detalle"] = ticket.ticket;
            PictureBox logo = new PictureBox();
            logo.Image = new Bitmap(@"c:\xmlpos\codigoqr.jpg");
            System.IO.MemoryStream qrGrafico = new MemoryStream();
            logo.Image.Save(qrGrafico, System.Drawing.Imaging.ImageFormat.Jpeg);
            // Disposing the Bitmap right after encoding releases its hold on codigoqr.jpg before
            // the next call regenerates the file.
            logo.Image.Dispose();
            // The buffer can still be read after the image is disposed, because the bytes live in
            // the MemoryStream.
            dr["grafico"] = qrGrafico.GetBuffer();
            ticket.ticket = "";
            p1.AddFooterLine("");
            p1.AddFooterLine("");
            p1.AddFooterLine("");
            p1.AddFooterLine("\"Esta factura contribuye al desarrollo");
            p1.AddFooterLine("del país, el uso ilícito será sancionado");
            p1.AddFooterLine("penalmente de acuerdo a Ley\"");
            p1.AddFooterLine("");
            p1.AddFooterLine(pDatosComplementoImpresionDto.Leyenda.Trim());
            p1.AddFooterLine("");
            // TipoEmision 1 prints the online-emission legend. Any other value prints the offline
            // one.
            if (pDatosComplementoImpresionDto.TipoEmision == 1)
            {
                p1.AddFooterLine("\"Este documento es la Representación ");
                p1.AddFooterLine("Gráfica de un Documento Fiscal Digital ");
                p1.AddFooterLine("emitido en una modalidad de facturación ");
                p1.AddFooterLine("en línea\"");
            }
            else
            {
                p1.AddFooterLine("\"Este documento es la Representación ");
                p1.AddFooterLine("Gráfica de un Documento Fiscal Digital ");
                p1.AddFooterLine("emitido fuera de línea, verifique su ");
                p1.AddFooterLine("envío con su proveedor o en la página ");
                p1.AddFooterLine("web www.impuestos.gob.bo\"");
            }
            ticket.TextoIzquierda("");
            ticket.TextoIzquierda("\"Esta factura contribuye al desarrollo");
            ticket.TextoIzquierda("del país, el uso ilícito será sancionado");
            ticket.TextoIzquierda("penalmente de acuerdo a Ley\"");
            ticket.TextoIzquierda("");
            ticket.ImpresionInicio(pDatosComplementoImpresionDto.Leyenda.Trim());
            ticket.TextoIzquierda("");
            // The ticket text uses a three-line online legend worded differently from p1's four
            // lines. The offline legend is the same in both outputs.
            if (pDatosComplementoImpresionDto.TipoEmision == 1)
            {
                ticket.ImpresionInicio("\"Este documento es una impresión de un ");
                ticket.ImpresionInicio("Documento Digital emitido en una ");
                ticket.ImpresionInicio("Modalidad de Facturación en Línea\"");
            }
            else
            {
                ticket.ImpresionInicio("\"Este documento es la Representación ");
                ticket.ImpresionInicio("Gráfica de un Documento Fiscal Digital ");
                ticket.ImpresionInicio("emitido fuera de línea, verifique su ");
                ticket.ImpresionInicio("envío con su proveedor o en la página ");
                ticket.ImpresionInicio("web www.impuestos.gob.bo\"");
            }
            // The promotion block goes to both outputs, and only when ImpLeyendaPromo is set and
            // the layout is full.
            if (pDatosComplementoImpresionDto.ImpLeyendaPromo && !pRecortado)
            {
                p1.AddFooterLine("");
                p1.AddFooterLine("  ************************************  ");
                p1.AddFooterLine("   Por la compra de cada \"COMBO RENNONO\"   ");
                p1.AddFooterLine("       recibe una tarjeta de raspa      ");
                p1.AddFooterLine("          y gana con tu factura         ");
                p1.AddFooterLine("  ************************************  ");
                ticket.AgregaSaltoLinea();
                ticket.TextoIzquierda("  ************************************  ");
                ticket.TextoIzquierda("   Por la compra de cada \"COMBO RENNONO\"   ");
                ticket.TextoIzquierda("       recibe una tarjeta de raspa      ");
                ticket.TextoIzquierda("          y gana con tu factura         ");
                ticket.TextoIzquierda("  ************************************  ");
            }
            // WIMP_TEXTPIEFAC: the footer texts of the active TextoFactura, one line per Seccion.
            if (pImprimeTextoPie && pConfigImpresionFacturaDtos != null)
            {
                p1.AddFooterLine("");
                ticket.AgregaSaltoLinea();
                // Lines are sorted by IdTexto and then by Seccion, so the texts print in block
                // order whatever order the list arrives in. A null list skips the block even when
                // pImprimeTextoPie is set.
                foreach (var item in pConfigImpresionFacturaDtos.OrderBy(c => c.IdTexto).ThenBy(c => c.Seccion))
                {
                    p1.AddFooterLine(p1.centrarTexto(item.TextoLinea));
                    ticket.TextoCentro(item.TextoLinea);
                }
            }
            // pie1 therefore holds the legal text, the emission legend, the promotion and the
            // configured footer texts.
            dr["pie1"] = ticket.ticket;
            ticket.ticket = "";
            if (pEstado == "A")
            {
                p1.AddFooterLine("***  A  N  U  L  A  D  A  ***");
                ticket.TextoIzquierda("***  A  N  U  L  A  D  A  ***");
            }
            p1.AddFooterLine("");
            // The cashier line shows userCode from the request.
            p1.AddFooterLine("Cajero: " + pFacturaRequestKrakenDto.userCode);
            p1.AddFooterLinePedido("Pedido: " + pNumComanda.ToString());
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("Cajero: " + pFacturaRequestKrakenDto.userCode);
            ticket.TextoIzquierda("Pedido: " + pNumComanda.ToString());
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            p1.AddFooterLine(p1.centrarTexto("Terminal:" + pDatosComplementoImpresionDto.PuntoVenta));
            ticket.AgregaSaltoLinea();
            ticket.TextoCentro("Terminal:" + pDatosComplementoImpresionDto.PuntoVenta);
            ticket.AgregaSaltoLinea();
            p1.AddFooterLine(" ");
            p1.AddFooterLine(" ");
            // pie2 holds the annulment banner, cashier, comanda and terminal.
            dr["pie2"] = ticket.ticket;
            ticket.ticket = "";
            detalle.Rows.Add(dr);
            // As in ImprimirFactura(DataTable, ...), this dashed line reaches only p1's printout.
            if (pDatosComplementoImpresionDto.PuntoVenta == "PEDIDOS")
            {
                p1.AddFooterLine("----------------------------------------");
                ticket.TextoIzquierda("----------------------------------------");
            }
            ticket.ticket = "";

            // Printing is skipped when pImprimir is false or the complement marks a reprint. The
            // flag passed to PrintTicket differs between the full and short layouts.
            if (pImprimir && !pDatosComplementoImpresionDto.ReimprimirFactura)
                p1.PrintTicket(p1.NombreImpresora(), pTipoImpresion: !pRecortado);
            // The cut also requires a terminal other than PEDIDOS.
            if (pImprimir && pDatosComplementoImpresionDto.PuntoVenta != "PEDIDOS" && !pDatosComplementoImpresionDto.ReimprimirFactura)
                ticket.CortaTicket();
            tabla = detalle;

            // This DTO is filled but never returned. Only the table leaves the method.
            FacturaImpresionDto facturaImpresionDto = new FacturaImpresionDto();
            foreach (DataRow drow in tabla.Rows)
            {
                facturaImpresionDto.Cabecera = drow["detalle"].ToString();
                facturaImpresionDto.Pie1 = drow["pie1"].ToString();
                facturaImpresionDto.Pie2 = drow["pie2"].ToString();
                facturaImpresionDto.Grafico = qrGrafico.GetBuffer();
            }

            return tabla;
        }

        /// <summary>
        /// Prints a short payment voucher for an electronic invoice. It lists one payment line for
        /// each non-zero method and never cuts the paper. It prints even on a reprint, and it
        /// always returns true.
        /// </summary>
        public bool ImprimirBoucherAdicional(FacturaRequestKrakenDto pFacturaRequestKrakenDto,
                DatosComplementoImpresionDto pDatosComplementoImpresionDto)
        {
            // The header uses the same complement data as the electronic invoice, but only p1 is
            // built: no ticket text, no QR image and no files under c:\xmlpos.
            var pNumFactura = pFacturaRequestKrakenDto.invoiceNumber;
            // The totals are computed the same way as in ArmaFacturaSfe, including the voucher
            // cap. Of those amounts, only the payment checks below affect the output.
            decimal pSubTotalVenta = 0, pSubTotalEnBaseDescuento = 0, diccionarioCanjeGrati = 0;
            foreach (var item in pFacturaRequestKrakenDto.details)
            {
                pSubTotalVenta += item.subtotal;
                pSubTotalEnBaseDescuento += (item.subtotal + item.discountAmount);
                diccionarioCanjeGrati += item.discountAmount;
            }

            string pConsumoMonto = pSubTotalVenta.ToString();
            string pEfectivo = pDatosComplementoImpresionDto.Efectivo.ToString();
            decimal valesMonto = pDatosComplementoImpresionDto.Vales;
            if (valesMonto > pSubTotalVenta)
            {
                valesMonto = pSubTotalVenta;
            }
            string pDescuento = (valesMonto > 0) ? valesMonto.ToString() : diccionarioCanjeGrati.ToString();
            string pSimple = pSubTotalEnBaseDescuento.ToString();
            string pCuentasxCobrar = pDatosComplementoImpresionDto.CuentasPorCobrar.ToString();
            string pTarjeta = pDatosComplementoImpresionDto.Tarjeta.ToString();
            DateTime pFechaHoraRegistro = pDatosComplementoImpresionDto.FechaEmision;
            string pCliente = pFacturaRequestKrakenDto.name;
            string pNumComanda = pDatosComplementoImpresionDto.Comanda.ToString();
            string pCodigoCliente = pFacturaRequestKrakenDto.documentNumber;
            string pEstado = pDatosComplementoImpresionDto.Estado.ToString();
            Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura p1 = new Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura();
            p1.FontSizePedido = 12;
            p1.AddHeaderLine(pDatosComplementoImpresionDto.NombreEmpresa);
            p1.AddBoldHeaderLine("Sucursal " + pFacturaRequestKrakenDto.branchNumber.ToString());
            p1.AddHeaderLine("----------------------------------------");

            p1.AddSubHeaderLine("Fecha:  " + pFechaHoraRegistro.ToShortDateString() + "  Hora:  " + pFechaHoraRegistro.ToLongTimeString());
            // Unlike the invoice, this voucher puts the client name before NIT/CI and labels it
            // Razon Social.
            p1.AddSubHeaderLine("Razon Social: " + pCliente.Trim());
            p1.AddSubHeaderLine("NIT/CI: " + pCodigoCliente.Trim());
            p1.AddSubHeaderLine("----------------------------------------");


            double diccionarioproducto = 0;
            foreach (var item in pFacturaRequestKrakenDto.details)
            {
                string pArticuloDetalle = "";
                string pSIN = "Unidad";
                decimal pIce = 0;
                if (item.concept.Trim().Length > 23)
                    pArticuloDetalle = item.concept.ToString().Trim().Substring(0, 23);
                else
                    pArticuloDetalle = item.concept.ToString().Trim();
                // Every item uses the SFE row, with the same 23-character cut of the concept.
                p1.AddItemSfe(p1.textoDecimal(item.quantity),
                            item.productCode.Trim(),
                            pArticuloDetalle,
                            p1.textoDecimal(item.unitPrice),
                            p1.textoDecimal(item.discountAmount),
                            p1.textoDecimal(pIce),
                            p1.textoDecimal(item.subtotal),
                            pSIN);
                diccionarioproducto += Convert.ToDouble(Convert.ToDouble(item.unitPrice) *
                    Convert.ToDouble(item.quantity));
            }

            double diccionario;
            if (Convert.ToDouble(pDescuento) != 0)
                diccionario = diccionarioproducto - Convert.ToDouble(pDescuento);
            else
                diccionario = diccionarioproducto;
            decimal diccionarioLL = Convert.ToDecimal(pEfectivo);
            decimal diccionario1 = Convert.ToDecimal(pTarjeta);
            decimal pDescripcion = (valesMonto > 0) ? valesMonto : Convert.ToDecimal(pDescuento);
            decimal diccionario2 = Convert.ToDecimal(pCuentasxCobrar);
            decimal pDatos = pDatosComplementoImpresionDto.Cambio;
            // Example: Efectivo 50 and Tarjeta 20 with no receivable print two FORMA DE PAGO
            // lines. When all three amounts are zero, no payment line appears.
            if (diccionarioLL != 0)
            {
                p1.AddTotal("FORMA DE PAGO: Efectivo", "");
            }
            if (diccionario1 != 0)
            {
                p1.AddTotal("FORMA DE PAGO: Tarjeta", "");
            }
            if (diccionario2 != 0)
            {
                p1.AddTotal("FORMA DE PAGO: Cuentas por Cobrar", "");
            }
            p1.AddSumaryLine("----------------------------------------");
            p1.AddFooterLine("");
            p1.AddFooterLine("Cajero: " + pFacturaRequestKrakenDto.userCode);
            p1.AddFooterLinePedido("Pedido: " + pNumComanda.ToString());

            p1.AddFooterLine(p1.centrarTexto("Terminal:" + pDatosComplementoImpresionDto.PuntoVenta));
            p1.AddFooterLine(" ");

            // PrintTicket is called unconditionally, because ReimprimirFactura is not checked
            // here.
            p1.PrintTicket(p1.NombreImpresora(), pTipoImpresion: true);
            return true;
        }

        /// <summary>
        /// Prints a receivable slip with a signature block. Rows need Articulo, Cantidad and
        /// Precio. The discount line and the net total appear only when Descuento is non-zero.
        /// </summary>
        public void ImpresionCuentasPorCobrar(DataTable dtDetalle,
            string NomCliente,
            int Comanda,
            string Sitio,
            string NomUsuario,
            DateTime FechaHora,
            int NumeroFactura,
            string NombreSolicitante,
            string Sucursal,
            double Descuento)
        {
            // Prints with the fixed title and with no CI and no extra header lines.
            ImprimeCuentasPorCobrar(dtDetalle, "CUENTAS POR COBRAR", Sitio, NomUsuario, FechaHora, NumeroFactura, NombreSolicitante, null, Sucursal, Descuento);
        }

        /// <summary>
        /// Prints the receivable slip of a sale paid with an external (FarmaCorp) voucher: the
        /// receivable slip with the convenio customer and order in the header, and the name and
        /// CI of whoever redeemed the voucher under the signature line.
        /// </summary>
        public void ImpresionValesExternosCXC(DataTable dtDetalle,
            string CiCliente,
            string NomCliente,
            int Comanda,
            string Sitio,
            string NomUsuario,
            DateTime FechaHora,
            int NumeroFactura,
            string NombreVoucher,
            string Sucursal,
            double Descuento)
        {
            // The convenio client and comanda go in as extra centred header lines. CiCliente is
            // printed under the signer's name, which is NombreVoucher.
            ImprimeCuentasPorCobrar(dtDetalle, "VALE EXTERNO - CUENTAS POR COBRAR", Sitio, NomUsuario, FechaHora, NumeroFactura, NombreVoucher, CiCliente, Sucursal, Descuento,
                "Cliente: " + NomCliente, "Pedido: " + Comanda.ToString());
        }

        /// <summary>
        /// Shared body of the receivable slips. LineasEncabezado go centred under the invoice
        /// number; CiSolicitante, when given, is printed under the signer's name.
        /// </summary>
        private void ImprimeCuentasPorCobrar(DataTable dtDetalle,
            string Titulo,
            string Sitio,
            string NomUsuario,
            DateTime FechaHora,
            int NumeroFactura,
            string NombreSolicitante,
            string CiSolicitante,
            string Sucursal,
            double Descuento,
            params string[] LineasEncabezado)
        {
            // Only the CreaTicket builder is used. The slip is printed and cut through it, and the
            // method returns nothing.
            double totalCompra = 0;
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");
            ticket.TextoCentro(Sucursal);
            ticket.TextoCentro(Titulo);
            ticket.TextoCentro("Sitio: " + Sitio);
            ticket.TextoCentro("Usuario: " + NomUsuario);
            ticket.TextoCentro(FechaHora.ToShortDateString() + " " + FechaHora.ToLongTimeString());
            ticket.TextoCentro("Nro. Factura: " + NumeroFactura.ToString());
            // With no extra lines, the params array is empty and this loop does nothing.
            foreach (string linea in LineasEncabezado)
                ticket.TextoCentro(linea);
            ticket.LineasGuion();
            ticket.EncabezadoVenta(false);
            ticket.LineasGuion();
            // Each row needs Articulo, Cantidad and Precio. The line amount is Cantidad × Precio
            // as doubles, and the printed quantity goes through Convert.ToInt32, which rounds half
            // to even.
            foreach (DataRow dr in dtDetalle.Rows)
            {
                ticket.DetalleCuentasPorCobrar(dr["Articulo"].ToString(), Convert.ToInt32(dr["Cantidad"]), Convert.ToDouble(dr["Precio"]), Convert.ToDouble(dr["Cantidad"]) * Convert.ToDouble(dr["Precio"]));
                totalCompra += Convert.ToDouble(dr["Cantidad"]) * Convert.ToDouble(dr["Precio"]);
            }
            ticket.LineasTotales();
            // Example: items 2 × 15.50 and 1 × 8 with Descuento 5 print TOTAL 39, DESCUENTO 5 and
            // TOTAL A PAGAR 34. With Descuento 0, only TOTAL 39 appears.
            if (Descuento != 0)
            {
                ticket.AgregaTotales("TOTAL: Bs.", totalCompra);
                ticket.AgregaTotales("DESCUENTO: Bs.", Descuento);
                ticket.AgregaTotales("TOTAL A PAGAR: Bs.", totalCompra - Descuento);
            }
            else { ticket.AgregaTotales("TOTAL: Bs.", totalCompra); }
            ticket.LineasGuion();
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            ticket.TextoCentro("____________________");
            ticket.TextoCentro("FIRMA");
            ticket.TextoCentro("NOMBRES Y APELLIDOS:");
            ticket.TextoCentro(NombreSolicitante);
            // The C.I. line is left out when CiSolicitante is null or empty.
            if (!string.IsNullOrEmpty(CiSolicitante))
                ticket.TextoCentro("C.I.: " + CiSolicitante);
            // The slip is always cut after printing, with no exception for the PEDIDOS terminal.
            ticket.ImprimirTodo();
            ticket.CortaTicket();
        }


        /// <summary>
        /// Posts pEntidad to the portal URL stored in WC_WEBAPIPORTAL. The header is the MD5 of the
        /// WC_LLAVEPORTAL value concatenated with the date as yyyyMMdd, so the header changes from
        /// one day to the next. The server's date has to match pFecha.
        /// </summary>
        public string EnvioPortalWebPost<TEntity>(DateTime pFecha, TEntity pEntidad)
        {
            // The context is used only for the two config reads. There is no try block, so
            // exceptions from the config reads or from the post reach the caller.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The fixed yyyyMMdd pattern gives eight digits with no separators, whatever the
                // current culture is.
                string pFechaStr = pFecha.ToString("yyyyMMdd");
                string pWP_LLavePortal = _GestorConfig.ObtieneValorConfig("WC_LLAVEPORTAL", _Contexto);
                string pWC_WebApiPortal = _GestorConfig.ObtieneValorConfig("WC_WEBAPIPORTAL", _Contexto);
                // The key and the date are concatenated with no separator before hashing.
                string pHeader = Seguridad.GetMD5(pWP_LLavePortal + pFechaStr);

                // The raw response string from ClienteWebApi.Post is returned without any parsing
                // here.
                string respuesta = _ClienteWebApi.Post<TEntity>(pWC_WebApiPortal, pHeader, pEntidad, true);
                return respuesta;
            }
        }

        /// <summary>
        /// Queues a sale for portal posting through spInsertEnvioWebPost. A failure returns null,
        /// so callers must check for it.
        /// </summary>
        public ResultadoDto InsertEnvioWebPost(int pNroPedido, int pPortalId, int pNroFactura, string pAccion)
        {
            // Runs the procedure on its own context without a transaction, passing the four values
            // by position.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string strSQL = @"EXEC [SOLTENIX].[spInsertEnvioWebPost] @pNroPedido, @pPortalId, @pNroFactura, @pAccion";
                    SqlParameter NumeroPedido = new SqlParameter("@pNroPedido", pNroPedido);
                    SqlParameter PortalId = new SqlParameter("@pPortalId", pPortalId);
                    SqlParameter NumeroFactura = new SqlParameter("@pNroFactura", pNroFactura);
                    SqlParameter Accion = new SqlParameter("@pAccion", pAccion);
                    object[] parameters = new object[] { NumeroPedido, PortalId, NumeroFactura, Accion };
                    // First throws when the procedure returns no row. That failure, like any
                    // other, ends as null.
                    var result = _Contexto.Database.SqlQuery<ResultadoDto>(strSQL, parameters).First();
                    return result;
                }
                catch (Exception ex)
                {
                    string exMessage = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// No try block here, so exceptions from the gestor or the context reach the caller.
        /// </summary>
        public List<TipoPagosOnlineDto> ObtenerDatosTiPoPagoOnline(string pCodDelivery, int pDelivery, int pOpciones)
        {
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                var result = _GestorFacturacion.ObtenerDatosTiPoPagoOnline(pCodDelivery, pDelivery, pOpciones, _Contexto);
                return result;
            }
        }

        /// <summary>
        /// Reads the queued portal posts with Enviado = 0. The transaction only wraps the read. A
        /// failure returns the empty list, which looks the same as having no pending posts.
        /// </summary>
        public List<DatosPostPortalWebDto> ObtenerListaTransaccionNoProcesada()
        {
            // The list starts empty, and that empty list is what a failure returns.
            List<DatosPostPortalWebDto> pDatosPostPortalWebDto = new List<DatosPostPortalWebDto>();
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // The aliases rename the columns to the DTO's property names, because
                        // SqlQuery maps result columns to properties by name: Accion becomes
                        // Estado and NroFactura becomes Factura.
                        string strSQL = "SELECT [Accion] as Estado, [NroFactura] as Factura, [PortalId] as PortalId FROM [SOLTENIX].[EnvioWebPost] where Enviado = 0";
                        pDatosPostPortalWebDto = _Contexto.Database.SqlQuery<DatosPostPortalWebDto>(strSQL).ToList();
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                    }
                }
            }
            return pDatosPostPortalWebDto;
        }

        /// <summary>
        /// Looks in HistorialAtencionDelivery first and then in HistorialAtencionDeliveryTemp. The
        /// method returns 0 when neither has the invoice or when the query fails.
        /// </summary>
        public int ObtenerNroPedidoDelivery(int pIdFactur, string pCodSuc)
        {
            // This first lookup has no try block, so an exception from it reaches the caller. Only
            // the temp-table query below is protected.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                var pDatos = _Contexto.HistorialAtencionDelivery.Where(h => h.IdFactur == pIdFactur && h.CodSucursal == pCodSuc).ToList();
                if (pDatos.Count > 0)
                {
                    // When several history rows match, the first one returned supplies Delivery.
                    // The query has no ordering.
                    return pDatos.FirstOrDefault().Delivery;
                }
            }

            // A second, separate context runs the fallback query, and the transaction around it
            // covers only this read.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        int pDeliveryId = 0;
                        string strSQL = "  select Delivery from Soltenix.HistorialAtencionDeliveryTemp where IdFactur = @pIdFactur and CodSucursal = @pCodSuc";
                        SqlParameter IdFactur = new SqlParameter("@pIdFactur", pIdFactur);
                        // A null branch code is sent as an empty string, which matches no row with
                        // a real code.
                        SqlParameter CodSuc = new SqlParameter("@pCodSuc", (object)pCodSuc ?? string.Empty);
                        // FirstOrDefault on int gives 0 when the temp table has no row, the same
                        // value a failure returns.
                        pDeliveryId = _Contexto.Database.SqlQuery<int>(strSQL, IdFactur, CodSuc).FirstOrDefault();
                        return pDeliveryId;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same two-table lookup as ObtenerNroPedidoDelivery. It returns null when the
        /// temp table has no row and an empty string on a query failure.
        /// </summary>
        public string ObtenerCodDelivery(int pIdFactur, string pCodSuc)
        {
            // Same structure as ObtenerNroPedidoDelivery: an unprotected first lookup, then a
            // protected fallback on a new context.
            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                var pDatos = _Contexto.HistorialAtencionDelivery.Where(h => h.IdFactur == pIdFactur && h.CodSucursal == pCodSuc).ToList();
                if (pDatos.Count > 0)
                {
                    // When several history rows match, the first one returned supplies
                    // CodDelivery.
                    return pDatos.FirstOrDefault().CodDelivery;
                }
            }

            using (EVNETECEntities _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = _Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        string pCodDelivery = string.Empty;
                        string strSQL = "  select CodDelivery from Soltenix.HistorialAtencionDeliveryTemp where IdFactur = @pIdFactur and CodSucursal = @pCodSuc";
                        SqlParameter IdFactur = new SqlParameter("@pIdFactur", pIdFactur);
                        SqlParameter CodSuc = new SqlParameter("@pCodSuc", (object)pCodSuc ?? string.Empty);
                        // FirstOrDefault on string gives null when no row matches, which tells a
                        // missing temp row apart from a failure's empty string.
                        pCodDelivery = _Contexto.Database.SqlQuery<string>(strSQL, IdFactur, CodSuc).FirstOrDefault();
                        return pCodDelivery;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = ex.Message;
                        return string.Empty;
                    }
                }
            }
        }
    }
}
