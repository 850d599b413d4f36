using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// Body of a new-QR request to the bank bridge.
    /// </summary>
    public class RequestObtenerQrDto
    {
        public string AppUserId { get; set; }
        public decimal Amount { get; set; }
        public string BranchOffice { get; set; }
        public string BusinessCode { get; set; }
        public string City { get; set; }
        public List<Collector> Collectors { get; set; }
        public string Currency { get; set; }
        public string EnableBank { get; set; }
        public string Expiration { get; set; }
        public string Gloss { get; set; }
        public string PhoneNumber { get; set; }
        public string PublicToken { get; set; }
        public string ServiceCode { get; set; }
        public bool SingleUse { get; set; }
        public string Teller { get; set; }
    }

    /// <summary>
    /// Body of a QR status query: which QR (Id) of which business.
    /// </summary>
    public class RequestConsultaQrDto
    {
        public string AppUserId { get; set; }
        public string BusinessCode { get; set; }
        public int Id { get; set; }
        public string PublicToken { get; set; }
        public string ServiceCode { get; set; }
    }

    /// <summary>
    /// State of a QR as the bank reports it; OperationNumber is null until it is paid.
    /// </summary>
    public class ResponseConsultaQrDto
    {
        public string Status { get; set; }
        public string Description { get; set; }
        public string ExpirationDate { get; set; }
        public long? OperationNumber { get; set; }
        public string ReceiverAccount { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverDocument { get; set; }
    }
}
