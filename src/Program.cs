namespace Bludiste
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Spouštění programu.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Výchozí bod aplikace.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Must run before the first window is created, otherwise it throws.
            Application.SetCompatibleTextRenderingDefault(true);
            Application.Run(new HlavniOkno());
        }
    }
}
