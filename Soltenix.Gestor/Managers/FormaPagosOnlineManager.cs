/*
 * Reads and writes online payment forms by calling GestorFormaPagosOnline with a fixed option code
 * per method. Each public method opens its own EVNETECEntities on the stored connection string and
 * disposes it when the call ends, so no context is shared between calls. Query methods treat any
 * nonzero ResultadoDto.Success as failure; otherwise they deserialize the JSON in Data into a
 * typed list. Write methods serialize the DTO to JSON and return the ResultadoDto. Any exception
 * is rethrown wrapped in a new Exception whose InnerException holds the original.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class FormaPagosOnlineManager
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every instance calls the concrete
        /// GestorFormaPagosOnline.
        /// </summary>
        private readonly IGestorFormaPagosOnline _GestorFormaPagosOnline;
        private string _CadenaConexion;

        public FormaPagosOnlineManager()
        {
            _GestorFormaPagosOnline = new GestorFormaPagosOnline();
            // Captured once here; each method opens its context on this stored string rather than
            // asking ConexionBDCOI again.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        #region Consultas
        /// <summary>
        /// Método para obtener los datos
        /// </summary>
        /// <param name="pCodCliente"></param>
        /// <param name="pTryCatch">si es falso para la ejecucion de la capa, si true lanza exececion</param>
        /// <returns>listado de formas de pago online, o null si falla y pTryCatch es falso</returns>
        public List<FormaPagosOnlineDto> DatosFormaPagosOnline(string pCodCliente, bool pTryCatch)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Option 1 searches by pCodCliente, with pActivo fixed to true.
                    var objResultado = _GestorFormaPagosOnline.spFormaPagosOnlineConsultas(1, pCodCliente, true,contexto);
                    // pTryCatch only governs this branch: a nonzero Success becomes either an
                    // exception or a null return. Failures from the gestor or from deserialization
                    // always throw.
                    if (objResultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(objResultado.MensajeError);
                        }
                        else { return null; }
                    }

                    // Data must carry a JSON array. Newtonsoft maps its members to
                    // FormaPagosOnlineDto properties by name and, by default, ignores unmatched
                    // ones.
                    var Lista = JsonConvert.DeserializeObject<List<FormaPagosOnlineDto>>(objResultado.Data);
                    return Lista;
                }
                catch (Exception e)
                {
                    // Rewraps with the same message. A failed Success surfaces as an Exception
                    // around Exception(MensajeError); a gestor failure surfaces as an Exception
                    // around the AggregateException that GestorFormaPagosOnline throws.
                    throw new Exception(e.Message, e);
                }
            }
        }
        /// <summary>
        /// Método para obtener los datos
        /// </summary>
        /// <param name="pTryCatch">si es falso para la ejecucion de la capa, si true lanza exececion</param>
        /// <returns>listado de formas de pago online, o null si falla y pTryCatch es falso</returns>
        public List<FormaPagosOnlineDto> DatosEmpresasDelivery(bool pTryCatch)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Option 2 uses an empty search and active rows only. It goes through the
                    // online payment forms procedure and reuses FormaPagosOnlineDto as the row
                    // type.
                    var objResultado = _GestorFormaPagosOnline.spFormaPagosOnlineConsultas(2, "", true, contexto);
                    if (objResultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(objResultado.MensajeError);
                        }
                        else { return null; }
                    }

                    var Lista = JsonConvert.DeserializeObject<List<FormaPagosOnlineDto>>(objResultado.Data);
                    return Lista;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }
            }
        }
        #endregion
        #region Ayudas
        /// <summary>
        /// Help-search lookup using option 3. It passes the caller's pActivo instead of fixing it
        /// to true and handles failures the same way as DatosFormaPagosOnline.
        /// </summary>
        public List<AyudaBusquedaDto> AyudaBusquedaPorCliente(string pCodCliente, bool pActivo, bool pTryCatch)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var objResultado = _GestorFormaPagosOnline.spFormaPagosOnlineConsultas(3, pCodCliente, pActivo,contexto);
                    if (objResultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(objResultado.MensajeError);
                        }
                        else { return null; }
                    }

                    var Lista = JsonConvert.DeserializeObject<List<AyudaBusquedaDto>>(objResultado.Data);
                    return Lista;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }
            }
        }
        #endregion

        #region Filtro Datos 
        /// <summary>
        /// List variant on option 5, deserialized into ListaFormaPagoOnilineDto; pActivo is passed
        /// through unchanged.
        /// </summary>
        public List<ListaFormaPagoOnilineDto> ListaFormasPagoOniline(string pCodCliente, bool pActivo, bool pTryCatch)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var objResultado = _GestorFormaPagosOnline.spFormaPagosOnlineConsultas(5, pCodCliente, pActivo,contexto);
                    if (objResultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(objResultado.MensajeError);
                        }
                        else { return null; }
                    }

                    var Lista = JsonConvert.DeserializeObject<List<ListaFormaPagoOnilineDto>>(objResultado.Data);
                    return Lista;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }
            }
        }
        #endregion
        #region inserts


        /// <summary>
        /// Insert runs spFormaPagosOnlineInsertUpdate with option 1; the update below uses option 2
        /// with the same JSON shape.
        /// </summary>
        public ResultadoDto FormaPagosOnlineInsert(FormaPagosOnlineDto pEntidad, bool pTryCatch)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The whole DTO travels as one JSON string in @pEntidad, so renaming a
                    // property in FormaPagosOnlineDto changes the JSON the procedure receives.
                    var JsonEntidad = JsonConvert.SerializeObject(pEntidad);
                    var objResultado = _GestorFormaPagosOnline.spFormaPagosOnlineInsertUpdate(1, JsonEntidad,contexto);
                    if (objResultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(objResultado.MensajeError);
                        }
                        else { return null; }
                    }

                    return objResultado;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }
            }
        }

        #endregion
        #region update


        /// <summary>
        /// Same flow as FormaPagosOnlineInsert but with option 2. Null comes back only when Success
        /// is nonzero and pTryCatch is false.
        /// </summary>
        public ResultadoDto FormaPagosOnlineUpdate(FormaPagosOnlineDto pEntidad, bool pTryCatch)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var JsonEntidad = JsonConvert.SerializeObject(pEntidad);
                    var objResultado = _GestorFormaPagosOnline.spFormaPagosOnlineInsertUpdate(2, JsonEntidad,contexto);
                    if (objResultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(objResultado.MensajeError);
                        }
                        else { return null; }
                    }

                    return objResultado;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }
            }
        }
        #endregion
    }
}
