/*
 * Declares point-of-sale lists, an int code member and a bool insert-or-update taking a code, a
 * description and an active flag.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPuntoVenta
    {
        /// <summary>
        /// PuntoVentaLista is a method type parameter, so the caller fixes the element type.
        /// </summary>
        List<PuntoVentaLista> ObtieneListaPuntoVenta<PuntoVentaLista>(EVNETECEntities contexto);
        int ObtenerCodigo(EVNETECEntities contexto);
        List<PuntoDeVentaDto> FiltroDatos<PuntoDeVentaDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        bool InsertaUpdatePuntoVenta(string pCodPuntoVenta, string pDescripcion, bool pActivo, EVNETECEntities contexto);
    }
}
