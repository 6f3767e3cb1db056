using System;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Diagnostics;
namespace Edapi.Pluging
{
	/// <summary>
	/// Abstract extender to the extended plugin abstraction.
	/// </summary>
	public abstract class PluginBase
	{
		#region fields

		/// <summary>
		/// Backing field for FileName
		/// </summary>
		private string _fname;
		/// <summary>
		/// Backing field for Logo
		/// </summary>
		private Image _logo;
		/// <summary>
		/// Backing field for Enabled
		/// </summary>
		private bool _enabled;

		private PluginContext _context;
		private string _name;
		private string _author;
		private string _version;
		#endregion


		/// <summary>
		/// Called on plugin startup.
		/// </summary>
		public abstract void Register();

		/// <summary>
		/// Called on plugin shutdown.
		/// </summary>
		public abstract void Unregister();

		/// <summary>
		/// CTOR for the base class, receives minimum info for us to need
		/// it at windows explorer list construction and so on.
		/// </summary>
		protected PluginBase(string name, string author, string version)
		{
			Name = name;
			Author = author;
			Version = version;
			// Records the file of the assembly that called this constructor.
			FileName = Path.GetFileName(Assembly.GetCallingAssembly().Location);
		}

		/// <summary>
		/// Called on loading of the plugin.
		/// </summary>
		public void Initialize(PluginContext context)
		{
			Context = context;
		}

		/// <summary>
		/// Base behaviour will use Trace.WriteLine to inform the developer, 
		/// this may be overwritten.
		/// </summary>
		public virtual void ShowDetails()
		{
			Trace.WriteLine("Plugin details : nothing to show...");
		}

		#region Members
		/// <summary>
		/// The name of the plugin.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// The author of the plugin.
		/// </summary>
		public string Author
		{
			get
			{
				return _author;
			}
			set
			{
				_author = value;
			}
		}

		/// <summary>
		/// The version of the plugin.  
		/// </summary>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}

		/// <summary>
		/// Gets/Sets the context for the plugin to use.
		/// </summary>
		public PluginContext Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}

		/// <summary>
		/// Gets/Sets the logo for the plugin.
		/// </summary>
		public Image Logo
		{
			get
			{
				return _logo;
			}
			set
			{
				_logo = value;
			}
		}

		/// <summary>
		/// Gets/Sets the filename for the filename that 
		/// this type exists in.
		/// </summary>
		public string FileName
		{
			get
			{
				return _fname;
			}
			set
			{
				_fname = value;
			}
		}

		/// <summary>
		/// Determines whether the plugin is enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}
		#endregion
	}
}
