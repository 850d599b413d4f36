/*
 * Manual billing: GuardarFactura throws NotImplementedException, while ImprimirFactura only
 * returns a fixed string.
 */
using Soltenix.Gestor.Interfaces;
using System;

namespace Soltenix.Gestor.Factories.Implementacion.Facturacion
{
    public class FacManual : IFacturacionFactory
    {
        public void GuardarFactura()
        {
            throw new NotImplementedException();
        }

        public string ImprimirFactura()
        {
            return "Impresión de factura manual";
        }        
    }
}
