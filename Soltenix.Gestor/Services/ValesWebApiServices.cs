/*
 * Client for a remote Web API that handles vouchers, voucher types, voucher series and
 * receivable-client lookups. Nearly every method does the same steps. It serializes an input DTO
 * to JSON and wraps it in a RequestDto with a fixed Sp name and a numeric Opcion. It posts that
 * with the caller's token to the domain plus the insert or consultation controller, and reads the
 * reply as ResultadoDto. ObtenerCodigoValeQrNoVigentesWebApi0 alone uses GET with values in the
 * route. When pActivaTryCatch is true, a non-zero Success or any exception becomes a thrown
 * Exception. When false, replies come back as received, even with non-zero Success, and only
 * exceptions become null.
 */
using System;
using System.Collections.Generic;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Poco.Modelos;
using Newtonsoft.Json;

namespace Soltenix.Gestor.Services
{
    public class ValesWebApiServices : IValesWebApiServices
    {
        /// <summary>
        /// HTTP client built once with the constructor's timeout and shared by every call of this
        /// instance.
        /// </summary>
        private readonly ClienteWebApi _ClienteWebApi;
        /// <summary>
        /// Route suffixes appended to the domain: InsertValeNuevo, CanjeaValeInsertUpdate,
        /// AnulaValesIndividuales, InsertTipoVale and InsertSerieVale post to the insert
        /// controller, and the remaining methods use the consultation controller.
        /// </summary>
        private readonly string _ControllerConsulta;
        private readonly string _ControllerInsert;
        private readonly string _ControllerToken;

        /// <summary>
        /// Base domain given by the caller; most methods Trim it before appending a controller, so
        /// " host " plus "/WebApi/Insert" gives "host/WebApi/Insert".
        /// </summary>
        private string _RutaDominio;
        /// <summary>
        /// Values placed in RequestDto.Sp, each paired with an Opcion number per request: NombreSp
        /// goes with every voucher insert and query, NombreTipoValeSp with InsertTipoVale and
        /// ObtieneTipoVale, NombreSerieValeSp with InsertSerieVale and ObtieneValesSeries.
        /// </summary>
        private readonly string NombreSp = "ValesLiberados";
        private readonly string NombreTipoValeSp = "TipoVale";
        private readonly string NombreSerieValeSp = "ValesSeries";
        /// <summary>
        /// Used only by ObtenerClientesCuentasPorCobrar.
        /// </summary>
        private readonly string NombreClientesCuentasPorCobrarSp = "ClientesCuentasPorCobrar";



        /// <summary>
        /// pTimeOut defaults to 0 and is handed to ClienteWebApi unchanged; the controller paths
        /// are fixed here, so only the domain varies between instances.
        /// </summary>
        public ValesWebApiServices(string pRutaDominio, int pTimeOut = 0)
        {
            _ClienteWebApi = new ClienteWebApi(pTimeOut);
            _ControllerConsulta = "/WebApi/Consultas";
            _ControllerInsert = "/WebApi/Insert";
            _ControllerToken = "/api/Token";
            _RutaDominio = pRutaDominio;

        }

