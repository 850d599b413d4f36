/*
 * Maintains the catalogues of available presas, sodas and adiciones, and the number of sodas per
 * product. Each method opens its own EVNETECEntities context from the connection string read once
 * in the constructor. Reads go through the presas-sodas gestor and return null when anything
 * throws. The two save methods upsert rows directly: for every incoming item they look up an
 * existing row by its code, then add a new entity or overwrite the fields of the found one. They
 * then call SaveChanges once and commit, so a batch is stored whole or rolled back whole, reported
 * as "OK" or the exception text.
 */
using Soltenix.Gestor.Interfaces.Configuracion;
using Soltenix.Gestor.Negocio.Configuracion;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Data;
using Soltenix.Comun.Utils;
using System.Data.Entity;

namespace Soltenix.Gestor.Managers
{
    public class PresasSodasDisponiblesManager
    {
        private string _CadenaConexion;
        /// <summary>
        /// Created in the constructor and shared by every read method, which passes it the context
        /// opened for that call.
        /// </summary>
        private IGestorPresasSodasDisponibles _GestorPresasSodasDisponibles;

        public PresasSodasDisponiblesManager()
        {
            _GestorPresasSodasDisponibles = new GestorPresasSodasDisponibles();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>OBTIENE LAS PRESAS DISPONIBLES</summary>
        public List<PresasDisponiblesDto> ObtenerPresasDsiponibles()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tLsitaPresasSodasDisponibles = _GestorPresasSodasDisponibles.ObtenerPresasDsiponibles(contexto);

                    return tLsitaPresasSodasDisponibles;
                }
                catch (Exception ex)
                {
                    // Any exception is swallowed and null is returned, so callers must treat null
                    // as a failed query rather than as an empty catalogue; the other read methods
                    // follow the same rule.
                    string cMensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>OBTIENE LAS SODAS DISPONIBLES</summary>
        public List<SodasDisponiblesDto> ObtenerSodasDsiponibles()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tLsitaPresasSodasDisponibles = _GestorPresasSodasDisponibles.ObtenerSodasDsiponibles(contexto);

                    return tLsitaPresasSodasDisponibles;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>OBTIENE PRODUCTOS CON NUMERO DE SODAS DISPONIBLES</summary>
        public List<ProductosNroSodasDto> ObtieneProductosNroSodas()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tLsitaProductosNroSodas = _GestorPresasSodasDisponibles.ObtieneProductosNroSodas(contexto);

                    return tLsitaProductosNroSodas;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>OBTIENE PRODUCTOS DE STOCK SIN ASIGNACION DE SODAS DISPONIBLES</summary>
        public List<StockLista> ObtenerProductosSinAsignacionNroSodas()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tLsitaProductosSinAsignacion = _GestorPresasSodasDisponibles.ObtenerProductosSinAsignacionNroSodas(contexto);

                    return tLsitaProductosSinAsignacion;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>INSERTA O ACTUALIZA LAS PRESAS, SODAS Y ADICIONES DISPONIBLES</summary>
        public string InsertaUpdatePresasSodasDisponibles(List<PresasDisponiblesDto> pPresasDisponiblesDtos,List<SodasDisponiblesDto> pSodasDisponiblesDtos,List<AdicionDisponiblesDto> pAdicionDisponiblesDtos)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                // One transaction covers all three lists, so presas, sodas and adiciones are
                // stored together or not at all.
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Each list must be non-null. A null list throws inside the try, which
                        // rolls back everything and returns the NullReferenceException message. An
                        // empty list simply adds nothing.
                        foreach (var item in pPresasDisponiblesDtos)
                        {
                            // One query per item, so a list of n items costs n lookups.
                            // FirstOrDefault takes the first match if several rows share a code.
                            // The query reads the database, not entities added earlier in this
                            // loop, so the same new code twice in one list is added twice and the
                            // outcome is left to SaveChanges.
                            var registro = contexto.PresasDisponibles.Where(p => p.CodPresas == item.CodPresas).FirstOrDefault();
                            
                            if (registro == null)
                            {
                                contexto.PresasDisponibles.Add(
                                    new PresasDisponibles
                                    {
                                        CodPresas = item.CodPresas,
                                        Nombre = item.Nombre,
                                        Activo = item.Activo
                                    }
                                );
                            }

                            else
                            {
                                // Reassigning the code changes nothing because the row was matched
                                // on it; the name and the active flag are what change.
                                registro.CodPresas = item.CodPresas;
                                registro.Nombre = item.Nombre;
                                registro.Activo = item.Activo;
                            }
                        }

                        foreach (var item in pSodasDisponiblesDtos)
                        {
                            var registro = contexto.SodasDisponibles.Where(p => p.Codigo == item.Codigo).FirstOrDefault();

                            if (registro == null)
                            {
                                contexto.SodasDisponibles.Add(
                                    new SodasDisponibles
                                    {
                                        Codigo = item.Codigo,
                                        Nombre = item.Nombre,
                                        Activo = item.Activo
                                    }
                                );
                            }

                            else
                            {
                                registro.Codigo = item.Codigo;
                                registro.Nombre = item.Nombre;
                                registro.Activo = item.Activo;
                            }
                        }
                        // Adiciones follow the same lookup-by-code, add-or-overwrite rule as
                        // presas and sodas, including the handling of duplicate codes.
                        foreach (var item in pAdicionDisponiblesDtos)
                        {
                            var registro = contexto.AdicionDisponibles.Where(p => p.CodAdicion == item.CodAdicion).FirstOrDefault();

                            if (registro == null)
                            {
                                contexto.AdicionDisponibles.Add(
                                    new AdicionDisponibles
                                    {
                                        CodAdicion = item.CodAdicion,
                                        Nombre = item.Nombre,
                                        Activo = item.Activo
                                    }
                                );
                            }

                            else
                            {
                                registro.CodAdicion = item.CodAdicion;
                                registro.Nombre = item.Nombre;
                                registro.Activo = item.Activo;
                            }
                        }

                        // A single SaveChanges writes every pending add and update from the three
                        // loops; if it throws, none of them reach the database.
                        contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        transaccion.Rollback();
                        var mensaje = ex.Message;
                        return mensaje;
                    }
                }
            }
        }

        /// <summary>INSERTA O ACTUALIZA PRODUCTOS CON NUMERO DE SODAS</summary>
        public string InsertaUpdateProductosNroSodas(List<ProductosNroSodasDto> pProductosNroSodasDtos)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Same per-item upsert, keyed on CodProducto, with the same rules for a
                        // null list, repeated codes and one lookup per item.
                        foreach (var item in pProductosNroSodasDtos)
                        {
                            var registro = contexto.ProductosNroSodas.Where(p => p.CodProducto == item.CodProducto).FirstOrDefault();

                            if (registro == null)
                            {
                                contexto.ProductosNroSodas.Add(
                                    new ProductosNroSodas
                                    {
                                        CodProducto = item.CodProducto,
                                        NroSodas = item.NroSodas,
                                        Activo = item.Activo
                                    }
                                );
                            }

                            else
                            {
                                // Only NroSodas and Activo can change; CodProducto is the value
                                // the row was matched on.
                                registro.CodProducto = item.CodProducto;
                                registro.NroSodas = item.NroSodas;
                                registro.Activo = item.Activo;
                            }
                        }

                        contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var mensaje = ex.Message;
                        transaccion.Rollback();
                        return mensaje;
                    }
                }
            }
        }

        public List<ProductosImpresoraDto> ObtenerProductosImpresorasActivosPorIdImpresora(int pCodImpresora)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Passes the printer code through unchanged with this call's context; any
                    // failure comes back as null below.
                    var tProductosImpresorEntities = _GestorPresasSodasDisponibles.ObtenerProductosImpresorasActivosPorIdImpresora(pCodImpresora, contexto);

                    return tProductosImpresorEntities;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }
            }
        }
    }
}
