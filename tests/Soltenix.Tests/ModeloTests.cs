using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>The EF model embedded in Soltenix.Poco, loaded as the Managers load it; no server is needed.</summary>
    public class ModeloTests
    {
        [Fact]
        public void ModeloEF_CargaValidaYMapeaCadaConjunto()
        {
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                var metadatos = ((IObjectContextAdapter)contexto).ObjectContext.MetadataWorkspace;

                // Generating the mapping views validates every entity set and association against the store.
                var errores = new List<EdmSchemaError>();
                ((StorageMappingItemCollection)metadatos.GetItemCollection(DataSpace.CSSpace)).GenerateViews(errores);
                Assert.Empty(errores.Select(e => e.Message));

                var contenedor = metadatos.GetEntityContainer("EVNETECEntities", DataSpace.CSpace);
                Assert.Equal(23, contenedor.FunctionImports.Count);

                // Every DbSet of the context gets its SQL, on its SOLTENIX table.
                var conjuntos = typeof(EVNETECEntities).GetProperties()
                    .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                    .ToList();
                Assert.Equal(157, conjuntos.Count);
                Assert.Equal(157, contenedor.EntitySets.Count);
                foreach (var conjunto in conjuntos)
                {
                    string sql = contexto.Set(conjunto.PropertyType.GetGenericArguments()[0]).ToString();
                    Assert.Contains("FROM [SOLTENIX].[" + conjunto.Name + "]", sql);
                }
                // The *_Result classes of the function imports map to their complex types.
                Assert.Equal(8, metadatos.GetItems<ComplexType>(DataSpace.OSpace).Count);
            }
        }
    }
}
