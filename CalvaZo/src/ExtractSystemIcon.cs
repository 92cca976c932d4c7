/*
 * Turns a file system path into an image. Directories get the first image of a 16x16 image list
 * loaded from embedded resources. Other paths get the shell's icon for that path, copied into a
 * bitmap, and any exception yields the list's second image instead. The image list is built once,
 * by constructing a component instance, and is then kept in a static field shared by all callers.
 * GetSysIcon separately pulls an icon by index out of Shell32.dll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace CalvaZo
{
	/// <summary>
	/// Allows to extract different system icons, such as for drive, folder and so on.
	/// </summary>
	public class ExtractSystemIcon : System.ComponentModel.Component
	{
		private System.Windows.Forms.ImageList images;
		private System.ComponentModel.IContainer components;

		[DllImport("Kernel32.dll", EntryPoint="GetModuleHandle")]
		public static extern int GetModuleHandle (string lpModuleName);

		[DllImport("Shell32.dll", EntryPoint="ExtractIcon")]
		public static extern IntPtr ExtractIcon (int hInst, string FileName, int nIconIndex);

		[DllImport("User32.dll", EntryPoint="DestroyIcon")]
		public static extern int DestroyIcon (IntPtr hIcon);
	
		[DllImport("Shell32.dll", EntryPoint="ExtractIconEx")]
		public static extern IntPtr ExtractIconEx (string FileName, int nIconIndex, int[] lgIcon, int[] smIcon, int nIcons);

		[DllImport("Shell32.dll", EntryPoint="SHGetFileInfo")]
		private static extern int SHGetFileInfo(string pszPath,uint dwFileAttributes,
			out SHFILEINFO psfi,uint cbfileInfo,SHGFI uFlags);


		/// <summary>
		/// Values are ORed together for SHGetFileInfo; LargeIcon is zero, so choosing it only keeps
		/// the default.
		/// </summary>
		private enum SHGFI : int
		{
			/// get icon
			Icon = 0x000000100, 
			/// get display name
			DisplayName = 0x000000200,
			/// get type name
			Typename = 0x000000400,
			/// get small icon 
			SmallIcon = 0x000000001,
			/// get system icon index
			SysIconIndex = 0x000004000,
			///use FILE_ATTRIBUTE_NORMAL which affects the extraction of information on a file that is not currently on the disk
			UseFileAttributes = 0x000000010,
			/// get large icon
			LargeIcon = 0x000000000, 
		}

		//the structure to hold information about a file
		[StructLayout(LayoutKind.Sequential)]
		private struct SHFILEINFO
		{
			/// <summary>
			/// Initialize the structure with empty values
			/// </summary>
			public SHFILEINFO(bool n)
			{
				hIcon=IntPtr.Zero;
				iIcon=0;
				dwAttributes=(uint)0;
				szDisplayName="";
				szTypeName="";
			}			
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			/// <summary>
			/// Fixed-length inline buffers keep the layout matching the native struct, so
			/// Marshal.SizeOf gives the size passed as cbFileInfo.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
			public string szTypeName;
		}	

		public ExtractSystemIcon()
		{	
			InitializeComponent();
		}
		private static ImageList imageList_;
		/// <summary>
		/// Created on first access from a fresh component's images and reused afterward; throws if
		/// that instance left its list unset.
		/// </summary>
		private static ImageList ImageList
		{
			get
			{	
				if(imageList_==null)
				{
					imageList_ = new ExtractSystemIcon().images;
				}
				if(imageList_== null)
					throw new Exception("Image list empty");
				return imageList_;
			}
		}
		static public System.Drawing.Image GetIcon(string strPath,bool bSmall)
		{
			try
			{				
				System.IO.FileAttributes attr= System.IO.File.GetAttributes(strPath);
				if((int)attr == -1) 
				{
					return ImageList.Images[1];
				}
				// Bit 16 is the directory attribute, so folders never reach the shell call.
				if((((int) attr) & 16) == 16)
				{
					return ImageList.Images[0];
				}

				ExtractSystemIcon.SHFILEINFO shinfo=new ExtractSystemIcon.SHFILEINFO(true);
	
				int cbFileInfo = Marshal.SizeOf(shinfo);

				ExtractSystemIcon.SHGFI flags;
				if(bSmall)
					flags=SHGFI.Icon | SHGFI.UseFileAttributes | SHGFI.SmallIcon;
				else
					flags=SHGFI.Icon | SHGFI.UseFileAttributes | SHGFI.LargeIcon;
			
				// With UseFileAttributes and attribute 256, the shell picks the icon by the path's
				// type rather than opening the file; the return value is ignored.
				SHGetFileInfo(strPath,256,out shinfo,	(uint)cbFileInfo,	flags);

				System.Drawing.Icon ico = System.Drawing.Icon.FromHandle(shinfo.hIcon);
				try
				{
					// The bitmap is copied out before the finally block destroys the native icon
					// handle.
					return ico.ToBitmap();
				}
				finally
				{
					ico.Dispose();
					DestroyIcon(shinfo.hIcon);
				}
			}
			catch(System.Exception )
			{
				return ImageList.Images[1];
			}
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExtractSystemIcon));
			this.images = new System.Windows.Forms.ImageList(this.components);
			// 
			// images
			// 
			this.images.ImageSize = new System.Drawing.Size(16, 16);
			this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
			this.images.TransparentColor = System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Extracts an icon from Shell32.dll given its index
		/// </summary>
		public static Icon GetSysIcon(int icNo)
		{
			// The returned Icon wraps the native handle; this method never calls DestroyIcon on
			// it.
			IntPtr hImg= ExtractIcon( GetModuleHandle("")	, "Shell32.dll"	, icNo );
			return Icon.FromHandle( hImg );
		}
	
	}
}
