/*
 * Exercises the administration managers against a live database. Each test inserts its own rows
 * through raw SQL run on a short-lived entity context, calls a manager the way the program would,
 * then checks the return values or reads tables back with single-row queries. The Sql collection
 * makes xUnit run these tests one after another with the other classes that share the database.
 * Tests that change process-wide static settings or shared catalog rows put the old values back in
 * finally blocks, so later tests see the state they expect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Login;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>
    /// Soltenix.Gestor's administration jobs that no screen of this commit runs: the generic
    /// search tree, the main-window helpers, restaurant and voucher types, users per server, login history and menu,
    /// profiles and accesses, the sync jobs, tax legends, invoice footers and the sale menus. Called as a program would
    /// (new XxxManager() on ConexionBDCOI's settings) on rows each test inserts: codes starting with 6, dates in 2036.
    /// </summary>
    [Collection("Sql")]
    public class LibreriaAdministracionTests
    {
        #region Ayudas
        /// <summary>One call on a context of the branch catalog, or of the central one.</summary>
        static T Bd<T>(Func<EVNETECEntities, T> f, bool central = false) { using (var c = new EVNETECEntities(central ? ConexionBDCOI.CadenaConexionCentral() : ConexionBDCOI.CadenaConexion())) return f(c); }
        /// <summary>
        /// Runs one batch of statements on the branch connection; the affected-row count from
        /// ExecuteSqlCommand is returned, but no caller uses it.
        /// </summary>
        static int Sql(string sql) => Bd(c => c.Database.ExecuteSqlCommand(sql));
        /// <summary>
        /// Single throws unless the query yields exactly one row, so each caller's WHERE must match
        /// a single record; central switches to the central connection string.
        /// </summary>
        static T Uno<T>(string sql, bool central = false) => Bd(c => c.Database.SqlQuery<T>(sql).Single(), central);

        /// <summary>A staff member of branch 01 with a login (password 'x') and no login history.</summary>
        static void Persona(string cod, string paterno) =>
            Sql("INSERT INTO SOLTENIX.Personal (CodUsuario, Nombre, Paterno, Materno, FechaCrea, Activo, CodGrupoPersonal, Saldo, Credito) " +
                $"VALUES ('{cod}', 'PRUEBA', '{paterno}', 'SEIS', '20360101', 1, '01', 0, 0); INSERT INTO SOLTENIX.PersonalSucursal VALUES ('{cod}', '01', 1); " +
                $"INSERT INTO SOLTENIX.Login (CodUsuario, Pass, Opciones, FechaExp, Activo, Bloqueado) VALUES ('{cod}', 'x', '0', '20991231', 1, 0)");
        #endregion

        #region Arboles y ventana principal
        [Fact]
        public void Arbol_TituloListaYBusquedaDeTiposDePagoYSeries()
        {
            // The series row is inserted before the tree is built, because the ValesSeries tree
            // and filter below read it from the same branch database.
            Sql("INSERT INTO SOLTENIX.ValesSeries (CodReferencia, Fecha, Activo) VALUES ('6SERIE', '20360101', 1)");
            // An ArbolManager is bound to one catalog name when it is constructed, and PoblarArbol
            // and FiltroDatos then act on that catalog; an unknown name already throws in the
            // constructor, as the last assert shows.
            var pagos = new ArbolManager("TipoPago");
            var titulo = pagos.DefinirTituloFormulario("TipoPago");
            Assert.Equal("Tipo de Pago", titulo.Titulo);
            Assert.Equal("Tipos de Vales", pagos.DefinirTituloFormulario("TipoVale").Titulo);
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                // Top-level nodes report the parent code "0"; payment type 3 is a seeded row, so
                // it appears among them.
                Assert.Contains(pagos.PoblarArbol<TipoPagoLista>(false, true, contexto), t => t.TipoPagoId == 3 && t.Nombre == "PAGO QR" && t.CodTipoPagoPadre == "0");
                // With true the filter matches a name fragment, and only one seeded payment type
                // contains "TARJ", so Single holds.
                Assert.Equal("TARJETA", pagos.FiltroDatos<TipoPagoDto>("TARJ", true, contexto).Single().Nombre);
                var series = new ArbolManager("ValesSeries");
                Assert.Contains(series.PoblarArbol<ValesSeriesLista>(false, true, contexto), s => s.CodReferencia == "6SERIE" && s.CodReferenciaPadre == "0");
                Assert.Equal("6SERIE", series.FiltroDatos<ValesSeriesDto>("6SER", true, contexto).Single().CodReferencia);
            }
            Assert.Throws<NotImplementedException>(() => new ArbolManager("Inexistente"));
        }

        [Fact]
        public void Principal_SucursalNombreDelPersonalYCiudades()
        {
            var manager = new PrincipalManager();
            // true searches the branch name and false the branch code; both lead to the same
            // single branch.
            Assert.Equal("SUCURSAL PRADO", manager.FiltrarDatosSucursal("PRADO", true).Single().NombreSucursal);
            Assert.Equal("01", manager.FiltrarDatosSucursal("01", false).Single().CodSucursal);
            Assert.Equal("CAJERO PRUEBA UNO", manager.ObtenerNombrePersonal("0002"));
            // ciudad and ciudadCentral are static fields shared by the whole test process, so they
            // are saved before the setters run and restored in finally; otherwise the cities would
            // stay changed for the tests that follow.
            string ciudad = UtilFunciones.ciudad, central = UtilFunciones.ciudadCentral;
            try
            {
                manager.AsignarCiudad("COCHABAMBA");
                manager.AsignarCiudadCentral("LA PAZ");
                Assert.Equal(("COCHABAMBA", "LA PAZ"), (UtilFunciones.ciudad, UtilFunciones.ciudadCentral));
            }
            finally
            {
                UtilFunciones.ciudad = ciudad;
                UtilFunciones.ciudadCentral = central;
            }
        }
        #endregion

        #region Catalogos
        [Fact]
        public void TiposDeRestauranteYVale_SeGrabanBuscanYListan()
        {
            var tipos = new TipoRestauranteManager();
            // ObtenerCodigo proposes the next free code, and the expected "02" follows from the
            // seeded restaurant types.
            string codigo = tipos.ObtenerCodigo();
            Assert.Equal("02", codigo);
            Assert.True(tipos.InsertaUpdateTipoRestaurante(codigo, "HAMBURGUESERIA", true));
            // A second call with the same code updates instead of inserting: name and active flag
            // change, and the list below still has one row for the code.
            Assert.True(tipos.InsertaUpdateTipoRestaurante(codigo, "HAMBURGUESERIA GOURMET", false));
            var tipo = tipos.FiltroDatos<TipoRestauranteDto>("GOURMET", true).Single();
            Assert.Equal((codigo, false), (tipo.CodTipoRest, tipo.Activo));
            // The list's Nombre joins code and name with a space, for example "02 HAMBURGUESERIA
            // GOURMET".
            Assert.Contains(tipos.ObtieneListaTipoRestaurante<TipoRestauranteLista>(), t => t.CodTipoRest == codigo && t.Nombre == "02 HAMBURGUESERIA GOURMET");

            var vales = new TipoValeManager();
            // false looks up by code and true by description, as with the branch filter.
            Assert.Equal("VALE POR PRODUCTO", vales.FiltrarTipoVales<TipoValeDto>("2", false).Single().Descripcion);
            Assert.Contains(vales.FiltrarTipoVales<TipoValeDto>("POR VALOR", true), v => v.CodTipoVale == "1");
            Assert.Equal("SUCURSAL PRADO", new RegionesManager().ObtieneSucursal("01").NombreSucursal);
        }
        #endregion

        #region Usuarios, servidores y accesos
        [Fact]
        public void UsuarioServidores_SeAsignanListanPorRegionYReportanVersiones()
        {
            Persona("6001", "SERVIDORES");
            // Server B is inserted before server A in one region; the comma join below expects A
            // first, so the servers come back ordered by name and not by insertion.
            Sql("INSERT INTO SOLTENIX.Regiones (IdRegion, NombreRegion, Activo) VALUES (61, 'REGION SEIS', 1); " +
                "INSERT INTO SOLTENIX.Servidores (IdServidor, IdRegion, IpServidor, NombreServidor, Central, Activo) VALUES (61, 61, '10.6.0.1', 'SERVIDOR SEIS B', 0, 1), (62, 61, '10.6.0.2', 'SERVIDOR SEIS A', 1, 1); " +
                "INSERT INTO SOLTENIX.VersionesRennonoPos (IdServidor, Terminal, VersionEjecutable, FechaEjecutable, FechaEjecucion) VALUES (61, 'CAJA6', '2.6.0', '20360101', '20360102 08:00')");
            var manager = new UsuarioServidorManager();
            Assert.Equal("SERVIDOR SEIS A,SERVIDOR SEIS B", string.Join(",", manager.ObtenerRegionServidores(61).Select(s => s.NombreServidor)));

            // Each server of the region becomes one assignment row for the new user, with the
            // server's own IP copied in.
            var datos = manager.ObtenerRegionServidores(61).Select(s => new UsuarioServidoresDto { CodUsuario = "6001", IdRegion = 61, IdServidor = s.IdServidor, IpServidor = s.IpServidor, Activo = true }).ToList();
            Assert.Equal("OK", manager.InsertUpdateUsurioServidores(datos));
            Assert.Equal("OK", manager.InsertUpdateUsurioServidores(datos)); // already there: nothing added
            var asignados = manager.ObtenerDatosUsuarioServidor("6001", true);
            // Two rows after two saves of the same two servers confirm that the second save added
            // nothing.
            Assert.Equal(2, asignados.Count);
            // The name is built from first name, paternal and maternal surnames, and each row
            // carries the region name.
            Assert.All(asignados, a => Assert.Equal(("PRUEBA SERVIDORES SEIS", "REGION SEIS"), (a.Nombre, a.NombreRegion)));
            Assert.Contains(manager.ObtenerDatosUsuarioServidor("SERVIDORES", false), a => a.CodUsuario == "6001" && a.NombreServidor == "SERVIDOR SEIS A");

            var login = new LoginManager();
            // The login side gives the same two servers; the ids are sorted here because that
            // call's order is not what is being checked.
            Assert.Equal("61,62", string.Join(",", login.UsuarioServidores("6001", 61).Select(s => s.IdServidor).OrderBy(s => s)));
            // With region 0 the call still yields exactly one row, the user's only region.
            Assert.Equal("REGION SEIS", login.UsuarioServidoreRegion("6001", 0).Single().NombreRegion);
            // Only server B has a row in the versions table, so the report pairs its name with
            // that terminal and version.
            Assert.Contains(manager.ReporteVersionesRennonoPos(), v => v.Nombre == "SERVIDOR SEIS B" && v.Terminal == "CAJA6" && v.VersionEjecutable == "2.6.0");
        }

        [Fact]
        public void Login_PrimerIngresoGuardaHistorialYArmaElMenu()
        {
            Persona("6002", "HISTORIAL");
            var login = new LoginManager();
            // The password is passed already encrypted; the test then expects a history row
            // holding the terminal and the same encrypted text in Login.Pass.
            Assert.True(login.InsertaActualizaHistorialLogin("6002", "CAJA6", Seguridad.Encrypt("Nueva.2036")));
            Assert.Equal("CAJA6", Uno<string>("SELECT Terminal FROM SOLTENIX.HistorialLogin WHERE CodUsuario = '6002'"));
            Assert.Equal(Seguridad.Encrypt("Nueva.2036"), Uno<string>("SELECT Pass FROM SOLTENIX.Login WHERE CodUsuario = '6002'"));

            // The cashier's menu: its three sale processes under their root, each node once.
            var menu = login.CreaMenuPrincipal("0002", true);
            // Hijo can carry padding, hence Trim; the root 3 comes first, then its three sale
            // processes in code order.
            Assert.Equal("3,301,302,303", string.Join(",", menu.Select(m => m.Hijo.Trim())));
            Assert.Equal("0", menu.First().Padre);
        }

        [Fact]
        public void Accesos_PorUsuarioYPorTipoSeGrabanYSeLeen()
        {
            Persona("6003", "ACCESOS");
            var manager = new PersonalManager();
            // 0002 is the seeded cashier with profile 2, while the new user 6003 has no profile at
            // all.
            Assert.Equal(2, manager.ObtieneCodigoPerfilUsuario("0002").Single().CodPerfil);
            Assert.Empty(manager.ObtieneCodigoPerfilUsuario("6003"));
            var sucursal = manager.ObtenerArbolPorTipoAcceso("S");
            Assert.Contains(sucursal, a => a.Hijo == "303");
            // The tree for access type S and the table of tree accesses must have the same number
            // of rows.
            Assert.Equal(sucursal.Count, manager.ObtieneAccesosDeArbol().Rows.Count);

            // Two processes given by hand, without a profile.
            Func<string, AccesosDto> acceso = p => new AccesosDto { CodUsuario = "6003", Proceso = p, Activo = true, Grabar = true, Modificar = false, Eliminar = false, Sucursal = true };
            Assert.Equal("PROCESO CONCLUIDO", manager.InsertaAccesos(new List<AccesosDto> { acceso("301"), acceso("303") }));
            Assert.Equal("PROCESO CONCLUIDO", manager.InsertaAccesos(new List<AccesosDto> { acceso("301"), acceso("303") })); // saved again: the user keeps them
            var propios = manager.ObtenerAccesosPorUsuario("6003", "S");
            Assert.Equal("301,303", string.Join(",", propios.Where(a => a.Activo == true).Select(a => a.Hijo).OrderBy(h => h)));
            // The per-user list covers every node of the S tree and marks only the granted ones
            // active, so its count equals the tree's.
            Assert.Equal(sucursal.Count, propios.Count);
            // Without any profile, the two processes given by hand are already enough to pass the
            // Facturacion check.
            Assert.True(new LoginManager().ControlaAccesoUsuario("6003", "Facturacion"));
        }

        [Fact]
        public void Paquetes_LasSincronizacionesLlevanPersonalYLoginACentral()
        {
            Persona("6004", "CENTRAL");
            var paquetes = new PaquetesManager();
            // Each sync job reports success with the literal "PROCESO CONCLUIDO"; Personal is
            // synced first so that the central copy has the staff member the login belongs to.
            Assert.Equal("PROCESO CONCLUIDO", paquetes.ejecutaSSISPersonal("6004"));
            Assert.Equal("PROCESO CONCLUIDO", paquetes.ejecutaSSISLoginActCentral("6004"));
            // Changing the branch password and syncing again shows that the central login is
            // updated when it already exists, and is not only inserted once.
            Sql("UPDATE SOLTENIX.Login SET Pass = 'y' WHERE CodUsuario = '6004'");
            Assert.Equal("PROCESO CONCLUIDO", paquetes.ejecutaSSISLoginActCentral("6004"));
            // These reads go through the central connection, so they prove that the staff member,
            // the branch link and the new password all reached the central database.
            Assert.Equal("CENTRAL", Uno<string>("SELECT Paterno FROM SOLTENIX.Personal WHERE CodUsuario = '6004'", true));
            Assert.Equal("01", Uno<string>("SELECT CodSucursal FROM SOLTENIX.PersonalSucursal WHERE CodUsuario = '6004'", true));
            Assert.Equal("y", Uno<string>("SELECT Pass FROM SOLTENIX.Login WHERE CodUsuario = '6004'", true));
        }
        #endregion

        #region Configuracion
        [Fact]
        public void Leyendas_SeGrabanModificanYFiltranPorActivas()
        {
            var manager = new ConfiguracionManager();
            // InsertarLeyenda works as an upsert by code: the second call replaces both the text
            // and the flag of code 61.
            Assert.Equal("OK", manager.InsertarLeyenda("61", "Ley N° 453: prueba de leyenda", true));
            Assert.Equal("OK", manager.InsertarLeyenda("61", "Ley N° 453: leyenda retirada", false));
            Assert.Contains(manager.ObtieneLeyendas(false), l => l.CodLeyenda == "61" && l.Leyenda == "Ley N° 453: leyenda retirada" && l.Activo == false);
            // With true only active legends come back, so the retired 61 drops out while the
            // seeded 01 stays.
            Assert.DoesNotContain(manager.ObtieneLeyendas(true), l => l.CodLeyenda == "61");
            Assert.Contains(manager.ObtieneLeyendas(true), l => l.CodLeyenda == "01");
        }

        [Fact]
        public void PieDeFactura_NuevaVersionCierraLaAnteriorYSeLee()
        {
            var manager = new ImpresorasManager();
            // (true, 0) reads the current footer version, and its IdTexto is kept so the old
            // version can be read again and restored.
            var actual = manager.ListaTextoPieFactura(true, 0);
            int anterior = actual.First().IdTexto;
            Assert.Equal("OK", manager.GrabaConfigImpresionFacturaDto(new List<ConfigImpresionFacturaDto>
            {
                new ConfigImpresionFacturaDto { Seccion = 1, TextoLinea = "GRACIAS POR SU VISITA" },
                new ConfigImpresionFacturaDto { Seccion = 2, TextoLinea = "VUELVA PRONTO" }
            }));
            var nuevo = manager.ListaTextoPieFactura(true, 0);
            Assert.Equal("GRACIAS POR SU VISITA|VUELVA PRONTO", string.Join("|", nuevo.OrderBy(t => t.Seccion).Select(t => t.TextoLinea)));
            // Saving creates a new version whose IdTexto is one above the previous one, for
            // example 5 becomes 6, and every line of the new footer shares it.
            Assert.All(nuevo, t => Assert.Equal(anterior + 1, t.IdTexto));
            // false with an id reads that older version, which still holds the previous lines.
            Assert.Equal(actual.Select(t => t.TextoLinea), manager.ListaTextoPieFactura(false, anterior).Select(t => t.TextoLinea));
            // FechasPieDeFactura gives IdTexto as a string column, hence the cast to string and
            // the ToString on the side it is compared with.
            Assert.Contains(manager.FechasPieDeFactura().Rows.Cast<DataRow>(), r => (string)r["IdTexto"] == (anterior + 1).ToString());
            // The sale prints the footer it had before.
            Assert.Equal("OK", manager.GrabaConfigImpresionFacturaDto(actual));
        }

        [Fact]
        public void MenusVenta_SeGrabanYSeLeenPorProducto()
        {
            var manager = new MenusVentaManager();
            var menus = manager.ObtenerMenusVenta();
            // Turns each read menu back into an entity for saving; null product and article fields
            // become empty strings on the way.
            Func<MenusVentaLista, MenusVentas> entidad = m => new MenusVentas
            {
                CodMenusPadre = m.CodMenusPadre, CodMenus = m.CodMenus, Titulo = m.Titulo, CodProducto = m.CodProducto ?? "", CodProducto2 = m.CodProducto2 ?? "",
                Activo = m.Activo, Combo = m.Combo, Extras = m.Extras, Presas = m.Presas, Soda = m.Soda, Articulo = m.Articulo ?? "", Articulo2 = m.Articulo2 ?? "",
                Grafico = m.Grafico, Numero = m.Numero, CantExtra = m.CantExtra
            };
            var nuevos = menus.Select(entidad).ToList();
            // The extra menu goes under parent 03 with a lowercase title and article, so the
            // read-back can show how they are stored.
            nuevos.Add(new MenusVentas { CodMenusPadre = "03", CodMenus = "0361", Titulo = "Jugo de tumbo", CodProducto = "601001", CodProducto2 = "", Activo = true, Combo = "False", Articulo = "jugo", Articulo2 = "", Grafico = "", Numero = 61, CantExtra = 0 });
            try
            {
                // InseratModificaMenus takes the full menu list; the finally block saves the
                // original list again so the extra menu is not left for other tests.
                Assert.Equal("OK", manager.InseratModificaMenus(nuevos));
                var leidos = manager.ObtenerMenusVenta();
                Assert.Equal(menus.Count + 1, leidos.Count);
                // The new menu comes last in the read order, after every seeded one.
                Assert.Equal("0361", leidos.Last().CodMenus);
                var jugo = manager.ObtenerDatosMenusVentaPorCodigoProducto("601001");
                // Title and article come back uppercased, and the empty second product reads as
                // null.
                Assert.Equal(("JUGO DE TUMBO", "JUGO", null), (jugo.Titulo, jugo.Articulo, jugo.CodProducto2));
            }
            finally
            {
                Assert.Equal("OK", manager.InseratModificaMenus(menus.Select(entidad).ToList()));
            }
        }
        #endregion
    }
}
