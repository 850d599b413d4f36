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

namespace Soltenix.Tests
{
    /// <summary>The program's login (Principal) on the seeded users.</summary>
    [Collection("Sql")]
    public class IngresoTests
    {
        [Fact]
        public void Principal_ValidaElIngresoYCargaLaConfiguracion()
        {
            Assert.Equal(Soltenix.App.Formularios.Principal.IngresoCorrecto, Soltenix.App.Formularios.Principal.ValidaIngreso("0001", "Admin.2026"));
            int errado = Soltenix.App.Formularios.Principal.ValidaIngreso("0001", "mala");
            Assert.Equal("Password incorrecto, por favor revise.", Soltenix.App.Formularios.Principal.MensajeIngreso(errado));
            Assert.Equal(-1, Soltenix.App.Formularios.Principal.ValidaIngreso("9999", "Admin.2026"));

            Soltenix.App.Formularios.Principal.CargaConfiguracion();
            Assert.Equal("01", Soltenix.App.Formularios.Principal.WC_SUC);
        }
    }
}
