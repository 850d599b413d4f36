/*
 * Declares web calls for vouchers: a redemption insert/update and QR code lookups for current and
 * non-current vouchers, each sent to a URL with a token. Each call takes a pActivaTryCatch flag
 * that defaults to true.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces.Services
{
    public interface IValesServices
    {
        /// <summary>
        /// The request body is a CanjeValesRequestDto, and the outcome comes back wrapped in a
        /// ResultadoDto.
        /// </summary>
        ResultadoDto CanjeaValeInsertUpdate(string pUrl, string pToken, CanjeValesRequestDto pEntidad, bool pActivaTryCatch = true);

        /// <summary>
        /// Two overloads look up a QR code: one by reference, voucher, voucher type, client and
        /// release number, and one by the numeric QR code alone.
        /// </summary>
        ResultadoDto ObtenerCodigoValeQrWebApi(string pUrl, string pToken, string pCodReferencia, int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, bool pActivaTryCatch = true);

        ResultadoDto ObtenerCodigoValeQrWebApi(string pUrl, string pToken, long pCodValeQr, bool pActivaTryCatch = true);

        /// <summary>
        /// The NoVigentes lookups repeat both overloads for vouchers that are not current, so
        /// callers pick current or non-current by the method name.
        /// </summary>
        ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi(string pUrl, string pToken, long pCodValeQr, bool pActivaTryCatch = true);

        ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi(string pUrl, string pToken, string pCodReferencia, int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, bool pActivaTryCatch = true);
    }
}
