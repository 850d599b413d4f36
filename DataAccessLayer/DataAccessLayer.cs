/*
 * Wraps ADO.NET access to SQL Server, plus one ODBC path, in objects that collect a command name
 * and an ordered list of name/value parameters before running. Each execution method builds a new
 * connection and command from the connection string it is given, copies the parameter list into
 * the command, then opens, runs and closes. Transaccion runs the procedures of several DAL objects
 * inside one transaction, ScalarFunctions returns a single value, and Config reads VARIABLE/VALOR
 * rows. Every SQL Server path rethrows SqlException as a plain Exception with the same message and
 * the original as InnerException, while the ODBC path stores its error in Error instead.
 */
#region namespaces
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
#endregion
namespace DataAccessLayer
{
    #region Clase para acceso a storeprocedure
    /// <summary>
    /// Parameters accumulate and no run clears them, so reusing one instance sends them again, and
    /// adding a name twice puts it into the command twice.
    /// </summary>
    public class DAL
    {

        /// <summary>
        /// Stored procedure name, or command text for RealizarConsultaODBC; it stays empty after
        /// the parameterless constructor until nombreSP is assigned.
        /// </summary>
        private string NombreSP = string.Empty;
        /// <summary>
        /// Every execution method copies this list in insertion order, except the DataTable
        /// overload of EjecutarConsulta.
        /// </summary>
        List<ParametrosSP> Lista = new List<ParametrosSP>();
        /// <summary>
        /// Gets the OdbcException message in RealizarConsultaODBC and is reset to empty after each
        /// successful run.
        /// </summary>
        private string MensajeError = string.Empty;
        public DAL(string NombreStoreProcedure)
        {
            NombreSP = NombreStoreProcedure;
        }

        public DAL()
        {
        }


        /// <summary>
        /// Appends without checking for duplicates. AddWithValue later infers the SQL type from the
        /// value's runtime type, and a C# null counts as not supplied rather than SQL NULL, so pass
        /// DBNull.Value for NULL.
        /// </summary>
        public void AgregarParametro(string NombreParametro, object ValorParametro)
        {
            Lista.Add(new ParametrosSP(NombreParametro,ValorParametro));
        }

        /// <summary>
        /// Returns the live list, which Transaccion also reads; the setter replaces it wholesale.
        /// </summary>
        public List<ParametrosSP> Items
        {
            get
            {
                return (Lista);
            }
            set
            {
                Lista = value;
            }
        }

        public string nombreSP
        {
            get
            {
                return (NombreSP);
            }
            set
            {
                NombreSP = value;
            }
        }

        public string Error
        {
            get
            {
                return (MensajeError);
            }
        }

