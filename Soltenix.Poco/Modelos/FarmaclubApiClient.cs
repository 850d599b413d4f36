/*
 * Wraps a single HttpClient for JSON calls. GetAsync deserializes a response body into T. PutAsync
 * serializes a body, signs it with HMAC-SHA256 and returns a RespuestaApi<T> with a success flag,
 * the raw body and the parsed result. Both methods share the client's default headers, so the key
 * header set in the constructor and the signature header left by the latest PutAsync go out on
 * every later request from this instance. Each call gets its own 15-second cancellation.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Soltenix.Poco.Modelos
{
    public class FarmaclubApiClient
    {
        private readonly string _apiKey;

        private readonly string _Headers;
        private readonly HttpClient _httpClient;

        public FarmaclubApiClient(string headers, string apiKey)
        {
            _apiKey = apiKey;
            _Headers = headers;
            _httpClient = new HttpClient();
            _httpClient.DefaultRequestHeaders.Add(_Headers, _apiKey);
        }

        public async Task<T> GetAsync<T>(string url)
        {
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(15)))
            {
                try
                {
                    // With the default completion option the body is buffered inside this call, so
                    // the 15-second token covers the whole download. The body goes to Json.NET
                    // whatever the status code.
                    var response = await _httpClient.GetAsync(url, cts.Token);
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<T>(content);
                }
                catch (TaskCanceledException)
                {
                    // A timeout reaches the caller as HttpRequestException with a fixed message.
                    // Other failures, JSON errors included, propagate unchanged.
                    throw new HttpRequestException("La solicitud a la API excedió el tiempo de espera (15 segundos).");
                }
            }
        }

        public async Task<RespuestaApi<T>> PutAsync<T>(string url, object body, string secret, string signatu)
        {
            RespuestaApi<T> resultado = new RespuestaApi<T>();

            try
            {
                // The same jsonBody string is both hashed and sent, so the signature covers
                // exactly the transmitted bytes. Serializing again between the two steps could
                // change them.
                string jsonBody = JsonConvert.SerializeObject(body, Formatting.None);

                byte[] secretBytes = Encoding.UTF8.GetBytes(secret);
                byte[] jsonBytes = Encoding.UTF8.GetBytes(jsonBody);

                using (var hmac = new HMACSHA256(secretBytes))
                {
                    var hashBytes = hmac.ComputeHash(jsonBytes);
                    // Gives lower-case hex with no separators: bytes 0x0A, 0xFF become "0A-FF",
                    // then "0aff". The 32-byte hash gives 64 characters.
                    var calculoSingnature = BitConverter.ToString(hashBytes).Replace("-", "").ToLowerInvariant();

                    // Add on an existing header appends a second value rather than replacing it,
                    // so the previous signature is removed first.
                    if (_httpClient.DefaultRequestHeaders.Contains(signatu))
                    {
                        _httpClient.DefaultRequestHeaders.Remove(signatu);
                    }

                    _httpClient.DefaultRequestHeaders.Add(signatu, calculoSingnature);

                    using (var content = new StringContent(jsonBody, Encoding.UTF8, "application/json"))
                    using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(15)))
                    {
                        var response = await _httpClient.PutAsync(url, content, cts.Token);
                        string responseBody = await response.Content.ReadAsStringAsync();

                        resultado.Mensaje = responseBody;
                        try
                        {
                            resultado.Resultado = JsonConvert.DeserializeObject<T>(responseBody);
                        }
                        catch
                        {
                            resultado.Resultado = default(T); // deja null si no se puede parsear
                        }

                        // Exito follows only the HTTP status, so a 2xx whose body fails to parse
                        // still reports success with a default Resultado.
                        resultado.Exito = response.IsSuccessStatusCode;
                        return resultado;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // TaskCanceledException from the token derives from OperationCanceledException and
                // is caught here, ahead of the general handler.
                return new RespuestaApi<T>
                {
                    Exito = false,
                    Mensaje = "Tiempo de espera agotado al contactar la API (timeout de 15 segundos).",
                    Resultado = default(T)
                };
            }
            catch (Exception ex)
            {
                return new RespuestaApi<T>
                {
                    Exito = false,
                    Mensaje = "Excepción: " + ex.Message,
                    Resultado = default(T)
                };
            }
        }
    }
}
