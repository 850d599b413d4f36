using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.App.Formularios;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>What the tests of the forms share: the form's own handlers run as its buttons run them.</summary>
    static class Pantalla
    {
        internal static T Campo<T>(object pForma, string pNombre) =>
            (T)pForma.GetType().GetField(pNombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(pForma);

        /// <summary>Runs a handler (or any private method) of the form, as its button does.</summary>
        internal static void Llama(object pForma, string pMetodo, params object[] pArgumentos)
        {
            try
            {
                pForma.GetType().GetMethod(pMetodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(pForma, pArgumentos);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        internal static void Click(object pForma, string pMetodo) => Llama(pForma, pMetodo, null, EventArgs.Empty);

        /// <summary>
        /// As the program leaves things after the login of 0001 from the menu strip (Principal.MenuBarras): the forms
        /// close back to MenuPrincipal.
        /// </summary>
        internal static void Ingreso()
        {
            Principal.idUsuarioPrincipal = "0001";
            Principal.CargaConfiguracion();
            if (Principal.menuPrin == null)
                Principal.menuPrin = new MenuStrip();
            if (MenuPrincipal.MPrincipal == null || MenuPrincipal.MPrincipal.IsDisposed)
                new MenuPrincipal();
            Principal.MenuBarras = true;
        }

        /// <summary>
        /// The one thread of the forms, as the program has one: the awaited calls of its async handlers come back to
        /// the thread that made the first form.
        /// </summary>
        static readonly BlockingCollection<Action> _Trabajos = Hilo();

        static BlockingCollection<Action> Hilo()
        {
            var trabajos = new BlockingCollection<Action>();
            var hilo = new Thread(() =>
            {
                foreach (Action trabajo in trabajos.GetConsumingEnumerable())
                    trabajo();
            }) { IsBackground = true };
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            return trabajos;
        }

        /// <summary>
        /// Runs the test's steps on the forms' thread with the forms it opens, answering each modal box (a
        /// MessageBox with the next answer given, OK when none is left; a CuadroMensaje with Aceptar; another modal form
        /// through OtroModal) and keeping its text; at the end every form it opened is closed.
        /// </summary>
        internal static List<string> EnPantalla(Action pPasos, params DialogResult[] pRespuestas)
        {
            var mensajes = new List<string>();
            var respuestas = new Queue<DialogResult>(pRespuestas);
            var atendidas = new HashSet<Form>();
            Exception error = null;
            var hecho = new ManualResetEventSlim();
            _Trabajos.Add(() =>
            {
                var previas = new HashSet<Form>(Application.OpenForms.Cast<Form>());
                using (var reloj = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    reloj.Tick += (s, e) =>
                    {
                        foreach (Form caja in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        {
                            if (caja is CuadroMensaje)
                            {
                                mensajes.Add(string.Join(" ", caja.Controls.Cast<Control>().Select(c => c.Text)));
                                caja.DialogResult = DialogResult.OK;
                            }
                            else if (caja.GetType().Name != "MessageBoxForm")
                            {
                                // Run from the form's own message loop, not this tick, so the boxes it opens are answered.
                                if (OtroModal != null && atendidas.Add(caja))
                                    caja.BeginInvoke((Action)(() =>
                                    {
                                        try
                                        {
                                            OtroModal(caja);
                                        }
                                        catch (Exception ex)
                                        {
                                            error = error ?? ex;
                                            caja.Close();
                                        }
                                    }));
                            }
                            else
                            {
                                FieldInfo texto = caja.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                                mensajes.Add(texto != null ? Convert.ToString(texto.GetValue(caja)) : caja.Text);
                                caja.DialogResult = respuestas.Count > 0 ? respuestas.Dequeue() : DialogResult.OK;
                            }
                        }
                    };
                    reloj.Start();
                    try
                    {
                        pPasos();
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                    }
                    reloj.Stop();
                }
                OtroModal = null;
                foreach (Form forma in Application.OpenForms.Cast<Form>().Where(f => !previas.Contains(f)).ToList())
                    forma.Dispose();
                hecho.Set();
            });
            hecho.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return mensajes;
        }

        /// <summary>What the user does in a modal form of the program's own that EnPantalla meets (once a form).</summary>
        internal static Action<Form> OtroModal;

        /// <summary>Lets the program's messages run (the awaited calls of its async handlers) until the condition holds.</summary>
        internal static void Espera(Func<bool> pCondicion)
        {
            var limite = DateTime.Now.AddSeconds(20);
            while (!pCondicion() && DateTime.Now < limite)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(pCondicion());
        }

        /// <summary>Shows the form and lets its Shown run, as the program's message loop does.</summary>
        internal static void Muestra(Form pForma)
        {
            pForma.Show();
            Application.DoEvents();
        }

        internal static T Abierta<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault();
    }
}
