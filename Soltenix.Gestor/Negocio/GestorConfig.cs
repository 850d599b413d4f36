using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Soltenix.Gestor.Negocio
{
    public class GestorConfig : Interfaces.IGestorConfig 
    {
        /// <summary>
        /// Método DEPRECADO
        /// Pues la prop. Valor no es única, alguna seteada errada puede retorna más de 1 registro
        /// y explotar en Linq. Se uniformiza usando solo un método (el actual) <see cref="ObtieneValorConfig(string,
        /// EVNETECEntities)"/> para sacar el valor.
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<Config> ObtieneConfiguracion(string variable, EVNETECEntities contexto)
        {
            if (variable == string.Empty)
            {
                // An empty name returns every configuration row; only string.Empty triggers this,
                // so a null name falls through to the filtered query.
                return contexto.Config.ToList();
            }
            else
            {
                return contexto.Config.Where(x => x.Variable.Equals(variable)).ToList();
            }
        }

        public string ObtieneValorConfig(string variable, EVNETECEntities contexto)
        {
            // The name is upper-cased before matching, so callers may pass any case as long as
            // stored names are upper case. First throws when no row matches.
            return contexto.Config.First(c => c.Variable == variable.ToUpper()).Valor;
        }

        public string ObtieneNombreServidor(string pCodSucursal, EVNETECEntities contexto)
        {
            // Throws when the branch code does not exist, so callers get an exception rather than
            // an empty name.
            return contexto.Sucursales.First(s => s.CodSucursal.Equals(pCodSucursal)).NombreSucursal;
        }

        public DateTime ObtieneFechaServidor(EVNETECEntities contexto)
        {
            // Reads the database server clock rather than the local machine clock, so all
            // terminals share one date.
            return contexto.Database.SqlQuery<DateTime>(
                "SELECT GETDATE();").FirstOrDefault();
        }

        public DateTime FechaServidor(EVNETECEntities contexto)
        {
            var entities = contexto.Database.SqlQuery<DateTime>("SELECT GETDATE();").FirstOrDefault();
            return entities;
        }

        /// <summary>
        /// Retorna la última cotizacion del dólar, o
        /// si no se ha registrado la última cotización, retornará 0.
        /// </summary>
        /// <returns> 
        /// <see cref="Decimal"/>
        /// </returns>
        public decimal ObtieneUltimaCotizacionDolar(EVNETECEntities contexto)
        {
            // Max over a nullable date yields null on an empty table, in which case zero is
            // returned.
            var fechaMaxima = contexto.CotizacionDolar.Max(c => (DateTime?)c.FechaCotizacion);
            if (fechaMaxima == null)
                return decimal.Zero;
            var fechaServidor = fechaMaxima.Value;
            // Matches every rate on the calendar day of the latest entry, ignoring time of day;
            // with several rows that day, which one First picks is unspecified.
            var fechaCotizacion = contexto.CotizacionDolar
                .Where(c => c.FechaCotizacion.Year == fechaServidor.Year &&
                            c.FechaCotizacion.Month == fechaServidor.Month &&
                            c.FechaCotizacion.Day == fechaServidor.Day).First();

            if (fechaCotizacion != null)
                return fechaCotizacion.Compra;
            return decimal.Zero;
        }

        private class FechaServidorDto
        {
            public DateTime Fecha { get; set; }
        }
    }
}
