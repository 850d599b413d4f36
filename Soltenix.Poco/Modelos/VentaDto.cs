/*
 * Aggregates one sale: the FacturTempDto header, lists of detail, material, statistics,
 * table-assignment and transaction-type records, and single Kraken response, delivery and
 * online-payment objects.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Sfe;
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    public class VentaDto
    {
        public FacturTempDto FacturTempDto { get; set; } 
        public List<FacturDetalleTempDto> FacturDetalleTempDtos { get; set; }
        public List<MaterialUsoProduccionTemporalDto> MaterialUsoProduccionTemporalDtos { get; set; }
        public List<EstadisticaPresasSaboresDto> EstadisticaPresasSaboresDtos { get; set; }
        public List<AsignacionAtencionMesa> AsignacionAtencionMesaDtos { get; set; }
        /// <summary>
        /// Only this list is initialised, so callers can Add to it directly. Every other list and
        /// object property stays null until assigned.
        /// </summary>
        public List<VentaTipoTransaccionTempDto> VentaTipoTransaccionTempDtos { get; set; } = new List<VentaTipoTransaccionTempDto>();
        public FacturaKrakenResponseDto FacturaKrakenResponseDto { get; set; }
        public VentaEmpresaDeliveryDto VentaEmpresaDeliveryDto { get; set; }
        public VentaFormaPagoOnlineDto VentaFormaPagoOnlineDto { get; set; }
    }
}
