/*
 * Gives typed access to the bitmaps stored in this assembly's Images resources. Every property
 * looks its image up by name through one shared ResourceManager.
 */
namespace Elsalix.PowerView.RemoteConnection
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// The pictures of the remote connection window and the dial prompt (Images.resx).
	/// </summary>
	internal static class Images
	{
		private static ResourceManager _resourceManager;

		internal static ResourceManager ResourceManager
		{
			// Created on first read and reused afterwards. The base name must match the embedded
			// resource's full name, or lookups throw MissingManifestResourceException.
			get { return _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.RemoteConnection.Images", typeof(Images).Assembly)); }
		}

		internal static Bitmap Offline { get { return Get("Offline"); } }
		internal static Bitmap Online { get { return Get("Online"); } }
		internal static Bitmap Error { get { return Get("Error"); } }
		internal static Bitmap Error1 { get { return Get("Error1"); } }
		internal static Bitmap Waiting { get { return Get("Waiting"); } }
		internal static Bitmap Question { get { return Get("Question"); } }
		internal static Bitmap QuestionDisabled { get { return Get("QuestionDisabled"); } }
		internal static Bitmap Success { get { return Get("Success"); } }
		internal static Bitmap Phone { get { return Get("Phone"); } }
		internal static Bitmap MI28921 { get { return Get("MI28921"); } }
		internal static Bitmap Network { get { return Get("Network"); } }
		internal static Bitmap NetworkComputer { get { return Get("NetworkComputer"); } }
		internal static Bitmap NetworkRouter { get { return Get("NetworkRouter"); } }
		internal static Bitmap NetworkServer { get { return Get("NetworkServer"); } }

		private static Bitmap Get(string name)
		{
			// Looked up under the current UI culture because no culture is passed. A name absent
			// from the resources yields null.
			return (Bitmap)ResourceManager.GetObject(name);
		}
	}
}
