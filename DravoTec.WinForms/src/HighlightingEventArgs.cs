namespace DravoTec.WinForms
{
    using DravoTec.WinForms.Internal;
    using DravoTec.WinForms.Internal.Highlight;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Provides data for the Highlight event.
    /// </summary>
    public class HighlightingEventArgs : HitTestEventArgs
    {
        /// <summary>
        /// Null unless a caller assigns a resolver; neither constructor sets one.
        /// </summary>
        private IHighlightResolver resolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="HighlightingEventArgs"/> class.
        /// </summary>
        /// <param name="hitElement">The element highlighted.</param>
        public HighlightingEventArgs(IHitTestElement hitElement)
            : base(hitElement)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HighlightingEventArgs"/> class.
        /// </summary>
        /// <param name="mouseArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        /// <param name="hitElement">The element highlighted.</param>
        public HighlightingEventArgs(MouseEventArgs mouseArgs, IHitTestElement hitElement)
            : base(mouseArgs, null, hitElement)
        {
        }

        /// <summary>
        /// Hidden from the property grid because the resolver is set in code by whoever raises the
        /// event, not configured at design time.
        /// </summary>
        [Browsable(false)]
        public IHighlightResolver Resolver
        {
            get
            {
                return resolver;
            }
            set
            {
                resolver = value;
            }
        }
    }
}
