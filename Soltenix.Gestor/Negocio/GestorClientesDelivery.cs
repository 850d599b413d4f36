/*
 * Reads delivery customer data for the business layer by running SQL Server stored procedures in
 * the SOLTENIX schema, plus two LINQ queries, through an Entity Framework context supplied by the
 * caller. Most public methods build an EXEC string with named SqlParameter values and map the rows
 * onto a DTO through Database.SqlQuery. They return the list, its first row, or a DataTable
 * produced by UtilFunciones.ConvertirListaDataTable. Three methods share the private
 * spClientesDeliveryConsultas helper, which selects the query by an option number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using System.Data;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;



namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Holds no fields, so nothing carries over between calls; each method uses the EVNETECEntities
    /// context it is given, and the caller owns that context's lifetime.
    /// </summary>
    public class GestorClientesDelivery : IGestorClientesDelivery
    {
        //SP
        public DataTable FiltrarDatosClientesDelivery(string pCi, string pApellido, string pNombre, string pEmpresa, string pTelefono, string pNit, bool pDir, EVNETECEntities contexto)
        {
            // The filters are tried in a fixed order, and only the first that applies runs. pDir
            // sends pCi with option 1, a non-blank pCi uses option 2, a non-blank pTelefono uses
            // option 3, and otherwise pApellido goes with option 4. For example, with pDir false,
            // pCi "  " and pTelefono "777", pCi trims to empty, so option 3 runs with "777".
            if (pDir)
            {
                #region sp editado
                // The EXEC text passes its placeholders to the procedure by position, so their
                // order must match the procedure's declared parameters; the SqlParameter names
                // only bind values to the placeholders.
                var query = "EXEC [SOLTENIX].[spFiltrarDatosClientesDelivery] @pDatoAbuscar, @intOpciones";

                var parametros = new[] { new SqlParameter("@pDatoAbuscar", pCi), new SqlParameter("@intOpciones", 1) };
                // Option 1 returns address rows, so it maps to DireccionesClienteDeliveryDto,
                // while the other three options use DatosClienteDeliveryDto.
                var clientes = contexto.Database.SqlQuery<DireccionesClienteDeliveryDto>(query, parametros).ToList();
                // Rows whose CodDelivery starts with "0" are dropped here, in memory, after the
                // procedure returns; "0457" is removed and "A457" is kept. Every branch repeats
                // the same filter.
                var clientesFiltradosOpcion1 = clientes.Where(x => x.CodDelivery.Substring(0, 1) != "0").ToList();
                var dtClientesOpcion1 = UtilFunciones.ConvertirListaDataTable(clientesFiltradosOpcion1);
                return dtClientesOpcion1;
                #endregion
            }

            // Trim makes a value of only spaces count as empty, so the search falls through to the
            // telephone and then the surname filter.
            if (pCi.Trim() != string.Empty)
            {
                #region sp editado
                var query = "EXEC [SOLTENIX].[spFiltrarDatosClientesDelivery] @pDatoAbuscar, @intOpciones";

                var parametros = new[] { new SqlParameter("@pDatoAbuscar", pCi), new SqlParameter("@intOpciones", 2) };
                var clientes = contexto.Database.SqlQuery<DatosClienteDeliveryDto>(query, parametros).ToList();
                var clientesFiltradosOpcion2 = clientes.Where(x => x.CodDelivery.Substring(0, 1) != "0").ToList();
                var dtClientesOpcion2 = UtilFunciones.ConvertirListaDataTable(clientesFiltradosOpcion2);
                return dtClientesOpcion2;
                #endregion
            }

            if (pTelefono.Trim() != string.Empty)
            {
                #region sp editado
                var query = "EXEC [SOLTENIX].[spFiltrarDatosClientesDelivery] @pDatoAbuscar, @intOpciones";

                var parametros = new[] { new SqlParameter("@pDatoAbuscar", pTelefono), new SqlParameter("@intOpciones", 3) };
                var clientes = contexto.Database.SqlQuery<DatosClienteDeliveryDto>(query, parametros).ToList();
                var clientesFiltradosOpcion3 = clientes.Where(x => x.CodDelivery.Substring(0, 1) != "0").ToList();
                var dtClientesOpcion3 = UtilFunciones.ConvertirListaDataTable(clientesFiltradosOpcion3);
                return dtClientesOpcion3;
                #endregion
            }
            else
            {
                #region sp editado
                var query = "EXEC [SOLTENIX].[spFiltrarDatosClientesDelivery] @pDatoAbuscar, @intOpciones";

                var parametros = new[] { new SqlParameter("@pDatoAbuscar", pApellido), new SqlParameter("@intOpciones", 4) };
                var clientes = contexto.Database.SqlQuery<DatosClienteDeliveryDto>(query, parametros).ToList();
                var clientesFiltradosOpcion4 = clientes.Where(x => x.CodDelivery.Substring(0, 1) != "0").ToList();
                var dtClientesOpcion4 = UtilFunciones.ConvertirListaDataTable(clientesFiltradosOpcion4);
                return dtClientesOpcion4;
                #endregion
            }
        }

        /// <summary>
        /// OBTIENE PRODUCTOS PEDIDOS POR EL CLIENTE
        /// </summary>
        /// <param name="pCodSucursal"></param>
        /// <param name="pCodDelivery"></param>
        /// <param name="pDelivery"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ProductosClientesDeliveryDto> ObtieneProductosCLientesDelivery(string pCodSucursal, string pCodDelivery, int pDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            // Both arguments go to the procedure positionally, customer code first and delivery
            // number second. The product rows are returned as a list, not as a DataTable.
            var query = "  EXEC  [SOLTENIX].[spObtieneProductosCLientesDelivery] @pCodDelivery, @pDelivery";

            var parametros = new[] { new SqlParameter("@pCodDelivery", pCodDelivery),
                                     new SqlParameter("@pDelivery", pDelivery)};


            var productos = contexto.Database.SqlQuery<ProductosClientesDeliveryDto>(query, parametros).ToList();
            #endregion
            return productos;
        }

        /// <summary>
        /// OBTIENE DATOS DEL REGISTRO DE TIPO DE PAGO
        /// </summary>
        /// <param name="pCodDelivery"></param>
        /// <param name="pDelivery"></param>
        /// <param name="contexto">contexto base de datos</param>
        /// <returns>LISTA DE DATOS DE TIPO DE PAGO</returns>
        public List<TipoPagoDeliveryDto> ObtieneTipoPagoDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            // This text has no EXEC keyword; SQL Server runs the procedure only because its name
            // is the first statement in the batch.
            var query = "[SOLTENIX].[spObtieneTipoPagoDelivery] @pCodDelivery, @pDelivery";

            var parametros = new[] { new SqlParameter("@pCodDelivery", pCodDelivery), new SqlParameter("@pDelivery", pDelivery) };

            var tipoPago = contexto.Database.SqlQuery<TipoPagoDeliveryDto>(query, parametros).ToList();
            #endregion
            return tipoPago;
        }

        /// <summary>
        /// OBTIENE DATOS DE FORMA DE PAGO DE UN CLIENTE
        /// </summary>
        /// <param name="pCodDelivery"></param>
        /// <param name="pDelivery"></param>
        /// <param name="contexto">contexto base de datos</param>
        /// <returns>LISTA DE DATOS DE FORMA PAGO</returns>
        public FormaPagoDeliveryDto ObtieneFormaPagoDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            var query = "  EXEC  [SOLTENIX].[spObtieneFormaPagoDelivery] @vchCodDelivery, @intDelivery";

            var parametros = new[] { new SqlParameter("@vchCodDelivery", pCodDelivery), new SqlParameter("@intDelivery", pDelivery) };

            // FirstOrDefault keeps only the first row and yields null when the procedure returns
            // none, so callers must check for null before using the payment data.
            var formaPago = contexto.Database.SqlQuery<FormaPagoDeliveryDto>(query, parametros).FirstOrDefault();
            #endregion
            return formaPago;
        }

        public VariablesTipoPagoDeliveryDto ObtieneVariablesTipoPagoDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            var query = "  EXEC  [SOLTENIX].[ObtieneVariablesTipoPagoDelivery] @pCodDelivery, @pDelivery";

            var parametros = new[] { new SqlParameter("@pCodDelivery", pCodDelivery), new SqlParameter("@pDelivery", pDelivery) };

            // Follows the same single-row rule as ObtieneFormaPagoDelivery: extra rows are
            // ignored, and null comes back when nothing matches.
            var formaPago = contexto.Database.SqlQuery<VariablesTipoPagoDeliveryDto>(query, parametros).FirstOrDefault();
            #endregion
            return formaPago;
        }

        /// <summary>
        /// Obtiene datos del cliente delivery
        /// </summary>
        /// <param name="pCodDelivery"></param>
        /// <param name="contexto">contexto base de datos</param>
        /// <exception cref="Exception"></exception>
        public List<ObtenerDatosClienteDeliveryDto> ObtieneDatosClienteDelivery(string pCodDelivery, EVNETECEntities contexto)
        {
            try
            {
                // Uses option 1 of the shared helper, searching by the bare customer code with
                // pActivo false.
                var datosClienteDelivery = spClientesDeliveryConsultas<ObtenerDatosClienteDeliveryDto>(contexto, 1, false, pCodDelivery);
                return datosClienteDelivery;
            }
            catch (Exception e)
            {
                // The failure is rewrapped in a plain Exception with the same message and the
                // original as InnerException. Callers that catch a specific type such as
                // SqlException no longer match it and must inspect InnerException.
                throw new Exception(e.Message, e);
            }

        }

        /// <summary>
        /// Obtiene el tipo de pago online
        /// </summary>
        /// <param name="pCodDelivery"></param>
        /// <param name="pDelivery"></param>
        /// <param name="contexto">contexto base de datos</param>
        /// <exception cref="Exception"></exception>
        public TipoPagosOnlineDto ObtieneTipoPagoOnlineDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto)
        {
            try
            {
                // Options 3 and 4 take a single search string, so the code and the number are
                // joined with a hyphen: "C001" and 15 become "C001-15".
                var tipoPago = spClientesDeliveryConsultas<TipoPagosOnlineDto>(contexto, 3, false, pCodDelivery + "-" + pDelivery).FirstOrDefault();
                return tipoPago;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }

        }

        public TipoPagosOnLineIdDto ObtieneTipoPagoOnlineId(string pCodDelivery, int pDelivery, EVNETECEntities contexto)
        {
            try
            {
                // Uses option 4 with the same hyphenated key as the online payment lookup, and
                // returns null when no row comes back.
                var tipoPagoId = spClientesDeliveryConsultas<TipoPagosOnLineIdDto>(contexto, 4, false, pCodDelivery + "-" + pDelivery).FirstOrDefault();
                return tipoPagoId;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }

        }
        /// <summary>
        /// Obtiene los datos de las direcciones de los clientes de delivery
        /// </summary>
        /// <param name="pCodDelivery"></param>
        /// <param name="contexto">contexto base de datos</param>
        public DataTable ObtieneDatosDireccionesDelivery(string pCodDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            // Runs the same procedure, with the same parameter order, as
            // spClientesDeliveryConsultas, but written inline with option 2 so the address rows
            // can be converted to a DataTable.
            var query = "EXEC [SOLTENIX].[spClientesDeliveryConsultas] @pOpciones, @pBusqueda, @pActivo";

            var parametrosAct = new[] { new SqlParameter("@pOpciones", 2), new SqlParameter("@pBusqueda", pCodDelivery), new SqlParameter("@pActivo", false) };
            var direcciones = contexto.Database.SqlQuery<ObtieneDatosDireccionesDeliveryDto>(query, parametrosAct).ToList();
            var dtClientes = UtilFunciones.ConvertirListaDataTable(direcciones);
            return dtClientes;
            #endregion

        }

        /// <summary>
        /// Obtiene todas las reservas online o telefonicas
        /// </summary>
        /// <param name="contexto">contexto base de datos</param>
        /// <param name="pOnline"></param>
        /// <param name="pDelivery"></param>
        /// <returns></returns>
        public DataTable ObtieneReservasDelivery(EVNETECEntities contexto, bool pOnline, int pDelivery = 0)
        {
            var query = string.Empty;

            // A pDelivery of 0, the default, leaves @intDelivery out of the call entirely, so the
            // procedure receives only @bitOnline. Any other value is added as a second positional
            // argument.
            if (pDelivery == 0)
            {

                query = "  EXEC  [SOLTENIX].[obtenerReservasDelivery] @bitOnline";

                var parametros = new[] { new SqlParameter("@bitOnline", pOnline) };
                var reservas = contexto.Database.SqlQuery<ReservasDeliveryDto>(query, parametros).ToList();
                var reservasDt = UtilFunciones.ConvertirListaDataTable(reservas);
                return reservasDt;

            }
            else
            {
                query = "  EXEC  [SOLTENIX].[obtenerReservasDelivery] @bitOnline, @intDelivery";

                var parametros = new[] { new SqlParameter("@bitOnline", pOnline), new SqlParameter("@intDelivery", pDelivery) };
                var reservas = contexto.Database.SqlQuery<ReservasDeliveryDto>(query, parametros).ToList();
                var reservasDt = UtilFunciones.ConvertirListaDataTable(reservas);
                return reservasDt;

            }
        }

        public DataTable ObtieneReservaDelivery(int pDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            // Takes a single reservation number but still returns a DataTable, keeping every row
            // the procedure returns.
            var query = "EXEC [SOLTENIX].[spObtieneDatosReservaDelivery] @pDelivery";

            var parametros = new[] { new SqlParameter("@pDelivery", pDelivery) };
            var datosReserva = contexto.Database.SqlQuery<DatosReservaDeliveryDto>(query, parametros).ToList();
            var dtReserva = UtilFunciones.ConvertirListaDataTable(datosReserva);
            #endregion
            return dtReserva;
        }

        public List<AtencionHistorialFacturadoDto> ObtieneHistorialAtencionDeliveryFacturado(string pCodDelivery, EVNETECEntities contexto)
        {
            #region sp editado
            // The customer code alone selects the invoiced history; rows come back in whatever
            // order the procedure produces.
            var query = "EXEC [SOLTENIX].[ObtieneHistorialAtencionDeliveryFacturado] @pCodDelivery";

            var parametros = new[] { new SqlParameter("@pCodDelivery", pCodDelivery) };
            var atenciones = contexto.Database.SqlQuery<AtencionHistorialFacturadoDto>(query, parametros).ToList();
            #endregion
            return atenciones;
        }


        /// <summary>
        /// VALIDA SI EXISTE UN CÓDIGO DE DELIVERY
        /// </summary>
        /// <param name="pCodDelivery"></param>
        /// <param name="contexto">contexto base de datos</param>
        public DataTable ValidaCodigoDelivery(string pCodDelivery, EVNETECEntities contexto)
        {

            // TrimEnd with an empty character array removes trailing white space. Both sides are
            // trimmed, so a stored "C001  " matches an input of "C001".
            var listaCodigoDelivery = (from d in contexto.ClientesDelivery
                                       where d.CodDelivery.TrimEnd(new char[] { }) == pCodDelivery.TrimEnd(new char[] { })
                                       select new
                                       {
                                           // NombreCompleto joins the name and both surnames with
                                           // single spaces after trimming their trailing blanks.
                                           // An unknown code yields a table with no rows, not
                                           // null.
                                           CodDelivery = d.CodDelivery,
                                           NombreCompleto = d.Nombre.TrimEnd(new char[] { }) + " " + d.Paterno.TrimEnd(new char[] { }) + " " + d.Materno.TrimEnd(new char[] { })
                                       }).ToList();

            var dtLista = UtilFunciones.ConvertirListaDataTable(listaCodigoDelivery);

            return dtLista;
        }

        public List<ReclamosDeliveryDto> ObtenerReclamosCLienteDelivery(string pCodDelivery, EVNETECEntities contexto)
        {
            // Matches codes with the same trailing-space rule as ValidaCodigoDelivery and orders
            // by FechaRegistro ascending, so the oldest claim comes first.
            var reclamos = (
               from r in contexto.ReclamosDelivery
               where r.CodDelivery.TrimEnd(new char[] { }) == pCodDelivery.TrimEnd(new char[] { })
               select new
               {
                   r.CodDelivery,
                   r.IdReclamo,
                   r.Descripcion,
                   r.FechaRegistro,
               }).OrderBy(r => r.FechaRegistro);

            // UtilFunciones maps the anonymous projection onto ReclamosDeliveryDto, and ToList
            // then materialises the claims in date order.
            var reclamosDto = UtilFunciones.TransformarIQueryableADto<ReclamosDeliveryDto>(reclamos);
            return reclamosDto.ToList();
        }
        #region Local
        /// <summary>
        /// Realiza consultas con spClientesDeliveryConsultas
        /// </summary>
        /// <param name="contexto"></param>
        /// <param name="pOpciones"></param>
        /// <param name="pActivo"></param>
        /// <param name="pBusqueda"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private List<T> spClientesDeliveryConsultas<T>(EVNETECEntities contexto, int pOpciones, bool pActivo = false, string pBusqueda = "")
        {
            // Shared by the option-based lookups. Arguments go positionally as option, search text
            // and active flag, so this order must match the procedure. pActivo and pBusqueda have
            // defaults, but every caller here passes the search text explicitly and leaves pActivo
            // false.
            var query = "EXEC [SOLTENIX].[spClientesDeliveryConsultas] @pOpciones, @pBusqueda, @pActivo";

            var parametros = new[] { new SqlParameter("@pOpciones", pOpciones), new SqlParameter("@pBusqueda", pBusqueda), new SqlParameter("@pActivo", pActivo) };
            var datosClienteDelivery = contexto.Database.SqlQuery<T>(query, parametros).ToList();
            return datosClienteDelivery;
        }
        #endregion


    }

}
