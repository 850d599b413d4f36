/*
 * Maintains discount types and the branches each discount applies to, and reads branches,
 * per-branch discounts and a discount report. Each public method opens its own context from the
 * connection string read at construction. It then either hands that context to a discount or
 * branch gestor or edits the Descuentos and DescuentosSucursales sets directly. Reads turn
 * exceptions into null or an empty string; the save returns "OK", or the exception text after a
 * rollback.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class DescuentosManager
    {
        private IGestorDescuento _GestorDescuento;
        private IGestorSucursal _GestorSucursal;
        private string _CadenaConexion;

        public DescuentosManager()
        {
            _GestorDescuento = new GestorDescuento();
            _GestorSucursal = new GestorSucursal();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Passes the search text and the boolean search mode unchanged to the gestor, which
        /// decides how they filter.
        /// </summary>
        public List<DescuentoDto> FiltrarDescuento(string pDatosBusqueda, bool pTipoBusqueda)
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorDescuento.FiltrarDescuento<DescuentoDto>(pDatosBusqueda, pTipoBusqueda, dp);
            }
        }
        /// <summary>
        /// Builds the next code by adding one to the current code from the gestor, with a leading
        /// zero below 10: 4 gives "05", 8 gives "09", 9 gives "10" and 12 gives "13". A null
        /// becomes 0 and so "01". A value Convert.ToInt32 cannot parse throws out of this method,
        /// since it has no catch.
        /// </summary>
        public string ObtenerCodigoDescuento()
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                int result = Convert.ToInt32(_GestorDescuento.ObtieneCodigoDescuento(dp));
                if(result < 9)
                {
                    return "0"+(result + 1);
                }
                else
                {
                    return (result + 1).ToString();
                }
            }
        }
        /// <summary>
        /// Upserts the discount by code, then replaces its whole branch list in the same
        /// transaction. The existing DescuentosSucursales rows for pCodigo are removed and one row
        /// per DTO is added. Returns "OK", or the exception message after a rollback.
        /// </summary>
        public string InsertUpdateTipoDescuento(string pCodigo, string pDescripcion, int pPorcentaje,bool pTipo, List<DescuentosSucursalesDto> pDescuentosSucursalesDto)
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction pContextoTransa = dp.Database.BeginTransaction())
                {
                    try
                    {
                        
                        // SingleOrDefault throws if more than one discount shares the code, and
                        // control then goes to the rollback.
                        Soltenix.Poco.Entity_Manager.Descuentos descuento = dp.Descuentos.Where(pv => pv.CodDescuento == pCodigo).SingleOrDefault();
                        if (descuento == null)
                        {
                           dp.Descuentos.Add(new Soltenix.Poco.Entity_Manager.Descuentos
                            {
                                CodDescuento = pCodigo,
                                Descripcion = pDescripcion,
                                Tipo = pTipo,
                                Porcentaje = pPorcentaje
                            });
                        }
                        else
                        {
                            descuento.Tipo = pTipo;
                            descuento.Descripcion = pDescripcion;
                            descuento.Porcentaje = pPorcentaje;
                        }
                        List<DescuentosSucursales> descuentosSucursales = dp.DescuentosSucursales.Where(d => d.CodDescuento == pCodigo).ToList();
                        // Both branches add the same new rows; the else branch first queues
                        // removal of the old ones. The single SaveChanges below applies the
                        // removals and the additions together.
                        if (descuentosSucursales == null || descuentosSucursales.Count == 0)
                        {
                            List<DescuentosSucursales> descuentosSucursal = new List<DescuentosSucursales>();
                            foreach (var descuentoSucursal in pDescuentosSucursalesDto)
                            {
                                // Each new row takes CodDescuento from its DTO, not from pCodigo,
                                // so the DTOs must carry this discount's code for the rows to
                                // belong to it.
                                descuentosSucursal.Add(new DescuentosSucursales
                                {
                                    CodDescuento = descuentoSucursal.CodDescuento,
                                    CodSucursal = descuentoSucursal.CodSucursal,
                                    Activo = descuentoSucursal.Activo
                                });
                            }
                            dp.DescuentosSucursales.AddRange(descuentosSucursal);
                        }
                        else
                        {
                            dp.DescuentosSucursales.RemoveRange(descuentosSucursales);
                            List<DescuentosSucursales> descuentosSucursal = new List<DescuentosSucursales>();
                            foreach (var descuentoSucursal in pDescuentosSucursalesDto)
                            {
                                DescuentosSucursales ds = new DescuentosSucursales
                                {
                                    Activo = descuentoSucursal.Activo,
                                    CodDescuento = descuentoSucursal.CodDescuento,
                                    CodSucursal = descuentoSucursal.CodSucursal
                                };
                                descuentosSucursal.Add(ds);
                            }
                            dp.DescuentosSucursales.AddRange(descuentosSucursal);
                        }                       
                        dp.SaveChanges();
                        pContextoTransa.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var mensaje = ex.Message;
                        pContextoTransa.Rollback();
                        pContextoTransa.Dispose();
                        return mensaje;
                    }
                }
            }
        }
        /// <summary>
        /// Returns active branches other than code "00", comparing after trimming padding; null on
        /// any exception.
        /// </summary>
        public List<SucursalDto> ObtieneSucursales()
        {
            try
            {
                using (var db = new EVNETECEntities(_CadenaConexion))
                {
                    var lista = _GestorSucursal.ObtieneSucursales(db).Where(s => s.Activo == true && s.CodSucursal.Trim() != "00").ToList();
                    return lista;
                }
            }
            catch (Exception ex)
            {
                var mensaje = ex.Message;
                return null;
            }
        }
        public SucursalDto ObtieneSucursal(string pCodSucursal)
        {
            try
            {
                using (var db = new EVNETECEntities(_CadenaConexion))
                {
                    // Only the stored code is trimmed, so pCodSucursal must be passed without
                    // padding. A null result means either no match or a failure.
                    var lista = _GestorSucursal.ObtieneSucursales(db).Where(s => s.CodSucursal.Trim() == pCodSucursal).FirstOrDefault();
                    return lista;
                }
            }
            catch (Exception ex)
            {
                var mensaje = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Returns the gestor's rows for the discount code as a list, or null on failure.
        /// </summary>
        public List<DescuentosSucursalesDto> ObtenerSucursalesConDescuento(string pCodigo)
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorDescuento.ObtenerSucursalesConDescuento(pCodigo, dp).ToList();
                    return lista;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Returns the gestor's DataTable, or null on failure.
        /// </summary>
        public DataTable ObtenerDescuentosSucursal(string pCodSucursal)
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorDescuento.ObtenerDescuentosSucursal(pCodSucursal, dp);
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Looks up the discount code for a percentage. An exception leaves the empty initial value
        /// as the result.
        /// </summary>
        public string obtieneCodigoDescuentoPorValorPorcentaje(int pPorcentaje)
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                string result="";
                try
                {
                    result = _GestorDescuento.obtieneCodigoDescuentoPorValorPorcentaje(pPorcentaje, dp);
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                }
                return result;
            }
        }
        /// <summary>
        /// Returns the gestor's report rows for the date range, or null on failure.
        /// </summary>
        public List<ReporteDescuentosDto> ReporteDescuentos(DateTime PFechaDesde, DateTime pFechaHasta)
        {
            using (var dp = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorDescuento.ReporteDescuentos(PFechaDesde, pFechaHasta, dp);
                    return lista;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
    }
}
