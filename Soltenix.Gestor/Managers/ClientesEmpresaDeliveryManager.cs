/*
 * Reads delivery-company client data through a single consultation routine of the business gestor.
 * Each method picks the query with a numeric option (1 with a client code; 2, 3 and 4 with an
 * empty code) and turns the JSON text in the result's Data into DTOs. Every call opens its own
 * EVNETECEntities context from the connection string read at construction, and disposes it when
 * the call ends. A non-zero Success is a failure: pTryCatch chooses between throwing with
 * MensajeError and returning null. Any other exception is wrapped and rethrown whatever the flag
 * says.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class ClientesEmpresaDeliveryManager
    {
        #region Parametros 

        /// <summary>
        /// Gestor that runs the consultation; it is created once per manager and shared by every
        /// method of the instance.
        /// </summary>
        private IGestorClientesEmpresaDelivery _GestorClientesEmpresaDelivery;
        /// <summary>
        /// Connection string fetched once in the constructor and reused to open a new context on
        /// each call, so a manager keeps no open connection between calls.
        /// </summary>
        private string _CadenaConexion;
        #endregion

        #region Constructors

        public ClientesEmpresaDeliveryManager()
        {
            _GestorClientesEmpresaDelivery = new GestorClientesEmpresaDelivery();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion

        /// <summary>
        /// Busca Empresa
        /// </summary>
        /// <param name="pCodCliente"></param>
        /// <param name="pTryCatch"></param>
        /// <returns></returns>
        public DatosClienteEmpresaDeliveryDto DatosEmpresaDeliveryPorId(string pCodCliente, bool pTryCatch)
        {

            // The context lives only for this call; the using block disposes it whether the method
            // returns data, returns null or throws.
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {


                    // Option 1 sends the client code; the fixed true fills the same slot the
                    // lookup methods fill with the caller's pActivo.
                    var resultado = _GestorClientesEmpresaDelivery.spClientesEmpresaDeliveryConsultas(1, pCodCliente, true, contexto);

                    // Success 0 means the query worked; any other value is a failure reported by
                    // the gestor together with MensajeError.
                    if (resultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            // This throw lands in the catch below and is wrapped once more, so the
                            // caller gets the same message with this exception as InnerException.
                            throw new Exception(resultado.MensajeError);
                        }
                        else
                            return null;
                    }

                    // Data holds a JSON array and only its first element is returned; an empty
                    // array makes First throw InvalidOperationException, which the catch rewraps
                    // even when pTryCatch is false.
                    var venta = JsonConvert.DeserializeObject<List<DatosClienteEmpresaDeliveryDto>>(resultado.Data).First();


                    return venta;
                }
                catch (Exception e)
                {

                    // Every exception that reaches here, deserialization errors included, leaves
                    // as a new Exception with the original message and the original as
                    // InnerException; pTryCatch does not suppress these.
                    throw new Exception(e.Message, e);

                }
            }
        }

        /// <summary>
        /// Busca Empresa
        /// </summary>
        /// <param name="pTryCatch"></param>
        /// <returns></returns>
        public List<DatosClienteEmpresaDeliveryDto> DatosEmpresasDelivery(bool pTryCatch)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {


                    // Option 2 with an empty code; the whole deserialized list is returned, so an
                    // empty JSON array gives an empty list rather than null.
                    var resultado = _GestorClientesEmpresaDelivery.spClientesEmpresaDeliveryConsultas(2, "", true, contexto);

                    if (resultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(resultado.MensajeError);
                        }
                        else
                            return null;
                    }

                    var venta = JsonConvert.DeserializeObject<List<DatosClienteEmpresaDeliveryDto>>(resultado.Data);


                    return venta;
                }
                catch (Exception e)
                {

                    throw new Exception(e.Message, e);

                }
            }
        }

        public List<AyudaBusquedaDto> AyudaBusqueda(bool pActivo, bool pTryCatch)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {


                    // Option 3 passes the caller's pActivo instead of the fixed true used by the
                    // first two queries.
                    var resultado = _GestorClientesEmpresaDelivery.spClientesEmpresaDeliveryConsultas(3, "", pActivo, contexto);

                    if (resultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(resultado.MensajeError);
                        }
                        else
                            return null;
                    }

                    var datos = JsonConvert.DeserializeObject<List<AyudaBusquedaDto>>(resultado.Data);


                    return datos;
                }
                catch (Exception e)
                {

                    throw new Exception(e.Message, e);

                }
            }
        }
        public List<AyudaBusquedaDto> AyudaBusquedaNotaCredito(bool pActivo, bool pTryCatch)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {


                    // Same flow as AyudaBusqueda; only the option number, 4, differs.
                    var resultado = _GestorClientesEmpresaDelivery.spClientesEmpresaDeliveryConsultas(4, "", pActivo, contexto);

                    if (resultado.Success != 0)
                    {
                        if (pTryCatch)
                        {
                            throw new Exception(resultado.MensajeError);
                        }
                        else
                            return null;
                    }

                    var datos = JsonConvert.DeserializeObject<List<AyudaBusquedaDto>>(resultado.Data);


                    return datos;
                }
                catch (Exception e)
                {

                    throw new Exception(e.Message, e);

                }
            }
        }
    }

}
