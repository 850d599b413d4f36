using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces.Services
{
    public interface IFacturarKrakenServices
    {
        /// <summary>
        /// Every call takes the base URL explicitly; the returned token string is then passed to
        /// the other calls.
        /// </summary>
        string LoginKraken(string pUrl, LoginKrakenDto pEntidad);

        /// <summary>
        /// The dates travel as strings, so their format must match what the service accepts.
        /// </summary>
        string ObtieneEventoKraken(string pUrl, string pToken, string FechaInicio, string FechaFin, string Cafc);

        string EnvioFacturaKraken(string pUrl, string pToken, FacturaRequestKrakenDto pEntidad);

        string EnvioFacturaContingenciaKraken(string pUrl, string pToken, FacturaContingenciaRequestKrakenDto pEntidad);

        /// <summary>
        /// Returns a bool, unlike the other calls, which return the raw response string.
        /// </summary>
        bool ValidaNitKraken(string pUrl, string pNit, string pToken);

        /// <summary>
        /// The product list is sent in one request.
        /// </summary>
        string ValidaProductosHomologados(string pUrl, List<string> pProductos, string pToken);

        string AnularFactura(string pUrl, AnularFacturaRequestDto pEntidad, string pToken);

        /// <summary>
        /// Asks the state of an invoice already sent, by its externalId; the raw response text is
        /// returned, and it holds "invoiceState" when the invoice is known.
        /// </summary>
        string VerificaEstadoFacturaKraken(string pUrl, StatusFacturaDto pEntidad, string pToken);
    }
}
