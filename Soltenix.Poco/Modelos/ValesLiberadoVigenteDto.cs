/*
 * Holds a released voucher with the same fields as ValeLiberadoDto through FacturaRespaldo, then
 * Descripcion and RazonSocial in place of IdRegion, FechaCreacionVale and FechaCanjeado. The class
 * filters nothing; a row's state is only what its Anulado, Canjeado and date fields say.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ValesLiberadoVigenteDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public int Valor { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public bool Autorizado { get; set; }
        public bool Anulado { get; set; }
        public bool Canjeado { get; set; }
        public int NumCanje { get; set; }
        public string CodUsuario { get; set; }
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string Observacion { get; set; }
        public long CodValeQr { get; set; }
        public int FacturaRespaldo { get; set; }
        public string Descripcion { get; set; }
        public string RazonSocial { get; set; }
    }

}
