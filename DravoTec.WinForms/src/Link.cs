/*
 * Holds the URL, target, postback choice and client-side script handlers of one clickable chart
 * element, and turns them into the URL the host renders. Settings live in string fields plus one
 * bit set. The Reload and PostBack properties share that bit set with internal bits tracking
 * macros and forced postback. An owner and a host are attached through Init or WithOwner, and
 * macros are only expanded when both are present. Setting Url recomputes the macro bit and may
 * tell the host it carries URLs, while IPersistable.Serialize reads or writes each string by name
 * and the flags either bit by bit or as one value.
 */
using System;
using System.ComponentModel;
using DravoTec.WinForms.Internal;
using System.Globalization;
using System.Security.Permissions;
#pragma warning disable 1591

namespace DravoTec.WinForms
{

	/// <summary>
	/// Defines a clickable link in the Chart.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class Link : ILink, IPersistable
	{
		private string m_Url;
		/// <summary>
		/// Bit set of UrlFlags values; Reload and PostBack each read and write a single bit, and
		/// the other bits record macros, forced postback and initialization.
		/// </summary>
		private uint m_Flags;
		private IUIObject m_Owner;
		private string m_Target;
		private ILinkHost m_Host;
		private string m_PostBackUrl;
		private string m_OnMouseOver;
		private string m_OnMouseOut;
		private string m_OnClick;
		private string m_OnMouseDown;
		private string m_OnMouseUp;
		private string m_OnContextMenu;
		internal static class MarkerCodes
		{
			public const char Page = 'P';
			public const char XAxis = 'X';
			public const char YAxis = 'Y';
			public const char Bar = 'B';
			public const char Text = 'T';
			public const char Grid = 'G';
			public const char Scale = 'S';
			public const char Data = 'D';
			public const char ScaleSmall = 's';
			public const char Element = 'E';
			public const char TextSmall = 't';
		}

		internal static class UrlPartCodes
		{
			public const char ClickCode = 'C';
			public const char PostBackCode = 'P';
			public const char AnchorCode = 'A';
			public const char UploadCode = 'U';
			public const char HoverCode = 'H';
		}

		/// <summary>
		/// Each member is a distinct power of two, so the bits can be set and cleared independently
		/// inside m_Flags.
		/// </summary>
		private enum UrlFlags
		{
			PostBack2 = 1,
			HasMacros = 2,
			Reload2 = 4,
			PostBackSet = 8,
			Initialized = 0x10,
		}

		/// <summary>
		/// Constructs a new <see cref="Link"/> object.
		/// </summary>
		public Link()
		{
		}

		/// <summary>
		/// Attaches owner and host, and when forceCallback is true turns PostBack on and records
		/// that it was forced, which makes true the default that ShouldSerializePostBack compares
		/// against.
		/// </summary>
		internal Link(IUIObject owner, ILinkHost host, bool forceCallback)
		{
			Init(owner, host);
			if (forceCallback)
			{
				m_Flags |= (uint)(UrlFlags.PostBack2 | UrlFlags.PostBackSet);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Init(IUIObject owner, ILinkHost host)
		{
			Init(owner, host, false);
		}

		/// <summary>
		/// Marks the link initialized only when forceCallback is true, then calls CheckFlags so a
		/// Url or PostBackUrl set before attaching still reaches the host.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Init(IUIObject owner, ILinkHost host, bool forceCallback)
		{
			m_Owner = owner;
			m_Host = host;
			if (forceCallback)
			{
				m_Flags |= (uint)UrlFlags.Initialized;
			}
			CheckFlags();
		}

		void IPersistable.Serialize(bool serializing, IPersistBase ps)
		{
			ps.Serialize("Url", ref m_Url);
			ps.Serialize("Target", ref m_Target);
			ps.Serialize("PostBackUrl", ref m_PostBackUrl);
			ps.Serialize("OnMouseOver", ref m_OnMouseOver);
			ps.Serialize("OnMouseOut", ref m_OnMouseOut);
			ps.Serialize("OnClick", ref m_OnClick);
			ps.Serialize("OnMouseDown", ref m_OnMouseDown);
			ps.Serialize("OnMouseUp", ref m_OnMouseUp);
			ps.Serialize("OnContextMenu", ref m_OnContextMenu);
			// Versioned stores write Reload and PostBack as named flags, with PostBack defaulting
			// to true exactly when it was forced; other stores write the whole bit set as one enum
			// value.
			if ((ps.Flags & PersFlags.Versioned) != PersFlags.None)
			{
				uint flags = m_Flags;
				flags = PersistenceHelper.SerializeFlag(ps, "Reload", flags, (uint)UrlFlags.Reload2, false, true);
				flags = PersistenceHelper.SerializeFlag(ps, "PostBack", flags, (uint)UrlFlags.PostBack2, (m_Flags & (uint)UrlFlags.PostBackSet) != 0, true);
				// The Url may just have been read from the store, so the macro bit is rebuilt from
				// it.
				UpdateHasUrls();
			}
			else
			{
				m_Flags = (uint)(UrlFlags)ps.Serialize(null, (UrlFlags)m_Flags, default(UrlFlags));
			}
		}

		public override string ToString()
		{
			return "Hyperlink";
		}

		string ILink.FinalUrl
		{
			get
			{
				// A null or empty Url is returned unchanged, skipping both resolution and macro
				// expansion.
				if (string.IsNullOrEmpty(m_Url))
				{
					return m_Url;
				}
				string url = m_Url;
				if (m_Host != null)
				{
					url = m_Host.ResolveUrl(m_Url);
				}
				// Host resolution runs first, so macros are expanded on the resolved string, and
				// only when the HasMacros bit is set.
				return ExpandUrlMacros(url);
			}
		}

		internal string GetExtensionKey()
		{
			return BuildExtensionKey(m_Owner, m_Host);
		}

		/// <summary>
		/// Without an owner the key is empty. With a host and a non-null owner value, the owner's
		/// URL is prefixed by the Element code and the host's index for that value, so index 3 and
		/// URL "a.aspx" give "E,3,a.aspx"; otherwise the owner's URL is returned as is.
		/// </summary>
		internal static string BuildExtensionKey(IUIObject owner, ILinkHost host)
		{
			if (owner != null)
			{
				string url = owner.GetString(UIString.URL);
				object value = owner.GetValue(UIValue.Value);
				if (host != null && value != null)
				{
					url = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", MarkerCodes.Element, host.GetExtensionIndex(value), url);
				}
				return url;
			}
			return string.Empty;
		}

		bool ILink.IsEmpty
		{
			get
			{
				// A non-null Url, even an empty one, already makes the link non-empty, whereas the
				// script handlers only count when they hold text.
				if (m_Url != null)
				{
					return false;
				}
				if (CanPostBack)
				{
					return false;
				}
				if (!string.IsNullOrEmpty(m_OnMouseOver) || !string.IsNullOrEmpty(m_OnMouseOut) || !string.IsNullOrEmpty(m_OnClick) || !string.IsNullOrEmpty(m_OnMouseDown) || !string.IsNullOrEmpty(m_OnMouseUp))
				{
					return false;
				}
				return string.IsNullOrEmpty(m_OnContextMenu);
			}
		}

		bool ILink.PostBack
		{
			get
			{
				// If there's not a defined URL we have to fall back to
				// the HTML postback or the callback URL
				return (string.IsNullOrEmpty(m_Url) && PostBack);
			}
		}

		/// <summary>
		/// Postback only counts toward IsEmpty once both owner and host are attached.
		/// </summary>
		private bool CanPostBack
		{
			get
			{
				if (m_Owner != null && m_Host != null)
				{
					return PostBack;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Looks for a percent sign followed directly by a digit: "a%1b" is true, "100%" is false
		/// because the sign is last, and "%x%2" is true on the second sign.
		/// </summary>
		static bool IsExpandedUrl(string url)
		{
			if (url != null)
			{
				int index = 0;
				while ((index = url.IndexOf('%', index)) >= 0)
				{
					if (index < (url.Length - 1) && Char.IsDigit(url[index + 1]))
					{
						return true;
					}
					index++;
				}
			}
			return false;
		}

		void UpdateHasUrls()
		{
			// The bit is cleared first so that a Url without macros, or a null one, turns it off
			// again.
			m_Flags &= ~(uint)UrlFlags.HasMacros;
			if (IsExpandedUrl(m_Url))
			{
				m_Flags |= (uint)UrlFlags.HasMacros;
			}
		}

		void CheckFlags()
		{
			// Only ever sets the host's HasUrls to true; nothing here clears it.
			if (m_Host != null && (m_Url != null || m_PostBackUrl != null))
			{
				m_Host.HasUrls = true;
			}
		}

		internal Link WithOwner(IUIObject owner, ILinkHost host)
		{
			// MemberwiseClone copies every field, flags and strings included, so the copy keeps
			// all settings and differs only in owner and host, leaving the original untouched.
			Link res = (Link)MemberwiseClone();
			res.m_Owner = owner;
			res.m_Host = host;
			return res;
		}

		internal string ExpandUrlMacros(string url)
		{
			// Expansion needs the owner as macro context and the host to perform it; without
			// either, or without the HasMacros bit, the URL passes through.
			if (m_Owner != null && m_Host != null && (m_Flags & (uint)UrlFlags.HasMacros) != 0)
			{
				return m_Host.ExpandMacros(url, m_Owner);
			}
			return url;
		}

		internal static Link SerializeLink(IPersistBase ps, object link)
		{
			// The result is cast to Link, so the store must yield a Link or null.
			return (Link)ps.Serialize("Link", link, "Link", ObjFlags.None);
		}

		/// <summary>
		/// Gets or sets the URL of the link.
		/// </summary>
		[DefaultValue(null)]
		[EldevexDescription("Link.Url")]
		[NotifyParentProperty(true)]
		public string Url
		{
			set
			{
				m_Url = value;
				// Recomputes the macro bit for the new value, then lets the host know it has URLs
				// if one is now set.
				UpdateHasUrls();
				CheckFlags();
			}
			get
			{
				return m_Url;
			}
		}

		/// <summary>
		/// Gets or sets the target in which the destination URL should be shown.
		/// </summary>
		[DefaultValue(null)]
		[NotifyParentProperty(true)]
		[EldevexDescription("Link.Target")]
		public string Target
		{
			set
			{
				m_Target = value;
			}
			get
			{
				return m_Target;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the document must be reloaded from the server, even if a cached version is available.
		/// </summary>
		[DefaultValue(false)]
		[EldevexDescription("Link.Reload")]
		[NotifyParentProperty(true)]
		public bool Reload
		{
			get
			{
				return (m_Flags & (uint)UrlFlags.Reload2) != 0;
			}
			set
			{
				if (value)
				{
					m_Flags |= (uint)UrlFlags.Reload2;
				}
				else
				{
					m_Flags &= ~(uint)UrlFlags.Reload2;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePostBack()
		{
			// True when PostBack differs from its default, which is on for links built with
			// forceCallback and off otherwise; a forced link whose PostBack was turned off must
			// therefore be saved.
			return ((m_Flags & (uint)UrlFlags.PostBackSet) != 0) != PostBack;
		}

		/// <summary>
		/// Gets or sets a value indicating whether a control/event data needs to be submitted
		/// to the server when it is clicked. Needs an .aspx URL or similar with
		/// an HTML form in it to function.
		/// </summary>
		[NotifyParentProperty(true)]
		[EldevexDescription("Link.PostBack")]
		public bool PostBack
		{
			get
			{
				return (m_Flags & (uint)UrlFlags.PostBack2) != 0;
			}
			set
			{
				if (value)
				{
					m_Flags |= (uint)UrlFlags.PostBack2;
				}
				else
				{
					m_Flags &= ~(uint)UrlFlags.PostBack2;
				}
			}
		}
	}
}
#pragma warning restore 1591
