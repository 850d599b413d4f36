/*
 * Invoice contract with a print step that returns a string and a save step that returns nothing.
 */
namespace Soltenix.Gestor.Interfaces
{
    public interface IFacturacionFactory
    {
        string ImprimirFactura();
        void GuardarFactura();
    }
}
