/*
 * Builds REST calls against a base URL the caller supplies, covering invoicing, cancellation,
 * status, NIT and product checks, and login. All calls go through one ClienteWebApiSfe created
 * with the configured timeout. Each method trims the base URL, appends a fixed path and passes a
 * "Bearer " token string, except login, which sends none. Most methods wrap client exceptions in a
 * new Exception with the same message. LoginKraken, ValidaNitKraken and ValidaProductosHomologados
 * let exceptions propagate as thrown.
 */
using System;
using Soltenix.Comun.Sfe;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using Soltenix.Comun.Json;


namespace Soltenix.Gestor.Services
{
    public class FacturarKrakenServices : IFacturarKrakenServices
    {
        private ClienteWebApiSfe _ClienteWebApi;
        /// <summary>
        /// The parameterless constructor hands this default of 0 to the client; the other
        /// constructor replaces it before the client is built.
        /// </summary>
        private int _TimeOut = 0;

        public FacturarKrakenServices()
        {
            _ClienteWebApi = new ClienteWebApiSfe(_TimeOut);
        }

        public FacturarKrakenServices(int pTimeOut)
        {
            _TimeOut = pTimeOut;
            _ClienteWebApi = new ClienteWebApiSfe(_TimeOut);
        }

        public string ObtieneEventoKraken(string pUrl, string pToken, string FechaInicio, string FechaFinal, string Cafc)
        {
            try
            {
                // Example: Cafc "ABC" gives the query string "?cafc.equals=ABC", and the value is
                // appended without URL encoding.
                string lParametros = "cafc.equals=" + Cafc;


                string lPeticion = "?" + lParametros;

                var lUrl = pUrl.Trim() + "/api/integrations/significant-events" + lPeticion;
                var lToken = "Bearer " + pToken;
                var lRespuesta = _ClienteWebApi.Get(lUrl, lToken);
                return lRespuesta;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }


        public string EnvioFacturaKraken(string pUrl, string pToken, FacturaRequestKrakenDto pEntidad)
        {
            try
            {
                var lUrl = pUrl.Trim() + "/msinvoice/api/integrations/create-invoice/buy-and-sell";
                var lToken = "Bearer " + pToken;
                var lResult = _ClienteWebApi.Post(lUrl, pEntidad, lToken); ;
                return lResult;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }


        public string EnvioFacturaContingenciaKraken(string pUrl, string pToken, FacturaContingenciaRequestKrakenDto pEntidad)
        {
            try
            {
                // This path has no /msinvoice segment, unlike the standard invoice endpoint above.
                var lUrl = pUrl.Trim() + "/api/integrations/create-invoice/buy-and-sell";
                var lToken = "Bearer " + pToken;
                var lResult = _ClienteWebApi.Post(lUrl, pEntidad, lToken); ;
                return lResult;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }


        public string LoginKraken(string pUrl, LoginKrakenDto pEntidad)
        {
            var lUrl = pUrl.Trim() + "/gateway/api/authenticate";

            // Sends a null token, unlike every other method here, each of which prefixes its token
            // with "Bearer ".
            var lResult = _ClienteWebApi.Post(lUrl, pEntidad, null, false);
            return lResult;
        }



        public bool ValidaNitKraken(string pUrl, string pNit, string pToken)
        {
            // The NIT is trimmed and placed directly in the path, so a null pNit throws
            // NullReferenceException before any request is sent.
            var lUrl = pUrl.Trim() + "/msinvoice/api/integrations/nit-check/" + pNit.Trim();

            var lToken = "Bearer " + pToken;
            // Convert.ToBoolean accepts only "true" or "false" text, ignoring case and surrounding
            // whitespace. Any other response body throws FormatException to the caller.
            var lResult = Convert.ToBoolean(_ClienteWebApi.Get(lUrl, lToken));
            return lResult;
        }

        public string ValidaProductosHomologados(string pUrl, List<string> pProductos, string pToken)
        {
            var lUrl = pUrl.Trim() + "/msinvoice/api/integrations/product-check";

            var lToken = "Bearer " + pToken;
            // The product list itself is the request body.
            var lResult =_ClienteWebApi.Post(lUrl, pProductos, lToken);
            return lResult;
        }

        public string AnularFactura(string pUrl, AnularFacturaRequestDto pEntidad, string pToken)
        {
            try
            {
                var lUrl = pUrl.Trim() + "/msinvoice/api/integrations/cancel";
                var lToken = "Bearer " + pToken;
                var lResult = _ClienteWebApi.Post(lUrl, pEntidad, lToken);
                return lResult;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
           
        }

        public string VerificaEstadoFacturaKraken(string pUrl, StatusFacturaDto pEntidad, string pToken)
        {
            try
            {
                var lUrl = pUrl.Trim() + "/msinvoice/api/integrations/invoice-status";
                var lToken = "Bearer " + pToken;
                var lResult = _ClienteWebApi.Post(lUrl, pEntidad, lToken);
                return lResult;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }
    }
}
