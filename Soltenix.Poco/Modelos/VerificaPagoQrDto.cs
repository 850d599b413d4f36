namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// A bank QR as recorded in the central database: its state, amount and expiry, and the
    /// invoice it paid (IdFactur 0 while it has paid none).
    /// </summary>
    public class VerificaPagoQrDto
    {
        public string Id { get; set; }
        public string CodSucursal { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Kept as the bank sends it; callers parse it with Convert.ToDateTime.
        /// </summary>
        public string ExpirationDate { get; set; }
        public string QrImage { get; set; }
        public decimal Monto { get; set; }
        public int IdFactur { get; set; }
        public int Factura { get; set; }
    }
}
