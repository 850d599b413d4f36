using System.Drawing;

namespace Soltenix.App.Properties
{
    /// <summary>
    /// Recursos del programa. Las formas usan Tapa_cara_menu como fondo estirado: la franja de
    /// titulo arriba, donde va el boton de cierre con su texto blanco. La imagen original no esta
    /// en el repositorio; esta es una imagen de reemplazo dibujada en codigo (fondo claro y una
    /// franja oscura arriba).
    /// </summary>
    internal static class Resources
    {
        #region Atributos

        private const int _Ancho = 800;
        private const int _Alto = 600;
        private const int _AltoFranja = 30;

        #endregion

        #region Recursos

        /// <summary>
        /// Devuelve una imagen nueva en cada llamada, como hace un ResourceManager: la forma que la
        /// recibe puede desecharla sin afectar a las demas.
        /// </summary>
        internal static Bitmap Tapa_cara_menu
        {
            get
            {
                Bitmap imagen = new Bitmap(_Ancho, _Alto);
                using (Graphics g = Graphics.FromImage(imagen))
                {
                    g.Clear(Color.FromArgb(236, 236, 236));
                    using (SolidBrush franja = new SolidBrush(Color.FromArgb(64, 64, 64)))
                    {
                        g.FillRectangle(franja, 0, 0, _Ancho, _AltoFranja);
                    }
                }
                return imagen;
            }
        }

        #endregion
    }
}
