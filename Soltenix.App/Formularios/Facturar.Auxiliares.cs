/*
 * Helper routines for the billing form that turn its FlexCell grids and text boxes into lists,
 * DataTables and DTOs for the managers, and that enable or disable groups of controls.
 * LlenaEstadisticaPresas and FuncionClave share the form's _ArrayNumeros, _ArrayTextos and their
 * two counters, so FuncionClave only works after the caller has reset them. The payment sums and
 * datosVales read grdPagos, where column 1 holds the payment type and column 4 the amount.
 * generaCopiaDigital picks a copy folder, using HacerPing when the configured folder is missing,
 * and writes a PDF that includes the QR image from c:\xmlpos.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using FlexCell;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.VisualBasic.Devices;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;

namespace Soltenix.App.Formularios;

public partial class Facturar : Form
{
    /// <summary>
    /// Builds one statistics entry per piece or soda chosen on each grid row, then merges entries
    /// that share the same product, row quantity and code. Columns used are 1 (product code), 2
    /// (row quantity), 8 (pieces) and 9 (sodas). Example: two rows of product P, quantity 1, each
    /// with "2ALA" in column 8, first give two entries with CantidadPresas 2 and are then merged
    /// into one with CantidadPresas 4.
    /// </summary>
    private List<EstadisticaPresasSaboresDto> LlenaEstadisticaPresas(Grid gridflex, string NumAutorizacion, int Factura)
    {
        // Collects the unmerged entries from every grid row before the grouping step.
        List<EstadisticaPresasSaboresDto> List = new List<EstadisticaPresasSaboresDto>();
        // Grid rows start at 1 because row 0 is skipped as the header; every loop over a grid in
        // this file does the same.
        for (int i = 1; i <= gridflex.Rows - 1; i++)
        {
            // The arrays and counters are reset per row, and slot 0 is never used. Slot 1 holds
            // the row quantity and product code, and slots from 2 upward get one piece or soda
            // each.
            _ArrayNumeros = new string[100];
            _ArrayTextos = new string[100];
            _ContadorNumero = 1;
            _ContadorTexto = 1;
            // Post-increment writes slot 1 and leaves both counters at 2, where FuncionClave
            // starts writing.
            _ArrayNumeros[_ContadorNumero++] = gridflex.Cell(i, 2).Text;
            _ArrayTextos[_ContadorTexto++] = gridflex.Cell(i, 1).Text;
            if (gridflex.Cell(i, 8).Text != "")
            {
                // FuncionClave leaves both counters on the last slot it filled. Stepping them once
                // more lets the sodas from column 9 start in the next free slot instead of
                // appending to the last piece.
                FuncionClave(gridflex.Cell(i, 8).Text);
                _ContadorNumero++;
                _ContadorTexto++;
            }

            if (gridflex.Cell(i, 9).Text != "")
            {
                FuncionClave(gridflex.Cell(i, 9).Text);
            }

            // Replaces each trimmed name with its piece code or soda code. When a name matches
            // both lists, the soda code wins because it is assigned last. Names with no match stay
            // as trimmed text. The count from CuentaTextos is used as the upper index, so this
            // relies on the filled slots being contiguous from 1.
            for (int j = 1; j <= CuentaTextos(_ArrayTextos); j++)
            {
                PresasDisponiblesDto PresaEncontrada = _PresasDisponiblesDtos.Where(p => p.Nombre.Trim() == _ArrayTextos[j].Trim()).FirstOrDefault();
                SodasDisponiblesDto SodaEncontrada = _SodasDisponiblesDtos.Where(s => s.Nombre.Trim() == _ArrayTextos[j].Trim()).FirstOrDefault();
                _ArrayTextos[j] = _ArrayTextos[j].Trim();
                if (PresaEncontrada != null)
                {
                    _ArrayTextos[j] = PresaEncontrada.CodPresas;
                }

                if (SodaEncontrada != null)
                {
                    _ArrayTextos[j] = SodaEncontrada.Codigo;
                }
            }

            // Reads slots from 2 until the first empty text slot. A text with no number in the
            // matching number slot counts as one piece.
            for (int k = 2; _ArrayTextos[k] != null; k++)
            {
                EstadisticaPresasSaboresDto estadisticaPresasSaboresdto = new EstadisticaPresasSaboresDto
                {
                    IdFactur = 0,
                    CodSucursal = _CodSuc,
                    Cantidad = int.Parse(_ArrayNumeros[1]),
                    CantidadPresas = _ArrayNumeros[k] != null ? int.Parse(_ArrayNumeros[k]) : 1,
                    CodProducto = _ArrayTextos[1],
                    CodPresaSabor = _ArrayTextos[k]
                };
                List.Add(estadisticaPresasSaboresdto);
            }
        }

        // Grouping on every field except CantidadPresas adds up the piece counts of identical
        // entries. Rows with a different quantity for the same product stay separate because
        // Cantidad is part of the key. The anonymous results are mapped back to the DTO type
        // through TransformarIQueryableADto.
        List<EstadisticaPresasSaboresDto> ListaConPresasSumadas = List.GroupBy(e => new
        {
            e.IdFactur,
            e.CodSucursal,
            e.Cantidad,
            e.CodProducto,
            e.CodPresaSabor
        }).Select(g => new
        {
            IdFactur = g.Key.IdFactur,
            CodSucursal = g.Key.CodSucursal,
            Cantidad = g.Key.Cantidad,
            CantidadPresas = g.Sum(x => x.CantidadPresas),
            CodProducto = g.Key.CodProducto,
            CodPresaSabor = g.Key.CodPresaSabor
        })
            .AsQueryable().TransformarIQueryableADto<EstadisticaPresasSaboresDto>().ToList();

        return ListaConPresasSumadas;
    }


    /// <summary>
    /// Maps each row of the table-service DataTable to an AsignacionAtencionMesa, taking the user
    /// from Principal.idUsuarioPrincipal and the table number from the form's NroMesa cast to
    /// short. A null table gives an empty list. A missing column or a non-numeric value makes the
    /// Convert calls throw, and nothing here catches that.
    /// </summary>
    private List<AsignacionAtencionMesa> LlenaFacturacionAtencionMesa(DataTable pDtMesa)
    {
        List<AsignacionAtencionMesa> List = new List<AsignacionAtencionMesa>();
        if (pDtMesa != null)
        {
            foreach (DataRow item in pDtMesa.Rows)
            {
                AsignacionAtencionMesa asignacionAtencionMesa = new AsignacionAtencionMesa
                {
                    CodProducto = item["CodProducto"].ToString(),
                    AsignacionAtencionMesaId = Convert.ToInt32(item["AsignacionAtencionMesaId"]),
                    CodUsuario = Principal.idUsuarioPrincipal,
                    Cantidad = Convert.ToInt32(item["Cantidad"].ToString()),
                    NombreCliente = item["NombreCliente"].ToString(),
                    NroMesa = (short)NroMesa,
                    Comanda = Convert.ToInt32(item["Comanda"].ToString()),
                    Debe = Convert.ToDecimal(item["Cantidad"].ToString()),
                    Descripcion = Convert.ToString(item["Descripcion"]),
                    Extras = item["Extras"].ToString(),
                    PrecioUnitario = Convert.ToDecimal(item["PrecioUnitario"].ToString()),
                    Presa = item["Presa"].ToString(),
                    Producto = item["Producto"].ToString(),
                    Soda = item["Soda"].ToString()
                };
                List.Add(asignacionAtencionMesa);
            }
        }

        return List;
    }

    /// <summary>
    /// Clears the vale fields and takes COD_CLI as the default client. It then copies the reference
    /// (column 5), vale code (column 6) and client (column 7) from the first payment row whose type
    /// starts with "VALE". It returns at that first match, so any later vale rows are ignored.
    /// </summary>
    private void datosVales(string COD_CLI)
    {
        COD_REFERENCIA = "";
        COD_VALE = "";
        COD_CLIENTE = COD_CLI;
        VALE = false;

        for (int i = 1; i <= grdPagos.Rows - 1; i++)
        {
            if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
            {
                COD_REFERENCIA = grdPagos.Cell(i, 5).Text;
                COD_VALE = grdPagos.Cell(i, 6).Text;
                VALE = true;
                COD_CLIENTE = grdPagos.Cell(i, 7).Text;
                return;
            }
        }
    }


    /// <summary>
    /// Collects the delivery order into three lists and hands them to InsertUpdateTablasDelivery,
    /// returning the record the manager gives back. There is one history record, built from
    /// Facturacion.HistorialAtencionDeliveryDto and this form's amount boxes, plus one payment per
    /// grdPagos row and one product per row of the other form's gridProductosElegidos. Any
    /// exception is shown in a message box and null is returned, so callers must check for null.
    /// </summary>
    private HistorialAtencionDeliveryDto InsertarTablasDelivery()
    {
        try
        {
            DateTime FechaServidor = _ConfiguracionManager.FechaServidor();
            List<HistorialAtencionDeliveryDto> ListaHistorial = new List<HistorialAtencionDeliveryDto>();
            // Only used when the stored history has no card number. For payment method 2 it joins
            // the first and last card digits around eight zeros, e.g. "1234" and "5678" give
            // "1234000000005678". Other methods get an empty string.
            string TarjetaConcatenada = TipoMetodoPago == 2 ? (txtNroTarjetaInicial.Text.Trim() + "00000000" + txtNroTarjetaFinal.Text.Trim()) : "";
            string NumeroTarjeta;
            NumeroTarjeta = Facturacion.HistorialAtencionDeliveryDto.NroTarjeta ?? TarjetaConcatenada;
            HistorialAtencionDeliveryDto HistorialAtencionDeliveryDtoTemp = new HistorialAtencionDeliveryDto
            {
                CodDelivery = Facturacion.HistorialAtencionDeliveryDto.CodDelivery,
                Nombre = Facturacion.HistorialAtencionDeliveryDto.Nombre,
                Ci = Facturacion.HistorialAtencionDeliveryDto.Ci,
                Nit = Facturacion.HistorialAtencionDeliveryDto.Nit,
                RazonSocial = Facturacion.HistorialAtencionDeliveryDto.RazonSocial,
                Telefono = Facturacion.HistorialAtencionDeliveryDto.Telefono,
                Transporte = Facturacion.HistorialAtencionDeliveryDto.Transporte,
                AtencionDelivery = true,
                CodTelefonista = Facturacion.HistorialAtencionDeliveryDto.CodTelefonista,
                EnUso = false,
                Facturado = false,
                Entregado = Convert.ToDecimal(txtEntregado.Text),
                Total = Convert.ToDecimal(txtTotal.Text)
            };
            // Blank change boxes count as 0.00. The other amount boxes have no such fallback, so
            // an empty or non-numeric value throws and ends in the catch below.
            HistorialAtencionDeliveryDtoTemp.Cambio = string.IsNullOrWhiteSpace(txtCambio.Text) ? Convert.ToDecimal("0.00") : Convert.ToDecimal(txtCambio.Text);
            HistorialAtencionDeliveryDtoTemp.CostoDeEnvio = Convert.ToDecimal(txtCostodeEnvio.Text);
            HistorialAtencionDeliveryDtoTemp.TotalNeto = Convert.ToDecimal(txtTotal_Neto.Text);
            HistorialAtencionDeliveryDtoTemp.Cambio2 = string.IsNullOrWhiteSpace(txtCambio_Descuento.Text) ? Convert.ToDecimal("0.00") : Convert.ToDecimal(txtCambio_Descuento.Text);
            // Delivery, Comanda and IdFactur start at 0 in every list built here, and the records
            // get no values for them in this method.
            HistorialAtencionDeliveryDtoTemp.Delivery = 0;
            HistorialAtencionDeliveryDtoTemp.Prioridad = rbtInmediata.Checked ? true : false;
            HistorialAtencionDeliveryDtoTemp.CodSucursal = _CodSuc;
            HistorialAtencionDeliveryDtoTemp.FechaRegistro = FechaServidor;
            HistorialAtencionDeliveryDtoTemp.Direccion = Facturacion.HistorialAtencionDeliveryDto.Direccion;
            HistorialAtencionDeliveryDtoTemp.DireccionId = Facturacion.HistorialAtencionDeliveryDto.DireccionId;
            HistorialAtencionDeliveryDtoTemp.CostoEnvio = string.Empty;
            HistorialAtencionDeliveryDtoTemp.Observaciones = Facturacion.HistorialAtencionDeliveryDto.Observaciones;
            HistorialAtencionDeliveryDtoTemp.Comanda = 0;
            HistorialAtencionDeliveryDtoTemp.IdFactur = 0;
            HistorialAtencionDeliveryDtoTemp.TipoDocumento = Facturacion.HistorialAtencionDeliveryDto.TipoDocumento ?? 0;
            HistorialAtencionDeliveryDtoTemp.MontoTarjeta = Facturacion.HistorialAtencionDeliveryDto.MontoTarjeta;
            HistorialAtencionDeliveryDtoTemp.Reclamo = Facturacion.HistorialAtencionDeliveryDto.Reclamo;
            HistorialAtencionDeliveryDtoTemp.NroTarjeta = NumeroTarjeta;
            ListaHistorial.Add(HistorialAtencionDeliveryDtoTemp);
            List<TipoPagoDeliveryDto> ListaPagos = new List<TipoPagoDeliveryDto>();
            // Payment rows keep the grid text unchanged: type, currency, amount and, in column 4,
            // the amount in Bs.
            for (int i = 1; i <= grdPagos.Rows - 1; i++)
            {
                TipoPagoDeliveryDto TipoPagoDeliveryDtoTemp = new TipoPagoDeliveryDto
                {
                    varCodigo = Facturacion.ClientesDeliveryDto.CodDelivery,
                    Pago = grdPagos.Cell(i, 1).Text,
                    Moneda = grdPagos.Cell(i, 2).Text,
                    Monto = grdPagos.Cell(i, 3).Text,
                    MontoBs = grdPagos.Cell(i, 4).Text,
                    Delivery = 0
                };

                ListaPagos.Add(TipoPagoDeliveryDtoTemp);
            }

            List<ProductosClientesDeliveryDto> ListaProductos = new List<ProductosClientesDeliveryDto>();
            // Product rows come from the other form's grid and use columns 1 to 5 and 8 to 12.
            // Column 2 must hold an integer or int.Parse throws.
            for (int i = 1; i <= Facturacion.frmFacturacion.gridProductosElegidos.Rows - 1; i++)
            {
                ProductosClientesDeliveryDto producto = new ProductosClientesDeliveryDto
                {
                    CodDelivery = Facturacion.ClientesDeliveryDto.CodDelivery,
                    CodProducto = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 1).Text,
                    Cantidad = int.Parse(Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 2).Text),
                    Descripcion = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 3).Text,
                    Precio = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 4).Text,
                    Debe = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 5).Text,
                    Presa = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 8).Text,
                    Soda = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 9).Text,
                    Producto = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 10).Text,
                    LocalLlevar = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 11).Text,
                    TextoExtra = Facturacion.frmFacturacion.gridProductosElegidos.Cell(i, 12).Text,
                    Delivery = 0,
                    CodSucursal = _CodSuc,
                    IdFactur = 0,
                    FechaHoraRegistro = FechaServidor
                };

                ListaProductos.Add(producto);
            }

            HistorialAtencionDeliveryDto Retorno = _ClientesDeliveryManager.InsertUpdateTablasDelivery(ListaHistorial, ListaPagos, ListaProductos);
            return Retorno;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return null;
        }
    }

    /// <summary>
    /// Splits a piece or soda string into the shared arrays, starting at the current counter slots.
    /// Digits are added to _ArrayNumeros and letters and spaces to _ArrayTextos. A dash moves both
    /// counters to the next slot. Example, starting at slot 2: "2ALA-1PECHO" gives numbers "2" and
    /// "1" and texts "ALA" and "PECHO" in slots 2 and 3. An empty string changes nothing and
    /// returns false. Otherwise it returns true.
    /// </summary>
    private bool FuncionClave(string Cadena)
    {
        bool Correcto = true;
        if (Cadena != "")
        {
            // The first pass reads only digits and dashes. Any other character is skipped, so the
            // numbers stay apart from the names.
            for (int i = 0; i <= Cadena.Length - 1; i++)
            {
                char Letra = Convert.ToChar(Cadena.Substring(i, 1));
                if (char.IsDigit(Letra))
                {
                    _ArrayNumeros[_ContadorNumero] = _ArrayNumeros[_ContadorNumero] + Letra;
                }
                else if (Letra.Equals('-'))
                {
                    _ContadorNumero++;
                }
            }

            // The second pass reads only letters, spaces and dashes. A dash also skips the
            // character right after it before the text counter moves on.
            for (int i = 0; i <= Cadena.Length - 1; i++)
            {
                char Letra = Convert.ToChar(Cadena.Substring(i, 1));
                if (char.IsLetter(Letra) || Letra.Equals(' '))
                {
                    _ArrayTextos[_ContadorTexto] = _ArrayTextos[_ContadorTexto] + Letra;
                }
                else if (Letra.Equals('-'))
                {
                    i++;
                    _ContadorTexto++;
                }
            }
        }
        else
        {
            Correcto = false;
        }

        return Correcto;
    }

    /// <summary>
    /// Counts the non-null entries in slots 1 to 99. Slot 0 is never checked, and the array must
    /// have at least 100 elements.
    /// </summary>
    private int CuentaTextos(string[] cadena)
    {
        int Contador = 0;
        for (int i = 1; i <= 99; i++)
        {
            if (cadena[i] != null)
            {
                Contador++;
            }
        }

        return Contador;
    }

    /// <summary>
    /// Returns true when any grid row has text in column 9, which holds the sodas. It keeps
    /// scanning after a match, but the result is the same.
    /// </summary>
    private bool HaySodas()
    {
        bool respuesta = false;

        for (int i = 1; i <= Grilla.Rows - 1; i++)
        {
            if (Grilla.Cell(i, 9).Text != "")
            {
                respuesta = true;
            }
        }

        return respuesta;
    }

    /// <summary>
    /// Returns true when any grid row has text in column 6.
    /// </summary>
    private bool HayHamburguesas()
    {
        bool respuesta = false;

        for (int i = 1; i <= Grilla.Rows - 1; i++)
        {
            if (Grilla.Cell(i, 6).Text != "")
            {
                respuesta = true;
            }
        }

        return respuesta;
    }

    /// <summary>
    /// Builds an all-string detail table with description (column 10), quantity (2), unit price (4)
    /// and amount (5), one row per grid row. With the new billing system a CODIGO column from
    /// column 1 is added.
    /// </summary>
    private DataTable CrearDetalle(Grid flex, bool nuevoSistemaFacturacion)
    {
        DataTable Detalle = new DataTable();
        if (nuevoSistemaFacturacion)
        {
            Detalle.Columns.Add("DESCRIPCION");
            Detalle.Columns.Add("CANTIDAD");
            Detalle.Columns.Add("UNIT");
            Detalle.Columns.Add("IMPORTE");
            Detalle.Columns.Add("CODIGO");
            for (int i = 1; i <= flex.Rows - 1; i++)
            {
                DataRow dr = Detalle.NewRow();
                dr["DESCRIPCION"] = flex.Cell(i, 10).Text;
                dr["CANTIDAD"] = flex.Cell(i, 2).Text;
                dr["UNIT"] = flex.Cell(i, 4).Text;
                dr["IMPORTE"] = flex.Cell(i, 5).Text;
                dr["CODIGO"] = flex.Cell(i, 1).Text;
                Detalle.Rows.Add(dr);
            }

            return Detalle;
        }

        Detalle.Columns.Add("DESCRIPCION");
        Detalle.Columns.Add("CANTIDAD");
        Detalle.Columns.Add("UNIT");
        Detalle.Columns.Add("IMPORTE");
        for (int i = 1; i <= flex.Rows - 1; i++)
        {
            DataRow dr = Detalle.NewRow();
            dr["DESCRIPCION"] = flex.Cell(i, 10).Text;
            dr["CANTIDAD"] = flex.Cell(i, 2).Text;
            dr["UNIT"] = flex.Cell(i, 4).Text;
            dr["IMPORTE"] = flex.Cell(i, 5).Text;
            Detalle.Rows.Add(dr);
        }

        return Detalle;
    }

    /// <summary>
    /// Locks payment entry and customer fields. For an external vale it also locks document type,
    /// delivery client, discount and other payment controls. It moves focus to the email box and
    /// stores that box in senderaux.
    /// </summary>
    private void DeshabilitaCajas()
    {
        btonEfectivo.Enabled = false;
        btonTarjeta.Enabled = false;
        txtMontoBs.Enabled = false;
        txtMontoUs.Enabled = false;
        btonCambiarMoneda.Enabled = false;
        btonAgregar.Enabled = false;
        txtCi.Enabled = false;
        txtNombre.Enabled = false;
        txtNit.Enabled = false;
        txtRazonSocial.Enabled = false;
        btonBuscar.Enabled = false;
        btonEliminarDescuento.Enabled = false;
        btonCuentasPorCobrar.Enabled = false;

        if (Facturacion.EsValeExterno)
        {
            gbxTipoDocumento.Enabled = false;
            btonClientesDelivery.Enabled = false;
            btonCambiarMoneda.Enabled = false;
            btonDescontar.Enabled = false;
            btonBorrarRegSuc.Enabled = false;
            btonOtraFormaPago.Enabled = false;
            txtEmail.Focus();
            senderaux = txtEmail;
        }
    }

    /// <summary>
    /// Unlocks the controls turned off by the common part of DeshabilitaCajas, plus the email box,
    /// and clears the customer fields and balance. The controls turned off only for external vales
    /// are not touched here.
    /// </summary>
    private void HabilitaCajas()
    {
        btonEfectivo.Enabled = true;
        btonTarjeta.Enabled = true;
        txtMontoBs.Enabled = true;
        txtMontoUs.Enabled = true;
        btonCambiarMoneda.Enabled = true;
        btonAgregar.Enabled = true;
        txtCi.Enabled = true;
        txtNombre.Enabled = true;
        txtNit.Enabled = true;
        txtRazonSocial.Enabled = true;
        txtEmail.Enabled = true;
        btonBuscar.Enabled = true;
        btonEliminarDescuento.Enabled = true;
        txtCi.Text = "";
        txtNombre.Text = "";
        txtNit.Text = "";
        txtRazonSocial.Text = "";
        txtsaldo.Text = "";
        btonCuentasPorCobrar.Enabled = true;
    }

    /// <summary>
    /// Like DeshabilitaCajas, but also disables the document-type group and hides the other-payment
    /// button instead of disabling it.
    /// </summary>
    private void DeshabilitaCajasClienteDelivery()
    {
        btonEfectivo.Enabled = false;
        btonTarjeta.Enabled = false;
        txtMontoBs.Enabled = false;
        txtMontoUs.Enabled = false;
        btonCambiarMoneda.Enabled = false;
        btonAgregar.Enabled = false;
        txtCi.Enabled = false;
        txtNombre.Enabled = false;
        txtNit.Enabled = false;
        txtRazonSocial.Enabled = false;
        btonBuscar.Enabled = false;
        btonEliminarDescuento.Enabled = false;
        btonCuentasPorCobrar.Enabled = false;
        gbxTipoDocumento.Enabled = false;
        btonOtraFormaPago.Visible = false;
    }

    /// <summary>
    /// Unlocks the delivery-client controls and shows the other-payment button again. The CI box is
    /// enabled only when the no-data option is not checked. Name, NIT and business name keep their
    /// text, and only the balance is cleared.
    /// </summary>
    private void HabilitaCajasClienteDelivery()
    {
        btonEfectivo.Enabled = true;
        btonTarjeta.Enabled = true;
        txtMontoBs.Enabled = true;
        txtMontoUs.Enabled = true;
        btonCambiarMoneda.Enabled = true;
        btonAgregar.Enabled = true;
        txtNombre.Enabled = true;
        txtNit.Enabled = true;
        txtRazonSocial.Enabled = true;
        txtEmail.Enabled = true;
        btonBuscar.Enabled = true;
        btonEliminarDescuento.Enabled = true;
        if (!rbtSinDatos.Checked)
        {
            txtCi.Enabled = true;
        }

        txtsaldo.Text = "";
        btonCuentasPorCobrar.Enabled = true;
        gbxTipoDocumento.Enabled = true;
        btonOtraFormaPago.Visible = true;
    }

    /// <summary>
    /// Same four string columns and grid columns as CrearDetalle without the new-system code
    /// column.
    /// </summary>
    private DataTable CrearDetalleCxC(Grid flex)
    {
        DataTable Detalle = new DataTable();
        Detalle.Columns.Add("DESCRIPCION");
        Detalle.Columns.Add("CANTIDAD");
        Detalle.Columns.Add("UNIT");
        Detalle.Columns.Add("IMPORTE");
        for (int i = 1; i <= flex.Rows - 1; i++)
        {
            DataRow dr = Detalle.NewRow();
            dr["DESCRIPCION"] = flex.Cell(i, 10).Text;
            dr["CANTIDAD"] = flex.Cell(i, 2).Text;
            dr["UNIT"] = flex.Cell(i, 4).Text;
            dr["IMPORTE"] = flex.Cell(i, 5).Text;
            Detalle.Rows.Add(dr);
        }

        return Detalle;
    }

    /// <summary>
    /// Adds up the column 4 amounts of the accounts-receivable payment rows. A non-zero sum below
    /// the total is raised to the total. Example: total 50 with a 30 receivable gives 50, while no
    /// receivable rows give 0. The amounts are not rounded here.
    /// </summary>
    private double sumaMontoCuentasxCobrar()
    {
        double suma = 0.0;
        for (int i = 1; i <= grdPagos.Rows - 1; i++)
        {
            if (grdPagos.Cell(i, 1).Text.Trim() == "CUENTAS POR COBRAR")
            {
                suma += grdPagos.Cell(i, 4).SingleValue;
            }
        }

        if (suma != 0.0 && suma < Convert.ToDouble(txtTotal.Text))
        {
            suma = Convert.ToDouble(txtTotal.Text);
        }

        return suma;
    }

    /// <summary>
    /// Adds the column 4 amounts of the cash rows, rounding to two decimals after each addition so
    /// float cell values do not build up stray digits.
    /// </summary>
    private double sumaMontoEfectivo()
    {
        double suma = 0.0;
        for (int i = 1; i <= grdPagos.Rows - 1; i++)
        {
            if (grdPagos.Cell(i, 1).Text.Trim() == "EFECTIVO")
            {
                suma = Math.Round(suma + grdPagos.Cell(i, 4).SingleValue, 2);
            }
        }

        return suma;
    }

    /// <summary>
    /// Card and QR payments are counted together. A row matches either the "TARJETA" label or the
    /// text held in _TextoPagoQR.
    /// </summary>
    private double sumaMontoTarjeta()
    {
        double suma = 0.0;
        for (int i = 1; i <= grdPagos.Rows - 1; i++)
        {
            if (grdPagos.Cell(i, 1).Text.Trim() == "TARJETA" || grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
            {
                suma = Math.Round(suma + grdPagos.Cell(i, 4).SingleValue, 2);
            }
        }

        return suma;
    }

    /// <summary>
    /// Any payment type that starts with "VALE" counts. Like datosVales, it expects each type text
    /// to have at least four characters.
    /// </summary>
    private double SumaMontoVales()
    {
        double suma = 0.0;
        for (int i = 1; i <= grdPagos.Rows - 1; i++)
        {
            if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
            {
                suma = Math.Round(suma + grdPagos.Cell(i, 4).SingleValue, 2);
            }
        }

        return suma;
    }

    /// <summary>
    /// Writes a PDF copy of the document into a per-day subfolder of the copy folder. Returns
    /// false, after a message, when no folder can be found or anything throws. The branch name
    /// comes from column 2 of dt's first row and the date from its "Fecha" column. dtimp's first
    /// row supplies the text before and after the QR image.
    /// </summary>
    private bool generaCopiaDigital(DataTable dt, string num_autoriz, DataTable dtimp, bool pActivaSfe = false)
    {
        try
        {
            string varSucursal = dt.Rows[0][2].ToString();
            string varNroAutorizacion = num_autoriz.ToString();
            string varDirCopia = _ConfiguracionManager.ObtieneValorConfig("WC_DIR_COPIA");
            string varServidor1 = ConfigurationManager.AppSettings["Servidor1"];
            string varServidor2 = ConfigurationManager.AppSettings["Servidor2"];
            Computer varComputador = new Computer();
            // The local c:\xmlpos folder is created because the QR image is read from there below.
            if (!Directory.Exists("c:\\xmlpos"))
            {
                Directory.CreateDirectory("c:\\xmlpos");
            }

            bool existe = false;
            if (Directory.Exists(varDirCopia))
            {
                existe = true;
            }
            else
            {
                // When the configured folder is missing, HacerPing picks a fallback. Result 1 uses
                // the COPIA_DIGITAL share on Servidor1 and result 2 the one on Servidor2, and the
                // share folder is created if needed. Result 0 ends with a message and false.
                int resultado = HacerPing(varServidor1, varServidor2);
                if (resultado > 0)
                {
                    switch (resultado)
                    {
                        case 1:
                            varDirCopia = "\\\\" + varServidor1 + "\\COPIA_DIGITAL";
                            existe = true;
                            break;
                        case 2:
                            varDirCopia = "\\\\" + varServidor2 + "\\COPIA_DIGITAL";
                            existe = true;
                            break;
                    }

                    if (!Directory.Exists(varDirCopia))
                    {
                        Directory.CreateDirectory(varDirCopia);
                    }
                }
                else
                {
                    MessageBox.Show("La carpeta para copias digitales no esta disponible, por favor revise la conexion con dicha carpeta", "Mensaje al Usuario");
                    return false;
                }
            }

            if (existe)
            {
                // Builds the folder name from the date as year, two-digit month and two-digit day,
                // so month 3 becomes "03". The date is parsed again from the row text for each
                // part.
                string Fecha = DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Year + ((DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Month < 10) ? ("0" + DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Month) : DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Month.ToString()) + ((DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Day < 10) ? ("0" + DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Day) : DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Day.ToString());
                if (!Directory.Exists(varDirCopia + "\\\\" + Fecha))
                {
                    Directory.CreateDirectory(varDirCopia + "\\\\" + Fecha);
                }

                float fontSize = 8f;
                // The font file is loaded from the working directory with Identity-H encoding and
                // embedded, so the text looks the same on machines without that font.
                BaseFont bf = BaseFont.CreateFont("./lucon.ttf", "Identity-H", embedded: true);
                // The file is named after the authorization number and branch. With pActivaSfe it
                // uses the date instead, so later copies from the same day and branch overwrite it
                // because of FileMode.Create.
                string NombreArchivo = varDirCopia + "\\\\" + Fecha + "\\\\" + varNroAutorizacion.Trim() + "_" + varSucursal.Trim() + ".PDF";
                if (pActivaSfe)
                {
                    NombreArchivo = varDirCopia + "\\\\" + Fecha + "\\\\" + Fecha.Trim() + "_" + varSucursal.Trim() + ".PDF";
                }

                Document document = new Document();
                PdfWriter.GetInstance(document, new FileStream(NombreArchivo, FileMode.Create));
                document.Open();
                document.Add(new Paragraph(dtimp.Rows[0][0].ToString(), new Font(bf, fontSize)));
                // The image must already exist in c:\xmlpos, or this throws and the method returns
                // false.
                Image imagen = Image.GetInstance("c:\\xmlpos\\codigoqr.jpg");
                document.Add(imagen);
                document.Add(new Paragraph(dtimp.Rows[0][2].ToString(), new Font(bf, fontSize)));
                document.Add(new Paragraph(dtimp.Rows[0][3].ToString(), new Font(bf, fontSize)));
                document.Close();
                document.Dispose();
                return true;
            }

            MessageBox.Show("La carpeta para copias digitales no esta disponible, por favor revise la conexion con dicha carpeta", "Mensaje al Usuario");
            return false;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Mensaje al Usuario");
            return false;
        }
    }

    /// <summary>
    /// Pings with a 100 ms timeout and returns 3 when the server of the configured copy path
    /// answers, otherwise 1 for Servidor1, 2 for Servidor2, or 0 when none answers. For a UNC path
    /// such as \\host\share, splitting on backslashes gives two empty parts first, so index 2 is
    /// the host name.
    /// </summary>
    private int HacerPing(string Servidor1, string Servidor2)
    {
        string[] xDir = _ConfiguracionManager.ObtieneValorConfig("WC_DIR_COPIA").Split('\\');
        Ping objping = new Ping();
        PingReply resultado;
        int TSalida = 0;
        try
        {
            string servidornombre = xDir[2].ToString();
            resultado = objping.Send(servidornombre, 100);
            if (resultado.Status == IPStatus.Success)
            {
                TSalida = 3;
            }
            else
            {
                resultado = objping.Send(Servidor1, 100);
                if (resultado.Status == IPStatus.Success)
                {
                    TSalida = 1;
                }
                else
                {
                    resultado = objping.Send(Servidor2, 100);
                    if (resultado.Status == IPStatus.Success)
                    {
                        TSalida = 2;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            TSalida = 0;
            _ = ex.InnerException?.Message;
        }
        finally
        {
            objping.Dispose();
        }

        return TSalida;
    }

    /// <summary>
    /// Runs a program hidden and without the shell, collecting its standard output. It throws with
    /// that output when the exit code is not zero.
    /// </summary>
    private static void RunExecutable(string executable, string arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(executable, arguments)
        {
            CreateNoWindow = true,
            RedirectStandardOutput = true,
            WindowStyle = ProcessWindowStyle.Hidden,
            Verb = "print",
            UseShellExecute = false
        };
        Process p = new Process
        {
            StartInfo = info
        };
        p.Start();
        StringBuilder stringBuilder = new StringBuilder();
        // Output is read to the end before WaitForExit so the child cannot block on a full output
        // pipe while this side waits for it to exit. Each line adds a 100 ms pause.
        using (StreamReader streamReader = p.StandardOutput)
        {
            string line = streamReader.ReadLine();
            while (line != null)
            {
                stringBuilder.Append(line);
                stringBuilder.Append(Environment.NewLine);
                line = streamReader.ReadLine();
                Thread.Sleep(100);
            }
        }

        p.WaitForExit();
        if (p.ExitCode != 0)
        {
            throw new Exception($"\"{executable}\" exited with ExitCode {p.ExitCode}. Output: {stringBuilder}");
        }

        p.Close();
        p.Dispose();
    }

    /// <summary>
    /// Returns an empty, typed table named dtComandas with the kitchen-screen columns. Callers fill
    /// it.
    /// </summary>
    private DataTable TablaCOmandasEnPantalla()
    {
        return new DataTable("dtComandas")
        {
            Columns =
            {
                { "COMANDA", typeof(int) },
                { "CANTIDAD", typeof(int) },
                { "COD_PRODUCTO", typeof(string) },
                { "FECHA_HORA", typeof(DateTime) },
                { "TEXTO", typeof(string) },
                { "ENTREGADO", typeof(bool) },
                { "COD_PUNTO_DE_VENTA", typeof(string) },
                { "DELIVERY", typeof(bool) },
                { "FACTURA_ANULADA", typeof(bool) },
                { "PANTALLA", typeof(string) },
                { "FACTURA", typeof(int) }
            }
        };
    }

    /// <summary>
    /// Converts the manager's screen list for the product and point of sale into a DataTable.
    /// </summary>
    private DataTable PantallasParaProductos(string codigo, string codPuntoVenta)
    {
        return _FacturacionManager.ObtenerPantallasPorProducto(codigo, codPuntoVenta).ConvertirListaDataTable();
    }

    /// <summary>
    /// Appends every row of the other form's DtEmpresaProductoFactura to this form's table of the
    /// same name, copying by position. The target table needs at least ten columns in the order ID,
    /// FECHA, NUM_AUTORIZACION, FACTURA, bank transaction, source account, destination account,
    /// IMPORTE, card type and client CI. Rows already in the target are kept.
    /// </summary>
    private void llenaDatosEmpresaproductoFactura()
    {
        foreach (DataRow item in Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows)
        {
            DataRow dr = DtEmpresaProductoFactura.NewRow();
            dr[0] = item["ID"];
            dr[1] = item["FECHA"];
            dr[2] = item["NUM_AUTORIZACION"];
            dr[3] = item["FACTURA"];
            dr[4] = item["NRO_TRANSACCION_BANCARIA"];
            dr[5] = item["NRO_CUENTA_ORIGEN"];
            dr[6] = item["NRO_CUENTA_DESTINO"];
            dr[7] = item["IMPORTE"];
            dr[8] = item["TIPO_TARJETA"];
            dr[9] = item["CI_CLIENTE"];
            DtEmpresaProductoFactura.Rows.Add(dr);
        }
    }
}
