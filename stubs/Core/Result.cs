// Stand-in for the Welririx framework (not to be had): the Result that every call returns and that callers chain with +=.
using System;
using System.Collections.Generic;

namespace Welririx.Core
{
	public enum ResultSeverity { Success = 0, Information = 1, NoDataFound = 2, Warning = 3, Error = 4, Severe = 5, Critical = 6, FatalError = 7, Failure = 8 }

	public class Result
	{
		private readonly List<string> m_Messages = new List<string>();

		public ResultSeverity Severity { get; private set; }
		public long Status { get; private set; }

		public Result() { Severity = ResultSeverity.Success; }

		public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Description)
		{
			Status = p_Code;
			Severity = p_Severity;
			if (!string.IsNullOrEmpty(p_Description))
				m_Messages.Add((p_Source == null ? "" : p_Source.GetType().Name + ": ") + p_Description);
		}

		public Result(object p_Source, long p_Code, ResultSeverity p_Severity) : this(p_Source, p_Code, p_Severity, null) { }

		public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Description, Exception p_Exception)
			: this(p_Source, p_Code, p_Severity, p_Exception == null ? p_Description : p_Description + " (" + p_Exception.Message + ")") { }

		public static Result Success { get { return new Result(); } }
		public static Result NoDataFound { get { return new Result(null, 0, ResultSeverity.NoDataFound, null); } }
		public static Result Failure(string p_Description) { return new Result(null, 0, ResultSeverity.Error, p_Description); }

		public bool IsSuccess { get { return Severity <= ResultSeverity.NoDataFound; } }
		public bool IsNoDataFound { get { return Severity == ResultSeverity.NoDataFound; } }
		public string Description { get { return string.Join("; ", m_Messages); } }

		// The worse severity wins and the messages add up.
		public static Result operator +(Result p_Left, Result p_Right)
		{
			if (p_Left == null) return p_Right ?? new Result();
			if (p_Right == null) return p_Left;
			Result l_Sum = new Result();
			l_Sum.Severity = p_Right.Severity > p_Left.Severity ? p_Right.Severity : p_Left.Severity;
			l_Sum.Status = p_Right.Severity > p_Left.Severity ? p_Right.Status : p_Left.Status;
			l_Sum.m_Messages.AddRange(p_Left.m_Messages);
			l_Sum.m_Messages.AddRange(p_Right.m_Messages);
			return l_Sum;
		}

		// Throws when the result is a failure, so that it is not lost.
		public void Assert()
		{
			if (!IsSuccess)
				throw new InvalidOperationException(Description);
		}

		public override string ToString() { return Severity + (Description.Length > 0 ? ": " + Description : ""); }
	}
}