        /// <summary>
        /// Returns true on success and never returns false, because any failure leaves as an
        /// exception. CommandTimeout is in seconds, so 3000 allows 50 minutes.
        /// </summary>
        public Boolean EjecutarStoreProcedure(string CadenaConexion)
        {

            SqlConnection con = new SqlConnection(CadenaConexion);
            SqlCommand cmd = new SqlCommand(NombreSP, con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandTimeout = 3000;
            for (int i = 0; i < Lista.Count; i++)
            {
                cmd.Parameters.AddWithValue(Lista[i].NombreParametro, Lista[i].ValorParametro);
            }
            try
            {
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                MensajeError = string.Empty;
                return (true);
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// Fills and returns the first result set of the procedure; the 6000-second timeout allows
        /// 100 minutes.
        /// </summary>
        public DataTable RealizarConsulta(string CadenaConexion)
        {
            DataTable DT = new DataTable();
            SqlConnection con = new SqlConnection(CadenaConexion);
            SqlDataAdapter da = new SqlDataAdapter(NombreSP, con);
            da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            da.SelectCommand.CommandTimeout = 6000;
            for (int i = 0; i < Lista.Count; i++)
            {
                da.SelectCommand.Parameters.AddWithValue(Lista[i].NombreParametro, Lista[i].ValorParametro);
            }
            try
            {
                con.Open();
                da.Fill(DT);
                con.Close();
                MensajeError = string.Empty;
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message, e);
            }
            return (DT);
        }

        /// <summary>
        /// Sends NombreSP as ODBC command text, since no CommandType is set. ODBC binds parameters
        /// by position to ? markers, so the order of AgregarParametro calls matters and the names
        /// are ignored. On an OdbcException nothing is thrown: Error gets the message and the empty
        /// or partly filled table is returned, so callers must check Error.
        /// </summary>
        public DataTable RealizarConsultaODBC(string CadenaConexion)
        {
            DataTable DT = new DataTable();
            System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(CadenaConexion);
            System.Data.Odbc.OdbcDataAdapter da = new System.Data.Odbc.OdbcDataAdapter(NombreSP, con);
            da.SelectCommand.CommandTimeout = 3000;
            for (int i = 0; i < Lista.Count; i++)
            {
                da.SelectCommand.Parameters.AddWithValue(Lista[i].NombreParametro, Lista[i].ValorParametro);
            }
            try
            {
                
                con.Open();
                da.Fill(DT);
                con.Close();
                MensajeError = string.Empty;
            }
            catch (System.Data.Odbc.OdbcException e)
            {
                MensajeError = e.Message;
            }
            return (DT);
        }

        /// <summary>
        /// Runs select as SQL text and returns the affected-row count, for example 3 for an UPDATE
        /// that touches three rows, or -1 for a SELECT or under SET NOCOUNT ON. A two-argument call
        /// binds here rather than to the DataTable overload, because C# prefers the candidate that
        /// needs no omitted optional argument.
        /// </summary>
        public int EjecutarConsulta(string CadenaConexion, string select)
        {
            int  resultado = 0;
            SqlConnection con = new SqlConnection(CadenaConexion);
            SqlCommand cmd = new SqlCommand(select, con);
            cmd.CommandTimeout = 3000;
            for (int i = 0; i < Lista.Count; i++)
            {
                cmd.Parameters.AddWithValue(Lista[i].NombreParametro, Lista[i].ValorParametro);
            }
            try
            {
                con.Open();
                int i = cmd.ExecuteNonQuery();
                con.Close();
                MensajeError = string.Empty;
                resultado = i;
            }
            catch (SqlException e)
            {
                resultado = 0;
                
                throw new Exception(e.Message, e);
            }
            return resultado;
        }

        /// <summary>
        /// Chosen only when the bool argument is passed. The adapter opens its own connection from
        /// CadenaConexion to fill the table; Items is not applied, and the default 30-second
        /// command timeout holds.
        /// </summary>
        public DataTable EjecutarConsulta(string CadenaConexion, string select, bool esQuery = true)
        {
            DataTable DT = new DataTable();
            SqlConnection con = new SqlConnection(CadenaConexion);
            SqlCommand cmd = new SqlCommand(select, con);
           
            try
            {
                con.Open();
                using (SqlDataAdapter da = new SqlDataAdapter(select, CadenaConexion))
                {
                    da.SelectCommand.CommandType = System.Data.CommandType.Text;
                    da.Fill(DT);
                }
                con.Close();
                MensajeError = string.Empty;
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message, e);
            }
            return (DT);
        }

        /// <summary>
        /// Converts the first column of the first row with Convert.ToInt32: SELECT COUNT(*)
        /// returning 42 gives 42, and no rows gives null and so 0. A SQL NULL throws
        /// InvalidCastException, which is not wrapped because only SqlException is caught.
        /// </summary>
        public int EjecutarConsultaEscalar(string CadenaConexion, string select)
        {
            int resultado = 0;
            SqlConnection con = new SqlConnection(CadenaConexion);
            SqlCommand cmd = new SqlCommand(select, con);
            cmd.CommandTimeout = 3000;
            for (int i = 0; i < Lista.Count; i++)
            {
                cmd.Parameters.AddWithValue(Lista[i].NombreParametro, Lista[i].ValorParametro);
            }
            try
            {
                con.Open();
                int i = Convert.ToInt32(cmd.ExecuteScalar());
                con.Close();
                MensajeError = string.Empty;
                resultado = i;
            }
            catch (SqlException e)
            {
                resultado = 0;
                
                throw new Exception(e.Message, e);
            }
            return resultado;
        }
    }
    #endregion

