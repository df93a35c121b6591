/*
 * Typed access to three user-scoped window settings, each read and written through the base
 * indexer under its property name and cast back to its type.
 */
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen.Properties
{
	/// <summary>
	/// User-scoped settings of the main window: its size, state and location are kept between runs.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the single shared instance so Default can be used from several
		/// threads.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("800, 600")]
		public Size MySize
		{
			get
			{
				return (Size)this["MySize"];
			}
			set
			{
				this["MySize"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("Normal")]
		public FormWindowState MyState
		{
			get
			{
				return (FormWindowState)this["MyState"];
			}
			set
			{
				this["MyState"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Point MyLocation
		{
			get
			{
				return (Point)this["MyLocation"];
			}
			set
			{
				this["MyLocation"] = value;
			}
		}
	}
}
