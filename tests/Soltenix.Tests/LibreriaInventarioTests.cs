using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>
    /// Soltenix.Gestor's stock, recipe, event and inventory jobs that no screen reaches (gaps/core.md §2b), called as a
    /// program would (new XxxManager() on ConexionBDCOI's settings) on rows each test inserts: codes starting with 8,
    /// dates in 2034.
    /// </summary>
    [Collection("Sql")]
    public class LibreriaInventarioTests
    {
        #region Ayudas
        static void Sql(string sql) { using (var c = new EVNETECEntities(ConexionBDCOI.CadenaConexion())) c.Database.ExecuteSqlCommand(sql); }
        static T Uno<T>(string sql) { using (var c = new EVNETECEntities(ConexionBDCOI.CadenaConexion())) return c.Database.SqlQuery<T>(sql).First(); }
        static string Columna(DataTable t, string col) => t == null ? null : string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[col]));
        #endregion

        #region Productos
        [Fact]
        public void AdicionesYExtras_SeGrabanLeenYBorran()
        {
            var adiciones = new AdicionManager();
            Assert.Equal("OK", adiciones.InsertaModificaAdicion(new List<AdicionDisponibles> { new AdicionDisponibles { CodAdicion = "8A1", Nombre = "papas extra", Activo = true }, new AdicionDisponibles { CodAdicion = "8A2", Nombre = "arroz", Activo = false } }));
            Assert.Equal("PAPAS EXTRA", adiciones.ObtieneAdicion().Single(a => a.CodAdicion.StartsWith("8A")).Nombre);

            var extras = new ExtrasManager();
            Assert.Equal("OK", extras.InsertaModificaExtras(new List<Extras> { new Extras { CodExtra = "8E1", Titulo = "salsa", CodProducto = "801001", CodProducto2 = "" } }));
            Assert.True(extras.ModificaInsertaExtras(new List<Extras> { new Extras { CodExtra = "8E2", Titulo = "queso", CodProducto = "801002", CodProducto2 = "801001" } }, null));
            Assert.Equal("8E1,8E2", string.Join(",", extras.ObtieneExtraProducto("801001").Select(e => e.CodExtra).OrderBy(c => c)));
            Assert.True(extras.BorraExtraProducto("801001"));
            Assert.Equal("8E2", extras.ObtieneExtraProducto("801001").Single().CodExtra); // kept: 801001 is its second product only
        }

        [Fact]
        public void PresasYSodas_DelProductoSeReemplazanYBorran()
        {
            Sql("INSERT INTO SOLTENIX.PresasDisponibles VALUES ('8P1', 'PIERNA', 1), ('8P2', 'ALA', 1); INSERT INTO SOLTENIX.SodasDisponibles VALUES ('8S1', 'COLA', 1)");
            var presas = new PresasManager();
            Assert.True(presas.ModificaInsertaPresas(new List<Presas> { new Presas { CodPresas = "8P1", Titulo = "pierna", CodProducto = "802001", CodProducto2 = "" } }));
            Assert.Equal("OK", presas.InsertaModificaPresas(new List<Presas> { new Presas { CodPresas = "8P2", Titulo = "ala", CodProducto = "802001", CodProducto2 = "" } }, "802001"));
            Assert.Equal("8P2|ALA", string.Join(",", presas.ObtienePresasProducto("802001").Select(p => p.CodPresas + "|" + p.Titulo)));
            Assert.Equal(2, presas.ObtieneListaPresasDisponibles("8P").Count);
            Assert.True(presas.BorraPresasProducto("802001"));
            Assert.Empty(presas.ObtienePresasProducto("802001"));

            var sodas = new SodasManager();
            Assert.True(sodas.ModificaInsertaSodas(new List<Sodas> { new Sodas { CodSodas = "8S1", Titulo = "cola", CodProducto = "802001", CodProducto2 = "" } }, "802001"));
            Assert.Equal("COLA", sodas.ObtieneListaSodasProducto("802001").Single().Titulo);
            Assert.Equal("COLA", sodas.ObtieneListaSodasDisponibles("8S").Single().Nombre);
            Assert.True(sodas.BorraSodasProducto("802001"));
            Assert.Empty(sodas.ObtieneListaSodasProducto("802001"));
        }
        #endregion
    }
}
