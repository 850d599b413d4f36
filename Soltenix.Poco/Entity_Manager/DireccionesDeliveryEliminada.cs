/*
 * Same properties as DireccionesDelivery plus CodUsuarioElimina and FechaHoraEliminada, so a row
 * from that type can be copied here with who and when recorded.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class DireccionesDeliveryEliminada
    {
        public string CodDelivery { get;set; }
        public int DireccionDeliveryId { get;set; }
        public string Telefono { get;set; }
        public bool Activo { get;set; }
        public string CodUsuarioElimina { get;set; }
        public System.DateTime FechaHoraEliminada { get;set; }

        public virtual ClientesDelivery ClientesDelivery { get;set; }
    }
}
