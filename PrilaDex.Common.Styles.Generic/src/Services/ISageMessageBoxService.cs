/*
 * Contract for showing message boxes by severity: information, warning, question, question with
 * warning, error and exception. Each call returns the button the user chose.
 */
namespace PrilaDex.Common.Styles.Generic.Services
{
	using System;
	using System.Windows;

	public interface ISageMessageBoxService
	{
		MessageBoxResult ShowInformation(string messageBoxText, params object[] args);

		MessageBoxResult ShowWarning(string messageBoxText, params object[] args);

		MessageBoxResult ShowQuestion(string messageBoxText, MessageBoxResult defaultResult = MessageBoxResult.Yes);

		/// <summary>
		/// In this form defaultResult is required and comes before the text, so that trailing args
		/// can follow.
		/// </summary>
		MessageBoxResult ShowQuestion(MessageBoxResult defaultResult, string messageBoxText, params object[] args);

		MessageBoxResult ShowQuestionWarning(string messageBoxText, MessageBoxResult defaultResult = MessageBoxResult.Yes);

		MessageBoxResult ShowQuestionWarning(MessageBoxResult defaultResult, string messageBoxText, params object[] args);

		MessageBoxResult ShowError(string messageBoxText, params object[] args);

		MessageBoxResult ShowException(Exception ex);
	}
}
