namespace Soltenix.Comun.Enumaradores
{
    /// <summary>
    /// Pantalla de venta que graba la factura. Facturar (venta de vales sin factura) pasa PosAtc como
    /// ultimo argumento de FacturacionManager.GrabaFactura, que lo recibe como pContador (reintentos).
    /// </summary>
    public enum TipoFormulario
    {
        Pos = 1,
        PosAtc = 2
    }
}
