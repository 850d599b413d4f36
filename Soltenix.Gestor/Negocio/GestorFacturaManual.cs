using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Negocio
{
    public class GestorFacturaManual : IGestorFacturaManual
    {
        /// <summary>
        /// Valid when spFacturasParaAnularConsultas option 6 ("factura|autorizacion") answers
        /// Success 0; no row counts as invalid. pCodSucursal is not sent: the authorization
        /// number already belongs to one branch's dosage.
        /// </summary>
        public bool ValidaFactura(string pNumautorizacion, int pFactura, string pCodSucursal, EVNETECEntities contexto)
        {
            var resultado = new GestorAnulacionFactura().ValidarFacturaManual(pFactura, pNumautorizacion, contexto);
            return resultado != null && resultado.Success == 0;
        }
    }
}
