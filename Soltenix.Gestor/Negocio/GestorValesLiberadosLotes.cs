/*
 * Every method runs the same stored procedure, spValesLiberadosLotesConsultas, and the option
 * number in @pOpciones chooses which query it answers and which DTO the rows map onto. The second
 * slot, @pActivo, is a bit that carries a different caller flag per option (pAnulado, pTipoValor
 * or pEsValeValor), or false where the method has no flag. The third slot, @pBusqueda, carries the
 * client code, which defaults to an empty string. Any failure is rethrown as a plain Exception
 * with the same message and the original kept as InnerException.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorValesLiberadosLotes : IGestorValesLiberadosLotes
    {
        /// <summary>
        /// Option 1, with the flag fixed at false and the client code passed through unchanged.
        /// </summary>
        public List<ValeLiberadoDto> GetValesLiberadosLotes(EVNETECEntities contexto, string pCodCliente = "")
        {
            try
            {
                // The EXEC text lists the placeholders positionally while values bind by name, so
                // the array order does not matter but each name must match a placeholder.
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 1);
                var _pActivo = new SqlParameter("pActivo", false);
                var _pBusqueda = new SqlParameter("pBusqueda", pCodCliente);
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                // ToList executes the procedure here, inside the try, so database errors reach the
                // wrapper below.
                List<ValeLiberadoDto> respuesta = contexto.Database.SqlQuery<ValeLiberadoDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                // The message stays identical and the original is kept as InnerException, but
                // callers now receive System.Exception and not the original type, such as
                // SqlException.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Option 2, with pAnulado sent as the bit.
        /// </summary>
        public List<ValesLiberadosControlLotesDto> GetValesLiberadosControlLotes(EVNETECEntities contexto, bool pAnulado, string pCodCliente = "")
        {
            try
            {
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 2);
                var _pActivo = new SqlParameter("pActivo", pAnulado);
                var _pBusqueda = new SqlParameter("pBusqueda", pCodCliente);
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                List<ValesLiberadosControlLotesDto> respuesta = contexto.Database.SqlQuery<ValesLiberadosControlLotesDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Option 3, with pTipoValor sent as the bit.
        /// </summary>
        public List<ValesLiberadoClasificacionDto> GetValesLiberadosLotesClasificacion(EVNETECEntities contexto, bool pTipoValor, string pCodCliente = "")
        {
            try
            {
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 3);
                var _pActivo = new SqlParameter("pActivo", pTipoValor);
                var _pBusqueda = new SqlParameter("pBusqueda", pCodCliente);
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                List<ValesLiberadoClasificacionDto> respuesta = contexto.Database.SqlQuery<ValesLiberadoClasificacionDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Option 6 takes no client: the search slot is always an empty string and the flag always
        /// false, so the result depends only on the procedure.
        /// </summary>
        public List<CodigoNombreDto> GetClientesValesLotesSinFactura(EVNETECEntities contexto)
        {
            try
            {
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 6);
                var _pActivo = new SqlParameter("pActivo", false);
                var _pBusqueda = new SqlParameter("pBusqueda", "");
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                List<CodigoNombreDto> respuesta = contexto.Database.SqlQuery<CodigoNombreDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends exactly what GetValesLiberadosControlLotes sends when pAnulado is false: option 2,
        /// false and the client code, mapped to the same DTO.
        /// </summary>
        public List<ValesLiberadosControlLotesDto> GetValesLotesSinFactura(EVNETECEntities contexto, string pCodcliente = "")
        {
            try
            {
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 2);
                var _pActivo = new SqlParameter("pActivo", false);
                var _pBusqueda = new SqlParameter("pBusqueda", pCodcliente);
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                List<ValesLiberadosControlLotesDto> respuesta = contexto.Database.SqlQuery<ValesLiberadosControlLotesDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Option 4, with pEsValeValor sent as the bit.
        /// </summary>
        public List<ProductoValesLotesDto> GetProductosValesLotes(EVNETECEntities contexto, bool pEsValeValor, string pCodcliente = "")
        {
            try
            {
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 4);
                var _pActivo = new SqlParameter("pActivo", pEsValeValor);
                var _pBusqueda = new SqlParameter("pBusqueda", pCodcliente);
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                List<ProductoValesLotesDto> respuesta = contexto.Database.SqlQuery<ProductoValesLotesDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Option 8, with the flag fixed at false.
        /// </summary>
        public List<ValesProductosLotesDto> GetValesProductosLotes(EVNETECEntities contexto, string pCodCliente = "")
        {
            try
            {
                string strSQL = @"exec [SOLTENIX].[spValesLiberadosLotesConsultas] @pOpciones, @pActivo, @pBusqueda";
                var _pOpciones = new SqlParameter("pOpciones", 8);
                var _pActivo = new SqlParameter("pActivo", false);
                var _pBusqueda = new SqlParameter("pBusqueda", pCodCliente);
                object[] param = new object[] { _pOpciones, _pActivo, _pBusqueda };
                List<ValesProductosLotesDto> respuesta = contexto.Database.SqlQuery<ValesProductosLotesDto>(strSQL, param).ToList();
                return respuesta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
