/*
 * Calls the screens' static save methods directly, the way their buttons would, and then reads the
 * results back through separate Manager instances. All of them run against the one ServidorSql
 * fixture of the "Sql" collection, so they share its database rows. Tests that change a shared
 * value start by reading the current value or a baseline. Their assertions sit inside try, and the
 * matching finally writes the earlier value back. Rows that a test only adds, such as the new
 * profile, the goods entry, the order, the printer product and the online payment form, are not
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.App.Formularios;
using Soltenix.App.Formularios.Configuracion;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Impresoras;
using Xunit;
using PedidosCentralDetalle = Soltenix.Poco.Entity_Manager.PedidosCentralDetalle;

namespace Soltenix.Tests
{
    /// <summary>
    /// The leaf screens of the menus, through their own logic (the forms' static methods, so no display is needed)
    /// and read back through the Managers. Each test puts back the seed values that other tests rely on.
    /// </summary>
    [Collection("Sql")]
    public class PantallasSistemasTests
    {
        [Fact]
        public void CambiarPasswordIniciado_LaContrasenaAnteriorDejaDeServir()
        {
            // A wrong current password is refused. A non-null result is read as an error message
            // and null as success, as the next call shows.
            Assert.NotNull(CambiarPasswordIniciado.CambiaPassword("0002", "Mala.2026", "Otra.2027", "Otra.2027"));
            try
            {
                // With the seed password as the current one the change succeeds, so ValidaIngreso
                // must now reject the old password and accept the new one.
                Assert.Null(CambiarPasswordIniciado.CambiaPassword("0002", "Cajero.2026", "Otra.2027", "Otra.2027"));
                Assert.NotEqual(Principal.IngresoCorrecto, Principal.ValidaIngreso("0002", "Cajero.2026"));
                Assert.Equal(Principal.IngresoCorrecto, Principal.ValidaIngreso("0002", "Otra.2027"));
            }
            finally
            {
                // Changes back using the new password as the current one. Its result is not
                // checked, so a failed change here goes unnoticed.
                CambiarPasswordIniciado.CambiaPassword("0002", "Otra.2027", "Cajero.2026", "Cajero.2026");
            }
        }

        [Fact]
        public void PerfilesYAccesos_ElPerfilNuevoAbreSuPantallaAlUsuario()
        {
            var login = new LoginManager();
            // Baseline: user 0002 starts without this screen, so the true at the end can only come
            // from the new profile.
            Assert.False(login.ControlaAccesoUsuario("0002", "PresasSodasDisponibles"));
            try
            {
                // Takes the access with code 104 of kind SUCURSAL from profile 0's list. The code
                // is trimmed before it is compared, and Activo is set so the save grants it.
                var acceso = new PersonalManager().ObtenerAccesosDePerfil(0).First(a => a.CodAcceso.Trim() == "104" && a.Acceso == "SUCURSAL");
                acceso.Activo = true;
                // Id 0 creates a new profile. Success 0 means saved and Data carries the new id as
                // text, while the name is stored uppercased.
                ResultadoDto perfil = Perfiles.GrabaPerfil(0, "prueba pantallas", new[] { acceso });
                Assert.Equal(0, perfil.Success);
                Assert.Contains(new PersonalManager().obtienePerfiles(), p => p.Nombre.Trim() == "PRUEBA PANTALLAS");

                Assert.Equal("OK", Accesos.AsignaPerfil("0002", int.Parse(perfil.Data)));
                Assert.True(login.ControlaAccesoUsuario("0002", "PresasSodasDisponibles"));
                // Facturacion stays closed, so the profile grants only the one access that was
                // passed in.
                Assert.False(login.ControlaAccesoUsuario("0002", "Facturacion"));
            }
            finally
            {
                // Puts user 0002 back on profile 2. The profile created above is not deleted.
                Accesos.AsignaPerfil("0002", 2);
            }
        }
    }

    [Collection("Sql")]
    public class PantallasAlmacenesTests
    {
        /// <summary>
        /// Current stock of the insumo for "01", taken as the Cantidad of the first row.
        /// </summary>
        static decimal Saldo(string pCodInsumo)
        {
            return new StockInsumoManager().ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(pCodInsumo, "01").First().Cantidad;
        }

        [Fact]
        public void IngresoMercaderia_SumaAlSaldoYSaleEnElReporteDeLaSucursal()
        {
            decimal antes = Saldo("103001");
            DateTime ahora = new ConfiguracionManager().FechaServidor();
            var lineas = new List<IngresoSalidasAlmacenDetalleDto> { new IngresoSalidasAlmacenDetalleDto { CodInsumo = "103001", SaldoActual = antes, Cantidad = 24 } };

            // Invoice 4711 with one line of 24 units. If antes was 100, the saldo must read 124
            // afterwards.
            Assert.Equal("OK", IngresoMercaderia.GrabaIngreso("01", "0001", "01", null, 4711, "PRUEBA", ahora, lineas));
            Assert.Equal(antes + 24, Saldo("103001"));
            // The report gives Cantidad as a string, so it is parsed with the invariant culture,
            // where "24" and "24.00" both equal 24 whatever the machine's culture is.
            Assert.Contains(ReporteIngresoSucursal.ObtieneIngresos("01", ahora.Date, ahora.Date, ""),
                            r => r.Factura == "4711" && r.Articulo == "GASEOSA 500ML" && decimal.Parse(r.Cantidad, System.Globalization.CultureInfo.InvariantCulture) == 24);
            // An entry with no lines must come back with something other than "OK".
            Assert.NotEqual("OK", IngresoMercaderia.GrabaIngreso("01", "0001", "01", null, 4712, "", ahora, new List<IngresoSalidasAlmacenDetalleDto>()));
        }

        [Fact]
        public void PedidosCentral_GrabaElPedidoYSuConfirmacionSumaLoRecibido()
        {
            DateTime ahora = new ConfiguracionManager().FechaServidor();
            decimal antes = Saldo("102001");
            string error;
            // The return value is the order number, and a failure message comes out through error.
            // A positive number means the order was saved, and error becomes the assert message
            // otherwise.
            int numero = PedidosCentral.GrabaPedido("01", "0001", null, "PRUEBA", ahora,
                new List<PedidosCentralDetalle> { new PedidosCentralDetalle { CodInsumo = "102001", SaldoActual = antes, Cantidad = 30 } }, out error);
            Assert.True(numero > 0, error);
            Assert.Contains(new PedidosCentralManager().ObtieneDetalleDePedido("01", numero), d => d.CodigoInsumo == "102001" && !d.Confirmado);
            // Placing the order leaves stock unchanged.
            Assert.Equal(antes, Saldo("102001"));

            // 30 units ordered but 25 received: only the received quantity is added, so 100
            // becomes 125.
            Assert.Equal("OK", PedidosCentralCentralGabo.ConfirmaPedido("01", numero, ahora,
                new List<PedidosCentralDetalle> { new PedidosCentralDetalle { CodInsumo = "102001", CantidadRecibida = 25 } }));
            Assert.Equal(antes + 25, Saldo("102001"));
            Assert.All(new PedidosCentralManager().ObtieneDetalleDePedido("01", numero), d => Assert.True(d.Confirmado && d.Entregado));
        }
    }

    [Collection("Sql")]
    public class PantallasConfiguracionTests
    {
        [Fact]
        public void ImpresorasYProductos_ElProductoSaleEnLaImpresoraDelPuntoDeVenta()
        {
            Func<int, string> fisica = alias => new ImpresorasManager().ObtieneImpresorasSegunPuntodeVenta("02").First(i => i.CodImpresora == alias).ImpresoraFisica.Trim();
            // Captures the physical printers of aliases 1 and 3 on point of sale 02 before any
            // change, so finally can write them back.
            var semilla = new[] { 1, 3 }.Select(a => new PuntoDeVentaImpresoraDto { CodImpresora = a, ImpresoraFisica = fisica(a) }).ToList();
            try
            {
                // Two aliases may point at the same physical printer.
                Assert.Equal("OK", Impresoras.GrabaImpresoras("02", new[] { new PuntoDeVentaImpresoraDto { CodImpresora = 1, ImpresoraFisica = "Caja1" },
                                                                          new PuntoDeVentaImpresoraDto { CodImpresora = 3, ImpresoraFisica = "Caja1" } }));
                Assert.Equal("Caja1", fisica(3));
            }
            finally
            {
                Impresoras.GrabaImpresoras("02", semilla);
            }
            // After the restore, alias 3 must read "Cocina" again, which checks both the restore
            // and the seed value.
            Assert.Equal("Cocina", fisica(3));

            Assert.Equal("OK", ConfigurarProductosParaImpresora.GrabaProductos(3, new[] { new Soltenix.Poco.Modelos.Configuracion.ProductosImpresoraDto { CodTexto = "201002", NombreTexto = "VALE FRANQUICIA", Grupo = 1 } }));
            // Exactly one row for printer 3 and product 201002. This assignment is not undone.
            Assert.Equal(1, new ImpresorasManager().ObtenerPorductosImpresoraValidos(3, "201002").Rows.Count);
        }

        [Fact]
        public void ZonaCosto_GrabaElCostoDeEnvio()
        {
            try
            {
                // Null means saved, and a negative cost returns a non-null message.
                Assert.Null(ZonaCosto.GrabaCostos("01", new Dictionary<int, decimal> { { 1, 12.5m } }));
                Assert.Equal(12.5m, new ZonaCostoManager().ObtenerZonaCostoPorId("01", 1).Costo);
                Assert.NotNull(ZonaCosto.GrabaCostos("01", new Dictionary<int, decimal> { { 1, -1m } }));
            }
            finally
            {
                // Writes 10 back for zone 1 of branch 01.
                ZonaCosto.GrabaCostos("01", new Dictionary<int, decimal> { { 1, 10m } });
            }
        }

        [Fact]
        public void ConfigFormasPagoOnline_AgregaYCambiaLaFormaDePago()
        {
            // Success 0 means saved, and Data holds the new id as text. The name is read back
            // uppercased.
            ResultadoDto nueva = ConfigFormasPagoOnline.GrabaFormaPago(new FormaPagosOnlineDto { CodCliente = "T100", Nombre = "tarjeta web", Activo = true });
            Assert.Equal(0, nueva.Success);
            int id = int.Parse(nueva.Data);
            Assert.Contains(new FormaPagosOnlineManager().DatosFormaPagosOnline("T100", true), f => f.FormaPagoOnlineId == id && f.Nombre == "TARJETA WEB");

            // Passing the existing id updates that row instead of inserting a new one, here
            // turning it inactive.
            Assert.Equal(0, ConfigFormasPagoOnline.GrabaFormaPago(new FormaPagosOnlineDto { CodCliente = "T100", FormaPagoOnlineId = id, Nombre = "TARJETA WEB", Activo = false }).Success);
            // This list gives the id as the string Codigo, so it is compared with id.ToString().
            Assert.Contains(new FormaPagosOnlineManager().ListaFormasPagoOniline("T100", false, true), f => f.Codigo == id.ToString() && !f.Activo);
        }
    }
}
