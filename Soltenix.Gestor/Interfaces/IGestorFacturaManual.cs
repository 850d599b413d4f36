/*
 * Declares one bool check over an authorization number, an invoice number and a branch code.
 */
using Soltenix.Poco.Entity_Manager;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorFacturaManual
    {
        bool ValidaFactura(string pNumautorizacion, int pFactura,string pCodSucursal, EVNETECEntities contexto);
    }
}
