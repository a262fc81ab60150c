/*
 * Keeps at most eight full file paths, newest first, in the registry values File0 to File7 under a
 * current-user key, and shows them as drop-down items of a menu. The constructor loads them, Add
 * and Remove edit the list, and save writes it back and rebuilds the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MRUSample
{
	/// <summary>
	/// The most recently used files, kept in the registry and listed in a menu; the one chosen goes to the client,
	/// and one that no longer exists is dropped from the list.
	/// </summary>
	public class MRUManager
	{
		private const int maxFiles = 8;
		private IMRUClient _client;
		private ToolStripMenuItem _menu;
		private string _registryPath;
		private List<string> _files = new List<string>();

		public MRUManager(IMRUClient client, ToolStripMenuItem menu, string registryPath)
		{
			_client = client;
			_menu = menu;
			_registryPath = registryPath;
			RegistryKey key = Registry.CurrentUser.OpenSubKey(_registryPath);
			if (key != null)
			{
				for (int i = 0; i < maxFiles; i++)
				{
					string file = key.GetValue("File" + i) as string;
					// Missing slots are skipped, so stored File0 and File2 load as entries 0 and
					// 1.
					if (file != null)
						_files.Add(file);
				}
				key.Close();
			}
			updateMenu();
		}

		public void Add(string file)
		{
			file = Path.GetFullPath(file);
			// Removing first keeps each path once, so re-adding a path moves it to the front; a
			// ninth entry makes RemoveAt(8) drop the oldest.
			_files.Remove(file);
			_files.Insert(0, file);
			if (_files.Count > maxFiles)
				_files.RemoveAt(maxFiles);
			save();
		}

		public void Remove(string file)
		{
			_files.Remove(file);
			save();
		}

		private void save()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryPath);
			for (int i = 0; i < maxFiles; i++)
			{
				// Slots past the count are deleted so dropped entries do not load again.
				if (i < _files.Count)
					key.SetValue("File" + i, _files[i]);
				else
					key.DeleteValue("File" + i, false);
			}
			key.Close();
			updateMenu();
		}

		private void updateMenu()
		{
			_menu.DropDownItems.Clear();
			foreach (string file in _files)
				_menu.DropDownItems.Add(file, null, new EventHandler(this.file_Click));
			_menu.Enabled = (_files.Count > 0);
		}

		private void file_Click(object sender, EventArgs e)
		{
			// The item text is the full path that updateMenu added.
			string file = ((ToolStripItem)sender).Text;
			if (!File.Exists(file))
			{
				MessageBox.Show("The file " + file + " no longer exists.", "Recent Files");
				Remove(file);
				return;
			}
			_client.OpenMRUFile(file);
		}
	}
}
