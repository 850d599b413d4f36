/*
 * Gives access to hamburger data. Each method opens its own EVNETECEntities context, built from
 * the connection string read once in the constructor, and disposes it when the call ends. Reads go
 * to an IGestorHamburguesas instance or run as direct SQL, and most of them turn any exception
 * into a null result. The insert-or-update path writes the hamburger row and its product link
 * inside one transaction. It returns "OK" on success or the exception message on failure.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Inventarios;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Managers.Arboles
{
    public class HamburguesasManager
    {
        /// <summary>
        /// Handles the list, filter, code and product queries; each call receives the context
        /// opened by the calling method.
        /// </summary>
        IGestorHamburguesas _Gestor;
        string _CadenaConexion;

        public HamburguesasManager()
        {
            _Gestor = new GestorHamburguesas();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Metodo que obtiene la lista de hamburguesas.
        /// </summary>
        /// <returns></returns>
        public List<HamburguesasDto> ObtenerListaHamburguesasArbol<HamburguesasDto>()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var datos = _Gestor.ObtenerListaHamburguesasArbol<HamburguesasDto>(contexto);
                    return datos;
                }
                catch (Exception ex)
                {
                    // The message is captured but not returned, so callers only see null and must
                    // check for it.
                    var error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Metodo para filtar las hamburguesas
        /// </summary>
        /// <param name="pDescripcion"></param>
        /// <param name="pListado"></param>
        /// <returns></returns>
        public List<HamburguesasDto> FiltrarHamburguesas<HamburguesasDto>(string pDescripcion, bool pListado)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<HamburguesasDto> datos = _Gestor.FiltrarHamburguesasListado<HamburguesasDto>(pDescripcion, pListado, contexto);
                    return datos;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        public string ObtieneCodigoHamburguesa()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                // Reads the current code through the gestor. This call has no catch, so any
                // failure propagates to the caller.
                Int32 vCodigo = Convert.ToInt32(_Gestor.ObtieneCodigoHamburguesa(contexto));
                // Values below 9 get a leading zero so the next code has two digits: 4 yields "05"
                // and 8 yields "09". 9 takes the else branch and yields "10".
                if (vCodigo < 9)
                {
                    return "0" + (vCodigo + 1).ToString();
                }
                else
                {
                    return (vCodigo + 1).ToString();
                }
            }
        }

        public string InsertUpdateHamburguesas(int pCodigo, string pDescripcion, string pCodProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The hamburger row and its product link must be saved together, so both writes
                // share this transaction.
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault returns null when no row has this code, which selects
                        // the insert branch. It throws if several rows match, which ends in the
                        // catch.
                        Hamburguesas vHamburguesa = contexto.Hamburguesas.Where(pv => pv.CodHamburguesa == pCodigo).SingleOrDefault();
                        if (vHamburguesa == null)
                        {
                            contexto.Hamburguesas.Add(new Hamburguesas
                            {
                                CodHamburguesa = pCodigo,
                                Descripcion = pDescripcion
                            });
                            // A new hamburger gets exactly one product link, added in the same
                            // SaveChanges as the hamburger itself.
                            contexto.ProductosHamburguesa.Add(new ProductosHamburguesa
                            {
                                CodHamburguesa = pCodigo,
                                CodProducto = pCodProducto
                            });
                        }
                        else
                        {
                            // Reassigns the same code the row was found by; only the description
                            // actually changes.
                            vHamburguesa.CodHamburguesa = pCodigo;
                            vHamburguesa.Descripcion = pDescripcion;

                            // The update expects exactly one product link for this code and
                            // changes that tracked entity in place.
                            var productos = contexto.ProductosHamburguesa.Where(pv => pv.CodHamburguesa == pCodigo).SingleOrDefault();

                            productos.CodProducto = pCodProducto;
                        }

                        // Commit comes after SaveChanges, so an exception in either step leaves
                        // neither table changed.
                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message;
                        // Discards any partial work, and the exception message is returned in
                        // place of "OK".
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return error;
                    }
                }
            }
        }


        /// <summary>
        /// Metodo para obtener los productos
        /// </summary>
        /// <param name="pCodHamburguesa"></param>
        /// <returns></returns>
        public DataTable ObtenerProductosPorHamburguesa(int pCodHamburguesa)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returns the gestor's DataTable unchanged, or null if the call throws.
                    DataTable datos = _Gestor.ObtenerProductosPorHamburguesa(pCodHamburguesa, contexto);
                    return datos;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Metodo para obtener los productos para agregar a la lista
        /// </summary>
        /// <returns></returns>
        public List<StockProductoDto> ObtenerListaProductosComboHamburguesa()
        {
            List<StockProductoDto> vLista = new List<StockProductoDto>();
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string sql = string.Empty;
                    // Selects active products whose code is exactly six characters long, excluding
                    // Refrigerio and Extra items, sorted by Articulo for the combo.
                    sql = "SELECT * FROM SOLTENIX.StockProducto WHERE len(CodProducto) = 6 and Activo = 1 and Refrigerio = 0 and Extra = 0 order by Articulo";
                    vLista = contexto.Database.SqlQuery<StockProductoDto>(sql).ToList();
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
            // When the query matches no rows the result is an empty list; null is returned only on
            // an exception.
            return vLista;
        }
    }
}
