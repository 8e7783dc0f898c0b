// Interfaces of the chart library, written from the members its classes implement and its code calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms.Internal.Highlight
{
	public interface IHighlightManager
	{
		void HighlightItem(object item, HighlightEventArgs e);
		void OnMouseMove(int x, int y, IHighlightSource source);
		void OnMouseHover(object control, IHighlightSource source);
		void OnMouseLeave(IHighlightSource source);
		void OnMouseEnter(IHighlightSource source);
		IHighlightResolver Resolver { get; }
		HighlightState GetState(HighlightType type, object item);
		Highlightable CanHighlight(HighlightType type, object item);
		HighlightModes Mode { get; }
		void ApplyHighlight(AttributesBase attributes);
		void Ignore(IHighlightSource source);
		IUIObject GetUIObject(HighlightEventArgs e);
		int Lock(int counter);
		void GenerateEvent(HighlightEvent evt, IUIObject uiObject);
		event HighlightEventHandler Highlighted;
		void ShowHighlightedObject(IHitTestElement hitTestItem, MouseButtons mouseButton);
		void ClearHighlight(object sender);
	}

	public interface IHighlightObject
	{
		bool IsHighlight(Chart sender, object value, HighlightEventArgs args);
	}

	public interface IHighlightResolver
	{
		bool OnKey(bool pressed, KeyEventArgs e);
		HighlightingEventArgs GetHighlightingEventArgs();
		HighlightState GetState(HighlightType itemType, object item);
		Highlightable CanHighlight(HighlightType itemType, object item);
	}

	public interface IHighlightSource
	{
		bool IsHighlight(Chart chart, Point target, HighlightEventArgs he);
		void ResetMouse();
	}

	public interface IHighlightTarget
	{
		void OnHighlight(object sender, HighlightEventArgs e);
	}
}
