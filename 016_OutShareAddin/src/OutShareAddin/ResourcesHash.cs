/*
 * Serves the add-in's bitmaps from generated resources by name, through one cache for the whole
 * process. GetBitmap builds the key "bitmap_" plus the name and resolves a known name through the
 * switch once. It stores the result in the Hashtable created on first use and gives each caller a
 * clone of the cached bitmap.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace OutShareAddin
{
	public abstract class ResourcesHash
	{
		private static Hashtable hash;

		/// <summary>
		/// Created on first access, so callers never get null.
		/// </summary>
		public static Hashtable Hash
		{
			get
			{
				if (hash == null)
				{
					hash = new Hashtable();
				}
				return hash;
			}
		}

		public static Bitmap GetBitmap(string name)
		{
			// The prefix keeps bitmap entries apart from any other entries that code may put in
			// the public Hash.
			string key = "bitmap_" + name;
			if (Hash.ContainsKey(key) == false)
			{
				Bitmap bitmap = null;
				// The name must match a case label exactly, case included; any other name falls to
				// default and gives null.
				switch (name)
				{
					case "help16x16Mask":
						{
							bitmap = Resources.help16x16Mask;
							break;
						}
					case "Public_folder_properties2":
						{
							bitmap = Resources.Public_folder_properties2;
							break;
						}
					case "Public_folder_properties2DisabledMask":
						{
							bitmap = Resources.Public_folder_properties2DisabledMask;
							break;
						}
					case "Public_folder_properties2Mask":
						{
							bitmap = Resources.Public_folder_properties2Mask;
							break;
						}
					case "Set_web_access":
						{
							bitmap = Resources.Set_web_access;
							break;
						}
					case "Set_web_accessDissabledMask":
						{
							bitmap = Resources.Set_web_accessDissabledMask;
							break;
						}
					case "Set_web_accessMask":
						{
							bitmap = Resources.Set_web_accessMask;
							break;
						}
					case "Stop_synchronization4":
						{
							bitmap = Resources.Stop_synchronization4;
							break;
						}
					case "Stop_synchronization4DissabledMask":
						{
							bitmap = Resources.Stop_synchronization4DissabledMask;
							break;
						}
					case "Stop_synchronization4Mask":
						{
							bitmap = Resources.Stop_synchronization4Mask;
							break;
						}
					case "Synchronization_settings2":
						{
							bitmap = Resources.Synchronization_settings2;
							break;
						}
					case "Synchronization_settings2DissabledMask":
						{
							bitmap = Resources.Synchronization_settings2DissabledMask;
							break;
						}
					case "btn_share_8bit":
						{
							bitmap = Resources.btn_share_8bit;
							break;
						}
					case "btn_share_8bit_mask":
						{
							bitmap = Resources.btn_share_8bit_mask;
							break;
						}
					case "Synchronization_settings2Mask":
						{
							bitmap = Resources.Synchronization_settings2Mask;
							break;
						}
					case "Synchronize__folder2":
						{
							bitmap = Resources.Synchronize__folder2;
							break;
						}
					case "Synchronize__folder2DissabledMask":
						{
							bitmap = Resources.Synchronize__folder2DissabledMask;
							break;
						}
					case "Synchronize__folder2Mask":
						{
							bitmap = Resources.Synchronize__folder2Mask;
							break;
						}
					case "Synchronize_all2":
						{
							bitmap = Resources.Synchronize_all2;
							break;
						}
					case "Synchronize_all2DissabledMask":
						{
							bitmap = Resources.Synchronize_all2DissabledMask;
							break;
						}
					case "Synchronize_all2Mask":
						{
							bitmap = Resources.Synchronize_all2Mask;
							break;
						}
					case "wizard2":
						{
							bitmap = Resources.wizard2;
							break;
						}
					case "wizard2DissabledMask":
						{
							bitmap = Resources.wizard2DissabledMask;
							break;
						}
					case "wizard2Mask":
						{
							bitmap = Resources.wizard2Mask;
							break;
						}
					default:
					{
							bitmap = null;
							break;
						}
				}
				// Unknown names are not cached, so each lookup of one runs the switch again and
				// returns null.
				if (bitmap != null)
				{
					Hash.Add(key, bitmap);
				}
				else
				{
					return null;
				}
			}
			// A clone is returned, so a caller may change or dispose its copy without touching the
			// cached bitmap that later calls share.
			return (Bitmap)((Bitmap)Hash[key]).Clone();
		}
	}
}
