namespace Elsalix.PowerView.Presentation.RecordInfo
{
	/// <summary>
	/// One name/value row of record info; the value is already text.
	/// </summary>
	public interface IInfoItem
	{
	    string Name { get; }

	    string Value { get; }

	    /// <summary>
	    /// True for a clamp description, which is shortened when printed.
	    /// </summary>
	    bool IsClampDescription { get; }
	}
}
