/*
 * Bundles new vouchers, their products, one discount record and an optional byte region into one
 * object.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    public class ValesLiberadosNuevoDto
    {
        public List<ValeLiberadoDto> ValeLiberadoDtos { get; set; }
        public List<ValeProductoDto> ValeProductoDtos { get; set; }
        public ValesLiberadosDescuentoDto ValesLiberadosDescuentoDtos { get; set; }
        public byte? IdRegion { get; set; }
    }
}
