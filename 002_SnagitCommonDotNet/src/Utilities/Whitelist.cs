using System.Collections.Generic;
using System.Windows.Input;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	///     Contains lists of all the valid values for keyboard shortcuts. The whitelist is a map of all the valid keys and
	///     their corresponding localized names. If you add a key to this list, be sure to also add the localized name in
	///     Microsoft's Hotkey control. Modifiers do not have localized names and are combined to create localized names.
	/// </summary>
	internal static class Whitelist
	{
		/// <summary>
		/// A null value means the key has no localized name here and is named elsewhere.
		/// </summary>
		public static readonly Dictionary<Key, string> Shortcuts = new Dictionary<Key, string>
		{
			{ Key.Snapshot, Resources.PrintScreenHotKeyText },
			{ Key.A, null },
			{ Key.B, null },
			{ Key.C, null },
			{ Key.D, null },
			{ Key.E, null },
			{ Key.F, null },
			{ Key.G, null },
			{ Key.H, null },
			{ Key.I, null },
			{ Key.J, null },
			{ Key.K, null },
			{ Key.L, null },
			{ Key.M, null },
			{ Key.N, null },
			{ Key.O, null },
			{ Key.P, null },
			{ Key.Q, null },
			{ Key.R, null },
			{ Key.S, null },
			{ Key.T, null },
			{ Key.U, null },
			{ Key.V, null },
			{ Key.W, null },
			{ Key.X, null },
			{ Key.Y, null },
			{ Key.Z, null },
			{ Key.D0, null },
			{ Key.D1, null },
			{ Key.D2, null },
			{ Key.D3, null },
			{ Key.D4, null },
			{ Key.D5, null },
			{ Key.D6, null },
			{ Key.D7, null },
			{ Key.D8, null },
			{ Key.D9, null },
			{ Key.F1, null },
			{ Key.F2, null },
			{ Key.F3, null },
			{ Key.F4, null },
			{ Key.F5, null },
			{ Key.F6, null },
			{ Key.F7, null },
			{ Key.F8, null },
			{ Key.F9, null },
			{ Key.F10, null },
			{ Key.F11, null },
			{ Key.F12, null },
			{ Key.F13, null },
			{ Key.F14, null },
			{ Key.F15, null },
			{ Key.F16, null },
			{ Key.F17, null },
			{ Key.F18, null },
			{ Key.F19, null },
			{ Key.F20, null },
			{ Key.F21, null },
			{ Key.F22, null },
			{ Key.F23, null },
			{ Key.F24, null },
			{ Key.Insert, Resources.InsertHotKeyText },
			{ Key.Delete, Resources.DeleteHotKeyText },
			{ Key.Home, Resources.HomeHotKeyText },
			{ Key.End, Resources.EndHotKeyText },
			{ Key.PageUp, Resources.PageUpHotKeyText },
			{ Key.PageDown, Resources.PageDownHotKeyText },
			{ Key.Divide, Resources.DivideHotKeyText },
			{ Key.Multiply, null },
			{ Key.Add, null },
			{ Key.Subtract, null },
			{ Key.OemMinus, Resources.MinusHotKeyText },
			{ Key.OemPlus, Resources.PlusHotKeyText },
		};

		/// <summary>
		/// Modifiers that can combine with a whitelisted key; they have no localized names of their
		/// own.
		/// </summary>
		public static readonly ModifierKeys[] Modifiers = { ModifierKeys.Control, ModifierKeys.Alt, ModifierKeys.Shift };
	}
}
