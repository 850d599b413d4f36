/*
 * Declares promotion operations: list the promotions, toggle one on or off, and read its dates,
 * region, benefit, payment type, branches and products by its integer id. The context is the first
 * parameter throughout.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Promociones;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Promociones
{
    public interface IGestorPromocion
    {
        List<Promocion> ListarPromociones(EVNETECEntities contexto);

        /// <summary>
        /// Sets the enabled flag of one promotion to the given value and reports success as a bool.
        /// </summary>
        bool ActualizarHabilitacionPromocion(EVNETECEntities contexto, int idPromocion, bool habilitado);

        /// <summary>
        /// The date, region, benefit and payment lookups each return a single object per promotion,
        /// while branches and products return lists.
        /// </summary>
        PromocionFecha ObtenerDiasPromocion(EVNETECEntities contexto, int idPromocion);

        RegionPromocion ObtenerRegionPorPromocion(EVNETECEntities contexto, int idPromocion);

        PromocionBeneficio ObtenerBeneficioPromocion(EVNETECEntities contexto, int idPromocion);

        PromocionTipoPago ObtenerPagosPorPromocion(EVNETECEntities contexto, int idPromocion);

        List<SucursalPromocion> ObtenerSucursalPorPromocion(EVNETECEntities contexto, int idPromocion);

        List<PromocionProducto> ObtenerProductosPromocion(EVNETECEntities contexto, int idPromocion);
    }
}
