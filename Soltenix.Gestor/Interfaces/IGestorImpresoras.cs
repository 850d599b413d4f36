/*
 * Declares printer and invoice-footer lookups over the caller's context. It mixes typed lists, two
 * generic lists whose element type the caller picks, an int and a DataTable.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Impresoras;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorImpresoras
    {
        List<FechaPieFacturaDto> FechasPieDeFactura(EVNETECEntities contexto);
        List<ConfigImpresionFacturaDto> ListaTextoPieFactura(bool pActivo, int pIdTexto, EVNETECEntities contexto);

        List<ImpresoraSegunPuntoDeVentaDto> ObtieneImpresorasSegunPuntodeVenta(string pPuntoDeVenta, EVNETECEntities contexto);
        List<ImpresorasDto> ObtieneImpresorasCreadas(EVNETECEntities contexto);
        List<AliasImpresoraLista> ObtenerListaImpresorasArbol<AliasImpresoraLista>(EVNETECEntities contexto);
        /// <summary>
        /// ImpresorasDto is a method type parameter here, so the result holds whatever type the
        /// caller supplies, not necessarily the ImpresorasDto that ObtieneImpresorasCreadas
        /// returns.
        /// </summary>
        List<ImpresorasDto> FiltrarImpresoras<ImpresorasDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        int ObtieneCodigoImpresoras(EVNETECEntities contexto);
        DataTable ObtenerPorductosImpresoraValidos(int pCodImpresora, string pCodTexto, EVNETECEntities contexto);
    }
}
