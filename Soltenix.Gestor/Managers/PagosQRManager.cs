using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Facade over the QR payment and company gestors. Each public method opens its own context
    /// from the connection string read once at construction, and returns null when anything fails.
    /// </summary>
    public class PagosQRManager
    {
        /// <summary>
        /// Created in the constructor and held for the life of the manager. The db context is not
        /// held here; each call passes its own.
        /// </summary>
        private IGestorPagosQR _GestorPagosQR;
        private IGestorEmpresa _GestorEmpresa;

        /// <summary>
        /// Read once in the constructor, so a changed connection setting takes effect only for
        /// managers created after the change.
        /// </summary>
        private readonly string _CadenaConexion;
        /// <summary>
        /// The bank QRs are kept in the central database, so that any till can check or reuse a
        /// QR another till generated.
        /// </summary>
        private readonly string _CadenaConexionCentral;

        public PagosQRManager()
        {
            _GestorPagosQR = new GestorPagosQR();
            _GestorEmpresa = new GestorEmpresa();

            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _CadenaConexionCentral = ConexionBDCOI.CadenaConexionCentral();
        }

        /// <summary>
        /// All filters are passed as strings to the gestor unchanged. Date format and the meaning
        /// of empty values are left to the gestor.
        /// </summary>
        public List<ReportePagosQRDto> ReportePagosQR(string pFechaInicio, string pFechaFinal, string pCodSucursal, string pNumTranasaccion)
        {
            // The using block disposes the context even when the catch returns null.
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {

                    List<ReportePagosQRDto> lista;

                    lista = _GestorPagosQR.ReportePagosQR(pFechaInicio,
                                                                  pFechaFinal,
                                                                  pCodSucursal,
                                                                  pNumTranasaccion,
                                                                  db);

                    return lista;
                }
                catch (Exception ex)
                {
                    // Only the message is captured and then discarded. Callers see null and cannot
                    // tell a failure from a report that found nothing.
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Unlike ReportePagosQR, the transaction number here is an int, and an id is passed along
        /// with it.
        /// </summary>
        public List<ReporteEmpresaProductoFacturaQRDto> ReporteEmpresaProductoFacturaQR(string pFechaInicio, string pFechaFinal, string pCodSucursal, string pEmpresa, int pNumTranasaccion, int pId)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {

                    List<ReporteEmpresaProductoFacturaQRDto> lista;

                    lista = _GestorPagosQR.ReporteEmpresaProductoFacturaQR(pFechaInicio,
                                                                  pFechaFinal,
                                                                  pCodSucursal,
                                                                  pEmpresa,
                                                                  pNumTranasaccion,
                                                                  pId,
                                                                  db);

                    return lista;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// The two flags are passed unchanged to the company gestor, which decides how they narrow
        /// the result.
        /// </summary>
        public DataTable ObtenerListaEmpresas(bool pDetalle, bool pSoloEmpresas)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // This empty table is replaced by the gestor's result on the next line. Null
                    // is returned only through the catch.
                    DataTable Retorno = new DataTable();
                    Retorno = _GestorEmpresa.ObtenerListaEmpresas(pDetalle, pSoloEmpresas, db);
                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// pFechaInicio is a DateTime here, while the QR reports take their dates as strings.
        /// </summary>
        public DataTable ObtenerDatosEmpresaProducto(string pNit, string pCodProducto, string pCodSucursal, DateTime pFechaInicio, bool pActivo)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable Retorno = new DataTable();
                    Retorno = _GestorPagosQR.ObtenerDatosEmpresaProducto(pNit, pCodProducto, pCodSucursal, pFechaInicio, pActivo, db);
                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the table layout the gestor builds for staging QR transactions, so callers can
        /// fill rows that match it.
        /// </summary>
        public DataTable ProductoQrTransaccionesTempEstructura()
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable Retorno = new DataTable();
                    Retorno = _GestorPagosQR.ProductoQrTransaccionesTempEstructura(db);
                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns true only after SaveChanges and Commit both succeed. Any exception rolls back
        /// the transaction and returns false, so nothing from a failed call stays in the table.
        /// </summary>
        public bool InsertProductoQrTransaccionesTemp(List<ProductoQrTransaccionesTempDto> pProductoQrTransaccionesTempDtos)
        {
            bool RetornoDatos;
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        // Loads every unbilled staged row into memory, so the join below runs in
                        // LINQ to Objects rather than in SQL.
                        List<ProductoQrTransaccionesTemp> listaClientes = ((from p in db.ProductoQrTransaccionesTemp
                                                                            where p.Facturado == false
                                                                            select p).ToList());

                        // The key is the cashier enablement number, product code and bank
                        // transaction number. Each input with no matching unbilled row is added.
                        // When no input is new nothing is added. SaveChanges and Commit still run,
                        // and the call returns true.
                        foreach (ProductoQrTransaccionesTempDto objCliente in (from p in pProductoQrTransaccionesTempDtos
                        where !listaClientes.Any(r => r.NroHabilitacionCajero == p.NroHabilitacionCajero && r.CodProducto == p.CodProducto && r.NroTransaccionBancaria == p.NroTransaccionBancaria)
                        select p).ToList())
                        if (objCliente != null)
                        {
                            ProductoQrTransaccionesTemp objClienteAadir = new ProductoQrTransaccionesTemp()
                            {
                                NroTransaccionBancaria = objCliente.NroTransaccionBancaria,
                                CodProducto = objCliente.CodProducto,
                                NroHabilitacionCajero = objCliente.NroHabilitacionCajero,
                                NroCuentaOrigen = objCliente.NroCuentaOrigen,
                                NroCuentaDestino = objCliente.NroCuentaDestino,
                                Cantidad = objCliente.Cantidad,
                                Importe = objCliente.Importe,
                                CiCliente = objCliente.CiCliente,
                                FechaHoraRegistro = objCliente.FechaHoraRegistro,
                                Facturado = objCliente.Facturado,
                                CodSucursal = objCliente.CodSucursal
                            };

                            db.ProductoQrTransaccionesTemp.Add(objClienteAadir);
                              }

                        // SaveChanges runs inside the open transaction, so the insert becomes
                        // visible only when Commit succeeds.
                        db.SaveChanges();
                        transaction.Commit();
                        RetornoDatos = true;
                    }
                    catch (Exception ex)
                    {
                        var msj = ex.Message;
                        transaction.Rollback();
                        RetornoDatos = false;
                    }
                }
            }

            return RetornoDatos;
        }

        /// <summary>
        /// Settings of the bank web service named pCodigoServicio (e.g. "BCPQR"), from the local
        /// database. Null when it is not configured or the query fails.
        /// </summary>
        public EmpresaServiciosWebApiDto ObtenerConfiguracionWebApiBcd(string pCodigoServicio)
        {
            return ConsultaPagosQrBcp<EmpresaServiciosWebApiDto>(_CadenaConexion, 1, pCodigoServicio);
        }

        /// <summary>
        /// The company NIT and bank business code of the branch. Null when the branch has none.
        /// </summary>
        public ListaBusinessCodeBcpDto ObtenerBusinessCodeBcpPorId(string pCodSucursal)
        {
            return ConsultaPagosQrBcp<ListaBusinessCodeBcpDto>(_CadenaConexion, 2, pCodSucursal);
        }

        /// <summary>
        /// The central record of QR pIdQr of the branch. Null means no such QR.
        /// </summary>
        public VerificaPagoQrDto ObtenerResponseQrBcpPorIdCentral(string pCodSucursal, int pIdQr)
        {
            return ConsultaPagosQrBcp<VerificaPagoQrDto>(_CadenaConexionCentral, 3, pCodSucursal + "|" + pIdQr);
        }

        /// <summary>
        /// Posts pRequest as JSON to the bank bridge at pUrl and returns the response body. An
        /// error status, a timeout or a network failure returns an empty string, which the callers
        /// report as the bridge not answering.
        /// </summary>
        public async Task<string> BcpPuenteWebApi(HttpClient pHttpClient, object pRequest, string pUrl)
        {
            try
            {
                using (var contenido = new StringContent(SerializarJson.Serializar(pRequest), Encoding.UTF8, "application/json"))
                using (var respuesta = await pHttpClient.PostAsync(pUrl, contenido).ConfigureAwait(false))
                {
                    return respuesta.IsSuccessStatusCode ? await respuesta.Content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;
                }
            }
            catch (Exception ex)
            {
                var msj = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the QR in the local database. Option 3 takes only CodSucursal and returns in
        /// Data a QrResponseDto whose Id is a new correlation id for the bank request.
        /// </summary>
        public ResultadoDto InsertarDatosResponseQr(QrResponseDto pQrResponseDto, int pOpciones)
        {
            return GrabaPagosQrBcp(_CadenaConexion, pQrResponseDto, pOpciones);
        }

        /// <summary>
        /// Writes the QR in the central database: 1 a new QR, 2 and 5 its state as the bank
        /// reports it, 4 (TipoQrEnum.QR_CON_FORMA_PAGO) the invoice it paid.
        /// </summary>
        public ResultadoDto InsertarDatosResponseQrCentral(QrResponseDto pQrResponseDto, int pOpciones)
        {
            return GrabaPagosQrBcp(_CadenaConexionCentral, pQrResponseDto, pOpciones);
        }

        private T ConsultaPagosQrBcp<T>(string pCadenaConexion, int pOpciones, string pBusqueda) where T : class
        {
            using (var db = new EVNETECEntities(pCadenaConexion))
            {
                try
                {
                    ResultadoDto resultado = _GestorPagosQR.spPagosQrBcpConsultas(pOpciones, pBusqueda, db);

                    return resultado.Success == 0 && !string.IsNullOrEmpty(resultado.Data) ? SerializarJson.DesSerializar<T>(resultado.Data) : null;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Commits only when the procedure reports Success 0. A failure is returned, not thrown,
        /// as Success -2 with the message, because every caller reads Success.
        /// </summary>
        private ResultadoDto GrabaPagosQrBcp(string pCadenaConexion, QrResponseDto pQrResponseDto, int pOpciones)
        {
            using (var db = new EVNETECEntities(pCadenaConexion))
            {
                using (var transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        ResultadoDto resultado = _GestorPagosQR.spPagosQrBcpInsertUpdate(pOpciones, SerializarJson.Serializar(pQrResponseDto), db);

                        if (resultado.Success == 0)
                            transaction.Commit();
                        else
                            transaction.Rollback();

                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        return new ResultadoDto { Success = -2, Data = string.Empty, MensajeError = ex.Message };
                    }
                }
            }
        }

    }
}
