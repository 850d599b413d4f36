/*
 * Declares the online payment form query and insert/update operations. Both take an option code
 * and an EVNETECEntities context owned by the caller, and both report through a ResultadoDto.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{

    public partial interface IGestorFormaPagosOnline
    {
        ResultadoDto spFormaPagosOnlineConsultas(int pOpciones, string pBusqueda, bool pActivo, EVNETECEntities contexto);
    }

    public partial interface IGestorFormaPagosOnline
    {
        ResultadoDto spFormaPagosOnlineInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);
    }
}
