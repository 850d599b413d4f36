/*
 * Gives the plantilla screens their data. Each public method opens its own EVNETECEntities context
 * from the connection string read once in the constructor, and disposes it before returning. Reads
 * are handed to the plantilla gestor together with that context. The insert-or-update works on the
 * Plantilla set directly inside a database transaction. Read failures are swallowed and turn into
 * null, and the save reports "OK" or the exception text. The code generator lets exceptions escape
 * to its caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Negocio;
using System.Linq;
using Soltenix.Comun.Utils;
using System.Data.Entity;

namespace Soltenix.Gestor.Managers
{
    public class PlantillaManager
    {
        private IGestorPlantilla _GestorPlantilla;
        /// <summary>
        /// Read once in the constructor; every method builds a fresh context from it, so no context
        /// outlives a single call.
        /// </summary>
        private string _CadenaConexion;

        public PlantillaManager()
        {
            _GestorPlantilla = new GestorPlantilla();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>OBTIENE INFORMACION DE PLANTILLAS PARA LLENAR ARBOL</summary>
        public List<PlantillaLista> ObtenerListaPlantillasArbol<PlantillaLista>()
        {
            // PlantillaLista here is a type parameter picked by the caller, not a fixed class, and
            // it is passed straight through to the gestor.
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tListaPlantillas = _GestorPlantilla.ObtenerListaPlantillasArbol<PlantillaLista>(contexto);

                    return tListaPlantillas;
                }
                catch (Exception ex)
                {
                    // The message is kept only in a local and the caller receives null, so a null
                    // result stands for any failure of the query.
                    string cMensaje = ex.Message;
                    return null;
                }


            }
        }

        /// <summary>OBTIENE INFORMACION PARA FILTRAR PLANTILLAS</summary>
        public List<PlantillaDto> FiltrarPlantilla<PlantillaDto>(string pDescripcion, bool pListado)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var tListaPlantilla = _GestorPlantilla.FiltrarPlantilla<PlantillaDto>(pDescripcion, pListado, contexto);

                    return tListaPlantilla;
                }
                catch (Exception ex)
                {
                    string cMensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>Obtiene el  codigo de las plantillas </summary>
        public string ObtieneCodigoPlantilla()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The gestor's value is converted to int and incremented, and one leading zero is
                // added when the result is under 10: 4 gives "05", 8 gives "09", 9 gives "10", 41
                // gives "42". There is no try block, so a failed query or conversion reaches the
                // caller.
                int nCodigo = Convert.ToInt32(_GestorPlantilla.ObtieneCodigoPlantilla(contexto));
                if (nCodigo < 9)
                    return "0"+(++nCodigo).ToString();

                return (++nCodigo).ToString();
            }
        }

        /// <summary> Realiza Insercion o actualizacion de Plantilla </summary>
        public string InsertUpdateTipoPlantilla(string pCodigo, string pDescripcion, bool pActivo)
        {
            using (var contexto = new EVNETECEntities( _CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws when more than one row has this code; that
                        // exception lands in the catch, rolls back and comes back as the message.
                        var registro = contexto.Plantilla.Where(pv => pv.CodPlantilla == pCodigo).SingleOrDefault();
                        if (registro == null)
                        {
                            contexto.Plantilla.Add(
                                new Plantilla
                                {
                                    CodPlantilla = pCodigo,
                                    DescripcionPlantilla = pDescripcion,
                                    Activo = pActivo
                                }
                            );
                        }

                        else
                        {
                            // The key already equals pCodigo because the row was found by it; only
                            // the description and the active flag actually change.
                            registro.CodPlantilla = pCodigo;
                            registro.DescripcionPlantilla = pDescripcion;
                            registro.Activo = pActivo;
                        }

                        // Changes are saved before the commit so they belong to the transaction;
                        // callers test for the literal "OK", and any other string is an error
                        // message.
                        contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        // The message is taken before rolling back, and the rollback discards the
                        // pending insert or update.
                        var mensaje = ex.Message;
                        transaccion.Rollback();
                        transaccion.Dispose();
                        return mensaje;
                    }
                }
            }
        }

        /// <summary> Obtiene Insumos por Codigo de Plantilla </summary>
        public DataTable ObtenerInsumosPorPlantilla(string pCodPlantilla)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // A failure here also comes back as null rather than as an empty table.
                    var lstRegistros = _GestorPlantilla.ObtenerInsumosPorPlantilla(pCodPlantilla, contexto);

                    return lstRegistros;

                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }


            }
        }
    }
}
