/*
 * Data shapes for credit-account clients, vouchers and the invoicing service. Request types for
 * issuing, contingency issuing and voiding invoices are sent as JSON. Response types cover tokens,
 * errors and homologated products. Local types hold print data, invoice-control rows, voided
 * invoices and a log of redeemed external vouchers. Only data lives here, and no type computes
 * anything.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    public class AnularFacturaRequestDto
    {
        /// <summary>
        /// The lower-case names are written to JSON exactly as spelled by Json.NET's default
        /// settings, so renaming a property changes the key sent.
        /// </summary>
        public string externalId { get; set; }
        public string invoiceType { get; set; }
        public string siatReason { get; set; }
    }

    public class ClientesCuentasPorCobrarDatosDto
    {
        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public string Ci { get; set; }
        public decimal? Saldo { get; set; }
        /// <summary>
        /// A stored, settable value, unlike PersonalDto's computed one. It is not rebuilt from
        /// Nombres, Paterno or Materno.
        /// </summary>
        public string NombreCompleto { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// Gathers every value a printed invoice needs: company, branch, amounts, CUF, legend, QR URLs
    /// and print flags. Every amount is stored as given, and Cambio is not derived from Efectivo
    /// and Cobrado.
    /// </summary>
    public class DatosComplementoImpresionDto
    {
        public string NombreEmpresa { get; set; }
        public string NitEmpresa { get; set; }
        public string UrlParaQr { get; set; }
        public int Comanda { get; set; }
        public string PuntoVenta { get; set; }
        public bool Copia { get; set; }
        public bool ImprimeHora { get; set; }
        public bool Anulado { get; set; }
        public bool Glosamultiple { get; set; }
        public bool ReimprimirFactura { get; set; }
        public decimal DescuentoAdicional { get; set; }
        public decimal CuentasPorCobrar { get; set; }
        public decimal Tarjeta { get; set; }
        public decimal Vales { get; set; }
        public string DireccionSucursal { get; set; }
        public string NombreSucursal { get; set; }
        public string TelefonoSucursal { get; set; }
        public string CiudadSucursal { get; set; }
        public string Cuf { get; set; }
        public decimal Cambio { get; set; }
        public string Leyenda { get; set; }
        public int TipoEmision { get; set; }
        public DateTime FechaEmision { get; set; }
        public decimal Efectivo { get; set; }
        public decimal Descuento { get; set; }
        public decimal Anotado { get; set; }
        public decimal Cobrado { get; set; }
        public string UrlCodigoQr { get; set; }
        public string Estado { get; set; }
        public bool ImpLeyendaPromo { get; set; }
        public string Complemento { get; set; }
        public bool PagoQrBcp { get; set; }
        public int IdRegion { get; set; }
    }

    public class FacturaErrorCalculosKrakenResponseDto
    {
        public string errorKey { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Detail is capitalized while its siblings are not. Json.NET matches names
        /// case-insensitively when reading, so a "detail" key still binds.
        /// </summary>
        public string Detail { get; set; }
        public string message { get; set; }
    }

    public class FacturaImpresionDto
    {
        public string Cabecera { get; set; }
        public byte[] Grafico { get; set; }  // va en base64
        public string Pie1 { get; set; }
        public string Pie2 { get; set; }
    }

    /// <summary>
    /// Repeats every field of FacturaRequestKrakenDto and adds emissionDate, cufdCode and
    /// significativeEventId. The two share no base class, so a field added to one must be added to
    /// the other by hand.
    /// </summary>
    public class FacturaContingenciaRequestKrakenDto
    {
        public string id { get; set; }
        public int branchNumber { get; set; }
        public int? salePointCode { get; set; }
        public string customerCode { get; set; }
        public int paymentMethodType { get; set; }
        public string cardNumber { get; set; }
        /// <summary>
        /// With default Json.NET settings, nullable fields left unset go out as JSON null rather
        /// than 0 or false.
        /// </summary>
        public decimal? additionalDiscount { get; set; }
        public int currencyIso { get; set; }
        public decimal exchangeRate { get; set; }
        public string userCode { get; set; }
        public string emailNotification { get; set; }
        public int documentTypeCode { get; set; }
        public string documentNumber { get; set; }
        public string documentComplement { get; set; }
        public string name { get; set; }
        public bool? invalidNit { get; set; }
        public string extraCustomerAddress { get; set; }
        public decimal? giftCard { get; set; }
        public int? invoiceNumber { get; set; }
        public string cafc { get; set; }
        /// <summary>
        /// A string, so the date format sent is whatever the caller puts here. Nothing in this type
        /// formats it.
        /// </summary>
        public string emissionDate { get; set; }
        public string cufdCode { get; set; }
        public int significativeEventId { get; set; }
        public List<FacturaDetalleKrakenDto> details { get; set; }
    }
    /// <summary>
    /// The normal issuing request, matching the contingency type minus its three contingency
    /// fields.
    /// </summary>
    public class FacturaRequestKrakenDto
    {
        public string id { get; set; }
        public int branchNumber { get; set; }
        public int? salePointCode { get; set; }
        public string customerCode { get; set; }
        public int paymentMethodType { get; set; }
        public string cardNumber { get; set; }
        public decimal? additionalDiscount { get; set; }
        public int currencyIso { get; set; }
        public decimal exchangeRate { get; set; }
        public string userCode { get; set; }
        public string emailNotification { get; set; }
        public int documentTypeCode { get; set; }
        public string documentNumber { get; set; }
        public string documentComplement { get; set; }
        public string name { get; set; }
        public bool? invalidNit { get; set; }
        public string extraCustomerAddress { get; set; }
        public decimal? giftCard { get; set; }
        public int? invoiceNumber { get; set; }
        public string cafc { get; set; }
        public List<FacturaDetalleKrakenDto> details { get; set; }
    }

    public class FacturaDetalleKrakenDto
    {
        public string concept { get; set; }
        public decimal discountAmount { get; set; }
        public string productCode { get; set; }
        public decimal quantity { get; set; }
        public int sequence { get; set; }
        /// <summary>
        /// Stored as given, not computed here from quantity, unitPrice and discountAmount, so the
        /// caller keeps the three consistent.
        /// </summary>
        public decimal subtotal { get; set; }
        public decimal unitPrice { get; set; }
        public string imeiNumber { get; set; }
        public string seriesNumber { get; set; }
    }

    /// <summary>
    /// Serialized with these lower-case names as the login body. The password travels as the plain
    /// string set here.
    /// </summary>
    public class LoginKrakenDto
    {
        public string username { get; set; }
        public string password { get; set; }
        public bool rememberMe { get; set; }
    }

    public class ProductosHomologadosResponseKrakenDto
    {
        /// <summary>
        /// Nullable, so a response without an id leaves null rather than 0.
        /// </summary>
        public int? id { get; set; }
        public string productCode { get; set; }
        public string description { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// Combines invoice-level amounts, user and ids with item-level fields such as product, article
    /// and quantity in one flat type.
    /// </summary>
    public class SfeFacturaParaAnularDto
    {
        public decimal Efectivo { get; set; }
        public decimal Cobrado { get; set; }
        public decimal Descuento { get; set; }
        public decimal Anotado { get; set; }
        public string Estado { get; set; }
        public string CodUsuario { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public int Comanda { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public string CodReferencia { get; set; }
        public string CodVale { get; set; }
        public string CodCliente { get; set; }
        public int IdFactur { get; set; }
        public decimal Cantidad { get; set; }
        public string Cuf { get; set; }
        public string Nombre { get; set; }
        public string Nit { get; set; }
    }

    public class Sfe_ControlFacturasKrakenDto
    {

        public string CodSucursal { get; set; }
        public string FacturaId { get; set; }
        public string Fecha { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        /// <summary>
        /// Nullable, unlike FechaHoraRegistro. The type does not tie it to ValidadoSin, so the two
        /// can disagree.
        /// </summary>
        public DateTime? FechaHoraValidacion { get; set; }
        public bool ValidadoSin { get; set; }

    }

    public class Sfe_FacturasAnuladasKrakenDto
    {
        /// <summary>
        /// Pairs the local invoice number with the external id and invoice number used by the
        /// voiding request.
        /// </summary>
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string ExternalId { get; set; }
        public int InvoiceNumber { get; set; }
    }

    public class TokenKrakenDto
    {
        public string id_token { get; set; }
    }

    public class LogValesExternosCanjeadosCxCDtos
    {
        public int Id { get; set; }
        public string CodSucursal { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public string Request { get; set; }
        public string Response { get; set; }
        public string Url { get; set; }
        public string Proceso { get; set; }
        public string CodeQR { get; set; }
        /// <summary>
        /// A nullable bool, so it has three states: true, false, and null when no redemption result
        /// was recorded.
        /// </summary>
        public bool? EstadoRedimido { get; set; }
        public int IdProceso { get; set; }
    }
}
