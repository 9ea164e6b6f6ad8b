/*
 * Declares native liquidfundll entry points that attach a contact listener to a world pointer and
 * update that listener, passing raw pointers.
 */
using System;
using System.Runtime.InteropServices;

public static class LPAPIContacts
{
	[DllImport("liquidfundll", EntryPoint = "SetContactListener")]
	public static extern System.IntPtr SetContactListener(System.IntPtr world);

	[DllImport("liquidfundll", EntryPoint = "UpdateContactListener")]
	public static extern System.IntPtr UpdateContactListener(System.IntPtr contactListener);
}
