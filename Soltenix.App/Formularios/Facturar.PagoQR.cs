/*
 * Handles QR payments for the billing form. It checks an entered QR id with the bank through a
 * bridge web API and a central database, generates a new QR when none is verified, shows the QR
 * payment dialog and, once the QR reports a paid status, saves the invoice. Inner requests are
 * built into shared fields (_RequestConsultaQrDto or _RequestObtenerQrDto) and then wrapped by
 * generarRequestBcp, which also reads _ConfigBcd and _CorrelationId, so all of these must be set
 * before it runs. ValidarQr sets _QrVerificado and _VerificaPagoQrDto, which AbrirFrmPagosDatosQR
 * later reads to choose between reusing that QR and requesting a new one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ClosedXML.Excel;
using Soltenix.Poco.Modelos;
using FlexCell;
using Soltenix.Comun.Json;
using Soltenix.Comun;
using Soltenix.App.Controles;
using System.Threading.Tasks;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        #region Métodos generales
        /// <summary>
        /// Accept handler of the other-payments form. It loads the bridge configuration and
        /// validates the QR. Only when both the QR check and the field check pass does it register
        /// the payment and close that form. Being async void, anything thrown here goes to the
        /// WinForms event loop rather than to a caller.
        /// </summary>
        private async void FrmOtroPagosBtonAceptar(object sender, EventArgs e)
        {
            try
            {
                // Disabled while the awaited validation runs so a second click cannot start
                // another one; the finally block turns it back on while the form still exists.
                _FrmOtroPagos.btonAceptar.Enabled = false;

                // Must run before ValidarQr, because the consult request and generarRequestBcp
                // read AppUserId, PublicToken and the credentials from _ConfigBcd.
                _ConfigBcd = _PagosQRManager.ObtenerConfiguracionWebApiBcd("BCPQR");

                // Awaited before ValidarCamposParaPagoQR is evaluated, so the QR lookup and its
                // message boxes run even when the field check then fails.
                bool valida = await ValidarQr();

                if (ValidarCamposParaPagoQR() && valida)
                {
                    //si es pago con QR
                    _FormaPagoId = Convert.ToInt32(_FrmOtroPagos.cmbFormasPago.SelectedValue);
                    // Only form of payment 1 adds the QR payment; any other selected value just
                    // closes the other-payments form.
                    if (_FormaPagoId == 1)
                    {
                        AgregarFormaPagoQR();
                    }

                    _FrmOtroPagos.btonAceptar.Enabled = true;
                    //elimina el form de otro pagos de la memoria
                    if (_FrmOtroPagos != null)
                    {
                        // Close, Dispose and null in this order so the catch and finally blocks
                        // see no form and skip touching its button.
                        _FrmOtroPagos.Close();
                        _FrmOtroPagos.Dispose();
                        _FrmOtroPagos = null;
                    }
                    // Turns the billing form back on; AbrirFrmPagosDatosQR disables it while the
                    // bank call and QR dialog run.
                    Enabled = true;
                }
            }
            catch (Exception exp)
            {
                if (_FrmOtroPagos != null)
                {
                    _FrmOtroPagos.btonAceptar.Enabled = true;
                }

                // Rethrows a new Exception with only the message, so the original exception type
                // and stack trace are not passed on.
                throw new Exception(exp.Message);
            }
            finally
            {
                // Runs on every path; after a successful accept the form is already null, so this
                // only matters when validation failed or threw.
                if (_FrmOtroPagos != null)
                {
                    _FrmOtroPagos.btonAceptar.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Performs the same lookup and checks as ValidarQr, but only the remote part is inside
        /// try/catch, so a failure in FechaServidor or in reading the combo goes to the caller. It
        /// also shows a message for status C.
        /// </summary>
        async Task<bool> ValidarQr2()
        {
            bool valido = true;
            //fecha hora del servidor
            DateTime fechaHora = _ConfiguracionManager.FechaServidor();
            // Only form of payment 1 is validated; for any other selection the method returns true
            // without a lookup.
            if (Convert.ToInt32(_FrmOtroPagos.cmbFormasPago.SelectedValue) == 1)
            {
                //verificar q el qr este facturado o pagado para poder guardar en la bd
                _QrVerificado = false;
                // With NuevoQr set there is no lookup, the result stays true and _QrVerificado
                // stays false, so AbrirFrmPagosDatosQR later generates a new QR.
                if (!_FrmOtroPagos.NuevoQr)
                {
                    if (string.IsNullOrEmpty(_FrmOtroPagos.IdQr))
                    {
                        MessageBox.Show("Debe llenar el Id Qr, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        valido = false;
                    }
                    else
                    {
                        try
                        {
                            // Convert.ToInt32 throws on a non-numeric id; the catch below turns
                            // that into a message box and a false result.
                            _RequestConsultaQrDto = new RequestConsultaQrDto
                            {
                                AppUserId = _ConfigBcd.AppUserId,
                                BusinessCode = _ListaBusinessCodeBcpDto.BusinessCode,
                                Id = Convert.ToInt32(_FrmOtroPagos.IdQr),
                                PublicToken = _ConfigBcd.PublicToken,
                                ServiceCode = "050"
                            };

                            // Wraps the request just assigned into _ConsultaRequestQrDto, so it
                            // must come after that assignment and before the bridge call.
                            generarRequestBcp("api/V3/Qr/Consult", true);

                            //RealizarLlamadaWcfBdc
                            var oRes = await _PagosQRManager.BcpPuenteWebApi(Principal.HttpClient, _ConsultaRequestQrDto, Principal.WDOM_PUENTE_BCP + "WebApiPuenteBcp/ConsultaQr");

                            // An empty or null reply from the bridge is treated as a web server
                            // error and ends validation with false.
                            if (string.IsNullOrEmpty(oRes))
                            {
                                MessageBox.Show("Error interno 500 en el servidor Web", "Mensaje al Usuario, por favor comuniquese con sistemas.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                valido = false;
                                return valido;
                            }

                            // The bank reply is turned into a QrResponseDto and stored centrally
                            // with operation code 5, then read back by branch and id, so the
                            // checks below use the central record and not the raw reply.
                            _ResponseConsultaStatusQrDto = SerializarJson.DesSerializar<ResponseConsultaStatusQrDto>(oRes);

                            QrResponseDto responseQrDto = ObtenerQrResponseDto();

                            _PagosQRManager.InsertarDatosResponseQrCentral(responseQrDto, 5);

                            _VerificaPagoQrDto = _PagosQRManager.ObtenerResponseQrBcpPorIdCentral(Principal.WC_SUC, Convert.ToInt32(_FrmOtroPagos.IdQr));

                            // A null record means the central database has nothing for this branch
                            // and id, which falls through to the "no data" warning.
                            if (_VerificaPagoQrDto != null)
                            {
                                // The checks run in order, and each later one also needs valido to
                                // be still true, so only the first failing check shows a warning.
                                // Example: an already invoiced QR shows only the invoice warning;
                                // expiry and amount are skipped.
                                if (_VerificaPagoQrDto.IdFactur > 0)
                                {
                                    MessageBox.Show("El qr ya fue facturado con la factura " + _VerificaPagoQrDto.Factura.ToString() + ", por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    valido = false;
                                }
                                if (Convert.ToDateTime(_VerificaPagoQrDto.ExpirationDate) < fechaHora && valido)
                                {
                                    MessageBox.Show("Estado QR:  Vencido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    valido = false;
                                }
                                // Convert.ToDecimal parses with the current culture. Decimal
                                // equality ignores trailing zeros, so a QR amount of 50.00 matches
                                // a total of 50.
                                decimal monto = Convert.ToDecimal(txtTotal_Neto.Text);
                                if (_VerificaPagoQrDto.Monto != monto && valido)
                                {
                                    MessageBox.Show($"El monto Qr {_VerificaPagoQrDto.Monto.ToString()} no corresponde con el monto de productos elegidos {monto.ToString()}, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    valido = false;
                                }
                                // && binds before ||, so status P always sets _QrVerificado and
                                // returns here with whatever valido holds, while U does so only
                                // when valido is still true.
                                if (_VerificaPagoQrDto.Status == "P" || _VerificaPagoQrDto.Status == "U" && valido)
                                {
                                    _QrVerificado = true;
                                    return valido;
                                }
                                // Status C marks the QR as verified and returns the current valido
                                // after warning that it is queued.
                                if (_VerificaPagoQrDto.Status == "C")
                                {
                                    _QrVerificado = true;
                                    MessageBox.Show("Estado QR:  En cola, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return valido;
                                }
                                else if (_VerificaPagoQrDto.Status == "I" && valido)
                                {
                                    MessageBox.Show("Elos servicios del Bcp no estan disponibles no cambio de estado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (_VerificaPagoQrDto.Status == "V" && valido)
                                    {
                                        MessageBox.Show("Estado QR:  Vencido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    if (_VerificaPagoQrDto.Status == "A" && valido)
                                    {
                                        MessageBox.Show("Estado QR:  Anulado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                                // Every status not accepted above ends with false, whether or not
                                // a message was shown.
                                valido = false;
                                return valido;
                            }

                            MessageBox.Show("No existen datos para el Id digitado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            valido = false;
                        }
                        catch (Exception exp)
                        {
                            // Any exception from parsing, the bridge call or the database is
                            // reported here and yields false.
                            MessageBox.Show(exp.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            valido = false;
                        }
                        return valido;
                    }
                }
            }
            return valido;
        }
        /// <summary>
        /// Validates an existing QR id for form of payment 1 and returns whether it can be used,
        /// setting _QrVerificado and _VerificaPagoQrDto for AbrirFrmPagosDatosQR. The whole body is
        /// inside one try, and etapa records the last step reached, so an error message names the
        /// step that failed.
        /// </summary>
        async Task<bool> ValidarQr()
        {
            bool valido = true;
            // Updated before each risky step; only the catch reads it.
            string etapa = "Inicio de validación";
            try
            {
                // The server's time, not the local clock, is the reference for the expiry check
                // below.
                DateTime fechaHora = _ConfiguracionManager.FechaServidor();

                if (Convert.ToInt32(_FrmOtroPagos.cmbFormasPago.SelectedValue) == 1)
                {
                    //verificar q el qr este facturado o pagado para poder guardar en la bd
                    _QrVerificado = false;

                    // When NuevoQr is set nothing is looked up: the result stays true and
                    // _QrVerificado stays false, so a new QR is generated later.
                    if (!_FrmOtroPagos.NuevoQr)
                    {
                        // An empty id stops here with false, before any request is built.
                        if (string.IsNullOrEmpty(_FrmOtroPagos.IdQr))
                        {
                            MessageBox.Show("Debe llenar el Id Qr, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            valido = false;
                            return valido;
                        }

                        //Generar request
                        etapa = "Creación del RequestConsultaQrDto";
                        // Convert.ToInt32 throws on a non-numeric id; the catch reports it under
                        // this etapa.
                        _RequestConsultaQrDto = new RequestConsultaQrDto
                        {
                            AppUserId = _ConfigBcd.AppUserId,
                            BusinessCode = _ListaBusinessCodeBcpDto.BusinessCode,
                            Id = Convert.ToInt32(_FrmOtroPagos.IdQr),
                            PublicToken = _ConfigBcd.PublicToken,
                            ServiceCode = "050"
                        };

                        etapa = "Generación de request BCP";
                        // Wraps _RequestConsultaQrDto into _ConsultaRequestQrDto for the bridge;
                        // it depends on the assignment just above.
                        generarRequestBcp("api/V3/Qr/Consult", true);

                        //RealizarLlamadaWcfBdc
                        etapa = "Llamada al servicio WebApiPuenteBcp";
                        var oRes = await _PagosQRManager.BcpPuenteWebApi(
                            Principal.HttpClient,
                            _ConsultaRequestQrDto,
                            Principal.WDOM_PUENTE_BCP + "WebApiPuenteBcp/ConsultaQr"
                        );

                        // An empty or null bridge reply ends validation with false and an error
                        // message.
                        if (string.IsNullOrEmpty(oRes))
                        {
                            MessageBox.Show("Error interno 500 en el servidor Web. Comuníquese con sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            valido = false;
                            return valido;
                        }

                        etapa = "Deserialización de respuesta";
                        _ResponseConsultaStatusQrDto = SerializarJson.DesSerializar<ResponseConsultaStatusQrDto>(oRes);

                        etapa = "Obtención de objeto QrResponseDto";
                        // Built from the reply just deserialized and from the id in
                        // _RequestConsultaQrDto, so both assignments above must come first.
                        QrResponseDto responseQrDto = ObtenerQrResponseDto();

                        etapa = "Inserción de datos del QR en base central";
                        // Stores the bank status centrally with operation code 5 before reading
                        // the record back by branch and id.
                        _PagosQRManager.InsertarDatosResponseQrCentral(responseQrDto, 5);

                        etapa = "Consulta del QR en base central";
                        _VerificaPagoQrDto = _PagosQRManager.ObtenerResponseQrBcpPorIdCentral(Principal.WC_SUC, Convert.ToInt32(_FrmOtroPagos.IdQr));

                        // A null record means no central data for this id; execution skips to the
                        // warning after this block.
                        if (_VerificaPagoQrDto != null)
                        {
                            etapa = "Validación de estado del QR";

                            // Each check after this one also needs valido to be still true, so the
                            // user sees at most one of these warnings.
                            if (_VerificaPagoQrDto.IdFactur > 0)
                            {
                                MessageBox.Show("El QR ya fue facturado con la factura " + _VerificaPagoQrDto.Factura.ToString() + ", por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                valido = false;
                            }

                            // ExpirationDate is text; an unparsable value makes Convert.ToDateTime
                            // throw, which the catch reports under this etapa.
                            if (Convert.ToDateTime(_VerificaPagoQrDto.ExpirationDate) < fechaHora && valido)
                            {
                                MessageBox.Show("Estado QR: Vencido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                valido = false;
                            }

                            // Exact decimal comparison with the grid total; for example 50.00 and
                            // 50 compare equal, 50.01 does not.
                            decimal monto = Convert.ToDecimal(txtTotal_Neto.Text);
                            if (_VerificaPagoQrDto.Monto != monto && valido)
                            {
                                MessageBox.Show($"El monto QR {_VerificaPagoQrDto.Monto} no corresponde con el monto de productos elegidos {monto}, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                valido = false;
                            }

                            // P or U with all checks passed is the only path that returns true
                            // with a ready-to-use QR.
                            if ((_VerificaPagoQrDto.Status == "P" || _VerificaPagoQrDto.Status == "U") && valido)
                            {
                                _QrVerificado = true;
                                return valido;
                            }

                            // Status C marks the QR as verified and returns valido as it stands.
                            // When it is true, the caller continues and AbrirFrmPagosDatosQR
                            // reuses this QR rather than generating one.
                            if (_VerificaPagoQrDto.Status == "C")
                            {
                                _QrVerificado = true;
                                return valido;
                            }
                            else if (_VerificaPagoQrDto.Status == "I" && valido)
                            {
                                MessageBox.Show("Los servicios del BCP no están disponibles (no cambió de estado), por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (_VerificaPagoQrDto.Status == "V" && valido)
                            {
                                MessageBox.Show("Estado QR: Vencido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (_VerificaPagoQrDto.Status == "A" && valido)
                            {
                                MessageBox.Show("Estado QR: Anulado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            // Statuses I, V, A and any other value not accepted above all end with
                            // false.
                            valido = false;
                            return valido;
                        }

                        // Reached only when the central lookup returned null.
                        MessageBox.Show("No existen datos para el Id digitado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        valido = false;
                    }
                }
            }
            catch (Exception exp)
            {
                // Shows the failing step and the exception message, then falls through to return
                // false.
                MessageBox.Show($"Error en etapa: {etapa}\n\nDetalle: {exp.Message}", "Error en ValidarQr", MessageBoxButtons.OK, MessageBoxIcon.Error);
                valido = false;
            }

            return valido;
        }


        /// <summary>
        /// Opens the QR payment dialog, and does nothing while _FrmPagoDatosQR is already set. With
        /// no verified QR it gets a correlation id, asks the bank for a new QR through the bridge,
        /// stores it centrally and shows it. With a verified QR it rebuilds the reply from
        /// _VerificaPagoQrDto and shows that instead. Returns false only when an exception was
        /// caught; failures shown in a message box still return true.
        /// </summary>
        async Task<bool> AbrirFrmPagosDatosQR()
        {
            // Declared outside the try so the catch can show the raw bridge reply next to the
            // error.
            string response = "";
            try
            {
                if (_FrmPagoDatosQR == null)
                {
                    // The turn flag becomes 1 or 0 for the BranchOffice text.
                    int turnoAux = _Turno == true ? 1 : 0;
                    //fecha hora del servidor
                    DateTime fechaHora = _ConfiguracionManager.FechaServidor();


                    // Joins the trimmed Nit, branch, user and turn with dashes; for example Nit
                    // 123, branch 5, user 7 and turn true give 123-5-7-1.
                    var branchOffice = _ListaBusinessCodeBcpDto.Nit.Trim() + "-" + Principal.WC_SUC + "-" + Principal.idUsuarioPrincipal + "-" + turnoAux;

                    // Built in both branches, because the dialog receives it either way. Amount is
                    // the grid total, and Gloss is the branch followed by the server time down to
                    // milliseconds.
                    _RequestObtenerQrDto = new RequestObtenerQrDto
                    {
                        AppUserId = _ConfigBcd.AppUserId,
                        Amount = Convert.ToDecimal(txtTotal_Neto.Text),
                        BranchOffice = branchOffice,
                        BusinessCode = _ListaBusinessCodeBcpDto.BusinessCode,
                        City = _WC_CIUDAD,
                        Collectors = null,
                        Currency = "BOB",
                        EnableBank = "ALL",
                        Expiration = "00/01:00",
                        Gloss = Principal.WC_SUC + "-" + fechaHora.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                        PhoneNumber = "12345678",
                        PublicToken = _ConfigBcd.PublicToken,
                        ServiceCode = "050",
                        SingleUse = true,
                        Teller = _CodPuntoVenta
                    };

                    if (!_QrVerificado)
                    {
                        // The billing form stays disabled during the bank call and the modal
                        // dialog; each branch below and the catch turn it back on.
                        Enabled = false;

                        // Must run before generarRequestBcp, whose header carries _CorrelationId;
                        // if the central database rejects the request it throws, and the catch
                        // reports it.
                        ObtenerCorrelationId();
                        // false selects the generation envelope, so _RequestQrDto is built from
                        // _RequestObtenerQrDto assigned above.
                        generarRequestBcp("api/V4/Qr/Generated", false);

                        response = await _PagosQRManager.BcpPuenteWebApi(Principal.HttpClient,
                                                                                _RequestQrDto,
                                                                                Principal.WDOM_PUENTE_BCP + "WebApiPuenteBcp/ObtenerQr");

                        // A reply containing qrImage is treated as a generated QR; any other reply
                        // is handled as a timeout or a bank error below.
                        if (response.Contains("qrImage"))
                        {
                            _ResponseWebApiBcpDto = SerializarJson.DesSerializar<ResponseWebApiBcpDto>(response);

                            // Branch, cashier and amount are not in the bank reply, so they are
                            // added before the reply is stored centrally with operation code 1.
                            _ResponseWebApiBcpDto.Data.CodSucursal = _CodSuc;
                            _ResponseWebApiBcpDto.Data.Cajero = Principal.idUsuarioPrincipal;
                            _ResponseWebApiBcpDto.Data.Monto = _RequestObtenerQrDto.Amount;

                            ResultadoDto resp = _PagosQRManager.InsertarDatosResponseQrCentral(_ResponseWebApiBcpDto.Data, 1);

                            // Success 0 means the central insert worked; only then is the dialog
                            // created and shown.
                            if (resp.Success == 0)
                            {
                                _FrmPagoDatosQR = new FrmPagoDatosQR();

                                _FrmPagoDatosQR.EmpresaServiciosWebApiDto = _ConfigBcd;
                                _FrmPagoDatosQR.ResponseWebApiBcpDto = _ResponseWebApiBcpDto;
                                _FrmPagoDatosQR.RequestObtenerQrDto = _RequestObtenerQrDto;

                                // Handlers are attached before ShowDialog, which blocks until the
                                // dialog closes, after which the billing form is turned back on.
                                _FrmPagoDatosQR.btonConfirmarPago.Click += new EventHandler(FrmPagoDatosQRBtonConfirmarPago);
                                _FrmPagoDatosQR.btonCancelar.Click += new EventHandler(FrmPagoDatosQRBtonCancelar);
                                
                                _FrmPagoDatosQR.ShowDialog(this);
                                Enabled = true;
                            }
                            else
                            {
                                MessageBox.Show(resp.MensajeError, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Calls HabilitaCajasClienteDelivery, the counterpart of the
                                // DeshabilitaCajasClienteDelivery call in AgregarFormaPagoQR.
                                HabilitaCajasClienteDelivery();
                                Enabled = true;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(response))
                            {
                                MessageBox.Show("Tiempo de espera agotado, el servidor Bcp no responde", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                HabilitaCajasClienteDelivery();
                            }
                            else
                            {
                                // A non-empty reply without qrImage is read as a bank error, and
                                // its State and Message are shown.
                                _ResponseWebApiBcpDto = SerializarJson.DesSerializar<ResponseWebApiBcpDto>(response);

                                MessageBox.Show(_ResponseWebApiBcpDto.State + " " + _ResponseWebApiBcpDto.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            Enabled = true;
                        }
                    }
                    else
                    {
                        // Reuses the QR checked by ValidarQr: copies the central record into the
                        // shape the dialog expects, with no new bank call.
                        QrResponseDto responseQrDto = new QrResponseDto
                        {
                            Id = _VerificaPagoQrDto.Id,
                            QrImage = _VerificaPagoQrDto.QrImage,
                            CodSucursal = _VerificaPagoQrDto.CodSucursal,
                            Factura = _VerificaPagoQrDto.Factura,
                            Status = _VerificaPagoQrDto.Status,
                            Description = _VerificaPagoQrDto.Description,
                            Monto = _VerificaPagoQrDto.Monto,
                            ExpirationDate = _VerificaPagoQrDto.ExpirationDate
                        };

                        // State "000" and an empty message are set here by the code and not
                        // received from the bank.
                        _ResponseWebApiBcpDto = new ResponseWebApiBcpDto
                        {
                            Message = "",
                            State = "000",
                            Data = responseQrDto
                        };

                        _FrmPagoDatosQR = new FrmPagoDatosQR();

                        _FrmPagoDatosQR.EmpresaServiciosWebApiDto = _ConfigBcd;
                        _FrmPagoDatosQR.ResponseWebApiBcpDto = _ResponseWebApiBcpDto;
                        _FrmPagoDatosQR.RequestObtenerQrDto = _RequestObtenerQrDto;
                        // Tells the dialog the QR came from validation and not from a new
                        // generation.
                        _FrmPagoDatosQR.QrVerificado = true;

                        _FrmPagoDatosQR.btonConfirmarPago.Click += new EventHandler(FrmPagoDatosQRBtonConfirmarPago);
                        _FrmPagoDatosQR.btonCancelar.Click += new EventHandler(FrmPagoDatosQRBtonCancelar);
                        
                        _FrmPagoDatosQR.ShowDialog(this);
                        Enabled = true;
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                // Turns the form back on first so the user is not left with a disabled window
                // after an error.
                Enabled = true;
                MessageBox.Show(response + " -- " + exc.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                HabilitaCajasClienteDelivery();
                return false;
            }
        }

        /// <summary>
        /// Wraps the current inner request into the envelope the bridge expects: true wraps
        /// _RequestConsultaQrDto into _ConsultaRequestQrDto, and false wraps _RequestObtenerQrDto
        /// into _RequestQrDto. Both carry the credentials from _ConfigBcd, the bank path pUrl and a
        /// Correlation-Id header, so the inner request and _ConfigBcd must be set before the call.
        /// </summary>
        private void generarRequestBcp(string pUrl, bool pConsulta)
        {
            // Uses whatever _CorrelationId holds. In this code only ObtenerCorrelationId sets it,
            // so consult requests carry the id from the last generation.
            var header = new SortedDictionary<string, string> { { "Correlation-Id", _CorrelationId } };

            if (pConsulta)
            {

                _ConsultaRequestQrDto = new ConsultaRequestQrDto
                {
                    Header = header,
                    NombrePfx = "",
                    PassPfx = _ConfigBcd.PasswordCertificado,
                    Password = _ConfigBcd.Password,
                    Usuario = _ConfigBcd.UserName,
                    Url = pUrl,
                    RequestConsultaQrDto = _RequestConsultaQrDto
                };
            }
            else
            {
                _RequestQrDto = new RequestQrDto
                {
                    Header = header,
                    NombrePfx = "",
                    PassPfx = _ConfigBcd.PasswordCertificado,
                    Password = _ConfigBcd.Password,
                    Usuario = _ConfigBcd.UserName,
                    Url = pUrl,
                    RequestObtenerQrDto = _RequestObtenerQrDto
                };
            }
        }

        /// <summary>
        /// Asks the central database for a new id (operation code 3, with only the branch set) and
        /// stores it in _CorrelationId. On failure it clears the field and throws with the database
        /// message, which stops QR generation in AbrirFrmPagosDatosQR.
        /// </summary>
        void ObtenerCorrelationId()
        {
            var obj = new QrResponseDto
            {
                CodSucursal = Principal.WC_SUC
            };

            ResultadoDto resp = _PagosQRManager.InsertarDatosResponseQr(obj, 3);

            if (resp.Success == 0)
            {
                // resp.Data holds JSON text; only the Id of the deserialized object is kept.
                QrResponseDto respDto = SerializarJson.DesSerializar<QrResponseDto>(resp.Data);

                _CorrelationId = respDto.Id;
            }
            else
            {
                _CorrelationId = string.Empty;
                throw new Exception(resp.MensajeError);
            }
        }

        /// <summary>
        /// Cancel handler of the other-payments form. It turns the billing form back on, disposes
        /// the form and resets _FormaPagoId to 0. HabilitaCajasClienteDelivery runs only when a
        /// form of payment had been chosen before, that is when _FormaPagoId is above 0.
        /// </summary>
        private void FrmOtroPagosBtonCancelar(object sender, EventArgs e)
        {
            Enabled = true;
            //elimina el form de otro pagos de la memoria
            if (_FrmOtroPagos != null)
            {
                _FrmOtroPagos.Close();
                _FrmOtroPagos.Dispose();
                _FrmOtroPagos = null;
            }
            if (_FormaPagoId > 0)
            {
                HabilitaCajasClienteDelivery();
            }
            _FormaPagoId = 0;
        }

        /// <summary>
        /// async void event handler that awaits the Task-returning method; MetodPagosQrBtn catches
        /// its own exceptions.
        /// </summary>
        private async void FrmPagoDatosQRBtonConfirmarPago(object sender, EventArgs e)
        {
            await MetodPagosQrBtn(sender, e);
        }
        
        async Task<bool> MetodPagosQrBtn(object sender, EventArgs e)
        {
            try
            {
                // Disabled while confirming so a second click cannot save the invoice twice;
                // re-enabled at the end unless the sale concluded.
                _FrmPagoDatosQR.btonConfirmarPago.Enabled = false;

                var respuesta = _PagosQRManager.ObtenerResponseQrBcpPorIdCentral(Principal.WC_SUC, Convert.ToInt32(_FrmPagoDatosQR.ResponseWebApiBcpDto.Data.Id));
                // Set before the status is known, so it holds the id of the latest confirmation
                // attempt even when payment is not confirmed.
                _IdQR = _FrmPagoDatosQR.ResponseWebApiBcpDto.Data.Id;

                if (respuesta != null
                    && respuesta.Status != "I"
                    && respuesta.Status != "C")
                {
                    if (respuesta.Status == "P" ||  respuesta.Status == "U")
                    {
                        _ConfirmaPagoQR = true;
                        // The invoice is saved before FrmPagoDatosQRBtonCancelar is called, with
                        // _ConfirmaPagoQR already true.
                        GrabarFactura(sender, e);
                        FrmPagoDatosQRBtonCancelar(sender, e);
                        FrmPublicidad fp;
                        // The as cast gives null when no open form has that name or it is another
                        // type, and then this step is skipped.
                        if ((fp = Application.OpenForms["FrmPublicidad"] as FrmPublicidad) != null)
                        {
                            fp.VolverAPublicidad();
                        }
                    }
                    else
                    {
                        if (respuesta.Status == "V")
                        {
                            MessageBox.Show("Estado QR:  Vencido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        if (respuesta.Status == "A")
                        {
                            MessageBox.Show("Estado QR:  Anulado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        _ConfirmaPagoQR = false;
                    }
                }
                else
                {
                    // ServiceCode comes from the request held by the dialog, not a fixed value,
                    // and the id comes from the displayed QR.
                    _RequestConsultaQrDto = new RequestConsultaQrDto
                    {
                        AppUserId = _ConfigBcd.AppUserId,
                        BusinessCode = _ListaBusinessCodeBcpDto.BusinessCode,
                        Id = Convert.ToInt32(_FrmPagoDatosQR.ResponseWebApiBcpDto.Data.Id),
                        PublicToken = _ConfigBcd.PublicToken,
                        ServiceCode = _FrmPagoDatosQR.RequestObtenerQrDto.ServiceCode
                    };

                    // Rebuilds _ConsultaRequestQrDto from the request just assigned, with the
                    // current _CorrelationId.
                    generarRequestBcp("api/V3/Qr/Consult", true);

                    string oRes = await _PagosQRManager.BcpPuenteWebApi(Principal.HttpClient, _ConsultaRequestQrDto, Principal.WDOM_PUENTE_BCP + "WebApiPuenteBcp/ConsultaQr");

                    // An empty or null reply is reported as a timeout; _ConfirmaPagoQR is left
                    // unchanged and the button is re-enabled below.
                    if (string.IsNullOrEmpty(oRes))
                    {
                        MessageBox.Show("Tiempo de espera agotado, el servidor Bcp no responde o el mismo no esta activo.", "Mensaje al Usuairo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        _ResponseConsultaStatusQrDto = SerializarJson.DesSerializar<ResponseConsultaStatusQrDto>(oRes);

                        // Only State "00" is read as a valid reply; any other state shows the bank
                        // message and clears _ConfirmaPagoQR.
                        if (_ResponseConsultaStatusQrDto.State == "00")
                        {
                            // Maps the reply for storage; it uses defaults when the reply has no
                            // Data.
                            QrResponseDto responseQrDto = ObtenerQrResponseDto();

                            if (_ResponseConsultaStatusQrDto.Data.Status == "P" || _ResponseConsultaStatusQrDto.Data.Status == "U")
                            {
                                _ConfirmaPagoQR = true;
                                // The bank status is stored with code 2 in both the paid and
                                // unpaid branches; here that happens before the invoice is saved.
                                _PagosQRManager.InsertarDatosResponseQrCentral(responseQrDto, 2);

                                GrabarFactura(sender, e);
                                FrmPagoDatosQRBtonCancelar(sender, e);
                                FrmPublicidad fp;
                                if ((fp = Application.OpenForms["FrmPublicidad"] as FrmPublicidad) != null)
                                {
                                    fp.VolverAPublicidad();
                                }
                            }
                            else
                            {
                                _ConfirmaPagoQR = false;
                                _PagosQRManager.InsertarDatosResponseQrCentral(responseQrDto, 2);

                                if (_ResponseConsultaStatusQrDto.Data.Status == "C")
                                {
                                    MessageBox.Show("QR Pendiente de pago, vuelva a intentar.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else if (_ResponseConsultaStatusQrDto.Data.Status == "I")
                                {
                                    MessageBox.Show("Elos servicios del Bcp no estan disponibles no cambio de estado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (_ResponseConsultaStatusQrDto.Data.Status == "V")
                                    {
                                        MessageBox.Show("Estado QR:  Vencido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    if (_ResponseConsultaStatusQrDto.Data.Status == "A")
                                    {
                                        MessageBox.Show("Estado QR:  Anulado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }
                        }
                        else
                        {
                            _ConfirmaPagoQR = false;
                            MessageBox.Show(_ResponseConsultaStatusQrDto.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                // While the sale is not concluded the button is turned back on so the user can try
                // again after the customer pays.
                if (!VentaConcluida)
                {
                    _FrmPagoDatosQR.btonConfirmarPago.Enabled = true;
                }

                return true;
            }
            catch (Exception exp)
            {
                // On error the confirm button stays disabled and the message is shown in a
                // CuadroMensaje dialog.
                _ConfirmaPagoQR = false;
                Principal.Mensaje = new CuadroMensaje(false, exp.Message, false, "");
                Principal.Mensaje.ShowDialog();
                if (_FrmPagoDatosQR != null)
                {
                    _FrmPagoDatosQR.btonConfirmarPago.Enabled = false;
                }

                return false;
            }
        }
        
        /// <summary>
        /// Builds the consult envelope from the current _RequestConsultaQrDto and returns the raw
        /// bridge reply; the caller must set that request first.
        /// </summary>
        async Task<string> ConsultaStatusQr()
        {
            generarRequestBcp("api/V3/Qr/Consult", true);

            return await _PagosQRManager.BcpPuenteWebApi(Principal.HttpClient,
                                                                            _ConsultaRequestQrDto,
                                                                            Principal.WDOM_PUENTE_BCP + "WebApiPuenteBcp/ConsultaQr");
        }

        /// <summary>
        /// Maps the last consult reply into a QrResponseDto for the central database. Id comes from
        /// _RequestConsultaQrDto and not from the reply, each reply field falls back to empty text
        /// or 0 when Data is null, and QrImage is always empty. Both fields must be set before the
        /// call.
        /// </summary>
        QrResponseDto ObtenerQrResponseDto()
        {
            return new QrResponseDto
            {
                CodSucursal = Principal.WC_SUC,
                Description = _ResponseConsultaStatusQrDto.Data == null ? "" : _ResponseConsultaStatusQrDto.Data.Description,
                ExpirationDate = _ResponseConsultaStatusQrDto.Data == null ? "" : _ResponseConsultaStatusQrDto.Data.ExpirationDate,
                Id = _RequestConsultaQrDto.Id.ToString(),
                OperationNumber = _ResponseConsultaStatusQrDto.Data == null ? 0 : _ResponseConsultaStatusQrDto.Data.OperationNumber,
                QrImage = "",
                ReceiverAccount = _ResponseConsultaStatusQrDto.Data == null ? "" : _ResponseConsultaStatusQrDto.Data.ReceiverAccount,
                ReceiverDocument = _ResponseConsultaStatusQrDto.Data == null ? "" : _ResponseConsultaStatusQrDto.Data.ReceiverDocument,
                ReceiverName = _ResponseConsultaStatusQrDto.Data == null ? "" : _ResponseConsultaStatusQrDto.Data.ReceiverName,
                Status = _ResponseConsultaStatusQrDto.Data == null ? "" : _ResponseConsultaStatusQrDto.Data.Status
            };
        }

        /// <summary>
        /// Registers QR as the sale's payment. It clears earlier QR payments, saves the eventual
        /// client, and prepares _OtrosPagosVentaDto with IdFactur 0 and no registration time yet.
        /// It then fills the card fields and amount through the card helpers, calls the discount
        /// and client-box helpers, and turns the billing form back on.
        /// </summary>
        private void AgregarFormaPagoQR()
        {
            LimpiaPagosQr();
            //verificar si el cliente existe
            senderaux = null;
            // senderaux is cleared just before, so this call runs with no sender set.
            Sp_ClientesEventualInsertUpdate();

            _OtrosPagosVentaDto = new OtrosPagosVentaDto
            {
                CodSucursal = Principal.WC_SUC,
                FormaPagoId = _FormaPagoId,
                IdFactur = 0,
                FechaHoraRegsitro = null
            };

            // Method type 8 and the fixed start and end numbers are set before PagoTarjetaPagosQr
            // and AgregaValor run, so those calls see them.
            TipoMetodoPago = 8;
            gbxNroTarjeta.Enabled = true;
            txtNroTarjetaInicial.Text = "1111";
            txtNroTarjetaFinal.Text = "9999";
            PagoTarjetaPagosQr();
            AgregaValor();
            btonAceptar.Enabled = true;
            HabilitaDeshabilitaDescuentos();
            EliminarDescuento();
            DeshabilitaCajasClienteDelivery();
            btonOtraFormaPago.Visible = true;
            Enabled = true;
            // Visibility is set only for company delivery orders; other sales leave it unchanged.
            if (EsPedidoEmpresaDelivery)
            {
                Visible = true;
            }
        }
        #endregion
    }
}
