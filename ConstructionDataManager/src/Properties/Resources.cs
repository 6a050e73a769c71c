/*
 * Exposes five bitmap images from the assembly's embedded resources, each looked up by name
 * through one shared ResourceManager every time its property is read.
 */
using System.Drawing;
using System.Resources;

namespace ConstructionDataManager.Properties
{
	/// <summary>
	/// The images of Properties/Resources.resx.
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// The base name must match the full name of the embedded resource set; if it does not,
		/// every getter below throws MissingManifestResourceException on first use.
		/// </summary>
		private static readonly ResourceManager resourceManager = new ResourceManager("ConstructionDataManager.Properties.Resources", typeof(Resources).Assembly);

		/// <summary>
		/// Each read performs a fresh lookup and cast; nothing is cached here.
		/// </summary>
		internal static Bitmap Northarrow { get { return (Bitmap)resourceManager.GetObject("Northarrow"); } }
		internal static Bitmap printer { get { return (Bitmap)resourceManager.GetObject("printer"); } }
		internal static Bitmap Vollbild { get { return (Bitmap)resourceManager.GetObject("Vollbild"); } }
		internal static Bitmap ZoomIn { get { return (Bitmap)resourceManager.GetObject("ZoomIn"); } }
		internal static Bitmap ZoomOut { get { return (Bitmap)resourceManager.GetObject("ZoomOut"); } }
	}
}
