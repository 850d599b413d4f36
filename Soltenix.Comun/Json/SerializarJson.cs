using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Comun.Json
{
    /// <summary>
    /// JSON for the web APIs and for the stored procedures that take a whole entity as one parameter.
    /// </summary>
    public static class SerializarJson
    {
        public static string Serializar<TEntity>(TEntity entidad) where TEntity : class
        {
            return JsonConvert.SerializeObject(entidad);
        }

        public static string Serializar<TEntity>(IEnumerable<TEntity> entidades) where TEntity : class
        {
            return JsonConvert.SerializeObject(entidades);
        }

        public static TEntity DesSerializar<TEntity>(string json)
        {
            return JsonConvert.DeserializeObject<TEntity>(json);
        }

        public static IEnumerable<TEntity> DesSerializarList<TEntity>(string json)
        {
            return JsonConvert.DeserializeObject<List<TEntity>>(json);
        }

        /// <summary>An array with one object per row, named by column.</summary>
        public static string DataTableToJson(DataTable dt)
        {
            return JsonConvert.SerializeObject(dt);
        }
    }
}
