/*
 * Requests a token by posting to the base URL plus /api/Token and deserializing the reply as a
 * ResultadoDto. With pActivaTryCatch true, a nonzero Success or any failure is thrown as an
 * Exception. With it false, the DTO is returned whatever its Success value, and any exception is
 * replaced by null.
 */
using System;
using Soltenix.Comun.Json;
using Soltenix.Comun.Sfe;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Services
{
    public class TokenServices : ITokenServices
    {
        private readonly ClienteWebApiSfe _ClienteWebApi;
        private readonly string _Controller;
        
        public TokenServices(int pTimeOut = 0)
        {
            _ClienteWebApi = new ClienteWebApiSfe(pTimeOut);
            _Controller = "/api/Token";
        }

        public ResultadoDto GenerarToken(string pUrl, bool pActivaTryCatch = true)
        {
            try
            {
                var lUrl = pUrl.Trim() + _Controller;
                var lToken = "";

                var lResultadoRestClient = _ClienteWebApi.Post(lUrl, lToken);

                var lDatosToken = SerializarJson.DesSerializar<ResultadoDto>(lResultadoRestClient);

                if (pActivaTryCatch && lDatosToken.Success != 0)
                {
                    // This exception is caught just below and wrapped once more, keeping
                    // MensajeError as the message.
                    throw new Exception(lDatosToken.MensajeError);
                }

                return lDatosToken;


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
