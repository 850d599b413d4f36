/*
 * Declares the delivery-company client operations: a query and an insert/update, each selected by
 * an option code, run on an EVNETECEntities context the caller supplies, and returning a
 * ResultadoDto.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public partial interface IGestorClientesEmpresaDelivery
    {
        ResultadoDto spClientesEmpresaDeliveryConsultas(int pOpciones, string pBusqueda, bool pActivo, EVNETECEntities contexto);
    }

    public partial interface IGestorClientesEmpresaDelivery
    {
        ResultadoDto spClientesEmpresaDeliveryInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);
    }
}
