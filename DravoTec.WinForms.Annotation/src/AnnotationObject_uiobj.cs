/*
 * Exposes the annotation to the UI layer, forwarding value and string queries to ExternalUIObject
 * when one is set.
 */
namespace DravoTec.WinForms.Annotation
{
	using DravoTec.WinForms.Internal;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	partial class AnnotationObject
	{
		HitType IHitTestElement.HitType
		{
			get { return HitType.Annotation; }
		}

		object IHitTestElement.ContextData
		{
			get { return null; }
		}

		object IUIObject.GetValue(UIValue uiValue)
		{
			if (externalUIObject != null)
				return externalUIObject.GetValue(uiValue);
			
			switch (uiValue)
			{

			case UIValue.Link:
				// With no link but a collection event, a new postback link bound to this object is
				// returned on each call and not stored.
				if (LinkInfo == null && Collection.HasEvent)
				{
					Link l = new Link();
					l.Init(this, HostContainer as ILinkHost);
					l.PostBack = true;
					return l;
				}
				return LinkInfo;
			
			case UIValue.Annotation:
				return Collection;
			}

			return null;
		}
		int IUIObject.GetCommandMenu()
		{
			return -1;
		}
		string IUIObject.GetString(UIString uiString)
		{
			if (externalUIObject != null)
				return externalUIObject.GetString(uiString);

			switch (uiString)
			{
			case UIString.Caption:
				// The caption formatted during the last Render.
				return caption;
			}
			return null;
		}
		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}
		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs eventArgs, ref bool handled)
		{
			// Command ID -1 raises the collection's click event for this object and marks the
			// command handled.
			if (eventArgs.nID == -1)
			{
				Collection.OnClick(new AnnotationEventArgs(this));
				handled = true;
			}
		}
	}
}
