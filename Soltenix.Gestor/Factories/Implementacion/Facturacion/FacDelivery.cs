/*
 * Delivery billing: GuardarFactura throws NotImplementedException, and ImprimirFactura returns a
 * fixed text rather than printing anything.
 */
using Soltenix.Gestor.Interfaces;
using System;

namespace Soltenix.Gestor.Factories.Implementacion.Facturacion
{
    public class FacDelivery : IFacturacionFactory
    {
        public void GuardarFactura()
        {
            throw new NotImplementedException();
        }

        public string ImprimirFactura()
        {
            return "Esta es una impresión de factura por delivery";
        }
    }
}
