/*
 * Declares voucher-type lookups: a full list, a filter by description and list flag, and a code
 * query returning a string.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorTipoVale
    {
        List<TipoValeLista> ObtenerListaTipoVales<TipoValeLista>(EVNETECEntities contexto);
        List<TipoValeDto> FiltrarTipoVales<TipoValeDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        string ObtenerCodigoTipoVale(EVNETECEntities contexto);
    }
}
