using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    /// <summary>
    /// QR payments.
    /// </summary>
    public interface IGestorPagosQR
    {
        /// <summary>
        /// The dates are passed as strings, and the transaction number is a string here.
        /// </summary>
        List<ReportePagosQRDto> ReportePagosQR(string pFechaInicio, string pFechaFinal, string pCodSucursal,string pNumTranasaccion, EVNETECEntities contexto);
        /// <summary>
        /// Here the transaction number is an int, so callers convert between the two forms.
        /// </summary>
        List<ReporteEmpresaProductoFacturaQRDto> ReporteEmpresaProductoFacturaQR(string pFechaInicio, string pFechaFinal, string pCodSucursal, string pEmpresa, int pNumTranasaccion,int pId, EVNETECEntities contexto);
        DataTable ObtenerDatosEmpresaProducto(string pNit, string pCodProducto, string pCodSucursal, System.DateTime pFechaInicio, bool pActivo, EVNETECEntities contexto);
        /// <summary>
        /// Returns only a table structure, for filling rows before a bulk write.
        /// </summary>
        DataTable ProductoQrTransaccionesTempEstructura(EVNETECEntities contexto);
        /// <summary>
        /// Bank QR lookups: 1 web-service settings by code, 2 business code of a branch, 3 one QR
        /// by "branch|id". Data holds one JSON object, or null when nothing matches.
        /// </summary>
        ResultadoDto spPagosQrBcpConsultas(int pOpciones, string pBusqueda, EVNETECEntities contexto);
        /// <summary>
        /// Writes a bank QR (QrResponseDto as JSON): 1 new, 2 and 5 state, 3 local copy (Data
        /// returns the new correlation id), 4 ties it to its invoice.
        /// </summary>
        ResultadoDto spPagosQrBcpInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);
    }
}
