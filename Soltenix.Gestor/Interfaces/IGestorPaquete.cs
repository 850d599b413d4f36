/*
 * Declares sixteen members that each take the caller's EVNETECEntities context and return a
 * string. Their other arguments range from none to branch codes, a transfer number or bool flags.
 */
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPaquete
    {
        /// <summary>
        /// Takes a user code, an int profile code and a bool flag; as with every member here, the
        /// outcome reaches the caller only as a string.
        /// </summary>
        string ejecutaSSISAccesos(string pusuario, int pcodPerfil, bool pperfil, EVNETECEntities contexto);
        string ejecutaSSISPersonal(string pusuario, EVNETECEntities contexto);
        string ejecutaSSISDescuento(string pcodigo, EVNETECEntities contexto);
        string ejecutaSSISPedidosCentral(EVNETECEntities contexto);
        /// <summary>
        /// The sending branch, receiving branch and transfer number come in the same order as in
        /// ejecutaSSISConfirmaTransferencia, so both can be called with the same three values.
        /// </summary>
        string ejecutaSSISTransferenciaSucursal(string SucEnvia, string SucRecibe, int numTransf, EVNETECEntities contexto);
        string ejecutaSSISConfirmaTransferencia(string SucEnvia, string SucRecibe, int numTransf, EVNETECEntities contexto);
        string ejecutaSSISDosificacion(string psucursal, EVNETECEntities contexto);
        string ejecutaSSISDosificacionSucursal(EVNETECEntities contexto);
        string ejecutaSSISUsuariosServidores(EVNETECEntities contexto);
        string ejecutaSSISLoginActCentral(string pcodigo, EVNETECEntities contexto);
        string ejecutaSSISTextoPieFactura(EVNETECEntities contexto);
        string EjecutaAlmecenPedidosSSIS(string pCodSucursal, EVNETECEntities contexto);
        string EjecutaConfirmaPedidosCentralSSIS(string pCodSucursal, EVNETECEntities contexto);
        string ejecutaSSISActCuentaCentral(string codigo, bool cliente, EVNETECEntities contexto);
        string ejecutaSSISEventosVariables(int pnumEvento, EVNETECEntities contexto);
        string ejecutaActivaDesativaDosificacionSSIS(string psucursal, string pDosificacion, EVNETECEntities contexto);
    }
}
