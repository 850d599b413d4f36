namespace Soltenix.Comun.Enumaradores
{
    /// <summary>
    /// Metodo de pago de la factura (paymentMethodType de Kraken, tipometodopago de su respuesta),
    /// con los valores que asigna Facturar.
    /// </summary>
    public enum EnumTipoMetodoPago
    {
        Efectivo = 1,
        Tarjeta = 2,
        CuentaPorCobrar = 6,
        /// <summary>
        /// Factura de franquicia por los vales: va a la cuenta del cliente de franquicia
        /// (WCCLI_FRQ_VALE) con el metodo 6, el mismo que usa su reenvio.
        /// </summary>
        ValeCarranza = 6,
        PagoOnLine = 7,
        PagoQr = 8,
        ValeTotal = 27,
        ValeParcial = 28
    }
}
