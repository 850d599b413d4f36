using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorValesVigentes
    {
        /// <summary>
        /// This query can look up by any of several keys; pNoVigentes widens the lookup to vouchers
        /// that are no longer valid.
        /// </summary>
        List<ObtenerCodigoValeQrDto> ObtenerCodigoValeQr(System.DateTime pFecha, int pNumliberado, string pCodCliente, string pCodTipoVale, int pCodVale, string pCodReferencia, long pCodValeQr, bool pNoVigentes, EVNETECEntities contexto);

        /// <summary>
        /// Takes no filter, so it applies to every valid voucher the context can reach; the outcome
        /// comes back in a ResultadoDto.
        /// </summary>
        ResultadoDto RegularizarValesVigentes(EVNETECEntities contexto);

        /// <summary>
        /// pEntidad is a ValesLiberadosNuevoDto as JSON: 1 logs the redeemed vouchers, 2 records
        /// them as redeemed (inserting the ones the database lacks).
        /// </summary>
        ResultadoDto spValesCanjeadosRegionalInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);

        /// <summary>
        /// pEntidad is a LogErrorReplicacionWrapperDto as JSON; option 1 inserts its rows.
        /// </summary>
        ResultadoDto spLogErrorReplicacionInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);
    }
}
