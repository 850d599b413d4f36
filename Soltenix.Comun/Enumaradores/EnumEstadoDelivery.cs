namespace Soltenix.Comun.Enumaradores
{
    /// <summary>
    /// Estado de un pedido de delivery (HistorialAtencionDelivery: EnUso, Facturado). Facturar pasa
    /// Facturado a GrabaVentaJson como @pEstadoOrigen de spVentaInsertUpdate, que lo guarda en
    /// VentaOrigen.EstadoOrigen; la venta de empresa de delivery pasa alli TipoOrigenVentaEnum.DELIVERY (1).
    /// </summary>
    public enum EnumEstadoDelivery
    {
        Pendiente = 0,
        EnUso = 1,
        Facturado = 2
    }
}
