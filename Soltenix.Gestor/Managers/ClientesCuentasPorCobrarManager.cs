/*
 * Reads and writes receivable customers. Each public method opens its own EVNETECEntities context
 * for one call, on either the local or the central connection string, and disposes it when the
 * method returns. Reads go through the IGestorClientesCuentasPorCobrar gestor built in the
 * constructor. Writes either edit entities directly inside a database transaction or send the
 * entity, serialized as JSON, to a stored procedure that returns a ResultadoDto. Methods report
 * failure in different ways: a null list, an error message string, false, a fallback code, a
 * ResultadoDto with Success -2, or a rethrown exception. Calls share no state beyond the gestor
 * and the two connection strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Dapper;

namespace Soltenix.Gestor.Managers
{
    public class ClientesCuentasPorCobrarManager
    {
        /// <summary>
        /// Gestor that runs the read queries; each method hands it the context it has just opened.
        /// </summary>
        private IGestorClientesCuentasPorCobrar _GestorClientesCuentasPorCobrar;
        /// <summary>
        /// Connection string for the local database, used by every method except
        /// ObtieneDatodClienteCxCPorCodigo and Decrementasaldo, which use the central one below.
        /// </summary>
        private string _CadenaConexion;
        private string _CadenaConexionCentral;
        /// <summary>
        /// Both connection strings are read once here, so each manager instance keeps the values it
        /// got at construction.
        /// </summary>
        public ClientesCuentasPorCobrarManager()
        {
            _GestorClientesCuentasPorCobrar = new GestorClienteCuentasPorCobrar();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _CadenaConexionCentral = ConexionBDCOI.CadenaConexionCentral();
        }
        /// <summary>
        /// Returns the gestor's customer list, or null if the gestor or the context throws; the
        /// exception is not passed on.
        /// </summary>
        public List<ClientesCuentasPorCobrarLista> ObtenerListaClientes<ClientesCuentasPorCobrarLista>()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorClientesCuentasPorCobrar.ObtenerListaClientes<ClientesCuentasPorCobrarLista>(context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Passes the description filter and the listado flag to the gestor unchanged; any
        /// exception produces null instead of a list.
        /// </summary>
        public List<ClientesCuentasPorCobrarDto> FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(string pDescripcion, bool pListado)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorClientesCuentasPorCobrar.FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(pDescripcion, pListado, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>
        /// Despite the Central in its name, this query runs on the local connection string; on
        /// failure it returns null.
        /// </summary>
        public List<ClientesCentralDto> ObtenerListaClientesCentral()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorClientesCuentasPorCobrar.ObtenerListaClientesCentral(context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// pActivo goes to the gestor as is; the query runs on the local connection string and
        /// returns null on any exception.
        /// </summary>
        public List<BusquedaEntidadClienteDto> ObtenerBusquedaEntidadClienteCentral(bool pActivo)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorClientesCuentasPorCobrar.ObtenerBusquedaEntidadClienteCentral(pActivo, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>
        /// Queries the central database, passing pBuscarDato and pTipoDatoBuscar to the gestor.
        /// With pTryCatchActivar true, an exception is rethrown wrapped with the same message and
        /// with the original as the inner exception. With the default false, the caller receives
        /// null instead.
        /// </summary>
        public List<ClienteCxCDatosPorCodigoDto> ObtieneDatodClienteCxCPorCodigo(string pBuscarDato, int pTipoDatoBuscar,bool pTryCatchActivar=false)
        {
            using (var context = new EVNETECEntities(_CadenaConexionCentral))
            {
                try
                {
                    var result = _GestorClientesCuentasPorCobrar.ObtieneDatodClienteCxCPorCodigo(pBuscarDato,pTipoDatoBuscar, context);
                    return result;
                }
                catch (Exception ex)
                {
                    if (pTryCatchActivar)
                    {
                        throw new Exception(ex.Message, ex);
                    }
                    else
                    {
                        var error = ex.Message;
                        return null;
                    }
                    
                }
            }

        }

        /// <summary>
        /// Builds the next customer code from the gestor's current value plus one, padded to four
        /// digits: 7 becomes 0008, 9 becomes 0010 and 99 becomes 0100. From 999 on, the number is
        /// returned unpadded, so 999 gives 1000 and 5000 gives 5001. Any failure returns 0000.
        /// </summary>
        public string ObtieneCodigoClientesCuentasPorCobrar()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Convert.ToInt32 throws on non-numeric text, which lands in the catch and
                    // yields 0000; a null value converts to 0 and yields 0001.
                    var result = Convert.ToInt32(_GestorClientesCuentasPorCobrar.ObtieneCodigoClientesCuentasPorCobrar(context));
                    if (result < 9)
                    {
                        return "000" + (result + 1);
                    }
                    if (result < 99)
                    {
                        return "00" + (result + 1);
                    }
                    if (result < 999)
                    {
                        return "0" + (result + 1);
                    }
                    return (result + 1).ToString();
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return "0000";
                }
            }

        }

        /// <summary>
        /// Takes the same pair of search arguments as ObtieneDatodClienteCxCPorCodigo, but runs on
        /// the local connection string and has no rethrow option, so a failure always yields null.
        /// </summary>
        public List<ClienteCxCDatosPorCodigoDto> spClientesCuentasPorCobrarConsultas(string pBuscarDato, int pTipoDatoBuscar)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorClientesCuentasPorCobrar.spClientesCuentasPorCobrarConsultas(pBuscarDato, pTipoDatoBuscar,context);
                    return result;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Upserts one customer keyed by CodCliente inside a transaction and returns "OK" or the
        /// exception message, so callers must compare the result with "OK" to detect success.
        /// </summary>
        public string InsertUpdateClienteCuentasPorCobrar(ClientesCuentasPorCobrarDto pClientesCuentasPorCobrarDto)
        {

            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    // SingleOrDefault throws if more than one row has this CodCliente; that
                    // exception reaches the catch, so the method returns its message and writes
                    // nothing.
                    var item = context.ClientesCuentasPorCobrar.Where(pv => pv.CodCliente == pClientesCuentasPorCobrarDto.CodCliente).SingleOrDefault();
                    if (item == null)
                    {
                        {
                            // A new row takes every field from the DTO, including Saldo and
                            // FechaCreacion exactly as the caller supplied them.
                            context.ClientesCuentasPorCobrar.Add(new ClientesCuentasPorCobrar()
                            {
                                CodCliente = pClientesCuentasPorCobrarDto.CodCliente,
                                Nombres = pClientesCuentasPorCobrarDto.Nombres,
                                Paterno = pClientesCuentasPorCobrarDto.Paterno,
                                Materno = pClientesCuentasPorCobrarDto.Materno,
                                CodSap = pClientesCuentasPorCobrarDto.CodSap,
                                Direccion = pClientesCuentasPorCobrarDto.Direccion,
                                Email = pClientesCuentasPorCobrarDto.Email,
                                Estado = pClientesCuentasPorCobrarDto.Estado,
                                FechaCreacion = pClientesCuentasPorCobrarDto.FechaCreacion,
                                FechaInicio = pClientesCuentasPorCobrarDto.FechaInicio,
                                Nit = pClientesCuentasPorCobrarDto.Nit,
                                RazonSocial = pClientesCuentasPorCobrarDto.RazonSocial,
                                Saldo = pClientesCuentasPorCobrarDto.Saldo,
                                Tarjeta = pClientesCuentasPorCobrarDto.Tarjeta,
                                Telefono = pClientesCuentasPorCobrarDto.Telefono,
                                Celular = pClientesCuentasPorCobrarDto.Celular,
                                CodTipoCliente=pClientesCuentasPorCobrarDto.CodTipoCliente,
                                Credito=pClientesCuentasPorCobrarDto.Credito,
                                Ci=pClientesCuentasPorCobrarDto.Ci
                            });
                        }
                    }
                    else
                    {
                        // Every column is overwritten from the DTO, so fields the caller leaves
                        // null or default replace the stored values; CodCliente is reassigned the
                        // same value it was matched on.
                        item.CodCliente = pClientesCuentasPorCobrarDto.CodCliente;
                        item.Nombres = pClientesCuentasPorCobrarDto.Nombres;
                        item.Paterno = pClientesCuentasPorCobrarDto.Paterno;
                        item.Materno = pClientesCuentasPorCobrarDto.Materno;
                        item.CodSap = pClientesCuentasPorCobrarDto.CodSap;
                        item.Direccion = pClientesCuentasPorCobrarDto.Direccion;
                        item.Email = pClientesCuentasPorCobrarDto.Email;
                        item.Estado = pClientesCuentasPorCobrarDto.Estado;
                        item.FechaCreacion = pClientesCuentasPorCobrarDto.FechaCreacion;
                        item.FechaInicio = pClientesCuentasPorCobrarDto.FechaInicio;
                        item.Nit = pClientesCuentasPorCobrarDto.Nit;
                        item.RazonSocial = pClientesCuentasPorCobrarDto.RazonSocial;
                        item.Saldo = pClientesCuentasPorCobrarDto.Saldo;
                        item.Tarjeta = pClientesCuentasPorCobrarDto.Tarjeta;
                        item.Telefono = pClientesCuentasPorCobrarDto.Telefono;
                        item.Celular = pClientesCuentasPorCobrarDto.Celular;
                        item.CodTipoCliente = pClientesCuentasPorCobrarDto.CodTipoCliente;
                        item.Credito = pClientesCuentasPorCobrarDto.Credito;
                        item.Ci = pClientesCuentasPorCobrarDto.Ci;
                    }
                    // SaveChanges must succeed before Commit; if it throws, the catch rolls back
                    // and the transaction is never committed.
                    context.SaveChanges();
                    dbTransaction.Commit();
                    return "OK";
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    dbTransaction.Rollback();
                    dbTransaction.Dispose();
                    return error;
                }
            }
        }
        /// <summary>
        /// Sends the whole DTO as JSON to spClientesPorCobrarInsertUpdate with option 1 and maps
        /// the first returned row to a ResultadoDto; no explicit transaction is opened here.
        /// </summary>
        public ResultadoDto InsertUpdateClienteCuentasPorCobrarJson(ClientesCuentasPorCobrarDto pEntidad)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var pEntidadStr = SerializarJson.Serializar(pEntidad);
                    const string consulta = "EXEC [SOLTENIX].[spClientesPorCobrarInsertUpdate] @pEntidad, @pOpciones";
                    var parameterStr = new SqlParameter("@pEntidad", pEntidadStr);
                    var parameterOpciones = new SqlParameter("@pOpciones", 1);
                    object[] paramS = { parameterStr, parameterOpciones };
                    // First throws if the procedure returns no rows; that and any other exception
                    // is rethrown wrapped with the same message, so callers get an exception
                    // rather than a ResultadoDto.
                    var result = context.Database.SqlQuery<ResultadoDto>(consulta, paramS).First();
                    return result;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Uses the same JSON call pattern as the method above, but serializes an
        /// ActualizaClienteDto and calls spClientesCuentasPorCobrarInsertUpdate with option 3.
        /// </summary>
        public ResultadoDto ActualizaClienteCuentasPorCobrar(ActualizaClienteDto pEntidad)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var pEntidadStr = SerializarJson.Serializar(pEntidad);
                    const string consulta = "EXEC [SOLTENIX].[spClientesCuentasPorCobrarInsertUpdate] @pEntidad, @pOpciones";
                    var parameterStr = new SqlParameter("@pEntidad", pEntidadStr);
                    var parameterOpciones = new SqlParameter("@pOpciones", 3);
                    object[] paramS = { parameterStr, parameterOpciones };
                    var result = context.Database.SqlQuery<ResultadoDto>(consulta, paramS).First();
                    return result;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Subtracts pMonto from a balance in the central database. When pClienteoPersonal is true,
        /// the row is the customer whose CodCliente equals pCodUsuarioVenta; otherwise it is the
        /// Personal row whose CodUsuario equals it. For example, a Saldo of 100 and a pMonto of 30
        /// leaves 70. Returns true after commit, and false after any exception and rollback.
        /// </summary>
        public bool Decrementasaldo(bool pClienteoPersonal,string pCodUsuarioVenta,decimal pMonto)
        {

            using (var context = new EVNETECEntities(_CadenaConexionCentral))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    if (pClienteoPersonal) {
                        // If no row matches, item is null and the next line throws, which the
                        // catch turns into false; the same holds for the Personal branch.
                        var item = context.ClientesCuentasPorCobrar.Where(p => p.CodCliente == pCodUsuarioVenta).FirstOrDefault();
                        item.Saldo = item.Saldo - pMonto;
                    }
                    else
                    {
                        var item = context.Personal.Where(p => p.CodUsuario == pCodUsuarioVenta).FirstOrDefault();
                        item.Saldo = item.Saldo - pMonto;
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
        /// Logs one call to the external-voucher (FarmaCorp) service in the local database, option
        /// 1. A failure is returned as Success -2 and never thrown, so a log that cannot be written
        /// does not undo a voucher the service has already redeemed.
        /// </summary>
        public ResultadoDto InsertaLogFarmaCorp(LogValesExternosCanjeadosCxCDtos pEntidad)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var dbTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    // The gestor receives this context, and the transaction opened above is then
                    // committed or rolled back according to the result.
                    var result = _GestorClientesCuentasPorCobrar.spLogValesExternosCanjeadosCxCInsertUpdate(1, SerializarJson.Serializar(pEntidad), context);

                    // Only Success 0 commits; any other code rolls back, yet the result is still
                    // returned to the caller as it came from the procedure.
                    if (result.Success == 0)
                        dbTransaction.Commit();
                    else
                        dbTransaction.Rollback();

                    return result;
                }
                catch (Exception ex)
                {
                    dbTransaction.Rollback();
                    return new ResultadoDto { Success = -2, Data = string.Empty, MensajeError = ex.Message };
                }
            }
        }

    }
}
