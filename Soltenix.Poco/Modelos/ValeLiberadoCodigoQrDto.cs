/*
 * Holds a released voucher with its description and dates; NumLiberado is a nullable decimal and
 * CodValeQr a string here, unlike the int and long used in ValeLiberadoDto.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoCodigoQrDto
    {
        public decimal? NumLiberado { get; set; }
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string Descripcion { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public string CodValeQr { get; set; }
    }
}
