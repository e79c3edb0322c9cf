using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// The user32 calls the program makes. Where user32 is absent (Mono on Linux) each call falls
	/// back to the nearest managed equivalent, so callers keep running.
	/// </summary>
	public static class User32
	{
		public const int KEYEVENTF_KEYDOWN = 0x0;
		public const int KEYEVENTF_EXTENDEDKEY = 0x1;
		public const int KEYEVENTF_KEYUP = 0x2;
		public const int SW_RESTORE = 9;

		public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

		// Registered message ids handed out without user32, from the range Windows uses for them.
		private static readonly Dictionary<string, int> sm_registeredMessages = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		// Modifier keys held down through keybd_event without user32.
		private static Keys sm_heldModifiers = Keys.None;

		[DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto)]
		private static extern int NativeRegisterWindowMessage(string lpString);

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		private static extern bool NativeShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		private static extern bool NativePostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll", EntryPoint = "keybd_event")]
		private static extern void NativeKeybdEvent(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

		/// <summary>
		/// The same name always gives the same id (ignoring case).
		/// </summary>
		public static int RegisterWindowMessage(string lpString)
		{
			try
			{
				return NativeRegisterWindowMessage(lpString);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				lock (sm_registeredMessages)
				{
					int id;
					if (!sm_registeredMessages.TryGetValue(lpString, out id))
					{
						id = 0xC000 + sm_registeredMessages.Count;
						sm_registeredMessages.Add(lpString, id);
					}
					return id;
				}
			}
		}

		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			try
			{
				return NativeShowWindow(hWnd, nCmdShow);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				Form form = Control.FromHandle(hWnd) as Form;
				if (form == null || nCmdShow != SW_RESTORE)
					return false;
				form.WindowState = FormWindowState.Normal;
				return true;
			}
		}

		/// <summary>
		/// Without user32 there is no other process's window to reach, so nothing is posted.
		/// </summary>
		public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			try
			{
				return NativePostMessage(hWnd, msg, wParam, lParam);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				return false;
			}
		}

		/// <summary>
		/// Without user32, each key goes to this program's focused control as user32 delivers it
		/// there: with the modifiers held through earlier calls, first to the control's
		/// PreviewKeyDown, then to the forms around it that preview keys, then to the control.
		/// </summary>
		public static void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo)
		{
			try
			{
				NativeKeybdEvent(bVk, bScan, dwFlags, dwExtraInfo);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				Keys key = (Keys)bVk;
				bool up = (dwFlags & KEYEVENTF_KEYUP) != 0;
				Keys modifier = key == Keys.ControlKey ? Keys.Control : key == Keys.ShiftKey ? Keys.Shift : key == Keys.Menu ? Keys.Alt : Keys.None;
				sm_heldModifiers = up ? sm_heldModifiers & ~modifier : sm_heldModifiers | modifier;
				Control focused = null;
				foreach (Form form in Application.OpenForms)
				{
					focused = focused ?? FindFocused(form);
				}
				if (focused == null)
					return;
				KeyEventArgs e = new KeyEventArgs(key | sm_heldModifiers);
				if (!up)
					CallProtected(focused, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(e.KeyData));
				for (Control parent = focused.Parent; parent != null && !e.Handled; parent = parent.Parent)
				{
					if (parent is Form && ((Form)parent).KeyPreview)
						CallProtected(parent, up ? "OnKeyUp" : "OnKeyDown", e);
				}
				if (!e.Handled)
					CallProtected(focused, up ? "OnKeyUp" : "OnKeyDown", e);
			}
		}

		private static Control FindFocused(Control control)
		{
			if (control.Focused)
				return control;
			foreach (Control child in control.Controls)
			{
				Control focused = FindFocused(child);
				if (focused != null)
					return focused;
			}
			return null;
		}

		private static void CallProtected(Control control, string method, EventArgs e)
		{
			try
			{
				typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}
	}
}
