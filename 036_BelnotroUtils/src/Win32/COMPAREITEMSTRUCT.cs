/*
 * Owner-draw sort data: control type and id, control handle, then the ids and data of the two
 * items compared.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct COMPAREITEMSTRUCT
	{
		public int CtlType;
		public int CtlID;
		public IntPtr hwndItem;
		public int itemID1;
		public int itemData1;
		public int itemID2;
		public int itemData2;
	}

}
