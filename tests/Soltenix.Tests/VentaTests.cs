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
    /// The cash sale of issue 13 as Facturar saves it with WL_JSON off (the seed): FacturacionManager.GrabaFactura
    /// with the values the form computes for 1/4 POLLO + 1/2 POLLO paid with 100 Bs, then the columns the form
    /// reads back (IdFactur, Factura, Comanda, NumCanje, Monto) and the rows in FacturTemp/FacturDetalleTemp.
    /// </summary>
    [Collection("Sql")]
    public class VentaTests
    {
        static T Uno<T>(string sql) { using (var c = new EVNETECEntities(ConexionBDCOI.CadenaConexion())) return c.Database.SqlQuery<T>(sql).First(); }

        [Fact]
        public void VentaEnEfectivo_GrabaLaFacturaConSuTotalYElCodigoDeControl()
        {
            var fecha = new DateTime(2031, 3, 3, 8, 0, 0);
            Assert.True(new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = "0002", Activo = true, FechaHora = fecha, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.96m, Terminal = "T13" }));
            int habilitacion = Uno<int>($"SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0002' AND FechaHora = '{fecha:yyyyMMdd HH:mm}'");

            var factura = new FacturTempDto
            {
                CodSucursal = "01", NumAutorizacion = "290401100063", Fecha = DateTime.Today, CodCliente = "0001", Anotado = 70, Cobrado = 70,
                Nombre = "PEREZ JUAN", Nit = "1234567", TipoConsumo = "L", Estado = "", CodPuntoDeVenta = "01", NroHabilitacionCajero = habilitacion,
                CodUsuario = "0002", CodUsuarioVenta = "", Efectivo = 100, Cambio = 30, FechaHoraRegistro = DateTime.Now
            };
            var detalle = new List<FacturDetalleTempDto>
            {
                new FacturDetalleTempDto { CodSucursal = "01", CodProducto = "101001", Cantidad = 1, Anotado = 25, Cobrado = 25 },
                new FacturDetalleTempDto { CodSucursal = "01", CodProducto = "101002", Cantidad = 1, Anotado = 45, Cobrado = 45 }
            };

            DataTable grabada = new FacturacionManager().GrabaFactura(factura, detalle, new List<MaterialUsoProduccionTemporalDto>(),
                new List<EstadisticaPresasSaboresDto>(), 0, 0, new List<AsignacionAtencionMesa>(), 9);

            // What Facturar.GrabarYProcesarFacturaNormal and the print read from the saved sale.
            Assert.NotNull(grabada);
            int idFactur = Convert.ToInt32(grabada.Rows[0]["IdFactur"]);
            int numero = Convert.ToInt32(grabada.Rows[0]["Factura"]);
            Assert.True(idFactur > 0);
            Assert.True(numero > 0);
            Assert.True(Convert.ToInt32(grabada.Rows[0]["Comanda"]) > 0);
            Assert.Equal(0, Convert.ToInt32(grabada.Rows[0]["NumCanje"]));
            Assert.Equal(70m, Convert.ToDecimal(grabada.Rows[0]["Monto"]));
            string codigoControl = Convert.ToString(grabada.Rows[0]["CodControl"]);
            Assert.Matches("^[0-9A-F]{2}(-[0-9A-F]{2}){3,4}$", codigoControl);

            Assert.Equal(70m, Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            Assert.Equal(30m, Uno<decimal>($"SELECT Cambio FROM SOLTENIX.FacturTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            Assert.Equal(codigoControl, Uno<string>($"SELECT CodControl FROM SOLTENIX.FacturTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            Assert.Equal(2, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            Assert.Equal(70m, Uno<decimal>($"SELECT SUM(Cobrado) FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
        }
    }
}
