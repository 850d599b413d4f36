/*
 * Cashier advance queries: advance dates per user and branch, and a cashier's sold amount, which
 * needs a dollar exchange rate.
 */
using System.Data;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorCajeroAnticipos
    {
        DataTable ObtenerFechaAnticiposCajero(string pCodUsuario, string pCodSucursal, EVNETECEntities contexto);
        decimal MontoVendidoCajero(int pNroHabilitacionCajero, decimal pCotizacionDolar, EVNETECEntities contexto);
    }
}
