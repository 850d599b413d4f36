/*
 * Reads and rewrites the sales-menu table through an Entity Framework context that each method
 * opens and disposes on its own, using the connection string read once in the constructor. Reads
 * go to the IGestorMenusVenta business object and turn any exception into a null result. Saving
 * replaces the whole table inside one transaction and reports "OK" on success or the exception
 * message on failure. No database state is shared between calls.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Dapper;


namespace Soltenix.Gestor.Managers
{
    public class MenusVentaManager
    {
        /// <summary>
        /// Business object that runs the queries; each read hands it the context opened by the
        /// calling method.
        /// </summary>
        IGestorMenusVenta _GestorMenusVenta;
        private string _CadenaConexion;

        public MenusVentaManager()
        {
            this._GestorMenusVenta = new Negocio.GestorMenusVenta();
            // Read once here and reused to open a fresh context in every method.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Returns null, not an empty list, when the query throws, so callers cannot tell a failure
        /// from a table with no rows by count alone.
        /// </summary>
        public List<MenusVentaLista> ObtenerMenusVenta()
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorMenusVenta.ObtenerListaMenusVenta(vModelEVNETEC);
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Replaces all menu rows with the given list: old rows are deleted and new ones added in
        /// one transaction, so on any failure the table keeps its previous contents.
        /// </summary>
        public string InseratModificaMenus(List<MenusVentas> pListaMenuVenta)
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction dbTran = vModelEVNETEC.Database.BeginTransaction())
                {
                    try
                    {
                        //Limpiar la tabla para insertar de nuevo
                        string vSentencia = " delete  FROM [SOLTENIX].[MenusVentas] ";
                        // ToList forces the delete to run now, inside the transaction, before the
                        // inserts are queued on the context.
                        List<MenusVentaLista> _Datos = vModelEVNETEC.Database.SqlQuery<MenusVentaLista>(vSentencia).ToList();

                        foreach (var vMenus in pListaMenuVenta)
                        {
                            // Titulo, Articulo and Articulo2 are upper-cased with no null check,
                            // so a null in any of them throws, rolls back the delete and returns
                            // the exception message; empty product codes are stored as null
                            // instead.
                            vModelEVNETEC.MenusVentas.Add(new MenusVentas()
                            {
                                CodMenusPadre = vMenus.CodMenusPadre,
                                CodMenus = vMenus.CodMenus,
                                Titulo = vMenus.Titulo.ToUpper(),
                                CodProducto = string.IsNullOrEmpty(vMenus.CodProducto) ? null :  vMenus.CodProducto.ToUpper(),
                                CodProducto2 = string.IsNullOrEmpty(vMenus.CodProducto2) ? null : vMenus.CodProducto2.ToUpper(),
                                Activo = vMenus.Activo,
                                Combo = vMenus.Combo,
                                Extras = vMenus.Extras,
                                Presas = vMenus.Presas,
                                Soda = vMenus.Soda,
                                Articulo = vMenus.Articulo.ToUpper(),
                                Articulo2 = vMenus.Articulo2.ToUpper(),
                                Grafico = vMenus.Grafico,
                                Numero = vMenus.Numero,
                                CantExtra = vMenus.CantExtra
                            });
                        }

                        vModelEVNETEC.SaveChanges();
                        dbTran.Commit();

                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        // Undoes the delete too, so a failed save does not leave the table empty.
                        dbTran.Rollback();
                        string vMensaje = ex.Message;
                        return vMensaje;
                    }
                }
            }
        }

        public MenusVentaLista ObtenerDatosMenusVentaPorCodigoProducto(string pCodProducto)
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // A null result can come either from the gestor finding no match or from an
                    // exception caught below.
                    MenusVentaLista vDatos = _GestorMenusVenta.ObtenerDatosMenusVentaPorCodigoProducto(pCodProducto, vModelEVNETEC);
                    return vDatos;
                }
                catch (Exception ex)
                {
                    string vMsj = ex.Message;
                    return null;
                }
            }
        }



    }
}
