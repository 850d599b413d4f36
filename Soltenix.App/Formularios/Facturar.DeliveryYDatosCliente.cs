/*
 * Handles the customer and payment side of the billing form. It covers the delivery-company
 * payment dialog, the QR and online payment dialogs, CI/NIT entry and its remote tax validation,
 * the loading of a stored delivery order, and the layout of the payment grid grdPagos. These
 * methods work through form fields rather than return values: TipoDocumentoIdentidad,
 * TipoMetodoPago, NitValidado, NitValidoSin, _FacturarEmpresaDelivery and _PresionarRadioButton
 * are set in one handler and read in others. Opening a child dialog disables this form, and that
 * dialog's Accept or Cancel handler is what enables it again. Text boxes mirror each other through
 * TextChanged handlers, so setting one box in code can set off a chain of updates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Formularios.Ventas;
using Soltenix.Comun;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco;
using Soltenix.Poco.Modelos;
using Newtonsoft.Json;

namespace Soltenix.App.Formularios;

public partial class Facturar : Form
{

    /// <summary>
    /// Closes the QR payment dialog and enables this form again. The field is disposed and set to
    /// null, so the next QR payment starts with a fresh dialog. The
    /// frmFacturacion.btonAceptar_Click call at the end runs whatever the value of _FormaPagoId.
    /// </summary>
    private void FrmPagoDatosQRBtonCancelar(object sender, EventArgs e)
    {
        Enabled = true;
        if (_FrmPagoDatosQR != null)
        {
            _FrmPagoDatosQR.Close();
            _FrmPagoDatosQR.Dispose();
            _FrmPagoDatosQR = null;
        }

        // Only when _FormaPagoId is 1 is this form shown again and the sale cancelled through
        // btonCancelar_Click.
        if (_FormaPagoId == 1)
        {
            Visible = true;
            btonCancelar_Click(sender, e);
        }
        Soltenix.App.Formularios.Facturacion.frmFacturacion.btonAceptar_Click(sender, e);
    }

    private void btnPagoOnLine_Click(object sender, EventArgs e)
    {
        // The bolivianos amount box is cleared and locked before the online payment form opens,
        // and a new FrmPagoOnLine is built on each click.
        txtMontoBs.Enabled = false;
        txtMontoBs.Text = "";
        frmPagoOnLine = new FrmPagoOnLine();
        UtilFunciones.EjecutarForm(MdiParent, frmPagoOnLine);
    }

    /// <summary>
    /// Muestra o Formulario de Formas PApo Clientes Delivery
    /// </summary>
    public void btonClientesDelivery_Click(object sender, EventArgs e)
    {
        // The dialog is created only once and then reused: the Accept path hides it instead of
        // disposing it, and only the Cancel path sets the field back to null.
        if (_FormasPagoClientesDelivery == null)
        {
            _FormasPagoClientesDelivery = new FormasPagoClientesDelivery();
        }
        // The total is copied in on every opening, so a reused dialog shows the current sale total
        // and not the one from its first use.
        _FormasPagoClientesDelivery.lblTotalFactura.Text = TotalVenta.ToString();
        // Each handler is removed before it is added. Removing a handler that is not attached does
        // nothing, so a reused dialog never ends up with the same handler twice, which would run
        // Accept or Cancel twice per click.
        _FormasPagoClientesDelivery.ibtnAceptar.Click -= btnEmpresasDeliveryAceptar;
        _FormasPagoClientesDelivery.ibtnAceptar.Click += btnEmpresasDeliveryAceptar;
        _FormasPagoClientesDelivery.ibtnCancelar.Click -= btnEmpresasDeliveryCancelar;
        _FormasPagoClientesDelivery.ibtnCancelar.Click += btnEmpresasDeliveryCancelar;
        UtilFunciones.EjecutarForm(MdiParent, _FormasPagoClientesDelivery);
        // The billing form stays disabled until btnEmpresasDeliveryAceptar or
        // btnEmpresasDeliveryCancelar enables it again.
        Enabled = false;
    }

    /// <summary>
    /// Evento que se dispara cuando se le hace click en el botón Aceptar
    /// </summary>
    private void btnEmpresasDeliveryAceptar(object sender, EventArgs e)
    {
        // All earlier payment rows are removed first, so the delivery payment replaces any payment
        // the cashier had already entered instead of being added to it.
        if (_FormasPagoClientesDelivery.DatosValidos)
        {
            LimpiaPagosEmpresaDelivery();
            senderaux = null;
            bool continuarTransaccion = true;
            // COD_CLIENTE is cleared here and set again to "0001" only in the accounts-receivable
            // branch (option 3).
            COD_CLIENTE = "";
            var clienteExitente = _ClientesDeliveryManager.Sp_ClientesEventualPorCi(_FormasPagoClientesDelivery.Nit.TrimEnd());
            // && binds tighter than ||, so this reads as (stored client exists and its NIT is
            // valid) or (document type is not 5). For example, with type 1 (CI) the remote check
            // is skipped whatever is stored, while with type 5 and no stored client the else
            // branch calls the tax service.
            if (clienteExitente != null && clienteExitente.NitValido || _FormasPagoClientesDelivery.TipoDocumentoIdentidad != 5)
            {
                continuarTransaccion = true;
            }
            else if (_FormasPagoClientesDelivery.TipoDocumentoIdentidad == 5)
            {
                try
                {
                    // If the service throws, the failure counts as an invalid NIT and the user
                    // gets the same continue prompt as for a rejected NIT.
                    NitValidoSin = _FacturarKrakenServices.ValidaNitKraken(Principal.WC_URLAPIKRAKEN!, _FormasPagoClientesDelivery.Nit.Trim(),
                        Principal.TokenKraken!);
                }
                catch (Exception ex)
                {
                    NitValidoSin = false;
                    MessageBox.Show("El nit no se puede validar porque el servicio para conectarse a impuestos Nacionales no esta funcionando. \n " + ex.Message + "\n Por favor revise.", "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // From here on the transaction goes ahead only if the NIT is valid or the user
                // agrees to continue.
                continuarTransaccion = false;
                if (!NitValidoSin)
                {
                    if (MessageBox.Show(
                            "¿el nit no es valido para Impuestos nacionales, desea continuar con la transaccion ? \npasara a tipo de Ducmento C.I.",
                            "Mensaje al usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.Yes)
                    {
                        continuarTransaccion = true;
                        _FormasPagoClientesDelivery.TipoDocumentoIdentidad = 1;
                    }
                }
                else
                {
                    continuarTransaccion = true;
                }
            }

            if (continuarTransaccion)
            {
                TipoDocumentoIdentidad = _FormasPagoClientesDelivery.TipoDocumentoIdentidad;
                txtCi.Text = _FormasPagoClientesDelivery.Nit;
                txtNombre.Text = _FormasPagoClientesDelivery.RazonSocial;
                txtRazonSocial.Text = _FormasPagoClientesDelivery.RazonSocial;
                txtComplemento.Text = _FormasPagoClientesDelivery.DocIdComplemento;
                txtEmail.Text = _FormasPagoClientesDelivery.Email;
                // _CodCliente keeps the delivery company's code only for accounts receivable
                // (option 3). Every other option sets it to null.
                _CodCliente = _FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery == 3 ? _FormasPagoClientesDelivery.CodClienteEmrpesaDelivery : null;
                // Runs after TipoDocumentoIdentidad and the customer boxes have been filled from
                // the dialog.
                Sp_ClientesEventualInsertUpdate();
                // Convert.ToDecimal throws on text that is not a number. "N2" formats with two
                // decimals and group separators in the current culture; for example, 1234.5 is
                // shown as "1,234.50" where the separator is a comma.
                txtEntregado.Text = Convert.ToDecimal(_FormasPagoClientesDelivery.txtEfectivo.Text).ToString("N2");
                txtMontoBs.Text = Convert.ToDecimal(_FormasPagoClientesDelivery.txtEfectivo.Text).ToString("N2");
                _FacturarEmpresaDelivery = true;
                // IdFactur is left at 0 at this stage. The DTO records the delivery company, the
                // payment option and any promotion amount chosen in the dialog.
                _VentaEmpresaDeliveryDto = new VentaEmpresaDeliveryDto()
                {
                    CodCliente = _FormasPagoClientesDelivery.CodClienteEmrpesaDelivery,
                    CodSucursal = Principal.WC_SUC!,
                    Facturado = true,
                    FormaPagoId = _FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery,
                    IdFactur = 0,
                    MontoPromocion = _FormasPagoClientesDelivery.MontoPromocion
                };

                // A new online-payment DTO is built on every accept. Only the QR branch (option 4)
                // fills its fields; the other options leave its defaults.
                _VentaFormaPagoOnlineDto = new VentaFormaPagoOnlineDto();

                #region Validacion Opción de Pago Delivery

                //Es pago por Efectivo Delivery
                if (_FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery == 1)
                {
                    // Options 1 to 4 are tested with separate ifs, but only one can match because
                    // they all compare the same property.
                    TipoMetodoPago = 1;
                    gbxNroTarjeta.Enabled = false;
                    PagoEfectivoEmpresaDelivery();
                }

                //Es pago por Tarjeta Delivery
                if (_FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery == 2)
                {
                    TipoMetodoPago = 2;
                    gbxNroTarjeta.Enabled = true;
                    // When the dialog's card digits are blank, "1111" and "9999" are put in the
                    // first and last four-digit boxes instead.
                    txtNroTarjetaInicial.Text = string.IsNullOrEmpty(_FormasPagoClientesDelivery.txtNroTarjetaInicial.Text)
                        ? "1111"
                        : _FormasPagoClientesDelivery.txtNroTarjetaInicial.Text;
                    txtNroTarjetaFinal.Text = string.IsNullOrEmpty(_FormasPagoClientesDelivery.txtNroTarjetaFinal.Text)
                        ? "9999"
                        : _FormasPagoClientesDelivery.txtNroTarjetaFinal.Text;
                    PagoTarjetaEmpresaDelivery();
                }

                //Es pago por Cuenta por Cobrar Delivery
                if (_FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery == 3)
                {
                    // Accounts receivable bills the fixed client code "0001". The delivery
                    // company's name and code go into Facturacion.NombreClienteCxC and CodCxC.
                    TipoMetodoPago = 6; //CxC (Cuenta x Cobrar)
                    COD_CLIENTE = "0001"; //Cliente Eventual

                    Facturacion.NombreClienteCxC = _FormasPagoClientesDelivery.NombreEmpresaDelivery;
                    CodCxC = _FormasPagoClientesDelivery.CodClienteEmrpesaDelivery;

                    gbxNroTarjeta.Enabled = false;


                    //Cleinte Eventual para Facturar
                    txtCi.Text = _FormasPagoClientesDelivery.Nit;
                    txtNombre.Text = _FormasPagoClientesDelivery.RazonSocial;
                    txtNit.Text = _FormasPagoClientesDelivery.Nit;
                    txtRazonSocial.Text = _FormasPagoClientesDelivery.RazonSocial;
                    txtEmail.Text = "";
                    txtComplemento.Text = "";
                    DeshabilitaCajasClienteDelivery();

                    AsignaValeCxC(UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text));

                }

                //Es pago por QR
                if (_FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery == 4)
                {
                    // When ValidarPagoMixto returns false, the method stops here. Everything below
                    // is skipped, including enabling this form again and hiding the dialog.
                    if (!ValidarPagoMixto())
                        return;

                    // QR payment is recorded with card payment type 2 and the fixed card digits
                    // "1111"/"9999". The QR details are carried in _VentaFormaPagoOnlineDto.
                    TipoMetodoPago = 2;
                    gbxNroTarjeta.Enabled = true;
                    txtNroTarjetaInicial.Text = "1111";
                    txtNroTarjetaFinal.Text = "9999";
                    PagoTarjetaEmpresaDelivery();
                    _VentaFormaPagoOnlineDto.CodCliente = _FormasPagoClientesDelivery.CodClienteEmrpesaDelivery;
                    _VentaFormaPagoOnlineDto.CodSucursal = Principal.WC_SUC;
                    _VentaFormaPagoOnlineDto.FormaPagoOnlineId = _FormasPagoClientesDelivery.FormaPagoOnlineId;
                    _VentaFormaPagoOnlineDto.IdFactur = 0;
                }
                #endregion
                // Options 1, 2 and 4 add their amount through AgregaValor; option 3 has already
                // booked it through AsignaValeCxC.
                if (_FormasPagoClientesDelivery.OpcionFormaPagoEmpresaDelivery != 3) AgregaValor();
                #region Asignacion tipoDocumento
                // The flag is set to false before each Checked assignment, so every assignment
                // runs with it false even if an earlier one changed it. Type 5 checks rbtNit, 1
                // checks rbtCi and 4 checks rbtSinDatos; any other value leaves all three
                // unchecked.
                _PresionarRadioButton = false;

                rbtNit.Checked = _FormasPagoClientesDelivery.TipoDocumentoIdentidad == 5;
                _PresionarRadioButton = false;
                rbtCi.Checked = _FormasPagoClientesDelivery.TipoDocumentoIdentidad == 1;
                _PresionarRadioButton = false;
                rbtSinDatos.Checked = _FormasPagoClientesDelivery.TipoDocumentoIdentidad == 4;

                // After the payment is set, Accept is enabled and the discount controls are
                // refreshed. Any discount already applied is removed.
                btonAceptar.Enabled = true;
                HabilitaDeshabilitaDescuentos();
                EliminarDescuento();
                #endregion

                NombreEmrpesaDelivery = _FormasPagoClientesDelivery.NombreEmpresaDelivery;
                // The customer boxes are locked so the billed data cannot drift from what the
                // delivery dialog validated.
                DeshabilitaCajasClienteDelivery();
                Enabled = true;
                if (EsPedidoEmpresaDelivery)
                {
                    Visible = true;
                    // Under Mono an MDI child shown again stays behind the others: sent back and then to the front, it is raised.
                    SendToBack();
                    BringToFront();
                }

                // The dialog is hidden, not disposed, so btonClientesDelivery_Click can show the
                // same instance again.
                _FormasPagoClientesDelivery.Visible = false;
            }
            else
            {
                // The user refused to continue with an invalid NIT. The customer boxes are
                // unlocked and the delivery flag is cleared; the dialog is not hidden, and this
                // form's Enabled state is not changed here.
                HabilitaCajasClienteDelivery();
                _FacturarEmpresaDelivery = false;
            }
        }
        else
        {
            // Same reset as when the NIT is refused, applied when the dialog reports its data as
            // invalid.
            HabilitaCajasClienteDelivery();
            _FacturarEmpresaDelivery = false;
        }
    }

    /// <summary>
    /// Método que limpia todo los tipos de pagos EmpresaDelivery
    /// </summary>
    private void LimpiaPagosEmpresaDelivery()
    {
        // The grid is unlocked for editing and locked again at the end. The row count is read once
        // before the loop, so EliminaTipoPago(1) is called exactly that many times even if
        // grdPagos.Rows changes inside the loop.
        grdPagos.Locked = false;
        int filasGrilla = grdPagos.Rows - 1;
        for (int i = 1; i <= filasGrilla; i++)
            EliminaTipoPago(1);
        EliminarDescuento();
        // Finds the first remaining card or QR row and sets both its amount columns (3 and 4) and
        // txtEntregado to the net total, with "0.00" change. Only the first such row is changed
        // because of the break.
        for (int i = 1; i <= grdPagos.Rows - 1; i++)
            if (grdPagos.Cell(i, 1).Text.Trim() == "TARJETA" || grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
            {
                txtEntregado.Text = txtTotal_Neto.Text;
                grdPagos.Cell(i, 3).Text = txtTotal_Neto.Text;
                grdPagos.Cell(i, 4).Text = txtTotal_Neto.Text;
                txtCambio_Descuento.Text = "0.00";
                break;
            }
        grdPagos.Locked = true;
        grdPagos.Refresh();
    }

    /// <summary>
    /// Método que limpia todo los tipos de pagos para Pagos QR
    /// </summary>
    private void LimpiaPagosQr()
    {
        // Same as LimpiaPagosEmpresaDelivery, but the amount adjustment after the clearing loop
        // looks only for the QR row text, not "TARJETA".
        grdPagos.Locked = false;
        int filasGrilla = grdPagos.Rows - 1;
        for (int i = 1; i <= filasGrilla; i++)
            EliminaTipoPago(1);
        EliminarDescuento();
        for (int i = 1; i <= grdPagos.Rows - 1; i++)
            if (grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
            {
                txtEntregado.Text = txtTotal_Neto.Text;
                grdPagos.Cell(i, 3).Text = txtTotal_Neto.Text;
                grdPagos.Cell(i, 4).Text = txtTotal_Neto.Text;
                txtCambio_Descuento.Text = "0.00";
                break;
            }
        grdPagos.Locked = true;
        grdPagos.Refresh();
    }

    /// <summary>
    /// Evento que se dispara cuando se le hace click en el botón Cancelar
    /// </summary>
    private void btnEmpresasDeliveryCancelar(object sender, EventArgs e)
    {
        // Unlike Accept, Cancel disposes the dialog and sets it to null, so the next opening
        // builds a new dialog with empty fields.
        LimpiaPagosEmpresaDelivery();
        HabilitaCajasClienteDelivery();
        _FacturarEmpresaDelivery = false;
        if (_FormasPagoClientesDelivery != null)
        {
            _FormasPagoClientesDelivery.Close();
            _FormasPagoClientesDelivery.Dispose();
            _FormasPagoClientesDelivery = null;
        }
        Enabled = true;
        // For an order that came from a delivery company, cancelling the payment also cancels the
        // sale through btonCancelar_Click.
        if (EsPedidoEmpresaDelivery)
        {
            Visible = true;
            btonCancelar_Click(sender, e);
        }
    }


    private void txtNombre_TextChanged(object sender, EventArgs e)
    {
        // Name, business name and the NIT combo are kept in step. Setting a control's Text raises
        // its TextChanged event only when the value actually changes.
        txtRazonSocial.Text = txtNombre.Text;
        cmbNIT.Text = txtNombre.Text;
    }

    private void cmbNIT_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtRazonSocial.Text = cmbNIT.Text;
        // SelectedValue can be null when the text was typed instead of picked from the list. In
        // that case txtNit keeps its current value.
        if (cmbNIT.SelectedValue != null)
        {
            txtNit.Text = cmbNIT.SelectedValue.ToString();
        }
    }

    private void cmbNIT_TextChanged(object sender, EventArgs e)
    {
        txtRazonSocial.Text = cmbNIT.Text;
        // The business name follows whatever is in the combo box, and the data search runs again
        // on each text change.
        FindMostrarDatos();
    }

    /// <summary>
    /// Permite el cajero aproceder con la facturacion o para reservar el pedido  para activar la nota de venta
    /// </summary>
    public void rbtFacturar_CheckedChanged(object sender, EventArgs e)
    {
        // The branch code is read from configuration on every change and sent with the cashier
        // query.
        _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
        // Billing mode is chosen either directly or through a reservation when the cashier also
        // sells delivery. Both cases need the current user to have at least one cashier row for
        // this branch.
        if (rbtFacturar.Checked || (rbtReservaPedido.Checked && Facturacion.CajeroVendeDelivery))
        {
            string codCajero = Principal.idUsuarioPrincipal;
            DataTable dt = _FacturacionManager.ObtenerDatosDeCajero(codCajero, _CodSuc);
            if (dt.Rows.Count > 0)
            {
                btonRegistrar.Visible = false;
                btonAceptar.Visible = true;
                gbxPrioridadDelivery.Visible = false;
                rbtInmediata.Checked = true;
                rbtPuedeEsperar.Checked = false;
                // A reservation made by a cashier who sells delivery is switched to direct
                // billing.
                if ((rbtReservaPedido.Checked && Facturacion.CajeroVendeDelivery))
                {
                    rbtReservaPedido.Checked = false;
                    rbtFacturar.Checked = true;
                }
            }
            else
            {
                MessageBox.Show("Usted no esta habilitado como cajero", "Mensaje al usuario", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // A user who is not a cashier is put back in reservation mode.
                rbtReservaPedido.Checked = true;
            }
        }
        else
        {
            // Reservation mode shows Registrar instead of Aceptar and shows the delivery priority
            // group, which defaults to "can wait".
            btonRegistrar.Visible = true;
            btonAceptar.Visible = false;
            gbxPrioridadDelivery.Visible = true;
            rbtInmediata.Checked = false;
            rbtPuedeEsperar.Checked = true;
        }
    }

    /// <summary>
    /// Evento que se dispara cuando cambia el valor en txtCi
    /// Se envia ademas a agregar punto de venta electronica
    /// </summary>
    private void txtCi_TextChanged(object sender, EventArgs e)
    {
        // For NIT documents (type 5), text that is not all digits, or that has a leading zero,
        // loses its first character. Setting Text raises this handler again, so it keeps
        // repeating: "0012" becomes "012" and then "12", while "12a" shrinks to "2a", "a" and
        // finally "".
        if (TipoDocumentoIdentidad == 5 && !string.IsNullOrEmpty(txtCi.Text) &&
            !(System.Text.RegularExpressions.Regex.IsMatch(txtCi.Text, "^(0|[1-9][0-9]*)$")))
            txtCi.Text = txtCi.Text.Substring(1);
        // txtNit always mirrors the CI box after any cleanup.
        txtNit.Text = txtCi.Text;
    }

    private void txtRazonSocial_TextChanged(object sender, EventArgs e)
    {
        FindMostrarDatos();
    }

    private void txtNit_KeyPress(object sender, KeyPressEventArgs e)
    {
        UtilFunciones.solonumeros(e);
    }

    private void txtCi_KeyPress(object sender, KeyPressEventArgs e)
    {
        UtilFunciones.solonumeros(e);
    }

    private void txtCi_KeyUp(object sender, KeyEventArgs e)
    {
        // Both Enter and Tab start the client lookup and the NIT validation. _PresionaEnterTxtCi
        // is set just before ValidaCiNit runs.
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
        {
            _PresionaEnterTxtCi = true;
            ValidaCiNit();
        }
    }

    private void txtMontoBs_KeyPress(object sender, KeyPressEventArgs e)
    {
        UtilFunciones.NumeroDecimal(e);
    }

    private void txtMontoUs_KeyPress(object sender, KeyPressEventArgs e)
    {
        UtilFunciones.NumeroDecimal(e);
    }

    private void txtMontoBs_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            // | is the non-short-circuit OR, so both texts are compared; the result is the same as
            // with ||. In a contingency invoice the entered amount is replaced by txtTotal before
            // it is added.
            if (txtMontoBs.Text != "" | txtMontoUs.Text != "")
            {
                if (EsFacturaContingencia)
                    txtMontoBs.Text = txtTotal.Text;
                AgregaValor();
                txtMontoBs.SelectAll();
            }

            // The discount controls are refreshed, and any discount removed, on every Enter,
            // whether or not an amount was added.
            HabilitaDeshabilitaDescuentos();
            EliminarDescuento();
        }
    }

    private void txtMontoUs_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            if (txtMontoBs.Text != "" | txtMontoUs.Text != "")
            {
                // Same as the bolivianos box, except there is no contingency override: the dollar
                // amount is added as typed.
                AgregaValor();
                txtMontoBs.SelectAll();
            }

            HabilitaDeshabilitaDescuentos();
            EliminarDescuento();
        }
    }

    /// <summary>
    /// Es un Enter sobre el Control cajero, para asignarlo a un pago No Mixto
    /// </summary>
    private void txtNombre_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            //Asigna para que se registre un solo pago
            ValidaNombreCliente();
        }
    }

    /// <summary>
    /// Es un Enter sobre el Control cajero, para asignarlo a un pago No Mixto
    /// </summary>
    private void txtNombre_Leave(object sender, EventArgs e)
    {
        //Asigna para que se registre un solo pago
        ValidaNombreCliente();
    }


    /// <summary>
    /// Asigna el pago por Efectivo siempre y cuando no tenga un pago anterior
    /// </summary>
    private void ValidaNombreCliente()
    {
        // Accept is enabled as soon as a name exists. Cash is set as the only payment only when
        // there is no QR payment, no delivery payment and no delivery-company billing, and the CI
        // is non-zero.
        if (!string.IsNullOrEmpty(txtNombre.Text))
        {
            btonAceptar.Enabled = true;

            // The empty check comes before Convert.ToInt64, which throws on text that is not a
            // number, such as "12a". The && order keeps the conversion away from an empty box.
            if (!PagosQR && FormaPagoDeliveryDto == null && !string.IsNullOrEmpty(txtCi.Text) &&
                Convert.ToInt64(txtCi.Text) != 0 && !_FacturarEmpresaDelivery)
            {
                TipoMetodoPago = 1;
                PagoEfectivo();
            }
        }
    }

    private void txtComplemento_KeyPress(object sender, KeyPressEventArgs e)
    {
        UtilFunciones.SoloLetrasNumeros(e);
    }

    private void txtNroTarjetaInicial_KeyPress(object sender, KeyPressEventArgs e)
    {
        UtilFunciones.solonumeros(e);
    }

    private void ValidaCiNit()
    {
        if (!Facturacion.varDelivery)
        {
            // Looks up the stored client first, because that lookup sets NitValidado and a NIT
            // marked valid in the database skips the remote call below. This whole check is
            // skipped for delivery orders (Facturacion.varDelivery).
            ConsultaClientesEventual();
            if (TipoDocumentoIdentidad == 5 && !string.IsNullOrWhiteSpace(txtCi.Text) &&
                Convert.ToInt64(txtCi.Text) > 0)
            {
                if (!NitValidado)
                {
                    try
                    {
                        // A service failure is treated like an invalid NIT, so the user still gets
                        // the continue-as-CI prompt.
                        NitValidoSin = _FacturarKrakenServices.ValidaNitKraken(Principal.WC_URLAPIKRAKEN!,
                            txtCi.Text.Trim(), Principal.TokenKraken!);
                    }
                    catch (Exception)
                    {
                        NitValidoSin = false;
                        MessageBox.Show("El nit no se puede validar porque el servicio para conectarse a impuestos Nacionales no esta funcionando, por favor revise.", "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    NitValidoSin = true;
                }
                //ESTA VALIDO EL NIT EN IMPUESTOS NACIONALES?
                if (!NitValidoSin)
                {
                    if (
                        MessageBox.Show(
                            "¿el nit no es valido para Impuestos nacionales, desea continuar con la transaccion ? \npasara a tipo de Documento C.I.",
                            "Mensaje al usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.No)
                    {
                        // Answering No clears the CI and name and puts focus back on the CI box
                        // for a new entry.
                        txtCi.Text = "";
                        txtNombre.Text = "";
                        txtCi.Focus();
                    }
                    else
                    {
                        // Answering Yes bills the customer as CI (type 1): rbtCi is checked with
                        // the flag off, the complement box is enabled, and the flag is set back to
                        // true.
                        TipoDocumentoIdentidad = 1;
                        _PresionarRadioButton = false;
                        rbtCi.Checked = true;
                        txtComplemento.Enabled = true;
                        _PresionarRadioButton = true;
                        if (string.IsNullOrEmpty(txtNombre.Text))
                        {
                            txtNombre.Focus();
                        }
                        else
                        {
                            // Cash is assumed as the payment method only for a real CI/NIT: not
                            // empty, not zero and not Principal.WC_NITSINDATO. There must also be
                            // no delivery payment and no delivery-company billing. PagoEfectivo
                            // additionally needs no QR payment.
                            if (FormaPagoDeliveryDto == null && !string.IsNullOrEmpty(txtCi.Text) &&
                                Convert.ToInt64(txtCi.Text) != 0 && txtCi.Text != Principal.WC_NITSINDATO &&
                                !_FacturarEmpresaDelivery)
                            {
                                TipoMetodoPago = 1;
                            }

                            gbxNroTarjeta.Enabled = false;
                            if (!PagosQR && FormaPagoDeliveryDto == null && !string.IsNullOrEmpty(txtCi.Text) &&
                                Convert.ToInt64(txtCi.Text) != 0 && txtCi.Text != Principal.WC_NITSINDATO &&
                                !_FacturarEmpresaDelivery)
                                PagoEfectivo();

                            btonAceptar.Enabled = true;
                        }
                    }
                }
                else
                {
                    // A valid NIT follows the same path as an accepted CI: focus goes to the name
                    // if it is empty, otherwise the payment method is set to cash.
                    if (string.IsNullOrEmpty(txtNombre.Text))
                    {
                        txtNombre.Focus();
                    }
                    else
                    {
                        if (FormaPagoDeliveryDto == null && !string.IsNullOrEmpty(txtCi.Text) &&
                            Convert.ToInt64(txtCi.Text) != 0 && txtCi.Text != Principal.WC_NITSINDATO && !_FacturarEmpresaDelivery)
                        {
                            TipoMetodoPago = 1;
                        }

                        gbxNroTarjeta.Enabled = false;
                        if (!PagosQR && FormaPagoDeliveryDto == null && !string.IsNullOrEmpty(txtCi.Text) &&
                            Convert.ToInt64(txtCi.Text) != 0 && txtCi.Text != Principal.WC_NITSINDATO &&
                            !_FacturarEmpresaDelivery)
                            PagoEfectivo();
                        btonAceptar.Enabled = true;
                    }
                }
            }
        }
    }

    private bool ValidaCiNitEmpresaDelivery()
    {
        // Returns true when the check does not apply (a delivery order, a document type other than
        // 5, or an empty or zero CI) or when the NIT is valid. It returns false when the remote
        // check rejects the NIT or fails, even if the user then chooses to continue as CI, and
        // also when the user answers No.
        var bResultado = true;
        if (!Facturacion.varDelivery && TipoDocumentoIdentidad == 5 && !string.IsNullOrWhiteSpace(txtCi.Text) &&
            Convert.ToInt64(txtCi.Text) > 0)
        {
            // Unlike ValidaCiNit, no client lookup runs here, so NitValidado is whatever value an
            // earlier lookup left.
            if (!NitValidado)
            {
                try
                {
                    NitValidoSin = _FacturarKrakenServices.ValidaNitKraken(Principal.WC_URLAPIKRAKEN!,
                        txtCi.Text.Trim(), Principal.TokenKraken!);
                    if (!NitValidoSin)
                    {
                        bResultado = false;
                    }
                }
                catch (Exception)
                {
                    NitValidoSin = false;
                    bResultado = false;
                    MessageBox.Show("El nit no se puede validar porque el servicio para conectarse a impuestos Nacionales no esta funcionando, por favor revise.", "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                NitValidoSin = true;
            }
            //ESTA VALIDO EL NIT EN IMPUESTOS NACIONALES?
            if (!NitValidoSin)
            {
                if (
                    MessageBox.Show(
                        "¿el nit no es valido para Impuestos nacionales, desea continuar con la transaccion ? \npasara a tipo de Ducmento C.I.",
                        "Mensaje al usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.No)
                {
                    bResultado = false;
                }
                else
                {
                    TipoDocumentoIdentidad = 1;
                    _PresionarRadioButton = false;
                    rbtCi.Checked = true;
                    txtComplemento.Enabled = true;
                    _PresionarRadioButton = true;
                    if (string.IsNullOrEmpty(txtNombre.Text))
                    {
                        txtNombre.Focus();
                    }
                }
            }
        }

        return bResultado;
    }

    public void AtencionDelivery()
    {
        // For a delivery order, the customer and shipping cost come from
        // Facturacion.ClientesDeliveryDto and Facturacion.varCostoEnvio. Client search and
        // accounts receivable are turned off.
        if (Facturacion.varDelivery)
        {
            gbxPrioridadDelivery.Visible = true;
            gbxModo.Visible = true;
            btonOtraFormaPago.Visible = false;
            btonCuentasPorCobrar.Enabled = false;
            btonBuscar.Enabled = false;
            txtCi.Text = Facturacion.ClientesDeliveryDto.Nit;
            txtNombre.Text = Facturacion.ClientesDeliveryDto.RazonSocial.TrimEnd();
            txtNit.Text = Facturacion.ClientesDeliveryDto.Nit;
            txtRazonSocial.Text = Facturacion.ClientesDeliveryDto.RazonSocial.TrimEnd();
            txtCostodeEnvio.Text = Facturacion.varCostoEnvio;
            cmbNIT.Visible = false;
            btonAceptar.Visible = false;
            // A cashier who also sells delivery bills the order directly, so the stored payment
            // rows are loaded into the grid instead of registering a new order.
            if (Facturacion.CajeroVendeDelivery)
            {
                gbxPrioridadDelivery.Visible = false;
                gbxModo.Visible = false;
                btonOtraFormaPago.Visible = true;
                btonRegistrar.Visible = false;
                btonAceptar.Visible = true;
                List<TipoPagoDeliveryDto> DatosTipoPagm =
                    _ClientesDeliveryManager.ObtieneTipoPagoDelivery(Facturacion.ClientesDeliveryDto.CodDelivery,
                        Facturacion.NumeroPedidoDelivery);
                // Row 0 is the header row, so the grid needs one row per stored payment plus one.
                grdPagos.Rows = DatosTipoPagm.Count + 1;
                var i = 1;
                foreach (var VARIABLE in DatosTipoPagm)
                {
                    grdPagos.Cell(i, 1).Text = VARIABLE.Pago;
                    grdPagos.Cell(i, 2).Text = VARIABLE.Moneda;
                    grdPagos.Cell(i, 3).Text = VARIABLE.Monto;
                    grdPagos.Cell(i, 4).Text = VARIABLE.MontoBs;
                    i++;
                    // Overwritten on each row, so the last row decides: "EFECTIVO" gives 1 and
                    // anything else gives 2.
                    TipoMetodoPago = VARIABLE.Pago.Trim() == "EFECTIVO" ? 1 : 2;
                }

                if (Principal.ActivaSfe)
                {
                    TipoDocumentoIdentidad = Convert.ToInt32(Facturacion.HistorialAtencionDeliveryDto.TipoDocumento);
                    TipoPagosOnLineIdDto =
                        _ClientesDeliveryManager.ObtieneTipoPagoOnlineId(Facturacion.ClientesDeliveryDto.CodDelivery,
                            Facturacion.NumeroPedidoDelivery);
                    if (TipoPagosOnLineIdDto != null)
                    {
                        if (TipoPagosOnLineIdDto.TipoPagoId == 1)
                        {
                            // An online payment whose type id is 1 changes the method to 7, which
                            // leaves the card digit boxes empty below.
                            TipoMetodoPago = 7;
                        }
                    }

                    if (TipoMetodoPago == 2 || TipoMetodoPago == 7)
                    {
                        btonEfectivo.BackColor = Color.WhiteSmoke;
                        btonTarjeta.BackColor = Color.DodgerBlue;
                        // The first and last four characters of the stored card number are shown;
                        // for example, "1234567890" gives "1234" and "7890". Substring throws if
                        // the stored value is shorter than four characters.
                        txtNroTarjetaInicial.Text = TipoMetodoPago == 7
                            ? ""
                            : Facturacion.HistorialAtencionDeliveryDto.NroTarjeta.Substring(0, 4);
                        txtNroTarjetaFinal.Text = TipoMetodoPago == 7
                            ? ""
                            : Facturacion.HistorialAtencionDeliveryDto.NroTarjeta.Substring(
                                Facturacion.HistorialAtencionDeliveryDto.NroTarjeta.Count() - 4);
                    }
                }

                var VariablesTipoPago =
                    _ClientesDeliveryManager.ObtieneVariablesTipoPagoDelivery(Facturacion.ClientesDeliveryDto.CodDelivery,
                        Facturacion.NumeroPedidoDelivery);
                // The totals come from the stored order. Shipping cost and the percentage are set
                // to zero for this billing.
                txtEntregado.Text = VariablesTipoPago.Entregado.ToString();
                txtTotal.Text = VariablesTipoPago.Total.ToString();
                txtCambio.Text = VariablesTipoPago.Cambio.ToString();
                txtCostodeEnvio.Text = "0.00";
                txtPorcentaje.Text = "0.00";
                txtTotal_Neto.Text = VariablesTipoPago.TotalNeto.ToString();
                txtCambio_Descuento.Text = VariablesTipoPago.Cambio2.ToString();
                // A discount code stored with the order's delivery payment is applied again.
                if (FormaPagoDeliveryDto is not null && !string.IsNullOrWhiteSpace(FormaPagoDeliveryDto.CodDescuento))
                {
                    CodigoDescuento = FormaPagoDeliveryDto.CodDescuento;
                    AsignarDescuento();
                }

            }
            else
            {
                btonRegistrar.Visible = true;
                TipoDocumentoIdentidad = Facturacion.TipoDocumentoIdentidad;
            }

            // Any type other than 5 (NIT) is shown as CI. The flag is set to false and is not set
            // back to true in this method.
            _PresionarRadioButton = false;
            if (TipoDocumentoIdentidad == 5)
            {
                rbtNit.Checked = true;
                rbtCi.Checked = false;
            }
            else
            {
                rbtNit.Checked = false;
                rbtCi.Checked = true;
            }

            if (Principal.ActivaSfe)
            {
                // With electronic invoicing active (Principal.ActivaSfe), the customer and payment
                // data of a delivery order are locked. Only btonBorrarRegSuc stays enabled among
                // these buttons.
                txtNombre.Enabled = false;
                txtCi.Enabled = false;
                btonClientesDelivery.Enabled = false;
                btonOtraFormaPago.Enabled = false;
                btonDescontar.Enabled = false;
                btonBorrarRegSuc.Enabled = true;
                btonEliminarDescuento.Enabled = false;
            }

            gbxTipoDocumento.Enabled = false;
        }
        else
        {
            // Ordinary sales hide the delivery controls and the shipping cost, and bill through
            // Aceptar.
            gbxPrioridadDelivery.Visible = false;
            gbxModo.Visible = false;
            btonRegistrar.Visible = false;
            btonAceptar.Visible = true;
            txtCostodeEnvio.Visible = false;
            CostoE.Visible = false;
            btonOtraFormaPago.Visible = true;
        }
    }

    public void construyegrid()
    {
        // The grid uses columns 0 to 7 with row 0 as the header. Column 0 is a narrow leading
        // column; columns 5 to 7 (reference, voucher and client codes) are hidden but keep data
        // for each payment row.
        grdPagos.Column(0).Width = 25;
        grdPagos.Column(1).Width = 125;
        grdPagos.Column(2).Width = 80;
        grdPagos.Column(3).Width = 55;
        grdPagos.Column(4).Width = 80;
        grdPagos.Column(3).Alignment = FlexCell.AlignmentEnum.RightCenter;
        grdPagos.Column(4).Alignment = FlexCell.AlignmentEnum.RightCenter;
        grdPagos.Cell(0, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
        grdPagos.Cell(0, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
        grdPagos.ExtendLastCol = true;
        grdPagos.Cell(0, 1).Text = "Pago";
        grdPagos.Cell(0, 2).Text = "Moneda";
        grdPagos.Cell(0, 3).Text = "Monto";
        grdPagos.Cell(0, 4).Text = "Monto (Bs)";
        grdPagos.Cell(0, 5).Text = "Cod_Referencia";
        grdPagos.Cell(0, 6).Text = "Cod_Vale";
        grdPagos.Cell(0, 7).Text = "Cod_Cliente";
        grdPagos.Column(5).Visible = false;
        grdPagos.Column(6).Visible = false;
        grdPagos.Column(7).Visible = false;
    }


    public void PosicionInicial()
    {
        txtCi.Focus();
        txtCi.SelectionStart = 0;
    }

    /// <summary>
    /// Asigna eventos  validar que el cajero no asigne pagos Mixtos
    /// </summary>
    private void asignarEventos2()
    {
        // Attaches the same Enter handler to indices 0 to 4 of _ArrayNumero, so the array needs at
        // least five elements. C# events do not drop repeats, so calling this twice attaches the
        // handler twice.
        for (int i = 0; i <= 4; i++)
        {
            _ArrayNumero[i].Enter += TxtDatosClienteGenerico_Enter;
        }
    }


    /// <summary>
    /// Método que consulta si se encuentra un cliente en la BD
    /// </summary>
    private void ConsultaClientesEventual()
    {
        // Convert.ToInt64 throws on text that is not a number; this runs only after the CI box has
        // text.
        if (!string.IsNullOrEmpty(txtCi.Text.Trim()) && Convert.ToInt64(txtCi.Text) > 0)
        {
            var clientesEventualDto =
                _ClientesDeliveryManager.Sp_ClientesEventualPorCi(txtCi.Text.TrimEnd());
            if (clientesEventualDto != null)
            {
                // NitValidado is true only when the stored record is a NIT and is marked valid.
                // ValidaCiNit then skips the remote tax check.
                if (clientesEventualDto.EsNit && clientesEventualDto.NitValido)
                {
                    NitValidado = true;
                }
                else
                {
                    NitValidado = false;
                }

                // A found client resets the counter, so the next unknown CI shows the "not
                // registered" message again.
                _NoEncontrado = 0;
                txtNombre.Text = clientesEventualDto.Nombre;
                txtNit.Text = clientesEventualDto.Nit;
                txtRazonSocial.Text = clientesEventualDto.RazonSocial;
                // The stored client's data fills the boxes. Cash is then set up with
                // ButtonContado_Click2 under the same conditions ValidaCiNit uses for
                // PagoEfectivo.
                if (!PagosQR && FormaPagoDeliveryDto == null && !string.IsNullOrEmpty(txtCi.Text) &&
                    Convert.ToInt64(txtCi.Text) != 0 && txtCi.Text != Principal.WC_NITSINDATO && !_FacturarEmpresaDelivery)
                    ButtonContado_Click2();
            }
            else
            {
                // The message is shown only once until a client is found again; repeated lookups
                // of unknown CIs stay silent while _NoEncontrado is 1.
                if (_NoEncontrado == 0)
                {
                    MessageBox.Show("El cliente no esta registrado en la base de datos.", "Mensaje al Usuario",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _NoEncontrado = 1;
                    // A whitespace-only name becomes "", and any other name is kept. The boxes are
                    // unlocked and the NIT is copied from the CI so a new client can be entered.
                    txtNombre.Text = txtNombre.Text.Trim() == "" ? "" : txtNombre.Text;
                    txtNombre.Enabled = true;
                    txtNit.Enabled = true;
                    txtRazonSocial.Enabled = true;
                    txtNit.Text = txtCi.Text;
                    // Setting DataSource to null empties the NIT combo box, so no previous
                    // client's entries stay selectable.
                    cmbNIT.DataSource = null;
                    txtNombre.Focus();
                    txtNombre.SelectAll();
                }

                NitValidado = false;
            }
        }
    }
}
