/*
 * Builds Entity Framework connection strings from appSettings. Each method fills a
 * SqlConnectionStringBuilder with a server, a database and credentials passed through
 * Seguridad.Decrypt, then wraps that string in an EntityConnectionStringBuilder with the SqlClient
 * provider and the model metadata. The two methods differ in the server and database keys they
 * read, in the connect timeout, and in what they return on failure.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace Soltenix.Comun.Utils
{
    public static class ConexionBDCOI
    {
        /// <summary>
        /// Targets the database named by the Server and DataBase keys; any exception while building
        /// is swallowed, so callers never see it.
        /// </summary>
        public static string CadenaConexion()
        {
            try
            {
                string Servidor, BaseDatos, Usuario, Clave, BdEspejo;
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                Servidor = ConfigurationManager.AppSettings["Server"];
                BaseDatos = ConfigurationManager.AppSettings["DataBase"];
                Usuario = ConfigurationManager.AppSettings["User"];
                Clave = ConfigurationManager.AppSettings["Pass"];
                BdEspejo = ConfigurationManager.AppSettings["ServidorEspejo"];
                builder.DataSource = Servidor;
                builder.InitialCatalog = BaseDatos;
                // Both credentials go through Seguridad.Decrypt before use, and both methods read
                // the same User and Pass keys.
                builder.UserID = Seguridad.Decrypt(Usuario);
                builder.Password = Seguridad.Decrypt(Clave);
                // Lets one connection keep several active result sets open at once.
                builder.MultipleActiveResultSets = true;
                // ConnectTimeout is in seconds: 600 allows up to ten minutes to open the
                // connection, against the builder default of 15 used by CadenaConexionCentral.
                builder.ConnectTimeout = 600;
                string sqlConnectionString = builder.ToString();

                // Metadata points at the SoltenixRennonoModel resources embedded in a loaded assembly;
                // both methods must name the same files.
                System.Data.EntityClient.EntityConnectionStringBuilder entityBuilder = new System.Data.EntityClient.EntityConnectionStringBuilder()
                {
                    Provider = "System.Data.SqlClient",
                    ProviderConnectionString = sqlConnectionString,
                    Metadata = @"res://*/Entity Manager.SoltenixRennonoModel.csdl|res://*/Entity Manager.SoltenixRennonoModel.ssdl|res://*/Entity Manager.SoltenixRennonoModel.msl"
                };
                // The returned value embeds the whole SQL connection string as the provider
                // connection string beside the provider name and metadata.
                return entityBuilder.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Failure here gives an empty string, not null, so a caller handling both methods
                // must check for each.
                return string.Empty;
            }
        }

        /// <summary>
        /// Targets the ServerCentral and DataBaseCentral keys with the same User and Pass as
        /// CadenaConexion, and leaves ConnectTimeout at its default.
        /// </summary>
        public static string CadenaConexionCentral()
        {
            try
            {
                string Servidor, BaseDatos, Usuario, Clave, BdEspejo;
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                Servidor = ConfigurationManager.AppSettings["ServerCentral"];
                BaseDatos = ConfigurationManager.AppSettings["DataBaseCentral"];
                Usuario = ConfigurationManager.AppSettings["User"];
                Clave = ConfigurationManager.AppSettings["Pass"];
                BdEspejo = ConfigurationManager.AppSettings["ServidorEspejoCentral"];
                builder.DataSource = Servidor;
                builder.InitialCatalog = BaseDatos;
                builder.UserID = Seguridad.Decrypt(Usuario);
                builder.Password = Seguridad.Decrypt(Clave);
                builder.MultipleActiveResultSets = true;
                string sqlConnectionString = builder.ToString();

                System.Data.EntityClient.EntityConnectionStringBuilder entityBuilder = new System.Data.EntityClient.EntityConnectionStringBuilder()
                {
                    Provider = "System.Data.SqlClient",
                    ProviderConnectionString = sqlConnectionString,
                    Metadata = @"res://*/Entity Manager.SoltenixRennonoModel.csdl|res://*/Entity Manager.SoltenixRennonoModel.ssdl|res://*/Entity Manager.SoltenixRennonoModel.msl"
                };
                return entityBuilder.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Failure here gives null rather than the empty string CadenaConexion returns.
                return null;
            }
        }
    }
}