        #region InsertVale 
        /// <summary>
        /// Serializes the new voucher and posts it with option 1 to the insert controller.
        /// </summary>
        public ResultadoDto InsertValeNuevo(string pToken, ValesLiberadosNuevoDto pValeNuevo, bool pActivaTryCatch = true)
        {

            try
            {

                // The DTO travels as a JSON string in Data rather than as a nested object, so its
                // property names must match what the server parses from that text.
                var valeNuevoJson = JsonConvert.SerializeObject(pValeNuevo);

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 1
                };

                var ruta = _RutaDominio.Trim() + _ControllerInsert;
                // The token is passed as given; nothing in this class obtains or refreshes it.
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                // With the flag on, a reply whose Success is not 0 becomes an exception; with it
                // off, the failed reply is returned so the caller can read Success and
                // MensajeError itself.
                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception(resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                // This catch also receives the exception thrown just above and wraps it again;
                // with the flag off, network, serialization or parsing failures give null rather
                // than a ResultadoDto.
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// The caller chooses the Opcion, so one method sends the same exchange DTO to the insert
        /// controller for whatever action that option selects.
        /// </summary>
        public ResultadoDto CanjeaValeInsertUpdate(string pToken, CanjeValesRequestDto pCanjeVale, int pOpcion,
           bool pActivaTryCatch = true)
        {

            try
            {

                var valeCanjeJson = JsonConvert.SerializeObject(pCanjeVale);

                var req = new RequestDto
                {
                    Data = valeCanjeJson,
                    Sp = NombreSp,
                    Opcion = pOpcion
                };

                var ruta = _RutaDominio.Trim() + _ControllerInsert;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, req);

                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception(resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        public ResultadoDto AnulaValesIndividuales(string pToken, List<ValeIndividualDto> pVales,
           bool pActivaTryCatch = true)
        {
            try
            {

                // Only ValesIndividuales is set, so every other property of the request DTO is
                // serialized with its default value.
                var val = new CanjeValesRequestDto();
                val.ValesIndividuales = pVales;


                var valeIndividualJson = JsonConvert.SerializeObject(val);



                // Option 14 is fixed and goes to the insert controller under NombreSp.
                var req = new RequestDto
                {
                    Data = valeIndividualJson,
                    Sp = NombreSp,
                    Opcion = 14
                };

                var ruta = _RutaDominio.Trim() + _ControllerInsert;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, req);

                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                // The message here has no prefix; it gains "AnulaValesIndividuales: " in the
                // catch, so a rejected reply reaches the caller as that prefix followed by
                // MensajeError.
                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception(resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("AnulaValesIndividuales: " + e.Message, e);
                // Reached only when the flag is off, for exceptions raised by serialization, the
                // post or parsing.
                return null;
            }
        }
        #endregion

        #region Tipo de vale


        /// <summary>
        /// Same flow as InsertValeNuevo, but the request carries the voucher-type name and option
        /// 1.
        /// </summary>
        public ResultadoDto InsertTipoVale(string pToken, TipoValeDto pValeNuevo, bool pActivaTryCatch = true)
        {

            try
            {

                var valeNuevoJson = JsonConvert.SerializeObject(pValeNuevo);

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreTipoValeSp,

                    Opcion = 1
                };

                var ruta = _RutaDominio.Trim() + _ControllerInsert;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception(resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        #endregion
        #region Serie de vale

        public ResultadoDto InsertSerieVale(string pToken, ValesSeriesDto pValeNuevo, bool pActivaTryCatch = true)
        {

            try
            {

                var valeNuevoJson = JsonConvert.SerializeObject(pValeNuevo);

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSerieValeSp,

                    Opcion = 1
                };

                var ruta = _RutaDominio.Trim() + _ControllerInsert;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                // The prefix is added here and again in the catch, so a rejected reply surfaces as
                // "InsertSerieVale: InsertSerieVale: " plus MensajeError on the outer exception.
                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("InsertSerieVale: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("InsertSerieVale: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        #endregion
        #region Busquedas 
        /// <summary>
        /// Every filter after pActivaTryCatch is optional. Omitted ones are sent as empty strings,
        /// 0 or default(DateTime), which is DateTime.MinValue. CodVale and CodTipoVale are always
        /// sent as 0 and empty.
        /// </summary>
        public ResultadoDto ObtenerBusquedaSeriesClientes(string pToken, int pOpcion,
           bool pActivaTryCatch = true, string pCodCliente = "",
          string pCodReferencia = "", DateTime pFechaInicio = default(DateTime), int pFacturaRespaldo = 0,
          int pNumliberado = 0)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodReferencia = pCodReferencia,
                    CodVale = 0,
                    CodTipoVale = "",
                    CodCliente = pCodCliente,
                    NumLiberado = pNumliberado,
                    FechaInicio = pFechaInicio,
                    FacturaRespaldo = pFacturaRespaldo

                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = pOpcion
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerCodigoVale: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerCodigoVale: " + e.Message, e);
                else
                {

                    return null;
                }

            }
        }
        /// <summary>
        /// Builds a ValeLiberadoDto from the five identifiers and posts it with option 1 to the
        /// consultation controller; properties not set here keep their defaults.
        /// </summary>
        public ResultadoDto ObtenerCodigoValeQrWebApi(string pToken, string pCodReferencia, int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, byte Idregion,
             bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodReferencia = pCodReferencia,
                    CodVale = pCodVale,
                    CodTipoVale = pCodTipoVale,
                    CodCliente = pCodCliente,
                    NumLiberado = pNumliberado

                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 1
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerCodigoVale: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerCodigoVale: " + e.Message, e);
                else
                {

                    return null;
                }

            }
        }
        /// <summary>
        /// The request is identical to ObtenerCodigoValeQrWebApi except for option 2 and the error
        /// prefix.
        /// </summary>
        public ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi(string pToken, string pCodReferencia, int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado,
                byte Idregion,
            bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodReferencia = pCodReferencia,
                    CodVale = pCodVale,
                    CodTipoVale = pCodTipoVale,
                    CodCliente = pCodCliente,
                    NumLiberado = pNumliberado

                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 2
                };
                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerCodigoValeQrNoVigente: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerCodigoValeQrNoVigente: " + e.Message, e);
                else
                {
                    return null;
                }

            }
        }
        /// <summary>
        /// Unlike the two methods above, this one sends only CodValeQr and IdRegion, with option 3,
        /// leaving every other property at its default.
        /// </summary>
        public ResultadoDto ObtenerCodigoValeQrWebApi0(string pToken, long pCodValeQr, byte Idregion,
            bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodValeQr = pCodValeQr,
                    IdRegion = Idregion
                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 3
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;
                var respuestaJson = _ClienteWebApi.Post(ruta, pToken, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerCodigoValeQr: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerCodigoValeQr: " + e.Message, e);
                else
                {

                    return null;
                }

            }
        }

        public ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi0(string pToken, long pCodValeQr,
          byte Idregion, bool pActivaTryCatch = true)
        {
            try
            {
                var ruta = _RutaDominio.Trim() + _ControllerConsulta;
                // Values go in the route instead of a body: for pCodValeQr 123 the path becomes
                // the trimmed domain plus "/WebApi/Consultas/6/false/123".
                ruta += $@"/6/false/{pCodValeQr}";

                var token = pToken;

                // GET sends no RequestDto, so no Sp or Opcion accompanies this call and Idregion
                // does not reach the server.
                var respuestaJson = _ClienteWebApi.Get(ruta, token);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerCodigoValeQrNoVigentes: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerCodigoValeQrNoVigentes: " + e.Message, e);
                else
                {
                    return null;
                }

            }
        }

        public ResultadoDto ObtenerUltimoNumLiberado(string pToken, bool pActivaTryCatch = true)
        {

            try
            {
                // Data is an empty JSON object; only Sp and option 4 describe this request.
                var valeNuevoJson = "{}";


                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 4
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerUltimoNumLiberado: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerUltimoNumLiberado: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }
        public ResultadoDto ObtieneUltimoLiberadoValor(string pToken, string pCodReferencia,
            bool pActivaTryCatch = true)
        {
            try
            {
                // Only CodReferencia is set and option 5 is fixed; the other properties keep their
                // defaults.
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodReferencia = pCodReferencia
                });


                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 5
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("Obtiene numLiberado por valor: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("Obtiene numLiberado por valor: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The caller picks the option. This method fills CodVale, while
        /// ObtieneValeLiberadoPorValor fills CodTipoVale instead; the rest of the request matches.
        /// </summary>
        public ResultadoDto ObtieneValeLiberadoLiberadoPorValor(string pToken, string pCodReferencia,
          string pCodCliente, int pNumLiberado, int pCodVale, int pOpciones,
            bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodReferencia = pCodReferencia,
                    CodCliente = pCodCliente,
                    NumLiberado = pNumLiberado,
                    CodVale = pCodVale
                });


                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = pOpciones
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("Obtiene numLiberado por valor: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("Obtiene numLiberado por valor: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same as the method above except that CodTipoVale replaces CodVale in the DTO.
        /// </summary>
        public ResultadoDto ObtieneValeLiberadoPorValor(string pToken, string pCodReferencia,
            string pCodCliente, int pNumLiberado, string pCodTipoVale, int pOpciones,
            bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodReferencia = pCodReferencia,
                    CodCliente = pCodCliente,
                    NumLiberado = pNumLiberado,
                    CodTipoVale = pCodTipoVale
                });


                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = pOpciones
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("Obtiene numLiberado por valor: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("Obtiene numLiberado por valor: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }


        public ResultadoDto ObtieneValesLiberados(string pToken, List<ValeLiberadoDto> pVales, int pOpciones,
           bool pActivaTryCatch = true)
        {
            try
            {
                // The list is serialized directly, so Data holds a JSON array instead of a single
                // object as in the other voucher queries; an empty list gives "[]".
                var valeNuevoJson = JsonConvert.SerializeObject(pVales);

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = pOpciones
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("Obtiene numLiberado por valor: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("Obtiene numLiberado por valor: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }
        public ResultadoDto ObtenerFechaInicioValeValorWebApi(string pToken, string pCodCliente, 
            bool pActivaTryCatch = true)
        {
            try
            {
                // Only CodCliente is sent, with option 12.
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodCliente = pCodCliente
                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 12
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;
                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtenerFechaInicioValeValor: " + resultado.MensajeError);

                return resultado;

            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtenerFechaInicioValeValor: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        public ResultadoDto ObtieneReimpreValeValorWebApi(string pToken, string pCodCliente, string pNumLiberado,
            bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new ValeLiberadoDto
                {
                    CodCliente = pCodCliente,
                    NumLiberado = Convert.ToInt32(pNumLiberado)
                });






                // Option 13 is fixed and goes to the consultation controller.
                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSp,
                    Opcion = 13
                };

                var ruta = _RutaDominio.Trim() + _ControllerConsulta;
                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("ObtieneReimpreValeValor: " + resultado.MensajeError);

                return resultado;

            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("ObtieneReimpreValeValor: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The parameter order is option, token, id, unlike the voucher methods; pId travels as
        /// AyudaBusquedaDto.Codigo.
        /// </summary>
        public ResultadoDto ObtenerClientesCuentasPorCobrar(int pOpciones, string pToken,
            string pId, bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new AyudaBusquedaDto
                {
                    Codigo = pId
                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreClientesCuentasPorCobrarSp,
                    Opcion = pOpciones
                };


                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("Clientes: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("Clientes: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern as ObtenerClientesCuentasPorCobrar, with the series name in Sp and the
        /// caller's option.
        /// </summary>
        public ResultadoDto ObtieneValesSeries(int pOpciones, string pToken, string pId, bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new AyudaBusquedaDto
                {
                    Codigo = pId
                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreSerieValeSp,
                    Opcion = pOpciones
                };


                var ruta = _RutaDominio.Trim() + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("Vales Series: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("Vales Series: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern again, with the voucher-type name in Sp; pId is sent as Codigo.
        /// </summary>
        public ResultadoDto ObtieneTipoVale(int pOpciones, string pToken, string pId,
            bool pActivaTryCatch = true)
        {
            try
            {
                var valeNuevoJson = JsonConvert.SerializeObject(new AyudaBusquedaDto
                {
                    Codigo = pId
                });

                var request = new RequestDto
                {
                    Data = valeNuevoJson,
                    Sp = NombreTipoValeSp,
                    Opcion = pOpciones
                };

                // Here the domain is not trimmed, so any surrounding spaces stay in the route.
                var ruta = _RutaDominio + _ControllerConsulta;

                var token = pToken;

                var respuestaJson = _ClienteWebApi.Post<RequestDto>(ruta, token, request);
                var resultado = SerializarJson.DesSerializar<ResultadoDto>(respuestaJson);

                if (pActivaTryCatch && resultado.Success != 0)
                    throw new Exception("TipoVale: " + resultado.MensajeError);

                return resultado;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception("TipoVale: " + e.Message, e);
                else
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
