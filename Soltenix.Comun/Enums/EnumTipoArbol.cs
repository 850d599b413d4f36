/*
 * Lists the kinds of tree lookup, then gives every kind a second name that resolves to the same
 * underlying int.
 */
namespace Soltenix.Comun.Enums
{
    public enum EnumTipoArbol
    {
        /// <summary>
        /// No member has an explicit value, so the first block numbers from 0 in declaration order:
        /// GrupoPersonal is 0, Zona 7, ArbolStockCentral 26; inserting a member shifts every later
        /// value, and stored integers then point elsewhere.
        /// </summary>
        GrupoPersonal,
        Plantilla,
        PlantillaPresasSabores,
        PresasSaboresInsumos,
        PuntoVenta,
        TipoCliente,
        ValesSeries,
        Zona,
        Aliasimpresora,
        Clientes,
        Insumos,
        Descuentos,
        Motivos,
        Pantallas,
        Personal,
        Promociones,
        Provedores,
        Regiones,
        Servidores,
        Stock,
        Sucursales,
        TipoVale,
        Unidades,
        TipoPago,
        ArbolMotivoAnulacionPedidoOnline,
        ArbolInsumosCentral,
        ArbolStockCentral,

        // The names BaseArbolModel uses for the same kinds, in the same order; each keeps the value of the member it names.
        EnumGrupoPersonal = GrupoPersonal,
        /// <summary>
        /// Because each alias equals an earlier member, a switch cannot list both names as cases,
        /// and ToString of a shared value may return either name.
        /// </summary>
        EnumPlantillaAlias = Plantilla,
        EnumPlantillaInsumo = PlantillaPresasSabores,
        EnumPlantillaPromocion = PresasSaboresInsumos,
        EnumPuntoDeVenta = PuntoVenta,
        EnumTipoCliente = TipoCliente,
        EnumSerie = ValesSeries,
        EnumZona = Zona,
        EnumAliasImpresora = Aliasimpresora,
        EnumCliente = Clientes,
        EnumInsumo = Insumos,
        EnumDescuento = Descuentos,
        EnumMotivo = Motivos,
        EnumAliasPantalla = Pantallas,
        EnumPersonal = Personal,
        EnumPromocion = Promociones,
        EnumProveedor = Provedores,
        EnumRegion = Regiones,
        EnumServidor = Servidores,
        EnumProductos = Stock,
        EnumSucursales = Sucursales,
        EnumTipoDeVale = TipoVale,
        EnumUnidad = Unidades,
        EnumTipoPago = TipoPago,
        EnumMotivoAnulacionOnLine = ArbolMotivoAnulacionPedidoOnline,
        EnumInsumosCentral = ArbolInsumosCentral,
        EnumProductosCentral = ArbolStockCentral
    }
}
