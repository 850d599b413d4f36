/*
 * Electronic billing, chosen by the key "ELectronica": saving throws NotImplementedException, and
 * printing returns a constant message string.
 */
using Soltenix.Gestor.Interfaces;
using System;

namespace Soltenix.Gestor.Factories.Implementacion.Facturacion
{
    public class FacElectronica : IFacturacionFactory
    {
        public void GuardarFactura()
        {
            throw new NotImplementedException();
        }

        public string ImprimirFactura()
        {
            return "Esta es una impresión por factura electrónica";
        }
    }
}
