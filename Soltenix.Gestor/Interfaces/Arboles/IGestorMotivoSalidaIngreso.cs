/*
 * Declares the contract for exit/entry reasons: a full list and a filtered list, both typed by the
 * caller, plus a query for a string code. Every call reads through the EVNETECEntities context the
 * caller provides.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces.Arboles
{
    public interface IGestorMotivoSalidaIngreso
    {
        /// <summary>
        /// The type parameter MotivoSalidaIngresoLista hides any same-named type from the imported
        /// namespaces, so the element type comes from the caller's type argument.
        /// </summary>
        List<MotivoSalidaIngresoLista> ObtenerListaMotivoSalidaIngresosArbol<MotivoSalidaIngresoLista>(EVNETECEntities contexto);

        List<MotivoSalidaIngresoDto> FiltrarMotivoSalidaIngreso<MotivoSalidaIngresoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        /// <summary>
        /// Takes only the context, so the code it returns can depend on nothing but the data
        /// already in the database.
        /// </summary>
        string ObtieneCodigoMotivoSalidaIngreso(EVNETECEntities contexto);
    }
}
