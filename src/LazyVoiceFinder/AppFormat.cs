/*
 * Keeps shared colors, tool bitmaps and icons, and a table of check-state names, plus helpers that
 * turn menu item texts into plain labels. Two static setup calls fill the fields: Initialize loads
 * the images, and Localize reads the colors and names from translations. Other code reads the
 * static fields, so both calls must run before that use.
 */
using AlbeTix.Misc;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
	class AppFormat
	{
		public static Color Log_NormalColor;
		public static Color Log_InfoColor;
		public static Color Log_ErrorColor;
		public static Color Log_WarningColor;
		public static Color Log_DebugColor;
		public static Color Log_BackColor;
		public static Color Log_HelpColor;

		public static Color Text_ErrBackColor;
		public static Color List_HighlightRowsBackColor;

		// Tool Icons
		public static Bitmap ToolBmp_FileOpen;
		public static Icon ToolIcon_Info;
		public static Icon ToolIcon_Warn;
		public static Icon ToolIcon_Error;
		public static Bitmap ToolBmp_Info;
		public static Bitmap ToolBmp_Warn;
		public static Bitmap ToolBmp_Error;
		public static Bitmap ToolBmp_SwapItems;

		public static void Initialize()
		{
			ToolBmp_FileOpen = Properties.Resources.imageFileOpen16;
			// The top-left pixel's color is treated as the background and made transparent across
			// the whole bitmap.
			ToolBmp_FileOpen.MakeTransparent(ToolBmp_FileOpen.GetPixel(0, 0));

			ToolBmp_Info = Properties.Resources.imageInfo16;
			ToolBmp_Info.MakeTransparent(ToolBmp_Info.GetPixel(0, 0));
			// The icon is built after MakeTransparent so it keeps the transparent background.
			ToolIcon_Info = Icon.FromHandle(ToolBmp_Info.GetHicon());

			ToolBmp_Warn = Properties.Resources.imageWarn16;
			ToolBmp_Warn.MakeTransparent(ToolBmp_Warn.GetPixel(0, 0));
			ToolIcon_Warn = Icon.FromHandle(ToolBmp_Warn.GetHicon());

			ToolBmp_Error = Properties.Resources.imageError16;
			ToolBmp_Error.MakeTransparent(ToolBmp_Error.GetPixel(0, 0));
			ToolIcon_Error = Icon.FromHandle(ToolBmp_Error.GetHicon());

			ToolBmp_SwapItems = Properties.Resources.imgSwapItems;
			ToolBmp_SwapItems.MakeTransparent(ToolBmp_SwapItems.GetPixel(0, 0));
		}

		#region --  Localize --
		public static Dictionary<int, string> CheckState_StringDict = new Dictionary<int, string>();
		public static void Localize()
		{
			Log_NormalColor = Trns.GetColor("$LogText.NormalColor", "_WindowText");
			Log_InfoColor = Trns.GetColor("$LogText.InfoColor", "#D000FF");
			Log_ErrorColor = Trns.GetColor("$LogText.ErrorColor", "#FF0000");
			Log_WarningColor = Trns.GetColor("$LogText.WarningColor", "#D55500");
			Log_DebugColor = Trns.GetColor("$LogText.DebugColor", "#00C000");
			Log_HelpColor = Trns.GetColor("$LogText.HelpColor", "#00C000");
			Log_BackColor = Trns.GetColor("$LogText.BackColor", "_Window");

			Text_ErrBackColor = Trns.GetColor("$Color.BackErrorText", "#FFC0C0");
			List_HighlightRowsBackColor = Trns.GetColor("$MainList.HighlightRowsBackColor", "#FF8AC8");

			// Cleared first so calling Localize again doesn't throw on a duplicate key.
			CheckState_StringDict.Clear();
			for (int i = 0; i < 16; i++)
			{
				// Only single-bit values are tried: e.g. i = 3 gives bit 8, which gets an entry
				// only if CheckState has a member with that value. Zero and combined values never
				// get one.
				int bit = 1 << i;
				string name = Enum.GetName(typeof(CheckState), (CheckState)bit);
				if (name != null && name.Length > 0)
				{
					CheckState_StringDict.Add(bit, Trns.Get("$State." + name + "," + name, false));
				}
			}
		}
		#endregion

		public static string RemoveMnemonicChars(string text)
		{
			// Runs before the next pattern so "Open(&O)" loses the whole "(&O)" instead of being
			// left as "Open(O)".
			text = Regex.Replace(text, @"\(&[^&]\)", ""); // remove mnemonic prefix "(&x)"
			// Drops a lone ampersand, so "&File" becomes "File", while a doubled "&&" is left as
			// it stands.
			text = Regex.Replace(text, @"(?<!&)&(?!&)", ""); // remove mnemonic prefix "&x"
			return text;
		}

		public static string GetShortcutKeysString(Keys shortcutKeys)
		{
			string keysText = "";
			if (shortcutKeys == Keys.None)
				return keysText;
			KeysConverter kc = new KeysConverter();
			keysText = (string)kc.ConvertTo(shortcutKeys, typeof(string));
			return keysText;
		}

		public static string GetMenuItemShortcutKeyString(ToolStripMenuItem menuItem)
		{
			string keysText = "";
			string disp = menuItem.ShortcutKeyDisplayString;
			if (string.IsNullOrEmpty(disp))
				disp = GetShortcutKeysString(menuItem.ShortcutKeys);
			if (!string.IsNullOrEmpty(disp))
			{
				// The leading space and parentheses let the result be appended to a label, e.g. "
				// (Ctrl+O)". With no shortcut it returns an empty string.
				keysText = " (" + disp + ")";
			}
			return keysText;
		}

		public static string GetMenuItemNonMnemonicString(ToolStripMenuItem menuItem)
		{
			return RemoveMnemonicChars(menuItem.Text) + GetMenuItemShortcutKeyString(menuItem);
		}
	}
}
