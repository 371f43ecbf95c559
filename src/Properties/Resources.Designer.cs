using System.Drawing;
using System.Resources;
namespace ThinkPadHotkey.Properties
	{
	//Strongly typed access to the resources in Resources.resx
	internal class Resources
		{
		private static readonly ResourceManager resourceManager = new ResourceManager("ThinkPadHotkey.Properties.Resources", typeof(Resources).Assembly);
		
		internal static Bitmap ampel { get { return (Bitmap)resourceManager.GetObject("ampel"); } }
		internal static Bitmap attention { get { return (Bitmap)resourceManager.GetObject("attention"); } }
		internal static Bitmap green { get { return (Bitmap)resourceManager.GetObject("green"); } }
		internal static Bitmap red { get { return (Bitmap)resourceManager.GetObject("red"); } }
		internal static Bitmap run { get { return (Bitmap)resourceManager.GetObject("run"); } }
		internal static Bitmap stop { get { return (Bitmap)resourceManager.GetObject("stop"); } }
		internal static Bitmap yellow { get { return (Bitmap)resourceManager.GetObject("yellow"); } }
		internal static byte[] TPHKSVC { get { return (byte[])resourceManager.GetObject("TPHKSVC"); } }
		}
	}
