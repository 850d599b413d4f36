/*
 * Reads and writes the delivery-customer tables of EVNETECEntities, including their addresses,
 * complaints, attention history and the linked eventual-customer rows. Every public method opens
 * its own context on the connection string read once in the constructor and disposes it on return,
 * so no context or transaction is shared between calls. Reads mostly go through the two gestor
 * objects, which receive that context. Writes either stage Entity Framework changes and commit an
 * explicit transaction after SaveChanges, or call SOLTENIX stored procedures with SqlParameter
 * values. Most failures are caught: many methods turn them into null or false, while the
 * stored-procedure calls and a few reads rethrow a new Exception carrying the message.
 */
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Holds no per-call state beyond the three fields set in the constructor; each method builds
    /// and disposes a fresh context.
    /// </summary>
    public class ClientesDeliveryManager
    {
        #region Declaraciones

        /// <summary>
        /// Delivery-customer query helper; each call receives the context opened by the calling
        /// method here and is used only while that context is alive.
        /// </summary>
        private IGestorClientesDelivery _GestorClientesDelivery;
        /// <summary>
        /// Eventual-customer lookup helper, given the caller's context the same way.
        /// </summary>
        private IGestorClientesEventual _GestorClientesEventual;
        #endregion
        #region Constructores
        /// <summary>
        /// Passed to every EVNETECEntities built in this class; it is read once at construction, so
        /// a changed setting needs a new manager instance.
        /// </summary>
        private string _CadenaConexion;

        /// <summary>
        /// The concrete gestores are created directly here, so this constructor offers no way to
        /// pass in other implementations.
        /// </summary>
        public ClientesDeliveryManager()
        {
            _GestorClientesDelivery = new GestorClientesDelivery();
            _GestorClientesEventual = new GestorClientesEventual();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        #endregion

        #region Tablas de Configuración Clientes Delivery

        /// <summary>
        /// Passes every filter and the pDir flag to the gestor unchanged, using a context that
        /// lives only for this call. An exception from the gestor becomes a null result, so callers
        /// must check for null rather than expect an empty table.
        /// </summary>
        public DataTable FiltrarDatosClientesDelivery(string pCi, string pApellido, string pNombre, string pEmpresa, string pTelefono, string pNit, bool pDir)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorClientesDelivery.FiltrarDatosClientesDelivery(pCi, pApellido, pNombre, pEmpresa, pTelefono, pNit, pDir, context);
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Sets the business name on the first customer whose NIT equals pNit after trailing white
        /// space is dropped on both sides (TrimEnd with an empty array trims white space). If
        /// nothing matches, FirstOrDefault gives null, the assignment throws, and the catch rolls
        /// back and returns false. A true result therefore means a row was found and saved; if
        /// several share the NIT, only the first returned is changed.
        /// </summary>
        public bool UpdateRazonSocialCLientesDelivery(string pRazonSocial, string pNit)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                // BeginTransaction opens the connection and enlists the later SaveChanges in this
                // transaction, so nothing is permanent until Commit.
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        DateTime fecha = context.Database.SqlQuery<DateTime>("Select getdate()").First();
                        ClientesDelivery ClienteDeliveryExiste = context.ClientesDelivery.FirstOrDefault(d => d.Nit.TrimEnd(new char[] { }) == pNit.TrimEnd(new char[] { }));
                        ClienteDeliveryExiste.RazonSocial = pRazonSocial;
                        context.SaveChanges();
                        bool resultado = true;
                        // Commit runs only after SaveChanges succeeds; an exception in either goes
                        // to the catch, which rolls back.
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Archives one address of a delivery customer into the two deleted-address tables and
        /// removes the originals, all in one transaction. Rows are matched on CodDelivery plus
        /// DirDeliveryId in both Direcciones and DireccionesDelivery. If neither table has rows,
        /// the lists stay empty, SaveChanges writes nothing and the method still returns true. Any
        /// failure rolls back, so copies and removals are committed together or not at all.
        /// </summary>
        public bool EliminaDireccionCLientesDelivery(string CodDelivery, int DirDeliveryId, string usuarioElim)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Server time, not local time, is used as FechaHoraEliminada on each
                        // phone-side archive copy below.
                        DateTime fecha = context.Database.SqlQuery<DateTime>("Select getdate()").First();
                        List<DireccionesEliminada> direccioneslista = new List<DireccionesEliminada>();
                        List<DireccionesDeliveryEliminada> direccionesdeliverylista = new List<DireccionesDeliveryEliminada>();
                        List<Direcciones> ListaDirecciones = new List<Direcciones>();
                        List<DireccionesDelivery> ListaDireccionesDelivery = new List<DireccionesDelivery>();
                        // Materialised with ToList so the same tracked entities can be copied into
                        // the archive and later handed to RemoveRange.
                        var lstDirecciones = context.Direcciones.Where(d => d.CodDelivery == CodDelivery && d.DireccionDeliveryId == DirDeliveryId).ToList();
                        foreach (var item in lstDirecciones)
                        {
                            // This archive copy keeps the address's own registration time; unlike
                            // the phone-side copy below, it records no deleting user or deletion
                            // time.
                            DireccionesEliminada DireccionesEliminada = new DireccionesEliminada
                            {
                                CodDelivery = item.CodDelivery,
                                DireccionDeliveryId = item.DireccionDeliveryId,
                                Descripcion = item.Descripcion,
                                Activo = item.Activo,
                                CodZona = item.CodZona,
                                Revisado = item.Revisado,
                                FechaHoraRegistro = item.FechaHoraRegistro,
                                Referencia = item.Referencia,
                                CodSucursal = item.CodSucursal
                            };
                            direccioneslista.Add(DireccionesEliminada);
                        }
                        ListaDirecciones.AddRange(lstDirecciones);

                        var lstDireccionesDelivery = context.DireccionesDelivery.Where(d => d.CodDelivery == CodDelivery && d.DireccionDeliveryId == DirDeliveryId).ToList();
                        foreach (var item in lstDireccionesDelivery)
                        {
                            // Each phone-side copy stores usuarioElim and the server time read
                            // above, so only this archive table records who deleted the address
                            // and when.
                            DireccionesDeliveryEliminada DireccionesEliminada = new DireccionesDeliveryEliminada
                            {
                                CodDelivery = item.CodDelivery,
                                DireccionDeliveryId = item.DireccionDeliveryId,
                                Telefono = item.Telefono,
                                Activo = item.Activo,
                                CodUsuarioElimina = usuarioElim,
                                FechaHoraEliminada = fecha
                            };
                            direccionesdeliverylista.Add(DireccionesEliminada);
                        }
                        ListaDireccionesDelivery.AddRange(lstDireccionesDelivery);
                        #region Eliminacion
                        // These four calls only stage changes on the context; the single
                        // SaveChanges below writes the archive inserts and the removals together
                        // inside the transaction.
                        context.DireccionesEliminada.AddRange(direccioneslista);
                        context.DireccionesDeliveryEliminada.AddRange(direccionesdeliverylista);
                        context.Direcciones.RemoveRange(ListaDirecciones);
                        context.DireccionesDelivery.RemoveRange(ListaDireccionesDelivery);
                        #endregion
                        context.SaveChanges();
                        bool resultado = true;
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one attention history row references this customer code and
        /// address id, otherwise false. A failed query also returns false, so false means either no
        /// history or an error.
        /// </summary>
        public bool VerElimDirecCLientesDelivery(string CodDelivery, int DirDeliveryId)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    bool resultado = false;
                    // All matching rows are loaded only to be counted; the history table's
                    // DireccionId column is compared with DirDeliveryId.
                    var lstHistorialDelivery = context.HistorialAtencionDelivery.Where(d => d.CodDelivery == CodDelivery && d.DireccionId == DirDeliveryId).ToList();
                    if (lstHistorialDelivery.Count > 0)
                    {
                        resultado = true;
                    }
                    return resultado;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Either inserts a new delivery customer with its first address, or updates an existing
        /// one and upserts the given address rows, and in both cases keeps an eventual-customer row
        /// in step. All of it is written by one SaveChanges inside one transaction. The branch is
        /// chosen by looking up pClientesDelivery.CodDelivery with trailing white space dropped. It
        /// returns pClientesDelivery itself, with CodDelivery and CodCliente filled in on the
        /// insert path, or null after a rollback on any failure.
        /// </summary>
        public ClientesDelivery InsertUpdateCLientesDelivery(ClientesDelivery pClientesDelivery, DireccionesDelivery pDireccionesDelivery, Direcciones pDirecciones)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        DateTime fecha = context.Database.SqlQuery<DateTime>("Select getdate()").First();
                        // If no row matches, the caller's CodDelivery is then replaced on the
                        // insert path by the trimmed CI, so the new row's key comes from Ci, not
                        // from this lookup value.
                        ClientesDelivery objClientesDeliveryExist = context.ClientesDelivery.FirstOrDefault(d => d.CodDelivery.TrimEnd(new char[] { }) == pClientesDelivery.CodDelivery.TrimEnd(new char[] { }));
                        if (objClientesDeliveryExist == null)
                        {
                            // A new customer's delivery code is its CI without trailing white
                            // space, e.g. Ci "4567890  " gives CodDelivery "4567890". The same
                            // code keys both address rows added below.
                            string codigo = pClientesDelivery.Ci.TrimEnd(new char[] { });
                            pClientesDelivery.CodDelivery = codigo;
                            // CodCliente is taken from the first receivables customer whose CI,
                            // NIT and business name all match after trimming. With no such row,
                            // the fixed code "0001" is used.
                            ClientesCuentasPorCobrar ccc = context.ClientesCuentasPorCobrar.Where(c => c.Ci.TrimEnd(new char[] { }) == pClientesDelivery.Ci.TrimEnd(new char[] { }) && c.Nit.TrimEnd(new char[] { }) == pClientesDelivery.Nit.TrimEnd(new char[] { }) && c.RazonSocial.TrimEnd(new char[] { }) == pClientesDelivery.RazonSocial.TrimEnd(new char[] { })).FirstOrDefault();
                            string codCliente = string.Empty;
                            if (ccc != null)
                                codCliente = ccc.CodCliente;
                            else
                                codCliente = "0001";
                            pClientesDelivery.CodCliente = codCliente;
                            // Add only stages the customer; it is written with the other rows at
                            // the SaveChanges below.
                            context.ClientesDelivery.Add(pClientesDelivery);
                            int IdDireccion = 1;
                            // The next address id is the current maximum for this code in
                            // Direcciones plus one, and isnull turns no rows into 0. A code with
                            // no addresses gets id 1; one whose highest id is 3 gets 4. The query
                            // runs against the database immediately, so it does not see rows
                            // staged but not yet saved. codigo is sent as the {0} parameter, not
                            // concatenated into the SQL.
                            int valorId = context.Database.SqlQuery<int>(
                                        "Select isnull(max(DireccionDeliveryId),0) as id from soltenix.Direcciones " +
                                        " where CodDelivery = {0}", codigo).FirstOrDefault();
                            IdDireccion = valorId + 1;
                            pDireccionesDelivery.CodDelivery = codigo;
                            pDireccionesDelivery.DireccionDeliveryId = IdDireccion;
                            // The eventual customer is matched on CI and NIT only, so an existing
                            // row just has its RazonSocial overwritten with the new one.
                            ClientesEventual cue = context.ClientesEventual.FirstOrDefault(c => c.Ci.TrimEnd(new char[] { }) == pClientesDelivery.Ci.TrimEnd(new char[] { }) && c.Nit.TrimEnd(new char[] { }) == pClientesDelivery.Nit.TrimEnd(new char[] { }));
                            if (cue == null)
                            {
                                // Nombre joins the given name and both surnames with single spaces
                                // after trimming each part, e.g. "Ana ", "Rojas", "Vega" becomes
                                // "Ana Rojas Vega". A null part throws here and rolls back the
                                // whole insert. Fecha is the server time read above.
                                ClientesEventual ce = new ClientesEventual()
                                {
                                    Ci = pClientesDelivery.Ci,
                                    Nit = pClientesDelivery.Nit,
                                    CodCliente = codCliente,
                                    Nombre = pClientesDelivery.Nombre.TrimEnd(new char[] { }) + " " + pClientesDelivery.Paterno.TrimEnd(new char[] { }) + " " + pClientesDelivery.Materno.TrimEnd(new char[] { }),
                                    RazonSocial = pClientesDelivery.RazonSocial,
                                    Fecha = fecha
                                };
                                context.ClientesEventual.Add(ce);
                            }
                            else
                            {
                                cue.RazonSocial = pClientesDelivery.RazonSocial;
                            }
                            // pDirecciones gets the generated code and address id, the same as
                            // pDireccionesDelivery.
                            pDirecciones.CodDelivery = codigo;
                            pDirecciones.DireccionDeliveryId = IdDireccion;
                            // Both address rows carry the same CodDelivery and
                            // DireccionDeliveryId, the pair that the delete, deactivate and
                            // history checks in this class match on.
                            context.Direcciones.Add(pDirecciones);
                            context.DireccionesDelivery.Add(pDireccionesDelivery);
                        }
                        else
                        {
                            // The update path copies every listed field from the incoming object
                            // onto the tracked entity, so fields the caller leaves empty overwrite
                            // stored values; CodDelivery itself is not reassigned.
                            objClientesDeliveryExist.Celular = pClientesDelivery.Celular;
                            objClientesDeliveryExist.Ci = pClientesDelivery.Ci;
                            objClientesDeliveryExist.ClaveTarjeta = pClientesDelivery.ClaveTarjeta;
                            objClientesDeliveryExist.Clientes = pClientesDelivery.Clientes;
                            // An empty CodCliente is stored as null; e.g. "" clears the link while
                            // "0001" is kept as given.
                            objClientesDeliveryExist.CodCliente = pClientesDelivery.CodCliente == string.Empty ? null : pClientesDelivery.CodCliente;
                            objClientesDeliveryExist.CodSap = pClientesDelivery.CodSap;
                            objClientesDeliveryExist.Edad = pClientesDelivery.Edad;
                            objClientesDeliveryExist.Email = pClientesDelivery.Email;
                            objClientesDeliveryExist.Empresa = pClientesDelivery.Empresa;
                            objClientesDeliveryExist.Fecha = pClientesDelivery.Fecha;
                            objClientesDeliveryExist.FechaNacimiento = pClientesDelivery.FechaNacimiento;
                            objClientesDeliveryExist.Interno = pClientesDelivery.Interno;
                            objClientesDeliveryExist.Materno = pClientesDelivery.Materno;
                            objClientesDeliveryExist.Nit = pClientesDelivery.Nit;
                            objClientesDeliveryExist.Nombre = pClientesDelivery.Nombre;
                            objClientesDeliveryExist.NroTarjeta = pClientesDelivery.NroTarjeta;
                            objClientesDeliveryExist.Ocupacion = pClientesDelivery.Ocupacion;
                            objClientesDeliveryExist.Paterno = pClientesDelivery.Paterno;
                            objClientesDeliveryExist.RazonSocial = pClientesDelivery.RazonSocial;
                            objClientesDeliveryExist.Sexo = pClientesDelivery.Sexo;
                            objClientesDeliveryExist.TelefonoEmpresa = pClientesDelivery.TelefonoEmpresa;

                            // The phone row is matched on code, phone and address id together. If
                            // it is found, only Activo changes; otherwise pDireccionesDelivery is
                            // inserted as given, so on this path the caller must already have set
                            // its key fields.
                            DireccionesDelivery dd = context.DireccionesDelivery.FirstOrDefault(d => d.CodDelivery == pDireccionesDelivery.CodDelivery && d.Telefono == pDireccionesDelivery.Telefono && d.DireccionDeliveryId == pDireccionesDelivery.DireccionDeliveryId);
                            if (dd != null)
                            {
                                dd.Activo = pDireccionesDelivery.Activo;
                            }
                            else
                            {
                                context.DireccionesDelivery.Add(pDireccionesDelivery);
                            }
                            // The address row is matched on code and address id. An existing row
                            // gets its description, reference, active flag, registration time and
                            // zone replaced; a missing one is inserted from pDirecciones
                            // unchanged.
                            Direcciones dieccion = context.Direcciones.Where(d => d.CodDelivery == pDirecciones.CodDelivery && d.DireccionDeliveryId == pDirecciones.DireccionDeliveryId).FirstOrDefault();
                            if (dieccion != null)
                            {
                                dieccion.Descripcion = pDirecciones.Descripcion;
                                dieccion.Referencia = pDirecciones.Referencia;
                                dieccion.Activo = pDirecciones.Activo;
                                dieccion.FechaHoraRegistro = pDirecciones.FechaHoraRegistro;
                                dieccion.CodZona = pDirecciones.CodZona;
                            }
                            else
                            {
                                context.Direcciones.Add(pDirecciones);
                            }

                            // Same CI and NIT match as on the insert path, but an eventual
                            // customer created here gets a null CodCliente instead of a looked-up
                            // one.
                            ClientesEventual Ce = context.ClientesEventual.FirstOrDefault(c => c.Ci.TrimEnd(new char[] { }) == pClientesDelivery.Ci.TrimEnd(new char[] { }) && c.Nit.TrimEnd(new char[] { }) == pClientesDelivery.Nit.TrimEnd(new char[] { }));
                            if (Ce == null)
                            {
                                ClientesEventual ce = new ClientesEventual()
                                {
                                    Ci = pClientesDelivery.Ci,
                                    Nit = pClientesDelivery.Nit,
                                    CodCliente = null,
                                    Nombre = pClientesDelivery.Nombre.TrimEnd(new char[] { }) + " " + pClientesDelivery.Paterno.TrimEnd(new char[] { }) + " " + pClientesDelivery.Materno.TrimEnd(new char[] { }),
                                    RazonSocial = pClientesDelivery.RazonSocial,
                                    Fecha = fecha
                                };
                                context.ClientesEventual.Add(ce);
                            }
                            else
                            {
                                Ce.RazonSocial = pClientesDelivery.RazonSocial;
                            }
                        }
                        // One SaveChanges writes the customer, address and eventual-customer
                        // changes together; Commit follows only once it succeeds.
                        context.SaveChanges();
                        ClientesDelivery resultado = pClientesDelivery;
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the three lists to spInsertUpdateTablasDelivery as JSON strings, leaving the
        /// inserts and updates to the procedure. The procedure's result set is mapped to
        /// HistorialAtencionDeliveryDto, and the first row is returned, or null when it returns
        /// none. No transaction is opened here. Failures are rethrown as a new Exception that
        /// carries only the original message, with no inner exception.
        /// </summary>
        public HistorialAtencionDeliveryDto InsertUpdateTablasDelivery(List<HistorialAtencionDeliveryDto> pHistorialAtencionDeliveryList, List<TipoPagoDeliveryDto> pTipoPagoDeliveryList, List<ProductosClientesDeliveryDto> pProductosClientesDeliveryList)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string sql = "EXEC [SOLTENIX].[spInsertUpdateTablasDelivery] @nvcHistorialAtencionDelivery, @nvcProductosClientesDelivery, @nvcTipoPagoDelivery";
                    string Historial = SerializarJson.Serializar(pHistorialAtencionDeliveryList);
                    string TipoPago = SerializarJson.Serializar(pTipoPagoDeliveryList);
                    string ProductosClientes = SerializarJson.Serializar(pProductosClientesDeliveryList);
                    SqlParameter Atencion = new SqlParameter("@nvcHistorialAtencionDelivery", Historial);
                    SqlParameter PagoDelivery = new SqlParameter("@nvcTipoPagoDelivery", TipoPago);
                    SqlParameter ProductoDelivery = new SqlParameter("@nvcProductosClientesDelivery", ProductosClientes);
                    // SqlClient binds parameters by name for the named placeholders in the EXEC
                    // text, so the array order (products before payments) need not follow the
                    // procedure's argument order.
                    object[] parametros = { Atencion, ProductoDelivery, PagoDelivery };

                    List<HistorialAtencionDeliveryDto> resultado = context.Database.SqlQuery<HistorialAtencionDeliveryDto>(sql, parametros).ToList();

                    return resultado.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    throw new Exception(error);
                }
            }
        }

        /// <summary>
        /// Sets Activo to false on the first phone-side address row with this code and address id,
        /// inside a transaction. A missing row is not treated as an error: SaveChanges writes
        /// nothing and the method still returns true.
        /// </summary>
        public bool DesactivaDireccionDelivery(string pCodDelivery, int pDireccionId, string pCodSucursal)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        DireccionesDelivery dd = context.DireccionesDelivery.FirstOrDefault(d => d.CodDelivery == pCodDelivery && d.DireccionDeliveryId == pDireccionId);
                        if (dd != null)
                            dd.Activo = false;
                        context.SaveChanges();
                        bool resultado = true;
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites Reclamo on the first attention history row with this delivery number and
        /// branch code. When none matches, nothing is written and the result is still true, so true
        /// does not prove that a row changed.
        /// </summary>
        public bool ActualizarReclamosDelivery(int pDelivery, string pCodSucursal, string pReclamo)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        HistorialAtencionDelivery hist = context.HistorialAtencionDelivery.FirstOrDefault(d => d.Delivery == pDelivery && d.CodSucursal == pCodSucursal);
                        if (hist != null)
                            hist.Reclamo = pReclamo;
                        context.SaveChanges();
                        bool resultado = true;
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a complaint for a customer in one transaction. When exactly three are stored, the
        /// oldest by FechaRegistro is removed first, so the customer still has three after the
        /// insert; with four or more, none are removed. The new IdReclamo comes from the RECLAMOS
        /// counter in NumeroDocumento, which is incremented and saved together with the insert.
        /// </summary>
        public bool InsertaReclamoDelivery(string pCodDelivery, string pReclamo)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Sorted ascending, so the first item in the loop below is the oldest
                        // complaint.
                        List<ReclamosDelivery> lstReclamosDelivery = context.ReclamosDelivery.Where(d => d.CodDelivery == pCodDelivery).OrderBy(r => r.FechaRegistro).ToList();
                        if (lstReclamosDelivery.Count > 0)
                        {
                            if (lstReclamosDelivery.Count == 3)
                            {
                                // The counter lets only the item with i == 1 be removed; e.g. with
                                // complaints from Monday, Tuesday and Wednesday, only Monday's is
                                // removed.
                                int i = 1;
                                foreach (ReclamosDelivery item in lstReclamosDelivery)
                                {
                                    if (i == 1)
                                        context.ReclamosDelivery.Remove(item);
                                    i++;
                                }
                            }
                        }
                        // First throws if no RECLAMOS row exists, which rolls back and returns
                        // false. The new id is Actual + 1: Actual 57 gives IdReclamo 58, and 58 is
                        // saved back as Actual.
                        NumeroDocumento ultimoIdReclamo = context.NumeroDocumento.First(n => n.Variable == "RECLAMOS");
                        int id = ultimoIdReclamo.Actual + 1;
                        // The registration time comes from the database server clock, which the
                        // oldest-first ordering above also relies on.
                        DateTime fecha = context.Database.SqlQuery<DateTime>("select getdate()").First();
                        ReclamosDelivery rc = new ReclamosDelivery
                        {
                            CodDelivery = pCodDelivery,
                            Descripcion = pReclamo,
                            FechaRegistro = fecha,
                            IdReclamo = id
                        };

                        context.ReclamosDelivery.Add(rc);
                        ultimoIdReclamo.Actual = id;

                        context.SaveChanges();
                        bool resultado = true;
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Eventual-customer lookup by CI through the gestor; an exception becomes a null result.
        /// </summary>
        public DataTable ObtieneNitRazonClienteEventualPorCi(string pCi)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtObtieneNitRazonCLienteEventual = _GestorClientesEventual.ObtieneNitRazonClienteEventualPorCi(pCi, context);
                    return _dtObtieneNitRazonCLienteEventual;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Same lookup narrowed by CI and NIT; an exception again becomes null.
        /// </summary>
        public DataTable ObtieneNitRazonClienteEventualPorCiNit(string pCi, string pNit)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtObtieneNitRazonCLienteEventual = _GestorClientesEventual.ObtieneNitRazonClienteEventualPorCiNit(pCi, pNit, context);
                    return _dtObtieneNitRazonCLienteEventual;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs spPedidosDeliveryInsertUpdate with an empty first argument, option 2 when pEnUso is
        /// true or 3 when false, and the delivery number. It returns the first row mapped to
        /// HistorialAtencionDeliveryDto, or null when there is none. Errors are rethrown with the
        /// original kept as the inner exception.
        /// </summary>
        public HistorialAtencionDeliveryDto UpdateUsoDelivery(int pDelivery, bool pEnUso)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string sql = "";
                    if (pEnUso)
                        sql = "EXEC [SOLTENIX].[spPedidosDeliveryInsertUpdate] '', 2, @pDelivery";
                    else
                        sql = "EXEC [SOLTENIX].[spPedidosDeliveryInsertUpdate] '', 3, @pDelivery";
                    SqlParameter PDelivery = new SqlParameter("@pDelivery", pDelivery);
                    
                    object[] parametros = { PDelivery  };
                    HistorialAtencionDeliveryDto resultado = context.Database.SqlQuery<HistorialAtencionDeliveryDto>(sql, parametros).FirstOrDefault();
                    if (resultado != null)
                        return resultado;
                    else
                        return null;
                }
                catch (Exception ex)
                {
                    string Mensaje = ex.Message;
                    throw new Exception(Mensaje, ex);
                    
                }
            }
        }
        /// <summary>
        /// Calls spAnulacionPedidoDelivery and reads the first ResultadoDto row: Success 0 gives
        /// true, and any other value gives false. If no row comes back, FirstOrDefault gives null
        /// and reading Success throws; that exception is rethrown wrapped like any other error.
        /// </summary>
        public bool CancelePedidoDelivery(int pDelivery, string pCodUsuario, string pMotivo, string pTerminal)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string sql = "  EXEC  [SOLTENIX].[spAnulacionPedidoDelivery] @pDelivery, @pCodUsuario, @pMotivo, @pTerminal";
                    SqlParameter PDelivery = new SqlParameter("@pDelivery", pDelivery);
                    SqlParameter PCodUsuario = new SqlParameter("@pCodUsuario", pCodUsuario);
                    SqlParameter PMotivo = new SqlParameter("@pMotivo", pMotivo);
                    SqlParameter PTerminal = new SqlParameter("@pTerminal", pTerminal);
                    object[] parametros = { PDelivery, PCodUsuario, PMotivo, PTerminal };
                    ResultadoDto resultado = context.Database.SqlQuery<ResultadoDto>(sql, parametros).FirstOrDefault();
                    if (resultado.Success == 0)
                        return true;
                    else
                        return false;
                }
                catch (Exception ex)
                {
                    string Mensaje = ex.Message;
                    throw new Exception(Mensaje, ex);

                }
            }
        }
      
        /// <summary>
        /// In one transaction, updates the business name and NIT of the customer with this code and
        /// the description of a complaint row for the same code. Either part is skipped when its
        /// row is missing, and true is still returned even if neither exists. With several
        /// complaints, only the first row the query returns is changed, since no order is given.
        /// </summary>
        public bool ActualizaDatosAtencionDelivery(string pCodDelivery, string pReclamos, string pRazonSocial, string pNit)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Matched exactly, not trimmed as in InsertUpdateCLientesDelivery, so a
                        // code with extra trailing spaces finds no row here.
                        ClientesDelivery ObjClientesDelivery = context.ClientesDelivery.FirstOrDefault(c => c.CodDelivery == pCodDelivery);
                        if (ObjClientesDelivery != null)
                        {
                            ObjClientesDelivery.RazonSocial = pRazonSocial;
                            ObjClientesDelivery.Nit = pNit;
                        }
                        ReclamosDelivery objReclamosDelivery = context.ReclamosDelivery.FirstOrDefault(r => r.CodDelivery == pCodDelivery);
                        if (objReclamosDelivery != null)
                        {
                            objReclamosDelivery.Descripcion = pReclamos;
                        }
                        context.SaveChanges();
                        bool resultado = true;
                        dbContextTransaction.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Passes branch, customer code and delivery number to the gestor; an exception becomes
        /// null.
        /// </summary>
        public List<ProductosClientesDeliveryDto> ObtieneProductosCLientesDelivery(string pCodSucursal, string pCodDelivery, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ProductosClientesDeliveryDto> _lstPClientesDelivery = _GestorClientesDelivery.ObtieneProductosCLientesDelivery(pCodSucursal, pCodDelivery, pDelivery, context);
                    return _lstPClientesDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Payment-type read through the gestor; an exception becomes null.
        /// </summary>
        public List<TipoPagoDeliveryDto> ObtieneTipoPagoDelivery(string pCodDelivery, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<TipoPagoDeliveryDto> _lstTipoPagoDelivery = _GestorClientesDelivery.ObtieneTipoPagoDelivery(pCodDelivery, pDelivery, context);
                    return _lstTipoPagoDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Payment-form read through the gestor; an exception becomes null.
        /// </summary>
        public FormaPagoDeliveryDto ObtieneFormaPagoDelivery(string pCodDelivery, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    FormaPagoDeliveryDto _lstPClientesDelivery = _GestorClientesDelivery.ObtieneFormaPagoDelivery(pCodDelivery, pDelivery, context);
                    return _lstPClientesDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Payment variables read through the gestor; an exception becomes null.
        /// </summary>
        public VariablesTipoPagoDeliveryDto ObtieneVariablesTipoPagoDelivery(string pCodDelivery, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    VariablesTipoPagoDeliveryDto _lstVariablesTipoPagoDelivery = _GestorClientesDelivery.ObtieneVariablesTipoPagoDelivery(pCodDelivery, pDelivery, context);
                    return _lstVariablesTipoPagoDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Only pCodDelivery and the context reach the gestor call; an exception becomes null.
        /// </summary>
        public List<ObtenerDatosClienteDeliveryDto> ObtieneDatosClienteDelivery(string pCodDelivery, string pCodSucursal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerDatosClienteDeliveryDto> _lstDatosClienteDelivery = _GestorClientesDelivery.ObtieneDatosClienteDelivery(pCodDelivery, context);
                    return _lstDatosClienteDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Only pCodDelivery and the context reach the gestor call; an exception becomes null.
        /// </summary>
        public DataTable ObtieneDatosDireccionesDelivery(string pCodDelivery, string pCodSucursal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtDatosDireccionesDelivery = _GestorClientesDelivery.ObtieneDatosDireccionesDelivery(pCodDelivery, context);
                    return _dtDatosDireccionesDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Passes delivery number 0 to the gestor. The two-argument overload passes the caller's
        /// number instead and, unlike this one, rethrows failures rather than returning null.
        /// </summary>
        public DataTable ObtieneReservasDelivery(bool pOnline)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtReservasDelivery = _GestorClientesDelivery.ObtieneReservasDelivery(context, pOnline, 0);
                    return _dtReservasDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Unlike the one-argument overload, failures are rethrown with the original as the inner
        /// exception.
        /// </summary>
        public DataTable ObtieneReservasDelivery(bool pOnline, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtReservasDelivery = _GestorClientesDelivery.ObtieneReservasDelivery(context, pOnline, pDelivery);
                    return _dtReservasDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    throw new Exception(Mensaje, ec);
                }
            }
        }

        /// <summary>
        /// Single-reservation read by delivery number through the gestor; an exception becomes
        /// null.
        /// </summary>
        public DataTable ObtieneReservaDelivery(int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtReservasDelivery = _GestorClientesDelivery.ObtieneReservaDelivery(pDelivery, context);
                    return _dtReservasDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Invoiced attention history for one customer code through the gestor; an exception
        /// becomes null.
        /// </summary>
        public List<AtencionHistorialFacturadoDto> ObtieneHistorialAtencionDeliveryFacturado(string pCodDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<AtencionHistorialFacturadoDto> _lstHistorialAtencionFacturado = _GestorClientesDelivery.ObtieneHistorialAtencionDeliveryFacturado(pCodDelivery, context);
                    return _lstHistorialAtencionFacturado;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// The gestor's DataTable is returned as is. A failed query gives null, which callers must
        /// tell apart from a table with no rows.
        /// </summary>
        public DataTable ValidaCodigoDelivery(string pCodDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable _dtValidaCodigoDelivery = _GestorClientesDelivery.ValidaCodigoDelivery(pCodDelivery, context);
                    return _dtValidaCodigoDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Adds one to a numeric code and left-pads it with zeros to six digits, e.g. "41" gives
        /// "000042" and "999999" gives "1000000" with no padding. Convert.ToInt32 throws on
        /// non-numeric text or a value beyond the Int32 range.
        /// </summary>
        private string ObtieneCodigoDelivery(string pCodigo)
        {
            int IntCod = Convert.ToInt32(pCodigo) + 1;
            string Codigo;
            // The case chosen by digit count adds 6 minus that count in zeros, e.g. 3 digits get
            // "000"; seven or more digits fall to default and are returned unpadded.
            switch (IntCod.ToString().Length)
            {
                case 1:
                    Codigo = "00000" + IntCod.ToString();
                    break;
                case 2:
                    Codigo = "0000" + IntCod.ToString();
                    break;
                case 3:
                    Codigo = "000" + IntCod.ToString();
                    break;
                case 4:
                    Codigo = "00" + IntCod.ToString();
                    break;
                case 5:
                    Codigo = "0" + IntCod.ToString();
                    break;
                default:
                    Codigo = IntCod.ToString();
                    break;
            }
            return Codigo;
        }

        /// <summary>
        /// Complaint list for one customer code through the gestor; an exception becomes null.
        /// </summary>
        public List<ReclamosDeliveryDto> ObtenerReclamosCLienteDelivery(string pCodDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                     return _GestorClientesDelivery.ObtenerReclamosCLienteDelivery(pCodDelivery, context);
                    
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Calls spClientesEventualesConsultas with option 1 and the CI, and expects a ResultadoDto
        /// whose Data holds a JSON array of eventual customers. With Success 0 the first element is
        /// returned; with any other value the result is null.
        /// </summary>
        public ClientesEventualDto Sp_ClientesEventualPorCi(string pCi)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var sql = "EXEC [SOLTENIX].[spClientesEventualesConsultas] @pOpciones, @pBusqueda";
                    SqlParameter pOpciones = new SqlParameter("@pOpciones", 1);
                    SqlParameter pBusqueda = new SqlParameter("@pBusqueda", pCi);
                    object[] parametros = { pOpciones, pBusqueda };
                    // First throws if the procedure returns no row; the catch rethrows it wrapped.
                    ResultadoDto resultado = context.Database.SqlQuery<ResultadoDto>(sql, parametros).First();
                    if (resultado.Success == 0)
                    {
                        // If Data is an empty JSON array, Lst.First() throws and the exception is
                        // rethrown wrapped instead of null being returned.
                        var Lst = JsonConvert.DeserializeObject<System.Collections.Generic.IEnumerable<ClientesEventualDto>>(resultado.Data);
                        return Lst.First();
                    }
                    else
                        return null;
                }
                catch (Exception ex)
                {
                    string Mensaje = ex.Message;
                    throw new Exception(Mensaje, ex);
                }
            }
        }

        /// <summary>
        /// Online payment type read through the gestor; failures are rethrown with the original as
        /// the inner exception, not turned into null.
        /// </summary>
        public TipoPagosOnlineDto ObtieneTipoPagoOnlineDelivery(string pCodDelivery, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    TipoPagosOnlineDto _lstPClientesDelivery = _GestorClientesDelivery.ObtieneTipoPagoOnlineDelivery(pCodDelivery, pDelivery, context);
                    return _lstPClientesDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    throw new Exception(Mensaje, ec);
                }
            }
        }

        /// <summary>
        /// Online payment id read through the gestor; failures are rethrown wrapped, as in the
        /// method above.
        /// </summary>
        public TipoPagosOnLineIdDto ObtieneTipoPagoOnlineId(string pCodDelivery, int pDelivery)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    TipoPagosOnLineIdDto _lstPClientesDelivery = _GestorClientesDelivery.ObtieneTipoPagoOnlineId(pCodDelivery, pDelivery, context);
                    return _lstPClientesDelivery;
                }
                catch (Exception ec)
                {
                    string Mensaje = ec.Message;
                    throw new Exception(Mensaje, ec);
                }
            }
        }
        #endregion
    }
}
