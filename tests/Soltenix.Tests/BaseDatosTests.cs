using System;
using Soltenix.Gestor.Managers;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>The Managers on the SQL Server stand-in, with ConexionBDCOI's connection strings.</summary>
    [Collection("Sql")]
    public class BaseDatosTests
    {
        [Fact]
        public void Configuracion_GrabaEnTransaccionYLeeDelServidor()
        {
            var manager = new ConfiguracionManager();

            Assert.True(manager.ModificaInsertaValorConfig("WC_PRUEBA", "uno", "S"));
            Assert.Equal("uno", new ConfiguracionManager().ObtieneValorConfig("wc_prueba"));
            // A value past the column's length fails inside the transaction, which rolls back: the old value stays.
            Assert.False(manager.ModificaInsertaValorConfig("WC_PRUEBA", new string('x', 600), "S"));
            Assert.Equal("uno", new ConfiguracionManager().ObtieneValorConfig("WC_PRUEBA"));
            Assert.InRange(manager.FechaServidor(), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }
    }
}
