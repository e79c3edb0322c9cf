/*
 * Owner-draw item deletion data: control type and id, item id, control handle and item data.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DELETEITEMSTRUCT
	{
		public int CtlType;
		public int CtlID;
		public int itemID;
		public IntPtr hwndItem;
		public int itemData;
	}

}
