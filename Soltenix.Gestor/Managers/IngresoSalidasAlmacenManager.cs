using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Clase pública IngresoSalidasAlmacenManager, 
    /// Sirve para hacer la comunicación del modulo 
    /// de ingresos y salidas almacen con la base 
    /// y traer información , administra todos
    /// los metodos de consultas y modificación 
    /// masiva a la base de datos. 
    /// Marca de Cambio: 05/04/2018 - RQ01-RF01
    /// </summary>
    public class IngresoSalidasAlmacenManager
    {
        #region Variables

        /// <summary>
        /// Gestores are created once per manager and shared by every call; each call passes them
        /// its own context, so no gestor holds a connection between calls.
        /// </summary>
        readonly IGestorIngresoSalidasAlmacen _GestorIngresoSalidasAlmacen;
        readonly IGestorProveedor _GestorProveedores;
        readonly IGestorMotivoSalidaIngreso _GestorMotivoSalidaIngreso;
        readonly IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        readonly IGestorExistenciaDiaria _GestorExistenciaDiaria;
        /// <summary>
        /// Read once in the constructor, so a change in the configured connection needs a new
        /// manager instance.
        /// </summary>
        readonly string _CadenaConexion;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Every public method opens and disposes its own EVNETECEntities, so calls share
        /// no tracked entities or transaction.
        /// </summary>
        public IngresoSalidasAlmacenManager()
        {
            _GestorIngresoSalidasAlmacen = new GestorIngresoSalidasAlmacen();
            _GestorProveedores = new GestorProveedores();
            _GestorMotivoSalidaIngreso = new GestorMotivoSalidaIngreso();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _GestorExistenciaDiaria = new GestorExistenciaDiaria();
            _CadenaConexion = Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        #endregion

        #region Metodos Expuestos
        /// <summary>
        /// Método Expuesto FiltrarProveedores que sirve para realizar 
        /// la comunicación con el gestor y extraer la série de proveedores.
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </summary>
        /// <param name="pDescripcion"></param>
        /// <param name="pListado"></param>
        /// <returns></returns>
        public List<ProveedoresDto> FiltrarProveedores(string pDescripcion, bool pListado)
        {
            // The context is disposed on return, so the list must be fully materialized with
            // ToList before leaving the using block.
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Inactive suppliers are dropped here after the gestor returns, so the filter
                    // runs on whatever the gestor loaded, not inside its query.
                    List<ProveedoresDto> Lista = _GestorProveedores.FiltrarProveedores<ProveedoresDto>(pDescripcion, pListado, db).Where(p => p.Activo == true).ToList();
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    // Any failure yields null rather than an exception, so callers must treat null
                    // as an error, distinct from an empty list.
                    string message = ex.Message;
                    return null;
                }
            }

        }
        /// <summary>
        /// Método Expuesto FiltrarMotivoSalidaIngreso que sirve para realizar 
        /// la comunicación con el gestor y extraer la série de los motivos.
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </summary>
        /// <param name="pDescripcion"></param>
        /// <param name="pListado"></param>
        /// <returns></returns>
        public List<MotivoSalidaIngresoDto> FiltrarMotivoSalidaIngreso(string pDescripcion, string pTipo, bool pListado)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Both conditions apply in memory after the gestor call; a null pTipo only
                    // matches motives whose Tipo is also null.
                    List<MotivoSalidaIngresoDto> Lista = _GestorMotivoSalidaIngreso.FiltrarMotivoSalidaIngreso<MotivoSalidaIngresoDto>(pDescripcion, pListado, db).Where(m => m.Activo == true && m.Tipo == pTipo).ToList();
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    // Failure returns null; an empty list means no active motive of that type
                    // matched.
                    string message = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto ObtenerDatosIngresosMercaderia que sirve
        /// para sacar la info de un ingreso de mercadería.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        /// <param name="pCodProveedor"></param>
        public List<DatosIngresosMercaderiaDto> ObtenerDatosIngresosMercaderia(string pCodProveedor)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // A null return here means the query failed, not that the supplier has no
                    // receipts.
                    List<DatosIngresosMercaderiaDto> IngresoMercaderia = _GestorIngresoSalidasAlmacen.ObtenerDatosIngresosMercaderia(pCodProveedor, db);
                    return IngresoMercaderia;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>
        /// Método Expuesto InsertUpdateIngresoSalidasAlmacen que sirve para 
        /// realizar el ingreso del detalle del ingreso mercadería o relizar
        /// la salida o baja de mercadería del almacén de central.
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </summary>
        /// <param name="pIngresoSalidasAlmacenDto"></param>
        /// <param name="pIngresoSalidasAlmacenDetalles"></param>
        /// <param name="pStockInsumoSaldoActualDtos"></param>
        /// <returns></returns>
        public string InsertUpdateIngresoSalidasAlmacen(IngresoSalidasAlmacenDto pIngresoSalidasAlmacenDto, List<IngresoSalidasAlmacenDetalleDto> pIngresoSalidasAlmacenDetalles, List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDtos)
        {
            // The counter increment, header, detail lines and stock balances are all written in
            // one transaction, so a failure in any step leaves the document number and balances
            // unchanged.
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            using (var transaction = db.Database.BeginTransaction(IsolationLevel.Serializable))
            {
                try
                {
                    // The counter row is chosen by its Variable text after Trim and ToUpper, so
                    // receipts and exits keep separate number sequences; if no row matches,
                    // numeroDocumento is null and the next line throws, which rolls back and
                    // returns the exception message.
                    NumeroDocumento numeroDocumento = pIngresoSalidasAlmacenDto.Ingreso ? db.NumeroDocumento.Where(n => n.Variable.Trim().ToUpper() == "INGRESO MERCADERIA").FirstOrDefault() : db.NumeroDocumento.Where(n => n.Variable.Trim().ToUpper() == "SALIDA ALMACEN").FirstOrDefault();
                    // The new number is the stored Actual plus one, e.g. Actual 120 gives document
                    // 121, and Actual is advanced to it in the same save.
                    var nuevoNro = numeroDocumento.Actual + 1;
                    numeroDocumento.Actual = nuevoNro;

                    // Header and every detail line share nuevoNro, which is the only link between
                    // them written here.
                    db.IngresoSalidasAlmacen.Add(new IngresoSalidasAlmacen()
                    {
                        CodUsuario = pIngresoSalidasAlmacenDto.CodUsuario,
                        CodSucursal = pIngresoSalidasAlmacenDto.CodSucursal,
                        CodMotivo = pIngresoSalidasAlmacenDto.CodMotivo,
                        NroIngresoSalida = nuevoNro,
                        NumFactura = pIngresoSalidasAlmacenDto.NumFactura,
                        Ingreso = pIngresoSalidasAlmacenDto.Ingreso,
                        Referencia = pIngresoSalidasAlmacenDto.Referencia,
                        Fecha = pIngresoSalidasAlmacenDto.Fecha,
                        CodProveedor = pIngresoSalidasAlmacenDto.CodProveedor,
                    });

                    // Each detail keeps its own CodSucursal, Fecha and Ingreso from the caller;
                    // they are not copied from the header, so the caller must keep them
                    // consistent. An empty detail list still saves a header and consumes a number.
                    foreach (var IngresoSalidasAlmacen in pIngresoSalidasAlmacenDetalles)
                    {
                        db.IngresoSalidasAlmacenDetalle.Add(new IngresoSalidasAlmacenDetalle()
                        {
                            CodInsumo = IngresoSalidasAlmacen.CodInsumo,
                            CodSucursal = IngresoSalidasAlmacen.CodSucursal,
                            NroIngresoSalida = nuevoNro,
                            Fecha = IngresoSalidasAlmacen.Fecha,
                            Cantidad = IngresoSalidasAlmacen.Cantidad,
                            SaldoActual = IngresoSalidasAlmacen.SaldoActual,
                            Ingreso = IngresoSalidasAlmacen.Ingreso
                        });
                    }

                    // Balance updates are queued on the same context before SaveChanges, so they
                    // commit or roll back together with the document.
                    _GestorStockInsumoSaldoActual.ActualizaSaldosInsumos(pStockInsumoSaldoActualDtos, db);
                    // Nothing reaches the database until this single SaveChanges; the gestor call
                    // above must not save on its own for the rollback to cover it.
                    db.SaveChanges();
                    transaction.Commit();
                    // Callers compare against the literal "OK"; any other return value is an
                    // exception message.
                    return "OK";
                }
                catch (System.Exception ex)
                {
                    // Rollback undoes the counter increment too, so a failed save does not skip a
                    // document number.
                    transaction.Rollback();
                    var mensaje = ex.Message;
                    return mensaje;
                }
            }
        }

        /// <summary>
        /// Método Expuesto VerificaExistenciaDiaria que sirve para verificar
        /// si existe una existencia en un dia consultado,  y brinda un true o falso
        /// para mostrar en pantalla y el metodo no pueda guardar, para que no hayan 
        /// conflictos en el ingreso de existencia diario.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        public bool VerificaExistenciaDiaria(System.DateTime pFechaExistencia)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // True means a stock count already exists for that date, which the screen uses
                    // to block saving.
                    bool Bandera = _GestorExistenciaDiaria.VerificaExistenciaDiaria(pFechaExistencia, db);
                    return Bandera;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    // A query failure also returns false, the same as "no count exists", so an
                    // error does not block saving.
                    return false;
                }
            }
        }
       
        
        /// <summary>
        /// Método Expuesto ReporteIngresoSucursalDatos que sirve 
        /// para extraer los datos del reporte
        /// de ingreso de sucursales perteneciente
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        public List<ReporteIngresoSucursalDatosDto> ReporteIngresoSucursalDatos(string pCodSucursal, System.DateTime pFecha1, System.DateTime pFecha2, string pCodMotivo)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Null signals a failed query; an empty list means no movements in the range.
                    List<ReporteIngresoSucursalDatosDto> Lista = _GestorIngresoSalidasAlmacen.ReporteIngresoSucursalDatos(pCodSucursal, pFecha1, pFecha2, pCodMotivo, db);
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto ReporteIngresosCentralDatos que sirve 
        /// para extraer los datos del reporte
        /// de ingreso de almacen central perteneciente
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        public List<ReporteIngresosCentralDatosDto> ReporteIngresosCentralDatos(string pCodSucursal, System.DateTime pFecha1, System.DateTime pFecha2, string pCodMotivo)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ReporteIngresosCentralDatosDto> Lista = _GestorIngresoSalidasAlmacen.ReporteIngresosCentralDatos(pCodSucursal, pFecha1, pFecha2, pCodMotivo, db);
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto SalidaAlmancenReporte que sirve 
        /// para extraer los datos del reporte
        /// de salida almacenes pertenecientes
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        public List<SalidaAlmancenReporteDto> SalidaAlmancenReporte(int pNroIngresoSalida, string pCodSucursal)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returns the lines of a single exit document identified by its number and
                    // branch.
                    List<SalidaAlmancenReporteDto> Lista = _GestorIngresoSalidasAlmacen.SalidaAlmancenReporte(pNroIngresoSalida, pCodSucursal, db);
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto FiltroFechasSalidasAlmacen que sirve 
        /// para extraer los datos del listasdo de salida almacenes pertenecientes
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        public List<FiltroFechasSalidasAlmacenDto> FiltroFechasSalidasAlmacen(System.DateTime pFecha1, System.DateTime pFecha2, string pCodSucursal)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<FiltroFechasSalidasAlmacenDto> Lista = _GestorIngresoSalidasAlmacen.FiltroFechasSalidasAlmacen(pFecha1, pFecha2, pCodSucursal, db);
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto ReporteEgresosSucursalDatos que sirve 
        /// para extraer los datos del reporte
        /// de Egresos de sucursales perteneciente
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFecha1"></param>
        /// <param name="pFecha2"></param>
        /// <param name="pCodMotivo"></param>
        /// <returns></returns>
        public List<ReporteIngresoSucursalDatosDto> ReporteEgresosSucursalDatos(string pCodSucursal, System.DateTime pFecha1, System.DateTime pFecha2, string pCodMotivo)
        {

            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Calls the gestor exits method, so the rows are the branch exits in the same
                    // DTO shape as the entries report.
                    List<ReporteIngresoSucursalDatosDto> Lista = _GestorIngresoSalidasAlmacen.ReporteSalidasSucursalDatos(pCodSucursal, pFecha1, pFecha2, pCodMotivo, db);
                    return Lista;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto ReporteSalidasSucursalDatos que sirve 
        /// para extraer los datos del reporte
        /// de salida de almacen en sucursales pertenecientes
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFecha1"></param>
        /// <param name="pFecha2"></param>
        /// <param name="pCodMotivo"></param>
        /// <returns></returns>
        public DataTable ReporteSalidasSucursalDatos(string pCodSucursal, System.DateTime pFecha1, System.DateTime pFecha2, string pCodMotivo)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Rows are copied column by column into the fixed layout from CrearTabla; the
                    // DTO property feeding each column is set here, not by matching names.
                    List<ReporteIngresoSucursalDatosDto> Lista = _GestorIngresoSalidasAlmacen.ReporteSalidasSucursalDatos(pCodSucursal, pFecha1, pFecha2, pCodMotivo, db);
                    // false selects the branch layout, though CrearTabla builds the same columns
                    // for both values.
                    DataTable dtResul = CrearTabla(false);
                    foreach (var item in Lista)
                    {
                        DataRow row = dtResul.NewRow();
                        row["COD_INSUMO_PADRE"] = item.COD_INSUMO_PADRE;
                        row["FAMILIA"] = item.FAMILIA;
                        row["Codigo SAP"] = item.Articulo;
                        row["Nombre del Artículo"] = item.Factura;
                        row["Unidad"] = item.Unidad;
                        row["Cantidad"] = item.Cantidad;
                        row["Fecha y Hora"] = item.Fecha_Hora_Ingreso;
                        row["Usuario"] = item.Usuario;
                        row["Motivo"] = item.Motivo;
                        row["Sucursal"] = item.Referencia;
                        dtResul.Rows.Add(row);
                    }
                    return dtResul;
                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    // Null on failure; an empty DataTable with the columns means no rows matched.
                    return null;
                }
            }
        }

        /// <summary>
        /// Método Expuesto ReporteSalidasCentralDatos que sirve 
        /// para extraer los datos del reporte
        /// de salida de almacen central pertenecientes
        /// a las configuraciones nunca visadas.
        /// <para>
        /// Marca de Cambio: 06/04/2018 - RQ01-RF01
        /// </para>
        /// </summary>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFecha1"></param>
        /// <param name="pFecha2"></param>
        public DataTable ReporteSalidasCentralDatos(string pCodSucursal, System.DateTime pFecha1, System.DateTime pFecha2, string pCodMotivo)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Uses the central DTO, whose property names differ from the branch DTO, so
                    // the column mapping below is specific to this type.
                    List<ReporteIngresosCentralDatosDto> Lista = _GestorIngresoSalidasAlmacen.ReporteSalidasCentralDatos(pCodSucursal, pFecha1, pFecha2, pCodMotivo, db);
                    // Column names must match CrearTabla exactly; the string indexer throws on an
                    // unknown name, which the catch turns into null.
                    DataTable dtResul = CrearTabla(true);
                    foreach (var item in Lista)
                    {
                        DataRow row = dtResul.NewRow();
                        row["COD_INSUMO_PADRE"] = item.COD_INSUMO_PADRE;
                        row["FAMILIA"] = item.FAMILIA;
                        row["Codigo SAP"] = item.Codigo_SAP;
                        row["Nombre del Artículo"] = item.Articulo;
                        row["Unidad"] = item.Factura;
                        row["Cantidad"] = item.UNIDAD;
                        row["Fecha y Hora"] = item.CANTIDAD;
                        row["Usuario"] = item.FECHA_HORA_INGRESO;
                        row["Motivo"] = item.Usuario;
                        row["Sucursal"] = item.MOTIVO;
                        dtResul.Rows.Add(row);
                    }
                    return dtResul;

                }
                catch (System.Exception ex)
                {
                    var message = ex.Message;
                    return null;
                }
            }
        }
        #endregion



        #region Metodos Privados
        /// <summary>
        /// pCentral does not change the result: both branch and central reports get the same ten
        /// string-typed columns, so the grid layout is identical for both.
        /// </summary>
        private DataTable CrearTabla(bool pCentral)
        {
            DataTable dtResult = new DataTable("dtDatos");
            // Columns are added without a type, so each holds strings and assigned values are
            // stored in string form.
            dtResult.Columns.Add("COD_INSUMO_PADRE");
            dtResult.Columns.Add("FAMILIA");
            dtResult.Columns.Add("Codigo SAP");
            dtResult.Columns.Add("Nombre del Artículo");
            dtResult.Columns.Add("Unidad");
            dtResult.Columns.Add("Cantidad");
            dtResult.Columns.Add("Fecha y Hora");
            dtResult.Columns.Add("Usuario");
            dtResult.Columns.Add("Motivo");
            dtResult.Columns.Add("Sucursal");
            return dtResult;
        }
        #endregion
    }
}
