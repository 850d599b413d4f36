/*
 * Declares read-only configuration queries for available pieces and sodas, products with their
 * soda counts, products not yet assigned a soda count, and the active products tied to one
 * printer. Each query returns concrete model types and reads through the context the caller
 * passes.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Configuracion
{
    public interface IGestorPresasSodasDisponibles
    {
        List<PresasDisponiblesDto> ObtenerPresasDsiponibles(EVNETECEntities contexto);

        List<SodasDisponiblesDto> ObtenerSodasDsiponibles(EVNETECEntities contexto);

        List<ProductosNroSodasDto> ObtieneProductosNroSodas(EVNETECEntities contexto);

        /// <summary>
        /// Returns StockLista items rather than soda DTOs, so the caller receives stock rows for
        /// the products that have no soda-count entry.
        /// </summary>
        List<StockLista> ObtenerProductosSinAsignacionNroSodas(EVNETECEntities contexto);

        /// <summary>
        /// The printer is identified by an integer key. The method name restricts the result to
        /// products marked active for that printer.
        /// </summary>
        List<ProductosImpresoraDto> ObtenerProductosImpresorasActivosPorIdImpresora(int pCodImpresora, EVNETECEntities contexto);
    }
}
