using System;
using System.Data;

namespace DravoTec.WinForms.Internal {
	/// <summary>
	/// Represents the validation information for a DataTable.
	/// </summary>
	public class ValidationInfo {
		/// <summary>
		/// Creates a new ValidationInfo instance.
		/// </summary>
		/// <param name="validationColumnInfo">Columns of the data table.</param>
		public ValidationInfo(ValidationColumnInfo validationColumnInfo,RandomDataStyles randomDataStyles,bool tryCrosstab,long hint) {
			// A new instance starts valid, with empty texts rather than null, so callers can read
			// the message properties without null checks.
			isValid=true;
			this.hint=hint;
			this.tryCrosstab=tryCrosstab;
			this.errorMessageProblem=this.seriesconfigPath=String.Empty;
			this.errorMessageSolution=String.Empty;
			this.randomDataStyles=randomDataStyles;
			this.columns=validationColumnInfo;
		}
		/// <summary>
		/// Creates a new ValidationInfo instance.
		/// </summary>
		/// <param name="validationColumnInfo">Columns of the data table.</param>
		public ValidationInfo(ValidationColumnInfo validationColumnInfo,RandomDataStyles randomDataStyles, bool tryCrosstab) : this(validationColumnInfo,randomDataStyles,tryCrosstab,0) {
		}

		/// <summary>
		/// Returns the columns for this ValidationInfo instance.
		/// </summary>
		public ValidationColumnInfo Columns {
			get { return columns; }
		}
		/// <summary>
		/// Used to know if the DataTable has changed since last validation.
		/// </summary>
		public RandomDataStyles Styles {
			get { return randomDataStyles; }
		}
		/// <summary>
		/// Used when validating data to define if the DataTable is still valid.
		/// </summary>
		public bool IsStillValid {
			// Set during validation; when false, ErrorMessageProblem and ErrorMessageSolution
			// describe the cause.
			set { isValid=value; }
			get { return isValid; }
		}
		/// <summary>
		/// Used when validating data to define if the validation algorithm should try the CrossTab method.
		/// </summary>
		public bool TryCrosstab {
			set { tryCrosstab=value; }
			get {return tryCrosstab;}
		}
		/// <summary>
		/// Contains the problem description (after an invalid data table was found by the validation).
		/// </summary>
		public string ErrorMessageProblem {
			set { errorMessageProblem=value; }
			get { return errorMessageProblem; }
		}
		/// <summary>
		/// Contains a possible solution to the problem (after an invalid data table was found by the validation).
		/// </summary>
		public string ErrorMessageSolution {
			set { errorMessageSolution=value; }
			get { return errorMessageSolution; }
		}
		/// <summary>
		/// SeriesConfigPath which should be applied based on the validation of the columns in the grid.
		/// </summary>
		public string SeriesConfigPath {
			// Empty until the validation sets a series configuration path.
			set { seriesconfigPath=value; }
			get { return seriesconfigPath; }
		}
		/// <summary>
		/// Hint provided.
		/// </summary>
		public long Hint {
			get { return hint; }
		}
		bool isValid;
		bool tryCrosstab;
		string seriesconfigPath;
		string errorMessageProblem;
		string errorMessageSolution;
		RandomDataStyles randomDataStyles;
		ValidationColumnInfo columns;
		long hint;
	}
}
