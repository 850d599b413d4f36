using System;
using System.Runtime.InteropServices;

namespace Soltenix.App
{
    /// <summary>
    /// Llamadas a user32 para el estilo extendido de una ventana (FrmPublicidad se quita de
    /// Alt+Tab con WS_EX_TOOLWINDOW). Fuera de Windows no hay user32: las llamadas no hacen nada y
    /// devuelven cero, y la forma ya pide ese estilo en su CreateParams.
    /// </summary>
    public static class Win32
    {
        #region Constantes

        public const int GWL_EXSTYLE = -20;
        public const int WS_EX_TOOLWINDOW = 0x80;

        #endregion

        #region Metodos

        public static IntPtr GetWindowLong(IntPtr hWnd, int nIndex)
        {
            if (!EsWindows())
                return IntPtr.Zero;

            return IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : GetWindowLong32(hWnd, nIndex);
        }

        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            if (!EsWindows())
                return IntPtr.Zero;

            return IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong) : SetWindowLong32(hWnd, nIndex, dwNewLong);
        }

        private static bool EsWindows()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }

        #endregion

        #region user32

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        #endregion
    }
}
