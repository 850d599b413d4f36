/*
 * Manages current vouchers: QR code lookup, regularization, redemption against an invoice, ticket
 * printing and replication logging. Most operations open a context on the central connection; only
 * RegistrarLogErrorReplicacion writes to the local one. ModificaValesConFactura and
 * EjecutaInsertUpdate run their writes inside an explicit transaction, committing only when every
 * step succeeds and rolling back otherwise. The failure rules differ: the lookup, regularization
 * and ModificaValesConFactura methods return null, while the web API and replication methods
 * throw. Impresionvales only formats and prints a ticket from a DataTable and touches no database.
 */
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class ValesVigentesManager
    {
        #region ATRIBUTOS

        /// <summary>
        /// Receives the context as the last argument of each call; built once in the constructor.
        /// </summary>
        private IGestorValesVigentes _GestorValesVigentes;
        /// <summary>
        /// Used only by ModificaValesConFacturaWebApi, which goes through a remote service instead
        /// of a database context.
        /// </summary>
        private IValesServices _ValesServices;
        /// <summary>
        /// Local connection, read once at construction; used only by RegistrarLogErrorReplicacion.
        /// </summary>
        private String _CadenaConexion;
        /// <summary>
        /// Central connection, read once at construction; used by every other database method in
        /// this class.
        /// </summary>
        private String _CadenaConexionCentral;

        #endregion ATRIBUTOS

        #region CONSTRUCTOR

        public ValesVigentesManager()
        {
            this._GestorValesVigentes = new GestorValesVigentes();
            this._CadenaConexion = Comun.Utils.ConexionBDCOI.CadenaConexion();
            this._CadenaConexionCentral = Comun.Utils.ConexionBDCOI.CadenaConexionCentral();
            this._ValesServices = new Gestor.Services.ValesServices(0);
        }

        #endregion CONSTRUCTOR

        #region METODOS

        /// <summary>
        /// Any exception is swallowed and null is returned, so callers must check for null before
        /// using the list; the context is passed to the gestor as the last argument, after all the
        /// filters.
        /// </summary>
        public List<ObtenerCodigoValeQrDto> ObtenerCodigoValeQr(DateTime pFecha, int pNumliberado, String pCodCliente, String pCodTipoVale, Int32 pCodVale, String pCodReferencia, long pCodValeQr, Boolean pNoVigentes = false)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexionCentral))
            {
                try
                {
                    var consultas = this._GestorValesVigentes.ObtenerCodigoValeQr(pFecha, pNumliberado, pCodCliente, pCodTipoVale, pCodVale, pCodReferencia, pCodValeQr, pNoVigentes, contexto);
                    return consultas;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Like ObtenerCodigoValeQr, a failure returns null instead of throwing, so a null result
        /// is the only failure signal the caller gets.
        /// </summary>
        public ResultadoDto RegularizarValesVigentes()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexionCentral))
            {
                try
                {
                    var consultas = this._GestorValesVigentes.RegularizarValesVigentes(contexto);
                    return consultas;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Marks each listed voucher as redeemed against one invoice inside a single transaction.
        /// It returns a DataTable built from the input DTOs, not from database rows, or null when
        /// anything fails and all changes are rolled back.
        /// </summary>
        public DataTable ModificaValesConFactura(List<ValeLiberadoDto> pValeLiberadoDtos, String pCodSucursal, Int32 pIdFactur, Int32 pNumCanje)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexionCentral))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        List<ValesLiberadosVigentes> valesEliminados = new List<ValesLiberadosVigentes>();
                        String Usuario = String.Empty;

                        foreach (var item in pValeLiberadoDtos)
                        {
                            // Each voucher's own CodUsuario is copied before that voucher is
                            // updated, so every redeemed row records the user of its own DTO.
                            Usuario = item.CodUsuario;

                            // Matches on voucher, reference and client among unredeemed rows and
                            // takes only the first; when no row matches, the removal is skipped
                            // without error.
                            var ValesVigentes = contexto.ValesLiberadosVigentes.Where(vv => vv.CodVale == item.CodVale &&
                                                                                                 vv.CodReferencia == item.CodReferencia &&
                                                                                                 vv.CodCliente == item.CodCliente &&
                                                                                                 vv.Canjeado == false).FirstOrDefault();

                            if (ValesVigentes != null)
                            {
                                contexto.ValesLiberadosVigentes.Remove(ValesVigentes);
                            }

                            // These queries run against the database, which does not see the
                            // removals and updates still pending in the context until SaveChanges
                            // below.
                            var ValesLiberados = contexto.ValesLiberados.Where(vv => vv.CodVale == item.CodVale &&
                                                                                     vv.CodReferencia == item.CodReferencia &&
                                                                                     vv.CodCliente == item.CodCliente &&
                                                                                     vv.Canjeado == false).FirstOrDefault();
                            if (ValesLiberados != null)
                            {
                                // The branch, invoice id and redemption number are the same for
                                // every voucher in the call; only the user varies per item.
                                ValesLiberados.Canjeado = true;
                                ValesLiberados.CodSucursal = pCodSucursal;
                                ValesLiberados.IdFactur = pIdFactur;
                                ValesLiberados.NumCanje = pNumCanje;
                                ValesLiberados.CodUsuario = Usuario;
                            }
                        }
                        // One SaveChanges for the whole batch, followed by building the table
                        // before Commit, so a failure in either step still rolls back every
                        // change.
                        contexto.SaveChanges();
                        DataTable Tabla = UtilFunciones.ConvertirListaDataTable<ValeLiberadoDto>(pValeLiberadoDtos);
                        transaccion.Commit();
                        return Tabla;
                    }
                    catch (Exception ex)
                    {
                        String message = ex.Message;
                        // Rollback undoes even the changes already sent by SaveChanges, and the
                        // caller gets null rather than the exception.
                        transaccion.Rollback();
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Prints a voucher detail ticket with a header, one line per row of dtDetalle and a
        /// signature line; a null Cliente throws at Trim before anything is printed.
        /// </summary>
        public void Impresionvales(DataTable dtDetalle, String NombreCajero, DateTime FechaHora, Boolean TipoVale, String Cliente, String sucursal)
        {
            UtilFunciones.CreaTicket Ticket = new UtilFunciones.CreaTicket(true, "");
            Ticket.AbreCajon();
            Ticket.TextoCentro(sucursal);
            Ticket.TextoCentro("DETALLE DE VALE");
            //--------------ENCABEZADO
            Ticket.TextoIzquierda("Cliente: " + Cliente.Trim());
            Ticket.TextoIzquierda("Usuario: " + NombreCajero);
            Ticket.TextoIzquierda("Fecha: " + FechaHora.ToShortDateString() + " " + FechaHora.ToLongTimeString());

            Ticket.LineasGuion();
            //------------DETALLE
            if (TipoVale)
                Ticket.EncabezadoVeles("CANT.");
            else
                Ticket.EncabezadoVeles("MONTO");

            Ticket.LineasGuion();
            // Every row must have DESCRIPCION, NUMERO and MONTO columns; a DBNull MONTO makes
            // Convert.ToDecimal throw partway through the ticket.
            foreach (DataRow Row in dtDetalle.Rows)
            {
                Ticket.DetalleVales(Row["DESCRIPCION"].ToString(), Row["NUMERO"].ToString(), Convert.ToDecimal(Row["MONTO"]));
            }
            Ticket.LineasGuion();
            Ticket.AgregaSaltoLinea();
            Ticket.AgregaSaltoLinea();
            Ticket.AgregaSaltoLinea();
            //------------FIRMA DE RECIBIDO
            Ticket.TextoCentro("____________________");
            Ticket.TextoCentro("FIRMA");
            // Runs only after every content line has been added, and the cut comes after it.
            Ticket.ImprimirTodo();
            Ticket.CortaTicket();
        }

        public ResultadoDto ModificaValesConFacturaWebApi(String pUrl, String pToken, CanjeValesRequestDto pValeLiberadoDtos)
        {
            try
            {
                String result = String.Empty;
                String parametrosJson = SerializarJson.Serializar(pValeLiberadoDtos);

                // Delegates the redemption to the remote service at pUrl with pToken; no database
                // context or transaction is opened here.
                var consultas = this._ValesServices.CanjeaValeInsertUpdate(pUrl, pToken, pValeLiberadoDtos, true);
                return consultas;
            }
            catch (Exception ex)
            {
                // Wraps the error in a new Exception that keeps the message and holds the original
                // as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Logs the redeemed vouchers in the central database. Like the other writes below, a
        /// failure is thrown, so the caller can record it as a replication error.
        /// </summary>
        public ResultadoDto LogValesCanjeadosenRegional(ValesLiberadosNuevoDto pValesLiberadosNuevoDto)
        {
            // Differs from InsertarValesCanjeadoenRegional only in the first argument passed to
            // the same gestor procedure, and both serialize the whole DTO to JSON.
            return EjecutaInsertUpdate(this._CadenaConexionCentral, contexto => this._GestorValesVigentes.spValesCanjeadosRegionalInsertUpdate(1, SerializarJson.Serializar(pValesLiberadosNuevoDto), contexto));
        }

        /// <summary>
        /// Records in the central database vouchers redeemed through the national service: a
        /// voucher it lacks is inserted as redeemed, one it has is marked redeemed, and either way
        /// it leaves ValesLiberadosVigentes.
        /// </summary>
        public ResultadoDto InsertarValesCanjeadoenRegional(ValesLiberadosNuevoDto pValesLiberadosNuevoDto)
        {
            return EjecutaInsertUpdate(this._CadenaConexionCentral, contexto => this._GestorValesVigentes.spValesCanjeadosRegionalInsertUpdate(2, SerializarJson.Serializar(pValesLiberadosNuevoDto), contexto));
        }

        /// <summary>
        /// Marks central vouchers redeemed against the invoice the vouchers carry (the first one's
        /// branch, IdFactur and NumCanje), through ModificaValesConFactura. Its null on failure is
        /// turned into an exception.
        /// </summary>
        public DataTable ModificaValesCanjeadosenRegional(ValesLiberadosNuevoDto pValesLiberadosNuevoDto)
        {
            // With an empty list the defaults of a new DTO are used, and the loop in
            // ModificaValesConFactura does nothing, so an empty table is returned without error.
            ValeLiberadoDto vale = pValesLiberadosNuevoDto.ValeLiberadoDtos.FirstOrDefault() ?? new ValeLiberadoDto();
            DataTable tabla = ModificaValesConFactura(pValesLiberadosNuevoDto.ValeLiberadoDtos, vale.CodSucursal, vale.IdFactur, vale.NumCanje);

            // Without this check, the null that ModificaValesConFactura returns on failure would
            // reach the caller as if the call had worked.
            if (tabla == null)
                throw new Exception("No se pudo registrar el canje de los vales en la base regional.");

            return tabla;
        }

        /// <summary>
        /// Unlike the rest of this class, the replication error log goes to the local database,
        /// which is still reachable when the central one is the failure being logged.
        /// </summary>
        public ResultadoDto RegistrarLogErrorReplicacion(LogErrorReplicacionWrapperDto pLogErrorReplicacionWrapperDto)
        {
            // The wrapper DTO is serialized to JSON and handed to the gestor procedure together
            // with a context opened on the local connection.
            return EjecutaInsertUpdate(this._CadenaConexion, contexto => this._GestorValesVigentes.spLogErrorReplicacionInsertUpdate(1, SerializarJson.Serializar(pLogErrorReplicacionWrapperDto), contexto));
        }

        /// <summary>
        /// Runs one write procedure in its own transaction. It commits only when the procedure
        /// reports Success 0; anything else rolls back and throws.
        /// </summary>
        private ResultadoDto EjecutaInsertUpdate(String pCadenaConexion, Func<EVNETECEntities, ResultadoDto> pProcedimiento)
        {
            // The caller passes the connection string, so the same wrapper serves both the central
            // and the local database.
            using (EVNETECEntities contexto = new EVNETECEntities(pCadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // A null result raises an exception at the Success check, which lands in
                        // the catch below and rolls back like any other failure.
                        var resultado = pProcedimiento(contexto);
                        // For example, Success 1 with MensajeError "x" throws here, is caught,
                        // rolled back and rethrown as an Exception with message "x" whose inner
                        // exception is the original.
                        if (resultado.Success != 0)
                            throw new Exception(resultado.MensajeError);

                        transaccion.Commit();
                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        transaccion.Rollback();
                        // Rewrapping keeps the message and sets the original as InnerException, so
                        // callers always receive a plain Exception.
                        throw new Exception(ex.Message, ex);
                    }
                }
            }
        }
        #endregion METODOS
    }
}
