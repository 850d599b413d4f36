/*
 * Declares the payment-method lookup that GestorMetodoPago implements.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    /// <summary>
    /// Interfaces de logica de negocio
    /// </summary>
    public partial interface IGestorMetodoPago
    {
        /// <summary>
        /// MetodoPagoDto here is a method type parameter, so the caller picks the row type that
        /// gets materialized.
        /// </summary>
        List<MetodoPagoDto> FiltroDatos<MetodoPagoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
    }

}
