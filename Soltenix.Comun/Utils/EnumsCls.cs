namespace Soltenix.Comun.Utils
{
    public static class EnumsCls
    {
        /// <summary>Origin of a sale, saved with it by GrabaVentaJson.</summary>
        public enum TipoOrigenVentaEnum
        {
            DELIVERY = 1
        }

        /// <summary>
        /// Option codes of the central QR record: 1 a new QR, 2 and 5 its states, 3 the local copy; this one ties the
        /// paid QR to its invoice.
        /// </summary>
        public enum TipoQrEnum
        {
            QR_CON_FORMA_PAGO = 4
        }
    }
}
