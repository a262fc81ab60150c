using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BiotSavart.Source.Utilities
{
	/// <summary>
	/// Exception generated when a system menu is not present on a form
	/// </summary>
	public class NoSystemMenuException : Exception 
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public NoSystemMenuException ()
		{
		}
	}

	/// <summary>
	/// Represents the System selection menu (dialog box) also known as the form's 
	/// Non-Client Area. This has minimize and close options for instance
	/// </summary>
	public class SystemMenu
	{
		// Return SystemMenu handle
		[DllImport("USER32", EntryPoint="GetSystemMenu", SetLastError=true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern IntPtr apiGetSystemMenu(IntPtr WindowHandle, int bReset);

		// Add menu item on System Menu
		[DllImport("USER32", EntryPoint="AppendMenuW", SetLastError=true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern int apiAppendMenu(IntPtr MenuHandle, int Flags, int NewID, string Item);

		// Inserts menu item on System Menu
		[DllImport("USER32", EntryPoint="InsertMenuW", SetLastError=true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern int apiInsertMenu(IntPtr hMenu, int Position, int Flags, int NewId, string Item);

		// Sets Menu ItemEnable States
		[DllImport("USER32", EntryPoint="EnableMenuItem", SetLastError=true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern int apiEnableMenuItem(IntPtr hMenu, int item, int enable);

		/// <summary>
		/// The handle belongs to the window's menu, and nothing here destroys it.
		/// </summary>
		private IntPtr m_SysMenu = IntPtr.Zero;
	
		/// <summary>
		/// Default constructor
		/// </summary>
		public SystemMenu	()
		{

		}

		/// <summary>
		/// Insert a separator bar at a specified position
		/// </summary>
		/// <param name="Pos">Menu positio to insert the separator at</param>
		/// <returns>Result of call. True is success, false otherwise</returns>
		public bool InsertSeparator (int Pos)
		{
			// With mfByPosition, Pos is a zero-based index rather than a command ID; for a
			// separator the ID and text are ignored.
			return InsertMenu(Pos, ItemFlags.mfSeparator | ItemFlags.mfByPosition, 0, ""); 
		}

		/// <summary>
		/// Insert a menu item
		/// </summary>
		/// <param name="Pos">Position at which to add the menu item</param>
		/// <param name="ID">ID of the menu item. This will be returned in the WM_SYSCOMMAND of the form's WndProc procedure</param>
		/// <param name="Item">Text to display for the menu item.</param>
		/// <returns>True if function was successful, false otherwise</returns>
		public bool InsertMenu (int Pos, int ID, string Item)
		{
			// Pos is read as a zero-based index, not as the ID of an existing item.
			return InsertMenu (Pos, ItemFlags.mfByPosition, ID, Item);
		}

		/// <summary>
		/// Insert a menu item
		/// </summary>
		/// <param name="Pos">Position at which to add the menu item</param>
		/// <param name="Flags">Flags to determine format and state of the new menu item</param>
		/// <param name="ID">ID of the menu item. This will be returned in the WM_SYSCOMMAND of the form's WndProc procedure</param>
		/// <param name="Item">Text to display for the menu item.</param>
		/// <returns>True if function was successful, false otherwise</returns>
		public bool InsertMenu(int Pos, ItemFlags Flags, int ID, string Item)
		{
			// InsertMenu returns nonzero on success; after a false result,
			// Marshal.GetLastWin32Error gives the cause because SetLastError is set.
			return apiInsertMenu(m_SysMenu, Pos, (int) Flags, ID, Item) != 0;
		}

		/// <summary>
		/// Add a menu separator to the system menu
		/// </summary>
		/// <returns>True if function was successful, false otherwise</returns>
		public bool AppendSeparator()
		{
			return AppendMenu(0, "", ItemFlags.mfSeparator) ;
		}

		/// <summary>
		/// Add a menu item to the end of the system menu
		/// </summary>
		/// <param name="ID">ID of the menu item. This will be returned in teh WM_SYSMENU of the form's WndProc procedure</param>
		/// <param name="Item">String to show in the menu item</param>
		/// <returns>True if function was successful, false otherwise</returns>
		public bool AppendMenu(int ID, string Item)
		{
			return AppendMenu(ID, Item, ItemFlags.mfUnchecked);
		}

		/// <summary>
		/// Add a menu item to the end of the system menu
		/// </summary>
		/// <param name="ID">ID of the menu item. This will be returned in teh WM_SYSMENU of the form's WndProc procedure</param>
		/// <param name="Item">String to show in the menu item</param>
		/// <param name="Flags">Flags to determine format and state of the new menu item</param>
		/// <returns>True if function was successful, false otherwise</returns>
		public bool AppendMenu(int ID, string Item, ItemFlags Flags)
		{
			// AppendMenu returns nonzero on success and always adds at the end, so no position
			// flag is needed.
			return apiAppendMenu(m_SysMenu, (int) Flags, ID, Item) != 0 ;
		}

		/// <summary>
		/// Disable a menu item in the system menu
		/// </summary>
		/// <param name="ID">ID of the menu item</param>
		/// <returns>True if the item was previously enabled, false otherwise</returns>
		public bool DisableItem	(int ID)
		{
			// EnableMenuItem returns the item's previous state, where 0 means it was enabled and
			// -1 means no item has this ID, so a missing item also gives false.
			return apiEnableMenuItem(m_SysMenu, ID, (int) (ItemFlags.mfByCommand | ItemFlags.mfGrayed)) == 0 ;
		}
		
		/// <summary>
		/// Returns a SystemMenu object from the passed in form.
		/// </summary>
		/// <param name="Frm">Form whose system menu is required</param>
		/// <returns>SystemMenu object belonging to the form</returns>
		public static SystemMenu	FromForm (Form Frm)
		{
            // Reading Frm.Handle creates the window if it does not exist yet; bReset 0 asks for
            // the menu copy that can be changed.
            SystemMenu sysMenu = new SystemMenu
            {
                m_SysMenu = apiGetSystemMenu(Frm.Handle, 0)
            };

            // FromForm never returns an instance with a zero handle, so the member calls always
            // have a menu to act on.
            if (sysMenu.m_SysMenu == IntPtr.Zero)
				throw new NoSystemMenuException ();

			return sysMenu ;
		}

		/// <summary>
		/// Reset the form system menu back to the default
		/// </summary>
		/// <param name="Frm">Form whose system menu needs to be reset</param>
		public static void			ResetSystemMenu	(Form Frm)
		{
			// reset the system menu
			apiGetSystemMenu(Frm.Handle, 1);
		}

		/// <summary>
		/// Determine if a given ID for a menu item is valid
		/// for the System menu.
		/// </summary>
		/// <param name="ID">ID to check</param>
		/// <returns>True if ID is valid, false otherwise</returns>
		public static bool			VerifyItemID (int ID)
		{
			// 61440 is 0xF000, where Windows starts its own system command IDs, so valid IDs run
			// from 1 to 61439 and 0 is rejected.
			return (ID < 61440) && (ID > 0) ;
		}
	}
}
