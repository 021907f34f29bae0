using QuataTro.Automation;

namespace QuataTro.Util
{
	/// <summary>
	/// The kinds of message a job reports.
	/// </summary>
	public enum ErrorType
	{
		/// <summary>An error the job got past.</summary>
		Recoverable,
		/// <summary>A warning the user must see.</summary>
		CriticalWarning,
		/// <summary>A note on how the job is going.</summary>
		ProgressStatus
	}

	/// <summary>
	/// Tells of a reported message.
	/// </summary>
	/// <param name="locator">The object the message is about; null for none.</param>
	/// <param name="type">The kind of message.</param>
	/// <param name="message">The text.</param>
	public delegate void ErrorReportedEventHandler(Locator locator, ErrorType type, string message);

	/// <summary>
	/// Collects the errors, warnings and progress notes of a job.
	/// </summary>
	public interface IErrorContext
	{
		/// <summary>Raised for each reported message.</summary>
		event ErrorReportedEventHandler ErrorReported;

		/// <summary>true once an error (Recoverable) has been reported.</summary>
		bool HasError { get; }

		/// <summary>true once a warning (CriticalWarning) has been reported.</summary>
		bool HasWarning { get; }

		/// <summary>
		/// Reports a message.
		/// </summary>
		/// <param name="locator">The object the message is about; null for none.</param>
		/// <param name="type">The kind of message.</param>
		/// <param name="message">The text.</param>
		void ReportError(Locator locator, ErrorType type, string message);
	}

	/// <summary>
	/// An error context that counts errors and warnings and hands every message on to its listeners.
	/// </summary>
	public class ErrorContext : IErrorContext
	{
		#region Private Fields
		private bool m_HasError;
		private bool m_HasWarning;
		#endregion

		/// <summary>Raised for each reported message.</summary>
		public event ErrorReportedEventHandler ErrorReported;

		/// <summary>true once an error (Recoverable) has been reported.</summary>
		public bool HasError
		{
			get { return m_HasError; }
		}

		/// <summary>true once a warning (CriticalWarning) has been reported.</summary>
		public bool HasWarning
		{
			get { return m_HasWarning; }
		}

		/// <summary>
		/// Reports a message: notes whether it is an error or a warning and raises ErrorReported.
		/// </summary>
		public void ReportError(Locator locator, ErrorType type, string message)
		{
			m_HasError |= type == ErrorType.Recoverable;
			m_HasWarning |= type == ErrorType.CriticalWarning;
			if (ErrorReported != null)
				ErrorReported(locator, type, message);
		}
	}
}