    #region Clase que contiene los parámetros del storeprocedure
    /// <summary>
    /// Name/value pair consumed by AddWithValue; the name must match the name of the target
    /// parameter.
    /// </summary>
    public class ParametrosSP
    {
        private string Nombre = string.Empty;
        private object Valor = null;
        public ParametrosSP(string NombreParametro, object ValorParametro)
        {
            Nombre = NombreParametro;
            Valor = ValorParametro;
        }
        public string NombreParametro
        {
            get
            {
               return(Nombre);
            }
            set
            {
                Nombre = value;
            }
        }
        public object ValorParametro
        {
            get
            {
                return (Valor);
            }
            set
            {
                Valor = value;
            }
        }
    }
    #endregion

    #region Clase para realizar transacciones
    /// <summary>
    /// Reads only the nombreSP and Items of each DAL; the DAL's own execution methods and error
    /// state play no part.
    /// </summary>
    public class Transaccion
    {
        private string MensajeError = string.Empty;
        List<DAL> Lote=new List<DAL>();
        public Transaccion()
        {
        }
        public List<DAL> Items
        {
            get
            {
                return (Lote);
            }
        }

        public string Error
        {
            get
            {
                return (MensajeError);
            }
        }

        /// <summary>
        /// Opens one connection and one transaction, runs the procedure of each DAL in list order
        /// as a non-query, and commits only after all of them succeed. A SqlException in any step
        /// rolls back the earlier steps and is rethrown, and the finally block closes the
        /// connection either way. An empty batch returns true without connecting.
        /// </summary>
        public Boolean EjecutarTransaccion(string CadenaConexion)
        {
            if (Lote.Count > 0)
            {
                SqlConnection con = new SqlConnection(CadenaConexion);
                con.Open();
                SqlTransaction transaccion = con.BeginTransaction();
                try
                {
                    for (int i = 0; i < Lote.Count; i++)
                    {
                        SqlDataAdapter da = new SqlDataAdapter(Lote[i].nombreSP, con);
                        da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        da.SelectCommand.CommandTimeout = 3000;
                        for (int j = 0; j < Lote[i].Items.Count; j++)
                        {
                            da.SelectCommand.Parameters.AddWithValue(Lote[i].Items[j].NombreParametro, Lote[i].Items[j].ValorParametro);
                        }
                        // SqlClient requires each command on a connection with a pending local
                        // transaction to carry that transaction; without this line ExecuteNonQuery
                        // throws InvalidOperationException.
                        da.SelectCommand.Transaction = transaccion;
                        da.SelectCommand.ExecuteNonQuery();
                       
                    }
                    transaccion.Commit();
                    MensajeError = string.Empty;
                    return (true);
                }
                catch (SqlException e)
                {
                    transaccion.Rollback();
                    throw new Exception(e.Message, e);
                }
                finally
                {
                    con.Close();
                }
            }
            return true;
        }
    }

    #endregion

    #region Clase para invocar funciones escalares

    public class ScalarFunctions
    {
        private string NombreFN = string.Empty;
        List<ParametrosFN> ListaFN = new List<ParametrosFN>();
        private string MensajeError = string.Empty;
        public ScalarFunctions(string NombreFuncion)
        {
            NombreFN = NombreFuncion;
        }

        public ScalarFunctions()
        {
        }

        public void AgregarParametro(string NombreParametro, object ValorParametro)
        {
            ListaFN.Add(new ParametrosFN(NombreParametro, ValorParametro));
        }

        public List<ParametrosFN> Items
        {
            get
            {
                return (ListaFN);
            }
            set
            {
                ListaFN = value;
            }
        }

        public string nombreFN
        {
            get
            {
                return (NombreFN);
            }
            set
            {
                NombreFN = value;
            }
        }

        /// <summary>
        /// Returns the first cell as a string boxed in object. A SQL NULL gives an empty string;
        /// with no rows, ExecuteScalar returns null and ToString throws NullReferenceException,
        /// which is not wrapped.
        /// </summary>
        public object EjecutaFuncion(string CadenaConexion)
        {
            object resultado = null;
            SqlConnection con = new SqlConnection(CadenaConexion);
            SqlCommand cmd = new SqlCommand(NombreFN, con);
            cmd.CommandTimeout = 3000;
            for (int i = 0; i < ListaFN.Count; i++)
            {
                cmd.Parameters.AddWithValue(ListaFN[i].NombreParametro, ListaFN[i].ValorParametro);
            }
            try
            {
                con.Open();
                resultado = cmd.ExecuteScalar().ToString();
                con.Close();
                MensajeError = string.Empty;
            }
            catch (SqlException e)
            {
               throw new Exception(e.Message, e);
            }
            return resultado;
        }
    }
    #endregion

