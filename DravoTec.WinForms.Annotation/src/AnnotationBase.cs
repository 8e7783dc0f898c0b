namespace DravoTec.WinForms.Annotation
{
	using System;
	using System.Collections;
	using DravoTec.WinForms;

	/// <summary>
	/// The list of annotation objects that the chart's annotation list, a selection and a group
	/// share.
	/// </summary>
	public class AnnotationListBase : CollectionBase
	{
		private Annotations annotations;

		public AnnotationListBase(Annotations annotations)
		{
			this.annotations = annotations;
		}

		internal virtual Annotations Annotations
		{
			get { return this.annotations; }
			set { this.annotations = value; }
		}

		public AnnotationObject this[int index]
		{
			get { return (AnnotationObject)this.List[index]; }
		}

		public int Add(AnnotationObject obj)
		{
			return this.List.Add(obj);
		}

		public void Remove(AnnotationObject obj)
		{
			this.List.Remove(obj);
		}

		public bool Contains(AnnotationObject obj)
		{
			return this.List.Contains(obj);
		}

		public int IndexOf(AnnotationObject obj)
		{
			return this.List.IndexOf(obj);
		}
	}

	/// <summary>Data of an annotation event: the object it concerns.</summary>
	public class AnnotationEventArgs : EventArgs
	{
		private readonly AnnotationObject obj;

		public AnnotationEventArgs(AnnotationObject obj)
		{
			this.obj = obj;
		}

		public AnnotationObject Object
		{
			get { return this.obj; }
		}
	}

	/// <summary>Data of an annotation tool bar command; a handler sets Handled to stop the built-in action.</summary>
	public class AnnotationCommandEventArgs : EventArgs
	{
		private readonly int command;

		public AnnotationCommandEventArgs(int command)
		{
			this.command = command;
		}

		public int Command
		{
			get { return this.command; }
		}

		public bool Handled { get; set; }
	}
}

namespace DravoTec.WinForms.Internal
{
	/// <summary>An extension that is linked to one chart.</summary>
	public interface ILinkedExtension
	{
		Chart Chart { get; set; }
	}
}
