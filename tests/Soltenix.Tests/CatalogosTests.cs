/*
 * Exercises the catalogue Managers against the SQL Server database through EF. Each test asks a
 * Manager, or a Crea* form's static helper, for the next code and inserts a record. It then saves
 * again under the same code to update it, and checks the result through the Manager's own reads
 * and through ArbolManager's list and text search (via Arbol). The classes share the "Sql" xUnit
 * collection, so they never run in parallel against the same database. The literal codes the tests
 * expect ("03", "02", "101002", "A") hold only for the database's data as the tests find it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.App.Formularios.Arboles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Managers.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Impresoras;
using Soltenix.Poco.Modelos.Ventas;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>
    /// The catalogue editors (Crea*): each saves through its tree's Manager what its form saves, with the code its
    /// form proposes; the tree (ArbolManager, as ArbolBase reads it) then lists the item and finds it by its text.
    /// </summary>
    [Collection("Sql")]
    public class CatalogosTests
    {
        /// <summary>The tree's list (PoblarArbol, as ArbolBase calls it) or its search (FiltroDatos by text).</summary>
        static List<T> Arbol<T>(string pClave, string pBusqueda = null)
        {
            // A fresh context per call, disposed on return, so each tree read starts with no
            // tracked entities from an earlier context.
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                // pClave is the tree's key as ArbolBase names it ("Clientes",
                // "ArbolInsumosCentral", ...); one ArbolManager serves both the list and the
                // search.
                var arbol = new ArbolManager(pClave);
                // No search text lists the whole tree; any text runs the filter instead. T must
                // match the row type the tree yields for that call: a *Lista type for lists, often
                // a *Dto for searches.
                return pBusqueda == null ? arbol.PoblarArbol<T>(false, true, contexto) : arbol.FiltroDatos<T>(pBusqueda, true, contexto);
            }
        }

        [Fact]
        public void Formularios_LosQueNombranLosArbolesExistenConCodigoYModifica()
        {
            // The forms the trees open by name; a name with no matching type makes First throw
            // InvalidOperationException.
            string[] nombres =
            {
                "CreaAliasImpresora", "CreaClientes", "CreaGrupoPersonal", "CreaHamburguesas", "CreaInsumos", "CreaInsumosCentral",
                "CreaMotivoAnulacionPedidoOnline", "CreaMotivos", "CreaPersonal", "CreaPlantilla", "CreaProductos",
                "CreaProductosCentral", "CreaProveedores", "CreaPuntoVenta", "CreaRegiones", "CreaServidores", "CreaSucursal",
                "CreaTipoCliente", "CreaTipoPago", "CreaTipoVale", "CreaUnidades", "CreaZonas"
            };
            // The types are looked up in the assembly that defines ArbolBase, matching only the
            // simple name, as the program does.
            foreach (string nombre in nombres)
            {
                // UtilFormulario.CrearObjetoFromNombre: the first type of that simple name, with a parameterless ctor.
                Type tipo = typeof(ArbolBase).Assembly.GetTypes().First(t => t.Name == nombre);
                // The form is built with no arguments, so a parameterless constructor is required.
                Assert.NotNull(tipo.GetConstructor(Type.EmptyTypes));
                // Codigo must be a string and Modifica a bool; a missing property makes
                // GetProperty return null and the test fail on PropertyType.
                Assert.Equal(typeof(string), tipo.GetProperty("Codigo").PropertyType);
                Assert.Equal(typeof(bool), tipo.GetProperty("Modifica").PropertyType);
            }
        }

        [Fact]
        public void Clientes_TipoYClienteSeCreanSeModificanYSeVenEnSuArbol()
        {
            var tipos = new TipoClienteManager();
            // SiguienteCodigo derives the next code from the Manager's current one; with the
            // existing types the test expects "03".
            string tipo = CreaTipoCliente.SiguienteCodigo(tipos.ObtenerCodigoTipoCliente());
            Assert.Equal("03", tipo);
            Assert.Equal("OK", tipos.InsertUpdateTipoCliente(tipo, "CLIENTE EMPRESA", true));
            // Saving again under the same code must update the description, not add a second type.
            Assert.Equal("OK", tipos.InsertUpdateTipoCliente(tipo, "CLIENTE CORPORATIVO", true));
            // The tree list's Descripcion is the code, a space and the description, so the update
            // shows as "03 CLIENTE CORPORATIVO".
            Assert.Contains(Arbol<TipoClienteLista>("TipoCliente"), t => t.CodTipoCliente == tipo && t.Descripcion == "03 CLIENTE CORPORATIVO");

            var clientes = new ClientesCuentasPorCobrarManager();
            // The next free client code, used as the key for the insert and every later lookup.
            string codigo = clientes.ObtieneCodigoClientesCuentasPorCobrar();
            // SaldoConCredito(0, 0, 1000): no balance and no previous credit, so the new client's
            // balance is the full 1000 credit, checked after the read-back.
            var cliente = new ClientesCuentasPorCobrarDto
            {
                CodCliente = codigo, Nombres = "ANA", Paterno = "QUIROGA", Materno = "ROJAS", CodTipoCliente = tipo, Estado = true,
                FechaCreacion = DateTime.Today, FechaInicio = DateTime.Today, Credito = 1000, Saldo = CreaClientes.SaldoConCredito(0, 0, 1000)
            };
            Assert.Equal("OK", clientes.InsertUpdateClienteCuentasPorCobrar(cliente));
            // 300 spent, then the credit goes up by 500: the balance follows the credit.
            cliente = clientes.FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(codigo, false).Single();
            Assert.Equal(1000m, cliente.Saldo);
            cliente.Saldo -= 300;
            // Worked numbers: 1000 minus 300 spent leaves 700; raising the credit from 1000 to
            // 1500 adds the 500 difference, giving 1200. It needs the old Credito, so Credito is
            // only set afterwards.
            cliente.Saldo = CreaClientes.SaldoConCredito(cliente.Saldo.Value, cliente.Credito.Value, 1500);
            cliente.Credito = 1500;
            cliente.Telefono = "4-4556677";
            // Same code, so this save updates the existing client with the new balance, credit and
            // phone.
            Assert.Equal("OK", clientes.InsertUpdateClienteCuentasPorCobrar(cliente));

            var grabado = clientes.FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(codigo, false).Single();
            // 1200 shows the update wrote the derived balance, not the credit.
            Assert.Equal(1200m, grabado.Saldo);
            Assert.Equal("4-4556677", grabado.Telefono);
            Assert.Contains(Arbol<ClientesCuentasPorCobrarLista>("Clientes"), c => c.CodCliente == codigo);
            // The search matches the surname text, so the client must also be found by "QUIROGA".
            Assert.Contains(Arbol<ClientesCuentasPorCobrarDto>("Clientes", "QUIROGA"), c => c.CodCliente == codigo);
        }

        [Fact]
        public void Personal_GrupoYPersonaConLoginSeCreanYSeVenEnSuArbol()
        {
            var grupos = new GrupoPersonalManger();
            string grupo;
            // ObtenerCodigo takes the caller's context, disposed as soon as the code is read.
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
                grupo = CreaGrupoPersonal.SiguienteCodigo(grupos.ObtenerCodigo(contexto));
            // With the existing groups the next group code is expected to be "03".
            Assert.Equal("03", grupo);
            Assert.Equal("OK", grupos.InsertaUpdateGrpoPersonal(grupo, "COCINA", true));
            // The tree list puts every group under '0' (CodGrupoPersonalPadre).
            Assert.Contains(Arbol<GrupoPersonalLista>("GrupoPersonal"), g => g.CodGrupoPersonal == grupo && g.CodGrupoPersonalPadre == "0");

            var personal = new PersonalManager();
            string codigo = personal.ObtieneCodigoPersonal();
            // As the form does on each save: new objects (EF attaches the whole graph of what it is given).
            Func<string, Personal> persona = telefono => new Personal
            {
                CodUsuario = codigo, Nombre = "LUIS", Paterno = "MAMANI", Materno = "CRUZ", CodGrupoPersonal = grupo, Activo = true,
                FechaCrea = DateTime.Today, FechaModif = DateTime.Today, Saldo = 0, Credito = 0, Telefono = telefono
            };
            // A factory, like persona, so each save gets its own branch list and objects.
            Func<List<PersonalSucursal>> sucursales = () => new List<PersonalSucursal> { new PersonalSucursal { CodUsuario = codigo, CodSucursal = "01", Activo = true } };
            // LoginDelPersonal builds the login from the code and the plain password; null stands
            // for no existing login on a first save.
            Assert.Equal("OK", personal.InsertUpdatePersonal(persona(""), CreaPersonal.LoginDelPersonal(codigo, true, "Cocina.2026", null, true, DateTime.Today), sucursales(), true));

            // The password is stored as ValidaUsuario compares it (3: right password, first login pending).
            string restaura = string.Empty;
            // The password is passed through Seguridad.Encrypt, so the stored value must equal
            // that encryption of the plain text.
            Assert.Equal(3, new LoginManager().ValidaUsuario(codigo, Seguridad.Encrypt("Cocina.2026"), ref restaura));
            // A wrong password gives -2, unlike the 3 above, so the stored value is really
            // compared.
            Assert.Equal(-2, new LoginManager().ValidaUsuario(codigo, Seguridad.Encrypt("otra"), ref restaura));
            // DataTable.Select keeps only the rows whose Activo is true; Single requires exactly
            // one active branch, "01".
            Assert.Equal("01", personal.UsuarioHabilitadoEnSucursales(codigo).Select("Activo = true").Single()["CodSucursal"]);

            // Editing without a new password keeps the stored one.
            var login = personal.ObtenerLoginDeUsuario(codigo).Single();
            // An empty password plus the existing login: LoginDelPersonal keeps the login's Pass,
            // compared on the next line.
            Assert.Equal("OK", personal.InsertUpdatePersonal(persona("70011122"), CreaPersonal.LoginDelPersonal(codigo, true, "", login, true, DateTime.Today), sucursales(), true));
            Assert.Equal(login.Pass, personal.ObtenerLoginDeUsuario(codigo).Single().Pass);
            Assert.Equal("70011122", personal.ObtenerPersonalCodigo(codigo).Telefono);
            // The tree list's Usuario text must contain the surname.
            Assert.Contains(Arbol<PersonalLista>("Personal"), p => p.CodUsuario == codigo && p.Usuario.Contains("MAMANI"));
            Assert.Contains(Arbol<PersonalDto>("Personal", "MAMANI"), p => p.CodUsuario == codigo);
        }

        [Fact]
        public void ServidoresZonasYRegiones_SeCreanSeModificanYSeVenEnSuArbol()
        {
            var regiones = new RegionesManager();
            // The region code is numeric. It goes to the Manager as text and to the server as a
            // byte, so it must parse within 0 to 255.
            string region = regiones.ObtieneCodigoRegiones().ToString();
            Assert.Equal("OK", regiones.InsertUpdateRegiones(region, "REGION VALLES", true));
            Assert.Contains(Arbol<RegionesLista>("Regiones"), r => r.IdRegion == region);
            Assert.Contains(Arbol<RegionesDto>("Regiones", "VALLES"), r => r.IdRegion == region);

            var servidores = new ServidoresManager();
            // IdServidor is a byte, so the next code is narrowed to it.
            byte servidor = (byte)servidores.ObtieneCodigoServidor();
            var dato = new ServidoresDto { IdServidor = servidor, NombreServidor = "SERVIDOR VALLES", IpServidor = "10.0.0.5", IdRegion = byte.Parse(region), Activo = true };
            Assert.Equal("OK", servidores.InsertUpdateServidor(dato));
            // The same object is saved again with the same IdServidor, so the second save is an
            // update of the IP.
            dato.IpServidor = "10.0.0.6";
            Assert.Equal("OK", servidores.InsertUpdateServidor(dato));
            // Single with the id predicate picks this server from whatever the code filter
            // returns.
            Assert.Equal("10.0.0.6", servidores.FiltrarServidores<ServidoresDto>(servidor.ToString(), false).Single(s => s.IdServidor == servidor).IpServidor);
            Assert.Contains(Arbol<ServidoresLista>("Servidores"), s => s.IdServidor == servidor.ToString());

            // A new zone gets its code from the Manager; its cost is per branch.
            var zonas = new ZonaCostoManager();
            // Zone code 0 means a new zone; the Manager returns the code it assigned, saving cost
            // 12.5 for branch "01".
            int zona = zonas.InsertaUpdateZona("ZONA NORTE", 0, "01", true, 12.5m);
            Assert.True(zona > 1);
            // Passing the assigned code back updates that zone and must return the same code.
            Assert.Equal(zona, zonas.InsertaUpdateZona("ZONA NORTE ALTA", zona, "01", true, 15m));
            // Cost is read per branch and zone, so the update's 15 must replace 12.5 for "01".
            Assert.Equal(15m, zonas.ObtenerZonaCostoPorId("01", zona).Costo);
            Assert.Contains(Arbol<ZonasLista>("Zonas"), z => z.CodZona == zona && z.Descripcion == "ZONA NORTE ALTA");
            Assert.Contains(Arbol<ZonasDto>("Zonas", "NORTE"), z => z.CodZona == zona);
        }

        [Fact]
        public void Impresoras_AliasYHamburguesaSeCreanSeModificanYSeVenEnSuArbol()
        {
            var impresoras = new ImpresorasManager();
            // The Manager gives the next printer code as text; the save takes an int.
            int alias = int.Parse(impresoras.ObtieneCodigoImpresoras());
            Assert.Equal("OK", impresoras.InsertarAliasImpresoras(alias, "PARRILLA", true));
            Assert.Equal("OK", impresoras.InsertarAliasImpresoras(alias, "PARRILLA 2", true));
            // In the tree list CodImpresora is text and Alias ends with the saved name; in the
            // search's ImpresorasDto CodImpresora is an int.
            Assert.Contains(Arbol<AliasImpresoraLista>("AliasImpresora"), a => a.CodImpresora == alias.ToString() && a.Alias.EndsWith("PARRILLA 2"));
            Assert.Contains(Arbol<ImpresorasDto>("AliasImpresora", "PARRILLA"), a => a.CodImpresora == alias);

            var hamburguesas = new HamburguesasManager();
            int hamburguesa = int.Parse(hamburguesas.ObtieneCodigoHamburguesa());
            // Any product the combo list offers will do; the test takes the first.
            string producto = hamburguesas.ObtenerListaProductosComboHamburguesa().First().CodProducto;
            Assert.Equal("OK", hamburguesas.InsertUpdateHamburguesas(hamburguesa, "DOBLE QUESO", producto));
            Assert.Equal("OK", hamburguesas.InsertUpdateHamburguesas(hamburguesa, "DOBLE QUESO TOCINO", producto));
            // The hamburger's product link comes back as a DataTable, and its first row must hold
            // the chosen product.
            Assert.Equal(producto, hamburguesas.ObtenerProductosPorHamburguesa(hamburguesa).Rows[0]["CodProducto"]);
            Assert.Contains(Arbol<HamburguesasDto>("Hamburguesa"), h => h.CodHamburguesa == hamburguesa && h.Descripcion.EndsWith("DOBLE QUESO TOCINO"));
            Assert.Contains(Arbol<HamburguesasDto>("Hamburguesa", "TOCINO"), h => h.CodHamburguesa == hamburguesa);
        }

        [Fact]
        public void Inventario_CatalogosInsumosYProductosSeCreanBajoSuGrupoYSeVenEnSuArbol()
        {
            // With the existing units the next code is expected to be "03", saved right after.
            Assert.Equal("03", CreaUnidades.SiguienteCodigo(new UnidadesManager().ObtieneCodigoUnidad()));
            Assert.Equal("OK", new UnidadesManager().InsertUpdateUnidad("03", "LITRO", true));
            Assert.Contains(Arbol<UnidadLista>("Unidades"), u => u.CodUnidad == "03");
            string plantilla = new PlantillaManager().ObtieneCodigoPlantilla();
            Assert.Equal("OK", new PlantillaManager().InsertUpdateTipoPlantilla(plantilla, "PLANTILLA SEMANAL", true));
            Assert.Contains(Arbol<PlantillaDto>("Plantilla", "SEMANAL"), p => p.CodPlantilla == plantilla);
            string motivo = new MotivoSalidaIngresoManager().ObtieneCodigoMotivoSalidaIngreso();
            Assert.Equal("OK", new MotivoSalidaIngresoManager().InsertUpdateMotivoSalidaIngreso(motivo, "SALIDA POR VENCIMIENTO", true));
            Assert.Contains(Arbol<MotivoSalidaIngresoLista>("Motivos"), m => m.CodMotivo == motivo);
            var proveedores = new ProveedoresManager();
            string proveedor = proveedores.ObtieneCodigoProveedor();
            Assert.Equal("OK", proveedores.InsertUpdateProveedor(new ProveedoresDto { CodProveedor = proveedor, NombreProveedor = "AVICOLA SOFIA", Activo = true }));
            Assert.Contains(Arbol<ProveedoresLista>("Proveedores"), p => p.CodProveedor == proveedor);

            // A supply under group 101 (levels 1, 2, 3) gets the next code of the group and a balance per branch.
            var insumos = new StockInsumoManager();
            // Next supply code under group "101", with the level arguments the tree passes; the
            // test expects "101002".
            string insumo = insumos.ObtieneCodigoStockInsumo("101", 1, 2, 3);
            Assert.Equal("101002", insumo);
            // Empty code and branch give balance rows that are reused for the new supply: each is
            // retagged with its code and limits 5 and 50.
            var saldos = insumos.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>("", "");
            saldos.ForEach(s => { s.CodInsumo = insumo; s.StockMinimo = 5; s.StockMaximo = 50; });
            var dto = new StockInsumoDto { CodInsumo = insumo, CodInsumoPadre = "101", Articulo = "PECHUGA", Activo = true, CodUnidad = "02", CodUnidad2 = "02", Equivalencia = 1, CodProveedor = proveedor };
            Assert.Equal("OK", insumos.InsertUpdateStockInsumo(dto, saldos));
            // An update with the balances of some branches leaves the others as they are.
            Assert.Equal("OK", insumos.InsertUpdateStockInsumo(dto, saldos.Where(s => s.CodSucursal != "01").ToList()));
            // Branch "01" was left out of the update yet still has StockMaximo 50 from the first
            // save.
            Assert.Equal(50m, insumos.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(insumo, "01").Single().StockMaximo);
            Assert.Contains(Arbol<StockInsumoLista>("Insumos"), i => i.CodInsumo == insumo && i.CodInsumoPadre == "101");
            Assert.Contains(Arbol<StockInsumoDto>("Insumos", "PECHUGA"), i => i.CodInsumo == insumo);
            // The central catalogue starts empty: its first group is "1", its first subgroup "101".
            string central = insumos.ObtieneCodigoStockInsumoCentral("0", 1, 2, 3);
            // With no central supplies yet the first group code is "1".
            Assert.Equal("1", central);
            Assert.Equal("OK", insumos.InsertUpdateStockInsumoCentral(new StockInsumoDto { CodInsumo = central, CodInsumoPadre = "0", Articulo = "INSUMOS", Activo = true }));
            // Once group "1" exists, its first child code is "101".
            Assert.Equal("101", insumos.ObtieneCodigoStockInsumoCentral(central, 1, 2, 3));
            Assert.Contains(Arbol<StockInsumoLista>("ArbolInsumosCentral"), i => i.CodInsumo == central);

            // A product under 101 gets the next code; "costo de envio" points Config WC_PROD_COSTO at it.
            var stock = new StockManager();
            // Next product under "101"; the test expects "101003".
            string producto = stock.ObtieneCodigoStock("101", 1, 2, 3);
            Assert.Equal("101003", producto);
            var productoDto = new StockProductoDto { CodProducto = producto, CodProductoPadre = "101", Articulo = "POLLO ENTERO", Precio = 90, CodUnidad = "01", CantidadReferencia = 1, Activo = true };
            // The true flag makes this the delivery-cost product, read back through
            // ConfiguracionManager.
            Assert.Equal("OK", stock.InsertUpdateStockProducto(productoDto, true));
            Assert.Equal(producto, new ConfiguracionManager().ObtieneValorConfig("WC_PROD_COSTO"));
            Assert.Equal("OK", stock.InsertUpdateStockProducto(productoDto, false));
            // Saving product "201001" with true moves WC_PROD_COSTO back to it, so the setting
            // ends on that product, not the test's.
            Assert.Equal("OK", stock.InsertUpdateStockProducto(stock.FiltrarDatosStock<StockProductoDto>("201001", false).Single(), true));
            Assert.Equal("201001", new ConfiguracionManager().ObtieneValorConfig("WC_PROD_COSTO"));
            Assert.Contains(Arbol<StockLista>("Stock"), p => p.CodProducto == producto && p.CodProductoPadre == "101");
            // The central product catalogue starts its codes at "A", a letter rather than digits.
            Assert.Equal("A", stock.ObtieneCodigoStockCentral("0", 1, 2, 3));
            Assert.Equal("OK", stock.InsertUpdateStockProductoCentral(new StockProductoDto { CodProducto = "A", CodProductoPadre = "0", Articulo = "COMIDAS", Activo = true }, false));
            Assert.Contains(Arbol<StockProductoDto>("ArbolStockCentral", "COMIDAS"), p => p.CodProducto == "A");
        }

        [Fact]
        public void Ventas_PuntosTiposSucursalesYMotivosSeCreanYSeVenEnSuArbol()
        {
            var puntos = new PuntoVentaManager();
            // The next point of sale is the Manager's current number plus one, two digits: 1 would
            // give "02".
            string punto;
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
                punto = (puntos.ObtenerCodigoPuntoVenta(contexto) + 1).ToString("00");
            Assert.Equal("OK", puntos.InsertaUpdatePuntoVenta(punto, "CAJA 2", true));
            // ArbolPuntoVenta lists only with pListado false, the flag ArbolBase passes.
            Assert.Contains(Arbol<PuntoVentaLista>("PuntoVenta"), p => p.CodPuntoDeVenta == punto);

            int pago;
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
                pago = new TipoPagoManager().ObtenerCodigo(contexto);
            // Both flags are true; the read-back checks that PagoDiferido was stored.
            Assert.Equal("OK", new TipoPagoManager().InsertaUpdateTipoPago(pago.ToString(), "TRANSFERENCIA", true, true));
            Assert.True(new TipoPagoManager().FiltrarDatosTipoPago<TipoPagoDto>(pago.ToString(), false).Single().PagoDiferido);
            string vale = new TipoValeManager().ObtenerCodigoTioVale();
            Assert.Equal("OK", new TipoValeManager().InsertUpdateTipoVale(vale, "VALE EMPRESA", true));
            Assert.Contains(Arbol<TipoValeLista>("TipoVale"), t => t.CodTipoVale == vale);

            var motivos = new MotivoAnulacionOnlineManager();
            // No id means a new reason; Success 0 is the expected result and Data holds the new id
            // as text.
            ResultadoDto nuevo = motivos.InsertUpdateMotivoAnulacionOnline(new MotivoAnulacionOnlineDto { Descripcion = "CLIENTE NO CONTESTA", Activo = true });
            Assert.Equal(0, nuevo.Success);
            // The parsed id and the trailing true make this an update; its ReasignacionPedido must
            // then read back true.
            Assert.Equal(0, motivos.InsertUpdateMotivoAnulacionOnline(new MotivoAnulacionOnlineDto { MotivoAnulacionId = byte.Parse(nuevo.Data), Descripcion = "CLIENTE NO RESPONDE", ReasignacionPedido = true, Activo = true }, true).Success);
            Assert.True(motivos.ObtenerDatosMotivoAnulacionOnline<MotivoAnulacionOnlineDto>(nuevo.Data).ReasignacionPedido);
            // In the tree list MotivoAnulacionId is text, compared directly with Data.
            Assert.Contains(Arbol<MotivoAnulacionListaDto>("ArbolMotivoAnulacionPedidoOnline"), m => m.MotivoAnulacionId == nuevo.Data);

            var sucursales = new SucursalesManager();
            string sucursal = sucursales.ObtieneCodigoSucursal();
            // With the existing branches the next code is expected to be "02".
            Assert.Equal("02", sucursal);
            var dato = new SucursalDto { CodSucursal = sucursal, NombreSucursal = "SUCURSAL CALA CALA", Activo = true, CodTipoRest = "01", IdRegion = 1, NroSillas = 20 };
            // The mail address is saved apart from SucursalDto and read back with the branch's
            // extra data.
            Assert.Equal("OK", sucursales.InsertUpdateSucursal(dato, "calacala@soltenix.local", null));
            Assert.Equal("calacala@soltenix.local", sucursales.ObtieneAdicionalesDatosSucursal(sucursal).Correo1);
            Assert.Contains(Arbol<SucursalLista>("Sucursales"), s => s.CodSucursal == sucursal);

            // The Descuentos tree list carries each discount's percentage.
            Assert.Contains(Arbol<DescuentoLista>("Descuentos"), d => d.CodDescuento == "01" && d.Porcentaje == 10);
        }
    }
}
