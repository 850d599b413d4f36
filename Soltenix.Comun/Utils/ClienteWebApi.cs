using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace Soltenix.Comun.Utils
{
    /// <summary>
    /// Client for the web API whose base address comes from the UrlWebApi setting. Post and Get
    /// append pRuta to it unchanged, so the slash between them must come from one side.
    /// </summary>
    public class ClienteWebApi : IDisposable
    {
        /// <summary>
        /// Almacena la URL donde se aloja el WebApi.
        /// </summary>
        private string _webApiUri;

        /// <summary>
        /// Es el tiempo en milisegundos en milisegundos que intenta ejecutar, si en el tiempo de ejecucion(milisegundos) no logra obtener un resultado del servidor es porque la ejecucion fallo, este modifca el valor de requestaria.Timeout
        /// </summary>
        private int _TimeOut;

        /// <summary>
        /// Constructor que inicializa los recursoso necesarios para utilizar.
        /// </summary>
        public ClienteWebApi(int pTimeOut = 0)
        {
            // Read once here; later setting changes need a new instance. A timeout of 0 keeps the
            // WebRequest default.
            _webApiUri = ConfigurationManager.AppSettings["UrlWebApi"];
            //Inicializa el valor del timeout.
            _TimeOut = pTimeOut;
        }

        /// <summary>
        /// Realiza una petición Post al webapi.
        /// </summary>
        /// <typeparam name="T">Tipo del objecto.</typeparam>
        /// <param name="pRuta">Ruta del recurso que se invocará en el WebApi.</param>
        /// <param name="pLlaveAutorizacion">Código de autorización para enviarlo, este código se envía en el header de la petición.</param>
        /// <param name="objectRequest">Objeto que se eviará como parámetro para la petición.</param>
        /// <returns>String.</returns>
        public string Post<T>(string pRuta, string pLlaveAutorizacion, T objectRequest, bool pHeader = true)
        {
            string result = string.Empty;
            try
            {
                //Serializa el objeto en json.
                string postData =  Newtonsoft.Json.JsonConvert.SerializeObject(objectRequest);
                //Crea el objeto Webrequest con la ruta del webapi.
                WebRequest requestaria = WebRequest.Create(_webApiUri + pRuta);
                // false omits the byte order mark, so the body starts directly with the JSON.
                UTF8Encoding encoding = new UTF8Encoding(false);
                byte[] byteData = encoding.GetBytes(postData);
                //Inicializa las propiedades de la petición.
                requestaria.Method = "POST";
                requestaria.PreAuthenticate = true;
                requestaria.ContentType = "application/json;charset=utf-8";
                // Must match the bytes written below exactly, or the request fails.
                requestaria.ContentLength = byteData.Length;

                //Valida si el tiempo de espera es diferente de 0 
                if (_TimeOut > 0)
                    requestaria.Timeout = _TimeOut;

                //Añade la llave de autorización al encabezado.(Debe obedecer el siguiente esquema)Bearer codigo
                if (pHeader)
                    requestaria.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + pLlaveAutorizacion);


                // Written only after all headers are set, since headers can no longer change once
                // the request stream is open. A null or empty key still sends the header with just
                // the scheme.
                Stream postStream = requestaria.GetRequestStream();
                postStream.Write(byteData, 0, byteData.Length);

                // A non-success status raises WebException here, so an error body never comes back
                // as the result.
                WebResponse response = requestaria.GetResponse();
                // Decodes as UTF-8 unless a byte order mark says otherwise.
                using (StreamReader sr = new StreamReader(((HttpWebResponse)response).GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Keeps the message and the original as InnerException, but callers always see a
                // plain Exception.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Realiza una petición Post al webapi.
        /// </summary>
        /// <typeparam name="T">Tipo del objecto.</typeparam>
        /// <param name="pRuta">Ruta del recurso que se invocará en el WebApi.</param>
        /// <param name="pLlaveAutorizacion">Código de autorización para enviarlo, este código se envía en el header de la petición.</param>
        /// <param name="objectRequest">Objeto que se eviará como parámetro para la petición.</param>
        /// <returns>String.</returns>
        public string Post2<T>(string pRuta, string pLlaveAutorizacion, T objectRequest, bool pHeader = true)
        {
            // Unlike Post, pRuta is the full URL; _webApiUri is not prepended.
            string result = string.Empty;
            try
            {
                //Serializa el objeto en json.
                string postData = Newtonsoft.Json.JsonConvert.SerializeObject(objectRequest);
                //Crea el objeto Webrequest con la ruta del webapi.
                WebRequest requestaria = WebRequest.Create(pRuta);
                UTF8Encoding encoding = new UTF8Encoding(false);
                byte[] byteData = encoding.GetBytes(postData);
                //Inicializa las propiedades de la petición.
                requestaria.Method = "POST";
                requestaria.PreAuthenticate = true;
                requestaria.ContentType = "application/json;charset=utf-8";
                requestaria.ContentLength = byteData.Length;

                //Valida si el tiempo de espera es diferente de 0 
                if (_TimeOut > 0)
                    requestaria.Timeout = _TimeOut;

                //Añade la llave de autorización al encabezado.(Debe obedecer el siguiente esquema)Bearer codigo
                if (pHeader)
                    requestaria.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + pLlaveAutorizacion);


                Stream postStream = requestaria.GetRequestStream();
                postStream.Write(byteData, 0, byteData.Length);

                WebResponse response = requestaria.GetResponse();
                using (StreamReader sr = new StreamReader(((HttpWebResponse)response).GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }


        /// <summary>
        /// Realiza una petición tipo Get al webapi.
        /// </summary>
        /// <param name="pRuta">Ruta del recurso que se invocará en el WebApi.</param>
        /// <param name="pLlaveAutorizacion">Código de autorización para enviarlo, este código se envía en el header de la petición.</param>
        /// <param name="pParametros">Parametros con los que debe ir la petición</param>
        /// <returns>string.</returns>
        public string Get(string pRuta, string pLlaveAutorizacion, string[] pParametros = null, bool pHeader = true)
        {
            string result = string.Empty;
            try
            {
                //Establece el valor de los parametros en la ruta
                string parametrurface = string.Empty;
                // Each parameter becomes a path segment, unescaped: pRuta "api/x" with {"5","7"}
                // gives base + "api/x/5/7". A null array adds nothing.
                if (pParametros != null)
                {
                    foreach (var parametro in pParametros)
                    {
                        parametrurface += "/" + parametro;
                    }
                }

                //Crea la ruta con los parametros
                string ruta = _webApiUri + pRuta+parametrurface;

                //Crea el objeto Webrequest con la url.
                WebRequest request = WebRequest.Create(ruta);

                request.PreAuthenticate = true;
                request.ContentType = "application/json;charset=utf-8";

                //Valida si el tiempo de espera es diferente de 0 
                if (_TimeOut > 0)
                    request.Timeout = _TimeOut;

                //Añade la llave de autorización al encabezado.(Debe obedecer el siguiente esquema)Bearer codigo
                if (pHeader)
                    request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + pLlaveAutorizacion);


                // Method stays GET by default; status errors throw as in Post.
                WebResponse response = request.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Evento que permite liberar los recursos requeridos.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
