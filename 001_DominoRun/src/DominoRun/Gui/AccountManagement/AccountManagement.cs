/*
 * View-model contracts for the account dialogs (account overview, login, user creation,
 * activation, password and username recovery, changing user details and EULA acceptance), plus
 * enums for messages, input fields and the logged-in view state. The creation and change dialogs
 * carry confirmation fields for the email and password next to the originals.
 */
namespace DominoRun.Gui.AccountManagement
{
	public interface IAccountManagementViewModel
	{
		bool IsActivationRequired
		{
			get; set;
		}
		string Username
		{
			get; set;
		}
		string AuthorName
		{
			get; set;
		}
		string Email
		{
			get; set;
		}
		string AccountStateText
		{
			get; set;
		}
		string RegistrationDate
		{
			get; set;
		}
		int NumberOfPublishedLevels
		{
			get; set;
		}
	}
	
	public interface ILoginDialogViewModel
	{
		string Username
		{
			get; set;
		}
		string Password
		{
			get; set;
		}
	}
	
	public interface ICreateUserDialogViewModel
	{
		string Username
		{
			get; set;
		}
		string AuthorName
		{
			get; set;
		}
		string Email
		{
			get; set;
		}
		string EmailConfirmation
		{
			get; set;
		}
		string Password
		{
			get; set;
		}
		string PasswordConfirmation
		{
			get; set;
		}
	}
	
	public interface IActivationDialogViewModel
	{
		string ActivationToken
		{
			get; set;
		}
		bool CanRequestActivationKey
		{
			get; set;
		}
	}
	
	public interface IRecoverPasswordDialogViewModel
	{
		string Username
		{
			get; set;
		}
	}
	
	public interface IRecoverUsernameDialogViewModel
	{
		string Email
		{
			get; set;
		}
	}
	
	/// <summary>
	/// Has the same six fields as the create-user contract, plus CurrentPassword.
	/// </summary>
	public interface IChangeUserdetailsDialogViewModel
	{
		string Username
		{
			get; set;
		}
		string AuthorName
		{
			get; set;
		}
		string Email
		{
			get; set;
		}
		string EmailConfirmation
		{
			get; set;
		}
		string Password
		{
			get; set;
		}
		string PasswordConfirmation
		{
			get; set;
		}
		string CurrentPassword
		{
			get; set;
		}
	}
	
	public interface IAcceptEulaDialogViewModel
	{
		bool HasEulaRead
		{
			get; set;
		}
		string EulaText
		{
			get; set;
		}
	}
	
	/// <summary>
	/// Messages: None, one message per field requirement, and the two mismatch cases for emails and
	/// passwords.
	/// </summary>
	public enum AccountManagementMessage
	{
		None,
		UsernameRequirements,
		AuthorNameRequirements,
		EmailRequirements,
		EmailsDontMatch,
		PasswordRequirements,
		PasswordsDontMatch
	}
	
	/// <summary>
	/// Lists the six input fields of the create-user contract, without CurrentPassword.
	/// </summary>
	public enum AccountManagementInput
	{
		Username,
		AuthorName,
		Email,
		EmailConfirmation,
		Password,
		PasswordConfirmation
	}
	
	public enum AccountManagementViewState
	{
		Unknown,
		LoggedIn,
		LoggedOut
	}
}
