/*
 * Lets a property grid edit an image through a modal file dialog. The dialog's filter comes from
 * the annotation string resources, a cancelled dialog hands back the old value unchanged, and a
 * chosen file becomes the new Image.
 */
namespace DravoTec.WinForms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.IO;
	using System.Windows.Forms;
	using DravoTec.WinForms.Annotation;

	/// <summary>Property-grid editor of a picture: picks an image file and loads it.</summary>
	public class PictureEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = Annotations.CreateResourceManager("Strings", null).GetString("PictureFilter");
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return value;
				}
				// The whole file is read into memory first, so the returned image rests on a
				// memory stream and the file itself is closed again at once.
				return Image.FromStream(new MemoryStream(File.ReadAllBytes(dialog.FileName)));
			}
		}
	}
}
