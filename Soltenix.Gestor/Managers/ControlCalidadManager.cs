/*
 * Builds grid-ready DataTables for the quality-control screens and saves a quality-control record.
 * Product, input and staff lists come from callers as in-memory DTO lists; the product and input
 * lists are joined with the unit table to add unit descriptions. Every method opens its own
 * context from the stored connection string and disposes it on return. The save runs inside one
 * database transaction, and all methods return null when anything throws.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

namespace Soltenix.Gestor.Managers
{
    public class ControlCalidadManager
    {
        /// <summary>
        /// Concrete gestor implementations are created in the constructor, so every instance shares
        /// neither gestors nor contexts with other instances.
        /// </summary>
        private IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        private IGestorNumeroDocumento _GestorNumeroDocumento;
        private IGestorControlCalidad _GestorControlCalidad;
        private string _CadenaConexion;
        public ControlCalidadManager()
        {
            _GestorNumeroDocumento = new GestorNumeroDocumento();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _GestorControlCalidad = new GestorControlCalidad();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// Returns null on any exception, including a null pArticulo or a list item with a null
        /// Articulo.
        /// </summary>
        public DataTable ObtenerPruductosConReceta(List<StockProductoDto> pStockPruductosConRecetaDtos, string pArticulo)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    // The outer source is an in-memory list, so this join runs in memory over the
                    // enumerated Unidades set. Items whose CodUnidad has no unit row are dropped.
                    // Contains is case-sensitive, so the uppercased term only matches upper-case
                    // article text. The two ten-space strings give the DataTable editable text
                    // columns for quantity and input code.
                    var pruductosConReceta = (from s in pStockPruductosConRecetaDtos
                                              join u in ctx.Unidades on s.CodUnidad equals u.CodUnidad
                                              where s.Articulo.Contains(pArticulo.ToUpper()) && s.Activo == true
                                              select new { s, u }).Select(a => new { CodSAP = a.s.CodSap, Articulo = a.s.Articulo, Unidad = a.u.DescripcionUnidad, cantidad = "          ", codInsumoArticulo = "          " }).ToList();

                    DataTable dtArticulos = UtilFunciones.ConvertirListaDataTable(pruductosConReceta);
                    return dtArticulos;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Produces the same columns as the product lookup, but without any text or active filter.
        /// </summary>
        public DataTable ObetenerInsumosEnReceta(List<StockInsumoDto> pStockInsumosEnRecetaDto, string pCodSucursal)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    // Inner join: an input whose unit code is not in Unidades does not appear in
                    // the table.
                    var insumoEnRecetaDto = (from s in pStockInsumosEnRecetaDto
                                             join u in ctx.Unidades on s.CodUnidad equals u.CodUnidad
                                             select new { CodSAP = s.CodSap, Articulo = s.Articulo, Unidad = u.DescripcionUnidad, cantidad = "          ", codInsumoArticulo = "          " }).ToList();

                    DataTable dtInsumoEnRecetaDto = UtilFunciones.ConvertirListaDataTable(insumoEnRecetaDto);
                    return dtInsumoEnRecetaDto;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Differs from the input lookup only in filling codInsumoArticulo with each input's
        /// CodInsumo instead of blanks.
        /// </summary>
        public DataTable ObtenerStockInsumosEnReceta(List<StockInsumoDto> pStockInsumoDtos, string pCodSucursal)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var pListaArticulosDto = (from s in pStockInsumoDtos
                                              join u in ctx.Unidades on s.CodUnidad equals u.CodUnidad
                                              select new { CodSAP = s.CodSap, Articulo = s.Articulo, Unidad = u.DescripcionUnidad, cantidad = "          ", codInsumoArticulo = s.CodInsumo }).ToList();

                    DataTable dtListaArticulosDto = UtilFunciones.ConvertirListaDataTable(pListaArticulosDto);
                    return dtListaArticulosDto;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }
        public DataTable ObtenerPersonalParaControlCalidad(List<PersonalDto> pPersonalDtos, string pTexto)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    // Filters and projects the caller's list only. For CodUsuario "07" and
                    // NombreCompleto "OPERARIO", CodUsuarioyDescripcio becomes "07 - OPERARIO". A
                    // lowercase search is uppercased before matching.
                    var pListaPersonalDto = pPersonalDtos.Where(s => s.NombreCompleto.Contains(pTexto.ToUpper()))
                            .Select(s => new { s.CodUsuario, CodUsuarioyDescripcio = s.CodUsuario + " - " + s.NombreCompleto, s.NombreCompleto }).ToList();

                    DataTable dtListaPersonalDto = UtilFunciones.ConvertirListaDataTable(pListaPersonalDto);
                    return dtListaPersonalDto;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Hands the open context to the gestor, which builds the report table. The context is
        /// disposed when this method returns.
        /// </summary>
        public DataTable ReporteControlDeCalidad(string pCodUsuario, DateTime pFechaInicio, DateTime pFechaFin)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    DataTable dtControlCalidad = _GestorControlCalidad.ReporteControlDeCalidad(pCodUsuario, pFechaInicio, pFechaFin, ctx);
                    return dtControlCalidad;
                }
                catch (Exception ex)
                {
                    string ERROR = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Saves a header, its details and its material usage rows, and adjusts input balances as
        /// one unit. On success it returns the header with its new IdControlCalidad. On failure it
        /// returns null.
        /// </summary>
        public ControlCalidad InsertUpdateControlCalidad(ControlCalidad pControlCalidad, List<ControlCalidadDetalle> pControlCalidadDetalle, List<MaterialUsoProduccion> pMaterialUsoProduccionDtos, List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDtos)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                using (var tran = ctx.Database.BeginTransaction())
                {
                    try
                    {
                        // The next document number is drawn inside the transaction. Anything the
                        // gestor writes through this context is rolled back with the rest on
                        // failure.
                        NumeroDocumento numeroDocumento = _GestorNumeroDocumento.ObtenerNumeroDocumentoActualMasUno("NUM_CONTROL_CALIDAD", ctx);
                        pControlCalidad.IdControlCalidad = numeroDocumento.Actual;
                        // Each detail's key is set before AddRange, so every detail points to the
                        // new header.
                        foreach (var itemC in pControlCalidadDetalle)
                        {
                            itemC.IdControlCalidad = numeroDocumento.Actual;
                        }
                        // Each material usage row gets the same number in two fields, linking it
                        // to this control.
                        foreach (var itemM in pMaterialUsoProduccionDtos)
                        {
                            itemM.Jornalizacion = numeroDocumento.Actual;
                            itemM.IdFactur = numeroDocumento.Actual;
                        }
                        ctx.ControlCalidad.Add(pControlCalidad);
                        ctx.ControlCalidadDetalle.AddRange(pControlCalidadDetalle);
                        ctx.MaterialUsoProduccion.AddRange(pMaterialUsoProduccionDtos);
                        // The same context is passed, so balance changes take part in this
                        // transaction and this SaveChanges.
                        _GestorStockInsumoSaldoActual.ActualizaSaldosInsumos(pStockInsumoSaldoActualDtos, ctx);
                        ctx.SaveChanges();
                        // Commit happens only after SaveChanges succeeds. If SaveChanges throws,
                        // the catch block rolls back everything.
                        tran.Commit();
                        return pControlCalidad;
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        string error = ex.Message;
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// Delegates the list for the given date and branch to the gestor using this method's own
        /// context.
        /// </summary>
        public DataTable ControlCalidadList(DateTime pFecha, string pCodSucursal)
        {
            using (var ctx = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    System.Data.DataTable dtControlCalidad = _GestorControlCalidad.ControlCalidadList(pFecha, pCodSucursal, ctx);
                    return dtControlCalidad;
                }
                catch (Exception ex)
                {
                    string ERROR = ex.Message;
                    return null;
                }
            }
        }
    }
}
