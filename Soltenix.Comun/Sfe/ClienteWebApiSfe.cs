/*
 * Sends JSON requests to web APIs and returns the response body as a string. Get and Post both
 * build the request through CrearPeticion, which sets the JSON content type, the optional timeout
 * and the Authorization header. Both then read the whole body through LeerRespuesta. Post also
 * writes the Json.NET form of the entity as the request body.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Soltenix.Comun.Sfe
{
    /// <summary>
    /// Client for the electronic-invoice and voucher web APIs. Unlike ClienteWebApi, the caller gives the full URL
    /// and the whole Authorization value (e.g. "Bearer xyz").
    /// </summary>
    public class ClienteWebApiSfe
    {
        /// <summary>Milliseconds; 0 keeps the WebRequest default.</summary>
        private int _TimeOut;

        public ClienteWebApiSfe(int pTimeOut = 0)
        {
            _TimeOut = pTimeOut;
        }

        public string Get(string url, string token, bool header = true)
        {
            WebRequest request = CrearPeticion(url, token, header);
            return LeerRespuesta(request);
        }

        public string Post<T>(string url, T entidad, string token = "", bool header = true)
        {
            WebRequest request = CrearPeticion(url, token, header);
            // UTF8Encoding(false) writes no byte-order mark, so the body starts directly with the
            // JSON.
            byte[] byteData = new UTF8Encoding(false).GetBytes(JsonConvert.SerializeObject(entidad));
            request.Method = "POST";
            // ContentLength counts bytes, not characters: "ñ" is one character but two UTF-8
            // bytes.
            request.ContentLength = byteData.Length;
            using (Stream postStream = request.GetRequestStream())
                postStream.Write(byteData, 0, byteData.Length);
            return LeerRespuesta(request);
        }

        private WebRequest CrearPeticion(string url, string token, bool header)
        {
            WebRequest request = WebRequest.Create(url);
            request.ContentType = "application/json;charset=utf-8";
            if (_TimeOut > 0)
                request.Timeout = _TimeOut;
            // The token becomes the whole header value; an empty token, or header false, sends no
            // Authorization.
            if (header && !string.IsNullOrEmpty(token))
                request.Headers.Add(HttpRequestHeader.Authorization, token);
            return request;
        }

        private static string LeerRespuesta(WebRequest request)
        {
            // For an HTTP error status, GetResponse throws a WebException, so no body is returned
            // to the caller.
            using (WebResponse response = request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                return sr.ReadToEnd();
        }
    }
}
