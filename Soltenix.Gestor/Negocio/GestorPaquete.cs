/*
 * Each public method runs one stored procedure in the SOLTENIX schema through the caller's Entity
 * Framework context and returns the first string the procedure yields. Arguments travel as named
 * SqlParameter objects whose names must match the placeholders in the EXEC text, so no value is
 * spliced into the SQL. The class keeps no state of its own; the context passed in owns the
 * connection and any transaction. Three methods (the central orders, branch warehouse orders and
 * central order confirmation calls) catch every exception and return its message, while the rest
 * let errors reach the caller.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Data.SqlClient;
using System.Linq;
namespace Soltenix.Gestor.Negocio
{
    public class GestorPaquete : IGestorPaquete
    {
        private class resultado
        {
            public object campo1 { get; set; }
            public object campo2 { get; set; }
            public object campo3 { get; set; }
            public object campo4 { get; set; }
            public object campo5 { get; set; }
        }

        /// <summary>
        /// Binds the user, the profile code and the profile flag, and the bool goes out as a SQL
        /// bit. SqlQuery is lazy, so the procedure runs only when First() enumerates it, and
        /// First() reads the first column of the first row. If the procedure returns no rows,
        /// First() throws InvalidOperationException, which this method does not catch.
        /// </summary>
        public string ejecutaSSISAccesos(string pusuario, int pcodPerfil, bool pperfil, EVNETECEntities contexto)
        {
            string sql = "  EXEC  [SOLTENIX].[AccesosSSIS]  @pusuario, @pcodPerfil, @pperfil ";
            var _pusuario = new SqlParameter("@pusuario", pusuario);
            var _pcodPerfil = new SqlParameter("@pcodPerfil", pcodPerfil);
            var _pperfil = new SqlParameter("@pperfil", pperfil);
            object[] parametros = { _pusuario, _pcodPerfil, _pperfil };
            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }

        public string ejecutaSSISPersonal(string pusuario, EVNETECEntities contexto)
        {
            string sql = " EXEC  [SOLTENIX].[PersonalSSIS]  @pusuario";
            var _pusuario = new SqlParameter("@pusuario", pusuario);
            object[] parametros = { _pusuario };
            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }

        public string ejecutaSSISDescuento(string pcodigo, EVNETECEntities contexto)
        {
            string sql = " EXEC  [SOLTENIX].[DescuentosSSIS]  @pcodigo";
            var _pcodigo = new SqlParameter("@pcodigo", pcodigo);
            object[] parametros = { _pcodigo };

            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }

        public string ejecutaSSISPedidosCentral(EVNETECEntities contexto)
        {
            // Any failure, including an empty result that makes First() throw, comes back as the
            // exception message instead of an exception, so a caller cannot tell error text from a
            // normal result by type alone.
            try
            {
                string sql = string.Format("EXEC [SOLTENIX].[PedidosCentralSSIS]");
                string cade = contexto.Database.SqlQuery<string>(sql).First();
                return cade;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string EjecutaAlmecenPedidosSSIS(string pCodSucursal, EVNETECEntities contexto)
        {
            try
            {
                // The branch code is bound as @chrSucPedido, the name the EXEC text expects;
                // renaming one without the other breaks the call.
                string sql = string.Format("EXEC [SOLTENIX].[AlmacenPedidoSSIS] @chrSucPedido");
                var _chrSucPedido = new SqlParameter("@chrSucPedido", pCodSucursal);
                object[] parametros = { _chrSucPedido };
                string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
                return cade;
            }
            catch (Exception ex)
            {
                // Same error contract as ejecutaSSISPedidosCentral: the message string takes the
                // place of the procedure's result.
                return ex.Message;
            }
        }

        public string EjecutaConfirmaPedidosCentralSSIS(string pCodSucursal, EVNETECEntities contexto)
        {
            try
            {
                string sql = string.Format("EXEC [SOLTENIX].[ConfirmaPedidosCentralSSIS] @vchSuc");
                // The branch code is bound as @vchSuc even though the local variable is named
                // after @chrSucPedido; only the parameter name has to match the EXEC text.
                var _chrSucPedido = new SqlParameter("@vchSuc", pCodSucursal);
                object[] parametros = { _chrSucPedido };
                string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
                return cade;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The placeholders in the EXEC text are positional, so sending branch, receiving branch
        /// and transfer number must follow the procedure's parameter order. Unlike the order
        /// methods above, failures propagate to the caller.
        /// </summary>
        public string ejecutaSSISTransferenciaSucursal(string SucEnvia, string SucRecibe, int numTransf, EVNETECEntities contexto)
        {
            string sql = " EXEC [SOLTENIX].[TransferenciaSucursalSSIS] @chrSucEnvia, @chrSucRecibe, @intNumTrans";
            var _chrSucEnvia = new SqlParameter("@chrSucEnvia", SucEnvia);
            var _chrSucRecibe = new SqlParameter("@chrSucRecibe", SucRecibe);
            var _intNumTrans = new SqlParameter("@intNumTrans", numTransf);
            object[] parametros = { _chrSucEnvia, _chrSucRecibe, _intNumTrans };
            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }
        /// <summary>
        /// Takes the same three arguments as ejecutaSSISTransferenciaSucursal, in the same order,
        /// but runs the confirmation procedure.
        /// </summary>
        public string ejecutaSSISConfirmaTransferencia(string SucEnvia, string SucRecibe, int numTransf, EVNETECEntities contexto)
        {
            string sql = " EXEC [SOLTENIX].[ConfirmaTransferenciaSSIS] @chrSucEnvia, @chrSucRecibe, @intNumTrans";
            var _chrSucEnvia = new SqlParameter("@chrSucEnvia", SucEnvia);
            var _chrSucRecibe = new SqlParameter("@chrSucRecibe", SucRecibe);
            var _intNumTrans = new SqlParameter("@intNumTrans", numTransf);
            object[] parametros = { _chrSucEnvia, _chrSucRecibe, _intNumTrans };
            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }
        public string ejecutaSSISDosificacion(string psucursal, EVNETECEntities contexto)
        {
            string sql = " EXEC  [SOLTENIX].[DosificacionSSIS]  @psucursal";
            var _psucursal = new SqlParameter("@psucursal", psucursal);
            object[] param = new object[] { _psucursal };
            string cade = contexto.Database.SqlQuery<string>(sql, param).First();
            return cade;
        }

        public string ejecutaActivaDesativaDosificacionSSIS(string psucursal, string pDosificacion, EVNETECEntities contexto)
        {
            // The branch goes first and the authorization number second, bound as
            // @vchNumAutorizacion.
            string sql = " EXEC  [SOLTENIX].[ActivaDesactivaDosificacionSSIS] @psucursal, @vchNumAutorizacion";
            var _psucursal = new SqlParameter("@psucursal", psucursal);
            var _vchNumAutorizacion = new SqlParameter("@vchNumAutorizacion", pDosificacion);
            object[] param = new object[] { _psucursal, _vchNumAutorizacion };
            string cade = contexto.Database.SqlQuery<string>(sql, param).First();
            return cade;
        }

        public string ejecutaSSISDosificacionSucursal(EVNETECEntities contexto)
        {
            string sql = "EXEC  [SOLTENIX].[DosificacionSucursalSSIS] ";

            // Parameterless procedures use the sql-only SqlQuery overload, and like the others
            // they still need at least one row for First() to succeed.
            string cade = contexto.Database.SqlQuery<string>(sql).First();
            return cade;
        }

        public string ejecutaSSISUsuariosServidores(EVNETECEntities contexto)
        {
            string sql = "EXEC  [SOLTENIX].[UsuariosServidoresSSIS] ";

            string cade = contexto.Database.SqlQuery<string>(sql).First();
            return cade;
        }

        public string ejecutaSSISLoginActCentral(string pcodigo, EVNETECEntities contexto)
        {
            string sql = " EXEC  [SOLTENIX].[LoginActCentralSSIS]  @pcodigo";
            var _pcodigo = new SqlParameter("@pcodigo", pcodigo);
            object[] parametros = { _pcodigo };

            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }

        public string ejecutaSSISTextoPieFactura(EVNETECEntities contexto)
        {
            string sql = "EXEC  [SOLTENIX].[TextoPieFacturaSSIS] ";

            string cade = contexto.Database.SqlQuery<string>(sql).First();
            return cade;
        }

        public string ejecutaSSISActCuentaCentral(string pcodigo, bool pcliente, EVNETECEntities contexto)
        {
            // pcliente goes out as a bit after the code, and both positions must follow the
            // procedure's parameter order.
            string sql = " EXEC  [SOLTENIX].[ActCuentaCentralSSIS]  @pcodigo, @pcliente ";
            var _pcodigo = new SqlParameter("@pcodigo", pcodigo);
            var _pcliente = new SqlParameter("@pcliente", pcliente);
            object[] parametros = { _pcodigo, _pcliente };

            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }

        public string ejecutaSSISEventosVariables(int pnumEvento, EVNETECEntities contexto)
        {
            string sql = " EXEC  [SOLTENIX].[EventoCentralSSIS]  @pnumEvento  ";
            // The event number is sent as an int through @pnumEvento.
            var _pnumEvento = new SqlParameter("@pnumEvento", pnumEvento);
            object[] parametros = { _pnumEvento };

            string cade = contexto.Database.SqlQuery<string>(sql, parametros).First();
            return cade;
        }
    }
}
