/*
 * Declares screen lookups and two ResultadoDto-returning members, one taking only the context and
 * one a comanda number, a screen code and an invoice number.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPantallas
    {
        List<PantallasPorProductoDto> ObtenerPantallasPorProducto(string pCodProducto, string pCodPuntoVenta, EVNETECEntities contexto);

        ResultadoDto EliminaComandasenPantalla(EVNETECEntities contexto);

        /// <summary>
        /// ComandaPantallaDto is a method type parameter that the caller supplies.
        /// </summary>
        List<ComandaPantallaDto> ObtieneComandasenPantalla<ComandaPantallaDto>(string pPantalla, EVNETECEntities contexto);

        ResultadoDto ModificaComandasenPantalla(int pNumComanda, string ppantalla, int pfactura, EVNETECEntities contexto);
    }//Fin
}//Fin
