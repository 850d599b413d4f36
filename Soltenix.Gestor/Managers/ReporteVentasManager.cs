/*
 * Runs report queries of IGestorReporte. Each method opens its own EVNETECEntities context on the
 * ConexionBDCOI connection string, passes it with the arguments to the matching gestor method, and
 * disposes it on return. Generic methods return the gestor's list as is, with the element type
 * chosen by the caller. The others fix a DTO type, enumerate the result and convert it into a
 * DataTable with UtilFunciones.ConvertirListaDataTable, or read a single cell from that table.
 * Every method catches all exceptions and returns a fallback instead: null for lists and tables, 0
 * for numbers, an empty string for text.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.ReporteVentas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class ReporteVentasManager
    {
        private IGestorReporte _GestorReporte;
        private IGestorEmpresa _GestorEmpresa;
        /// <summary>
        /// Read once in the constructor. Every method builds a fresh context from it, so no context
        /// is shared between calls.
        /// </summary>
        private String _CadenaConexion;

        public ReporteVentasManager()
        {
            _GestorReporte = new GestorReporte();
            _GestorEmpresa = new GestorEmpresa();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// CajeroDto here is a method type parameter, not a fixed class. The caller picks the
        /// element type, and it is passed unchanged to the gestor.
        /// </summary>
        public List<CajeroDto> obtieneCajerosEstadistica<CajeroDto>(DateTime fechaIni, DateTime fechaFin, string sucursal, bool turno, bool RepFinanciero)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.obtieneCajerosEstadistica<CajeroDto>(fechaIni, fechaFin, sucursal, turno, RepFinanciero, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                // On any error the exception is dropped and null is returned, so callers must
                // check for null before using the list.
                return null;
                }
               
            }
        }
        /// <summary>
        /// Differs from ConsultaEstadisticaVentasTodos only in that it also passes codUsuario to
        /// the gestor. Both take the same type parameter and the remaining arguments.
        /// </summary>
        public List<RepFlashHourlyDto> ConsultaEstadisticaVentas<RepFlashHourlyDto>(DateTime fecha1, DateTime fecha2, string sucursal, bool turno, int minutos, string Tipo, string codUsuario, string SucReporte)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ConsultaEstadisticaVentas<RepFlashHourlyDto>(fecha1, fecha2, sucursal, turno, minutos, Tipo, codUsuario, SucReporte, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
                

            }
        }
        public List<RepFlashHourlyDto> ConsultaEstadisticaVentasTodos<RepFlashHourlyDto>(DateTime fecha1, DateTime fecha2, string sucursal, bool turno, int minutos, string Tipo, string SucReporte)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ConsultaEstadisticaVentasTodos<RepFlashHourlyDto>(fecha1, fecha2, sucursal, turno, minutos, Tipo, SucReporte, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }

            }
        }
        /// <summary>
        /// Unlike the DateTime-based reports, this one takes its dates as strings and hands them to
        /// the gestor unparsed.
        /// </summary>
        public List<CajeroDto> obtieneCajerosProdVendido<CajeroDto>(string fechaIni, string fechaFin, string sucursal)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.obtieneCajerosProdVendido<CajeroDto>(fechaIni, fechaFin, sucursal, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
               
            }
        }
        /// <summary>
        /// Same pass-through pattern. RepFacturaCentralDto is again a caller-chosen type parameter,
        /// not a fixed class.
        /// </summary>
        public List<RepFacturaCentralDto> FacturEmitidasCentralReport<RepFacturaCentralDto>(DateTime fechaIni, DateTime fechaFin, string valor, string cajero, string sucursal)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.FacturEmitidasCentralReport<RepFacturaCentralDto>(fechaIni, fechaFin, valor, cajero, sucursal, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
                
            }

        }

        /// <summary>
        /// Takes a single fecha and the turno flag, and forwards both to the gestor unchanged.
        /// </summary>
        public List<RepVentaTipoTurnoDto> VentasTipoPorTurno<RepVentaTipoTurnoDto>(DateTime fecha, string sucursal, bool turno)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.VentasTipoPorTurno<RepVentaTipoTurnoDto>(fecha, sucursal, turno, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
               
            }
        }

        /// <summary>
        /// Forwards only the date range. No sucursal is passed, unlike the neighbouring reports.
        /// </summary>
        public  List<RepAnulacionAnteriorDto> ObtieneFacturasAnuladasTurnoAnterior<RepAnulacionAnteriorDto>(DateTime fechaIni, DateTime fechaFin)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ObtieneFacturasAnuladasTurnoAnterior<RepAnulacionAnteriorDto>(fechaIni, fechaFin, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }

            }
        }
        /// <summary>
        /// The two optional ints default to 0 and are forwarded as they are, so a caller that omits
        /// them sends 0 to the gestor.
        /// </summary>
        public List<RepVentaQR> ReporteEmpresaproductoFacturaQR<RepVentaQR>(string fechaIni, string fechaFin, string sucursal, string empresa, int intIdtransaccion = 0, int intId=0)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ReporteEmpresaproductoFacturaQR<RepVentaQR>(fechaIni, fechaFin, sucursal, empresa, intIdtransaccion, intId, entity);
                    return lista;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }

            }
        }

        /// <summary>
        /// Reads one number from the gestor's result: the list is turned into a DataTable, and the
        /// Resultado column of its first row is converted to int. Max is only forwarded to the
        /// gestor.
        /// </summary>
        public int FacturaMaxMinCierreturno(bool Max, DateTime Fecha, bool Turno,string Suc)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.FacturaMaxMinCierreturno<RepFinancieroDto>(Max, Fecha, Turno, Suc, entity).ToList();
                    var dt= UtilFunciones.ConvertirListaDataTable(lista);
                    // If the result has no rows, Rows[0] throws, and the catch turns that into 0.
                    // A missing Resultado column or a value that cannot convert also gives 0, so 0
                    // cannot be told apart from a real result of 0.
                    return Convert.ToInt32(dt.Rows[0]["Resultado"]);
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return 0;
                }
               
            }
        }
        /// <summary>
        /// The same single-value read as FacturaMaxMinCierreturno, but it forwards
        /// NroHabilitacionCajero instead of the Turno flag.
        /// </summary>
        public int FacturaMaxMin(bool Max, DateTime Fecha, int NroHabilitacionCajero, string Suc)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.FacturaMaxMin<RepFinancieroDto>(Max, Fecha, NroHabilitacionCajero, Suc, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return Convert.ToInt32(dt.Rows[0]["Resultado"]);
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return 0;
                }
            }
        }

        /// <summary>
        /// TipoFactura and Contado arrive here as strings, while
        /// TotalVentasSistemaMonedaCierreTurno takes TipoFactura as a bool. Each is passed through
        /// unchanged.
        /// </summary>
        public DataTable TotalTiposVentasCierreTurno(DateTime fecha, bool Turno, string TipoFactura, string Suc, string Contado)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // ToList enumerates the gestor's result before the context is disposed at the
                    // end of the using block.
                    var lista = _GestorReporte.TotalTiposVentasCierreTurno<RepFinancieroDto>(fecha, Turno, TipoFactura, Suc, Contado, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        public DataTable TotalVentasSistemaMonedaCierreTurno(DateTime fecha, bool Turno, bool TipoFactura, string Suc)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.TotalVentasSistemaMonedaCierreTurno<RepFinancieroDto>(fecha, Turno, TipoFactura, Suc, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
               
            }
        }
        /// <summary>
        /// Has the same shape as TotalTiposVentasCierreTurno, but selects by Usuario and
        /// NroHabilitacionCajero instead of the Turno flag.
        /// </summary>
        public DataTable TotalTiposVentasCajero(DateTime fecha, string Usuario, int NroHabilitacionCajero, string TipoFactura, string Suc, string Contado)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.TotalTiposVentasCajero<RepFinancieroDto>(fecha, Usuario, NroHabilitacionCajero, TipoFactura, Suc, Contado, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Cotizacion and TipoMoneda are forwarded to the gestor. No arithmetic on them happens in
        /// this method.
        /// </summary>
        public DataTable TotalVentasSistemaMonedaCajero(DateTime fecha, string Usuario, int NroHabilitacionCajero, bool TipoMoneda, decimal Cotizacion, string Suco)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.TotalVentasSistemaMonedaCajero<RepFinancieroDto>(fecha, Usuario, NroHabilitacionCajero, TipoMoneda, Cotizacion, Suco, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }

            
        }
        /// <summary>
        /// Both date bounds reach the gestor unchanged, and the rows are read as RepDeclaradoDto
        /// before conversion.
        /// </summary>
        public DataTable ObtieneTotalDeclaradoReport(DateTime fecha1, DateTime fecha2)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ObtieneTotalDeclaradoReport<RepDeclaradoDto>(fecha1, fecha2, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Follows the same range-report pattern as ObtieneTotalDeclaradoReport, with
        /// RepDiferenciaCajeroDto as the row type.
        /// </summary>
        public DataTable ObtieneDiferenciaCajeroReport(DateTime fecha1, DateTime fecha2)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ObtieneDiferenciaCajeroReport<RepDiferenciaCajeroDto>(fecha1, fecha2, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }

            }
            
        }

        /// <summary>
        /// The dates arrive as strings and, like pNumTransaccion, reach the gestor unparsed. A
        /// caller that omits pNumTransaccion sends its default value.
        /// </summary>
        public DataTable ReportePagosQR(string pFechaInicio, string pFechaFinal, string pSucursal, string pNumTransaccion="")
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ReportePagosQR<RepPagoQrDto>(pFechaInicio, pFechaFinal, pSucursal, pNumTransaccion, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }

            }
        }

        /// <summary>
        /// Detail rows for a single pIdfactura, read as RepPagoQrDetalleDto. Otherwise it is shaped
        /// like ReportePagosQR.
        /// </summary>
        public DataTable ReportePagosQRDetallado(string pSucursal, int pIdfactura)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ReportePagosQRDetallado<RepPagoQrDetalleDto>(pSucursal, pIdfactura, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }

            }
        }

        /// <summary>
        /// Num_Autorizacion and Factura are strings and are passed to the gestor unchanged. The
        /// rows come back as RepFacManualDto.
        /// </summary>
        public DataTable BuscaFacturasManuales(string Num_Autorizacion,string Factura, string suc,DateTime fecha)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.BuscaFacturasManuales<RepFacManualDto>(Num_Autorizacion, Factura, suc, fecha, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;

                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Reads RepFacManualDto rows, the same type BuscaFacturasManuales uses, and returns the
        /// Nombre column of the first row.
        /// </summary>
        public string ObtienetRazonSocial(string nit)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ObtienetRazonSocial<RepFacManualDto>(nit, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    // No row, a missing Nombre column or any query error all end in the catch and
                    // give an empty string, which callers cannot tell apart from a stored empty
                    // name.
                    return Convert.ToString(dt.Rows[0]["Nombre"]);
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return "";
                }
            }
        }

        /// <summary>
        /// pCodTipoPago and pCodCajero are forwarded together with the string dates. Like the other
        /// table reports, any failure yields null.
        /// </summary>
        public DataTable ReporteTipoPagoOnLine(string pFechaInicio, string pFechaFinal, string pSucursal, int pCodTipoPago, string pCodCajero)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorReporte.ReporteTipoPagoOnLine<RepTipoPagoOnLineDto>(pFechaInicio, pFechaFinal, pSucursal, pCodTipoPago, pCodCajero, entity).ToList();
                    var dt = UtilFunciones.ConvertirListaDataTable(lista);
                    return dt;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
    }
}
