/*
 * Serves the proveedores tree and edit form. It lists and filters suppliers through the proveedor
 * gestor, proposes the next supplier code, and inserts or updates a supplier row inside a
 * transaction. Every method opens and disposes its own EVNETECEntities context built from the
 * connection string read in the constructor. Failures are not thrown to callers: the reads return
 * null, the code generator returns "0000", and the save returns the exception text instead of
 * "OK".
 */
using System;
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Negocio.Arboles;
using System.Linq;
using Soltenix.Comun.Utils;
using System.Data.Entity;

namespace Soltenix.Gestor.Managers
{
    public class ProveedoresManager
    {
        private IGestorProveedor _GestorProveedores;
        private string _CadenaConexion;

        public ProveedoresManager()
        {
            _GestorProveedores = new GestorProveedores();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>OBTIENE INFORMACION DE PROVEEDORES PARA LLENAR ARBOL</summary>
        public List<Soltenix.Poco.Modelos.ProveedoresLista> ObtenerListaProveedores()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tlistaProveedores = _GestorProveedores.ObtenerListaProveedores<Soltenix.Poco.Modelos.ProveedoresLista>(contexto);

                    return tlistaProveedores;
                }
                catch (Exception ex)
                {
                    // Any exception becomes null here, so a null list means the query failed.
                    string cMensaje = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>OBTIENE INFORMACION PARA FILTRAR PROVEEDORES</summary>
        public List<Soltenix.Poco.Modelos.Arboles.ProveedoresDto> FiltrarProveedores(string pDescripcion, bool pListado)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tlistaProveedores = _GestorProveedores.FiltrarProveedores<Soltenix.Poco.Modelos.Arboles.ProveedoresDto>(pDescripcion, pListado, contexto);

                    return tlistaProveedores;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }


            }
        }

        /// <summary>Obtiene el código de los proveedores </summary>
        public string ObtieneCodigoProveedor()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The comparisons run before the increment, so the next code is zero-padded to
                    // four digits: 0 gives "0001", 8 gives "0009", 9 gives "0010", 98 gives
                    // "0099", 99 gives "0100", 998 gives "0999", 999 gives "1000". From 9999 on,
                    // the result has five or more digits.
                    int nCodigo = Convert.ToInt32(_GestorProveedores.ObtieneCodigoProveedor(contexto));
                    if (nCodigo < 9)
                        return "000" + (++nCodigo).ToString();
                    if (nCodigo < 99)
                        return "00" + (++nCodigo).ToString();
                    if (nCodigo < 999)
                        return "0" + (++nCodigo).ToString();

                    return (++nCodigo).ToString();
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    // Any failure, including a value that cannot be converted to int, yields the
                    // fixed string "0000".
                    return "0000";
                }
            }
        }

        /// <summary>Realiza Insercion o actualizacion de un Proveedor</summary>
        public string InsertUpdateProveedor(Soltenix.Poco.Modelos.Arboles.ProveedoresDto proveedoresDto)
        {
            using (var contexto = new EVNETECEntities( _CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws if two suppliers share the code; the catch turns
                        // that into a rolled-back save and returns the message.
                        var registro = contexto.Proveedores.Where(pv => pv.CodProveedor == proveedoresDto.CodProveedor).SingleOrDefault();
                        if (registro == null)
                        {
                            contexto.Proveedores.Add(
                                new Proveedores
                                {
                                    CodProveedor = proveedoresDto.CodProveedor,
                                    NombreProveedor = proveedoresDto.NombreProveedor,
                                    Direccion = proveedoresDto.Direccion,
                                    Observaciones = proveedoresDto.Observaciones,
                                    CodSap = proveedoresDto.CodSap,
                                    Telefono = proveedoresDto.Telefono,
                                    Activo = proveedoresDto.Activo,
                                    Produccion = proveedoresDto.Produccion
                                }
                            );
                        }

                        else
                        {
                            // All eight columns are overwritten from the DTO, so any field left
                            // null or default in it is stored that way too.
                            registro.CodProveedor = proveedoresDto.CodProveedor;
                            registro.NombreProveedor = proveedoresDto.NombreProveedor;
                            registro.Direccion = proveedoresDto.Direccion;
                            registro.Observaciones = proveedoresDto.Observaciones;
                            registro.CodSap = proveedoresDto.CodSap;
                            registro.Telefono = proveedoresDto.Telefono;
                            registro.Activo = proveedoresDto.Activo;
                            registro.Produccion = proveedoresDto.Produccion;
                        }

                        // The caller checks for the exact string "OK"; anything else is the
                        // exception message from the catch below.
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
    }
}
