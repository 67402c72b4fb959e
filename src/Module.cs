/*
 * Declares one native cdecl function in xtlib that analyses 16-bit samples and writes results
 * through pointers.
 */
using System.Runtime.InteropServices;
using System.Security;

class Module
{
	[DllImport("xtlib", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern unsafe static bool processSamples(short* samples, sbyte** note, float* freq, int* deviation, int* amplitude);
}
