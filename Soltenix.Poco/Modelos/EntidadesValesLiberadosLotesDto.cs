/*
 * Groups three lists and one discount object for a batch of vouchers; ValesDescuentos is a single
 * object, not a list, so it carries at most one discount record.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    public class EntidadesValesLiberadosLotesDto
    {
        public List<ValeLiberadoDto> ValesLiberadosLotes { get; set; }
        public List<ValeProductoDto> ValesProductos { get; set; }
        public ValesLiberadosDescuentoDto ValesDescuentos { get; set; }
        public List<ValesLiberadosControlLotesDto> ValesLiberadosControlLotes { get; set; }
    }
}
