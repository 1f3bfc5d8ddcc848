/*
 * Exposes inpout32.dll's Out32 and Inp32 exports as static methods writing and reading a value at
 * a numeric port address.
 */
using System.Runtime.InteropServices;

namespace DShSampler
{
	/// <summary>
	/// Parallel port access through inpout32.
	/// </summary>
	internal sealed class parallelPort
	{

		[DllImport("inpout32.dll",EntryPoint="Out32")]
		public static extern void pOutput(int adress, int value);
		
		[DllImport("inpout32.dll",EntryPoint="Inp32")]
		public static extern short pInput(int adress);
	}
}
