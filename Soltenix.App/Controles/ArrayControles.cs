using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Soltenix.App.Controles
{
    /// <summary>
    /// Arreglo de controles de una forma, como los arreglos de controles de VB: junta los controles
    /// de tipo T que se llaman prefijo + N o prefijo_N (BtnMenu1, btn_1 ...), buscando en el
    /// contenedor y en sus hijos, en el orden de sus colecciones Controls (el orden en que el
    /// diseñador los agrega). El indice empieza en 0.
    /// Facturacion agrega BtnMenu*, BtnSubMenu* y BtnComboSubMenu* desde el numero mayor, de modo que
    /// el ultimo indice, el que recibe la primera opcion del menu, es el boton 1.
    /// </summary>
    public class ArrayControles<T> where T : Control
    {
        #region Atributos

        private readonly List<T> _Controles = new List<T>();

        #endregion

        #region Constructores

        public ArrayControles(string pPrefijo, Control pContenedor)
        {
            Buscar(pContenedor, new Regex("^" + Regex.Escape(pPrefijo) + "_?[0-9]+$"));
        }

        #endregion

        #region Propiedades

        public T this[int pIndice]
        {
            get { return _Controles[pIndice]; }
        }

        public int Count
        {
            get { return _Controles.Count; }
        }

        #endregion

        #region Metodos

        private void Buscar(Control pContenedor, Regex pPatron)
        {
            foreach (Control control in pContenedor.Controls)
            {
                if (control is T && pPatron.IsMatch(control.Name ?? string.Empty))
                {
                    _Controles.Add((T)control);
                }
                Buscar(control, pPatron);
            }
        }

        #endregion
    }
}
