/*
 * Declares read queries for vouchers released in batches: the batch list, a control view by void
 * state, a classification by value kind, clients and vouchers lacking an invoice, and products per
 * batch. Here the context comes first, so the client code can be an optional trailing parameter.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorValesLiberadosLotes
    {
        /// <summary>
        /// pCodCliente has a default, so a call may pass only the context; C# requires such
        /// optional parameters to follow all required ones.
        /// </summary>
        List<ValeLiberadoDto> GetValesLiberadosLotes(EVNETECEntities contexto, string pCodCliente = "");

        /// <summary>
        /// pAnulado chooses voided or unvoided batches in the control view.
        /// </summary>
        List<ValesLiberadosControlLotesDto> GetValesLiberadosControlLotes(EVNETECEntities contexto, bool pAnulado, string pCodCliente = "");

        /// <summary>
        /// pTipoValor chooses value vouchers rather than product vouchers in the classification.
        /// </summary>
        List<ValesLiberadoClasificacionDto> GetValesLiberadosLotesClasificacion(EVNETECEntities contexto, bool pTipoValor, string pCodCliente = "");

        /// <summary>
        /// Takes no client filter, and returns code and name pairs for clients with uninvoiced
        /// batch vouchers.
        /// </summary>
        List<CodigoNombreDto> GetClientesValesLotesSinFactura(EVNETECEntities contexto);

        List<ValesLiberadosControlLotesDto> GetValesLotesSinFactura(EVNETECEntities contexto, string pCodcliente = "");

        /// <summary>
        /// pEsValeValor chooses the value-voucher kind when listing products per batch.
        /// </summary>
        List<ProductoValesLotesDto> GetProductosValesLotes(EVNETECEntities contexto, bool pEsValeValor, string pCodcliente = "");

        List<ValesProductosLotesDto> GetValesProductosLotes(EVNETECEntities contexto, string pCodCliente = "");
    }
}
