namespace Soltenix.Comun.Enumaradores
{
    /// <summary>
    /// Enumeraciones de la facturacion electronica (SFE).
    /// </summary>
    public static class Enumeraciones
    {
        /// <summary>
        /// Tipo de documento de identidad del cliente, como lo recibe Kraken (documentTypeCode) y
        /// como lo guardan las formas en TipoDocumentoIdentidad: 1 CI, 4 sin datos, 5 NIT.
        /// </summary>
        public enum TipoDocumentoIdentidad
        {
            CI = 1,
            SinDatos = 4,
            NIT = 5
        }
    }
}
