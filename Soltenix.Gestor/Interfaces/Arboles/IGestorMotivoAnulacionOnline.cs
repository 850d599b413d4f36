/*
 * Declares the contract for online cancellation-reason data: two list queries whose element type
 * the caller supplies, and one yes/no check, each run against an EVNETECEntities context that the
 * caller passes in.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Arboles
{
    public interface IGestorMotivoAnulacionOnline
    {
        /// <summary>
        /// The type parameter is itself named MotivoAnulacionOnlineDto, so within this signature it
        /// hides any class of that name, and the caller's type argument alone fixes the list's
        /// element type.
        /// </summary>
        List<MotivoAnulacionOnlineDto> ObtenerListaMotivoAnulacionArbol<MotivoAnulacionOnlineDto>(EVNETECEntities contexto);

        List<MotivoAnulacionOnlineDto> FiltroDatos<MotivoAnulacionOnlineDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        bool ValidaReasignacionPedido(EVNETECEntities contexto);
    }
}
