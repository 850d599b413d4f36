/*
 * Calls the web API at the caller's base URL plus /api/Vales. One POST sends a
 * CanjeValesRequestDto, and four GETs fetch QR vale codes, either by a composite reference or by a
 * numeric QR code, each in plain and NoVigentes variants. Each method uses its own numeric route
 * segment and deserializes the reply as a ResultadoDto. All apply the same rule: with
 * pActivaTryCatch true, a nonzero Success or any failure is thrown. With it false, the DTO comes
 * back regardless and any exception becomes null.
 */
using System;
using Soltenix.Comun.Json;
using Soltenix.Comun.Sfe;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Services
{
    public class ValesServices : IValesServices
    {
        private readonly ClienteWebApiSfe _ClienteWebApi;
        private readonly string _Controller;

        public ValesServices(int pTimeOut = 0)
        {
            _ClienteWebApi = new ClienteWebApiSfe(pTimeOut);
            _Controller = "/api/Vales";
        }

        public ResultadoDto CanjeaValeInsertUpdate(string pUrl, string pToken, CanjeValesRequestDto pEntidad, bool pActivaTryCatch = true)
        {

            try
            {
                // The POST uses route /1, while the GETs use /3 to /6, each followed by /false.
                var lUrl = pUrl.Trim() + _Controller + "/1";
                // The token is sent exactly as given, with no "Bearer " prefix, unlike the
                // invoicing service.
                var lToken = pToken;

                var lResultadoRestClient = _ClienteWebApi.Post(lUrl, pEntidad, lToken);

                var lComunicacion = SerializarJson.DesSerializar<ResultadoDto>(lResultadoRestClient);

                if (pActivaTryCatch && lComunicacion.Success != 0)
                {
                    // This is thrown inside the try, so the catch below wraps it again with the
                    // same message.
                    throw new Exception(lComunicacion.MensajeError);
                }

                return lComunicacion;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                // Reached only when pActivaTryCatch is false, so such callers must check for null
                // as well as Success.
                return null;
            }

        }


        public ResultadoDto ObtenerCodigoValeQrWebApi(string pUrl, string pToken, string pCodReferencia,
            int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, bool pActivaTryCatch = true)
        {
            try
            {
                // The five values are joined with pipes into one path segment, without URL
                // escaping. For example, reference "R1", vale 5, type "A", client "C9" and 2 give
                // "R1|5|A|C9|2".
                var lCodRefenciaSerializada = pCodReferencia + "|" + pCodVale + "|" + pCodTipoVale + "|" + pCodCliente + "|" + pNumliberado;

                var lUrl = pUrl.Trim() + _Controller + "/3/false" + "/" + lCodRefenciaSerializada;
                var lToken = pToken;

                var lResultadoRestClient = _ClienteWebApi.Get(lUrl, lToken);

                var lComunicacion = SerializarJson.DesSerializar<ResultadoDto>(lResultadoRestClient);

                if (pActivaTryCatch && lComunicacion.Success != 0)
                {
                    throw new Exception(lComunicacion.MensajeError);
                }

                return lComunicacion;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                return null;
            }

        }

        /// <summary>
        /// Builds the same composite path as the method above, but on route /5.
        /// </summary>
        public ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi(string pUrl, string pToken, string pCodReferencia,
            int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, bool pActivaTryCatch = true)
        {
            try
            {
                var lCodRefenciaSerializada = pCodReferencia + "|" + pCodVale + "|" + pCodTipoVale + "|" + pCodCliente + "|" + pNumliberado;

                var lUrl = pUrl.Trim() + _Controller + "/5/false" + "/" + lCodRefenciaSerializada;
                var lToken = pToken;

                var lResultadoRestClient = _ClienteWebApi.Get(lUrl, lToken);

                var lComunicacion = SerializarJson.DesSerializar<ResultadoDto>(lResultadoRestClient);

                if (pActivaTryCatch && lComunicacion.Success != 0)
                {
                    throw new Exception(lComunicacion.MensajeError);
                }

                return lComunicacion;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                return null;
            }

        }


        /// <summary>
        /// Overload that identifies the QR vale by its numeric code alone, placed as the last path
        /// segment on route /4.
        /// </summary>
        public ResultadoDto ObtenerCodigoValeQrWebApi(string pUrl, string pToken, long pCodValeQr, bool pActivaTryCatch = true)
        {

            try
            {
                var lUrl = pUrl.Trim() + _Controller + "/4/false" + "/" + pCodValeQr;
                var lToken = pToken;

                var lResultadoRestClient = _ClienteWebApi.Get(lUrl, lToken);

                var lValesQr = SerializarJson.DesSerializar<ResultadoDto>(lResultadoRestClient);

                if (pActivaTryCatch && lValesQr.Success != 0)
                {
                    throw new Exception(lValesQr.MensajeError);
                }

                return lValesQr;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                return null;
            }

        }

        /// <summary>
        /// Numeric-code counterpart of the NoVigentes lookup, on route /6.
        /// </summary>
        public ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi(string pUrl, string pToken, long pCodValeQr, bool pActivaTryCatch = true)
        {

            try
            {
                var lUrl = pUrl.Trim() + _Controller + "/6/false" + "/" + pCodValeQr;
                var lToken = pToken;

                var lResultadoRestClient = _ClienteWebApi.Get(lUrl, lToken);

                var lValesQr = SerializarJson.DesSerializar<ResultadoDto>(lResultadoRestClient);

                if (pActivaTryCatch && lValesQr.Success != 0)
                {
                    throw new Exception(lValesQr.MensajeError);
                }

                return lValesQr;
            }
            catch (Exception e)
            {
                if (pActivaTryCatch)
                    throw new Exception(e.Message, e);
                return null;
            }

        }


    }
}
