/*
 * Chooses a billing implementation from a type key; each call returns a new object, and keys are
 * compared exactly.
 */
using Soltenix.Gestor.Factories.Implementacion.Facturacion;
using Soltenix.Gestor.Interfaces;
using System;

namespace Soltenix.Gestor.Factories
{
    public class FacturacionEspecifica : FacturacionFactory
    {
        public override IFacturacionFactory iFactoryImp(string tipoFacturacion)
        {
            switch (tipoFacturacion)
            {
                case "Manual":
                    return new FacManual();
                // The key must be spelled "ELectronica" with both capitals; "Electronica" falls to
                // the default and throws ApplicationException.
                case "ELectronica":
                    return new FacElectronica();
                case "Delivery":
                    return new FacDelivery();
                default:
                    throw new ApplicationException();
            }
        }
    }
}
