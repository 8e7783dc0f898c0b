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

namespace DravoTec.WinForms
{
	public interface IAmbientDisplay
	{
		System.Drawing.Font AmbientFont { get; }
		void Repaint();
		Color GetElementColor(ElementColor element);
		int LogicalToPhysical(int l);
		void ShowContextMenu(System.Drawing.Point pt, IUIObject element, bool bElement);
		void RecalcLayout();
	}

	public interface IAssignDataProvider
	{
		IDataProvider DataProvider { set; }
	}

	public interface IChartComponent
	{
		void HandleMouseDown(HitTestEventArgs e);
		void HandleMouseUp(HitTestEventArgs e);
		void HandleMouseMove(HitTestEventArgs e);
		void HandleMouseClick(HitTestEventArgs e);
		void HandleMouseDoubleClick(HitTestEventArgs e);
		void CaptionDown(HitTestEventArgs e);
		void CaptionMove(HitTestEventArgs e);
		void CaptionUp(HitTestEventArgs e);
		void CaptionClick(HitTestEventArgs e);
		void CaptionDoubleClick(HitTestEventArgs e);
	}

	public interface ICollectionEditable
	{
		void EndEdit();
	}

	public interface ICollectionOwner
	{
		void SetOwner(IConditionalCollection owner);
	}

	public interface ICommandUI
	{
		void ShowMenu(object target, Point p, ICommandCollection col, ICommand cmd, CommandEventHandler handler, CommandMenuFlags menuFlags, CommandEventHandler handler1, IUIObject iu);
		Font MenuFont { get; }
		Size MenuCheckSize { get; }
		bool IsClient { get; }
	}

	public interface IConditionOwner
	{
		void Update();
	}

	public interface IConditionalCollection
	{
		void SetText(int index, string text);
		void SetSeriesText(int series, string text);
	}

	public interface IDataArray
	{
		bool HasData { get; }
		bool Shared { get; set; }
		double this[int series, int point] { get; set; }
		double this[int point] { get; set; }
		void Clear();
	}

	public interface IGalleryTypeHitTest
	{
		bool HitTest(int gallery, PaintMarkBase pmb, int mousePosX, int mousePosY, out IUIObject uiObj);
	}

	public interface IInteractiveToolBar
	{
		bool HasToolTips();
		string HitTestText(Point point);
	}

	public interface ILabelUpdater
	{
		void UpdateText(int index, string text);
	}

	public interface ILegendBoxItem
	{

	}

	public interface ILicense
	{
		string Extra { get; }
		bool Trial { get; }
		bool Expired { get; }
		string Serial { get; }
		string Message { get; }
		int DaysRemaining { get; }
	}

	public interface ILicenseKeyResolver
	{
		string ResolveKey(Type type, string key, ref LicenseFlags status);
	}

	public interface IListPersist
	{
		void Clear();
		int GetIndexes(out string[] names);
		void SetItem(int[] indexes, object item);
		void EnumeratedItemToIndex(object item, out int[] indexes, out object key);
		object ItemFromIndex(int[] indexes);
	}

	internal interface ITabPageProvider
	{
		DravoTec.WinForms.Internal.UI.ChartTabPage[] CreateTabs(DravoTec.WinForms.Internal.UI.SettingsDialog dialog);
	}

	public interface ITimerControl : IDisposable
	{
		void Configure(int interval, bool destroy);
		void Start();
		int Interval { get; set; }
	}

	public interface IUIPaint
	{
		void PaintImage(IGraphicsEx gx, int index, HiliteFlags hilite, CommandStates cmdState, ref Rectangle r, ref CommandPaint cmdStyle);
		Size CalcSize(int gap);
	}
}