    #region Clase con Reader
    /// <summary>
    /// Procedure parameters go in Itemes; Items is a separate list that EjecutaConfig neither reads
    /// nor fills.
    /// </summary>
    public class Config
    {
        
        List<ParametrosConfig> ListaConfig = new List<ParametrosConfig>();
        List<ParametrosSP> Lista = new List<ParametrosSP>();
        private string NombreSP = string.Empty;
        public Config(string NombreStoreProcedure)
        {
            NombreSP = NombreStoreProcedure;
        }

        public Config()
        {
        }

        public List<ParametrosConfig> Items
        {
            get
            {
                return (ListaConfig);
            }
            set
            {
                ListaConfig = value;
            }
        }

        public void AgregarParametro(string NombreParametro, object ValorParametro)
        {
            Lista.Add(new ParametrosSP(NombreParametro, ValorParametro));
        }
        public List<ParametrosSP> Itemes
        {
            get
            {
                return (Lista);
            }
            set
            {
                Lista = value;
            }
        }
        public string nombreSP
        {
            get
            {
                return (NombreSP);
            }
            set
            {
                NombreSP = value;
            }
        }
        /// <summary>
        /// Builds one ParametrosConfig per row and returns an empty list when there are none. A
        /// missing VARIABLE or VALOR column throws IndexOutOfRangeException, and a NULL VARIABLE
        /// fails the string cast with InvalidCastException; neither is wrapped. A NULL VALOR stays
        /// DBNull.Value.
        /// </summary>
        public List<ParametrosConfig> EjecutaConfig(string CadenaConexion)
        {
           
            List<ParametrosConfig> resultado = new List<ParametrosConfig>();
            SqlConnection con = new SqlConnection(CadenaConexion);
            DbDataReader reader= null;

            SqlCommand cmd = new SqlCommand(NombreSP, con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandTimeout = 3000;
            for (int i = 0; i < Lista.Count; i++)
            {
                cmd.Parameters.AddWithValue(Lista[i].NombreParametro, Lista[i].ValorParametro);
            }
            try
            {
                con.Open();
                reader = cmd.ExecuteReader();
                while(reader.Read())
                {
                    resultado.Add(new ParametrosConfig((string)reader["VARIABLE"], reader["VALOR"]));
                }
                reader.Close();
                con.Close();
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message, e);
            }
            return (resultado);
        }
    }
    #endregion

    #region Clase que contiene los parámetros de las funciones escalares
    /// <summary>
    /// Same shape as ParametrosSP, used by ScalarFunctions.
    /// </summary>
    public class ParametrosFN
    {
        private string Nombre = string.Empty;
        private object Valor = null;
        public ParametrosFN(string NombreParametro, object ValorParametro)
        {
            Nombre = NombreParametro;
            Valor = ValorParametro;
        }
        public string NombreParametro
        {
            get
            {
                return (Nombre);
            }
            set
            {
                Nombre = value;
            }
        }
        public object ValorParametro
        {
            get
            {
                return (Valor);
            }
            set
            {
                Valor = value;
            }
        }
    }
    #endregion

    #region Clase que representa un parámetro de configuración

    /// <summary>
    /// Holds one row from EjecutaConfig: the VARIABLE text and the raw VALOR object.
    /// </summary>
    public class ParametrosConfig
    {
        private string NombreVariable = string.Empty;
        private object ValorVariable = null;
        public ParametrosConfig(string NombreParametro, object ValorParametro)
        {
            NombreVariable = NombreParametro;
            ValorVariable = ValorParametro;
        }
        public string NombreParametro
        {
            get
            {
                return (NombreVariable);
            }
            set
            {
                NombreVariable = value;
            }
        }
        public object ValorParametro
        {
            get
            {
                return (ValorVariable);
            }
            set
            {
                ValorVariable = value;
            }
        }
    }
    #endregion
}
