/*
 * Binds inpout32.dll exports: Out32 writes an int value to an address; Inp32 returns a short read
 * from one.
 */
using System.Runtime.InteropServices;

namespace RENLALIO.Telescope
{
    public static class parallelPort
    {
        [DllImport("inpout32.dll", EntryPoint = "Out32")]
        public static extern void pOutput(int adress, int value);

        [DllImport("inpout32.dll", EntryPoint = "Inp32")]
        public static extern short pInput(int adress);
    }
}
