/*
 * Declares payment-type operations: a concretely typed list, a caller-typed list, a filter, and a
 * numeric code query, all run on a supplied EVNETECEntities context.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Configuracion
{
    public interface IGestorTipoPago
    {
        /// <summary>
        /// Returns the concrete TipoPagoLista from Modelos.Configuracion, while the next method's
        /// type parameter of the same name hides that class.
        /// </summary>
        List<TipoPagoLista> ObtenerListaTipoPago(EVNETECEntities contexto);

        List<TipoPagoLista> ObtenerListaTipoPagoTipado<TipoPagoLista>(EVNETECEntities contexto);

        List<TipoPagoDto> FistrarDatosTipoPago<TipoPagoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        /// <summary>
        /// Returns an int, unlike the string codes that the tree interfaces produce.
        /// </summary>
        int ObtenerCodigo(EVNETECEntities contexto);
    }
}
