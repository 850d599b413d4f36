/*
 * Serves the regions screens and one branch lookup. Each method opens its own EVNETECEntities
 * context from the connection string read in the constructor. Region listing, filtering and the
 * next-code query go through the region gestor. The branch lookup filters the sucursal gestor's
 * result by code, and the insert-or-update writes the Regiones set directly in a transaction.
 * Error handling differs by method: the list returns null, filtering and the branch lookup
 * rethrow, the next-code query lets exceptions escape, and the save returns the exception text
 * instead of "OK".
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Comun.Utils;
using System.Data.Entity;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class RegionesManager
    {
        private IGestorRegion _GestorRegion;
        private IGestorSucursal _GestorSucursal;
        private readonly string _CadenaConexion;

        public RegionesManager()
        {
            _GestorRegion = new GestorRegion();
            _GestorSucursal = new GestorSucursal();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>Obtiene información de Regiones para construir arbol </summary>
        public List<RegionesLista> ObtenerListaRegiones<RegionesLista>()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tListaRegiones = _GestorRegion.ObtenerListaRegiones<RegionesLista>(contexto);

                    return tListaRegiones;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }


            }
        }

        /// <summary>Obtiene Información de Regiones para filtrarlos </summary>
        public List<RegionesDto> FiltrarRegiones<RegionesDto>(string pDescripcion, bool pListado)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tListaRegiones = _GestorRegion.FiltrarRegiones<RegionesDto>(pDescripcion, pListado, contexto);

                    return tListaRegiones;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers must handle filtering errors themselves.
                    throw;
                }
            }
        }

        /// <summary>Obtiene el  siguiente codigo de las regiones </summary>
        public int ObtieneCodigoRegiones()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                // No padding or string formatting is applied: the gestor's value plus one is
                // returned as an int, so 7 gives 8.
                int nCodigo = _GestorRegion.ObtieneCodigoRegiones(contexto);

                return (++nCodigo);
            }
        }

        public string InsertUpdateRegiones(string pCodigo, string pDescripcion, bool pActivo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Region ids are bytes: "12" parses to 12, while a non-numeric code throws
                        // FormatException and a value outside 0 to 255, such as "300", throws
                        // OverflowException. Both are caught, rolled back and returned as the
                        // message.
                        byte codigo = byte.Parse(pCodigo);
                        // SingleOrDefault also throws if two regions share the id, which ends in
                        // the same rollback path.
                        var registro = contexto.Regiones.Where(pv => pv.IdRegion == codigo).SingleOrDefault();
                        if (registro == null)
                        {
                            contexto.Regiones.Add(
                                new Regiones
                                {
                                    IdRegion = codigo,
                                    NombreRegion = pDescripcion,
                                    Activo = pActivo
                                }
                            );
                        }

                        else
                        {
                            registro.IdRegion = codigo;
                            registro.NombreRegion = pDescripcion;
                            registro.Activo = pActivo;
                        }

                        contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var mensaje = ex.Message;
                        transaccion.Rollback();
                        transaccion.Dispose();
                        return mensaje;
                    }
                }
            }
        }

        public SucursalDto ObtieneSucursal(string pCodSucursal)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The code match is applied to whatever the gestor returns, and FirstOrDefault
                    // keeps only the first branch if several share the code.
                    var vSucursal = _GestorSucursal
                        .ObtieneSucursales(contexto)
                        .Where(s => s.CodSucursal == pCodSucursal)
                        .FirstOrDefault();

                    // Null means that no branch has this code; a failed lookup is rethrown.
                    return vSucursal;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    throw;
                }

            }
        }
    }
}
