/*
 * Account enumerations for account lifecycle states, login outcomes, user activity kinds, user
 * creation outcomes and user group roles. LoginResult keeps success that needs activation apart
 * from plain success.
 */
namespace DominoRun.Data
{
	public enum AccountState
	{
		Inactive,
		Active,
		WaitingForActivation,
		Banned,
		Deleted
	}

	public enum LoginResult
	{
		Successful,
		SuccessfulActivationRequired,
		FailedInvalidState,
		FailedWrongCredentials,
		FailedGeneral
	}

	public enum UserActivity
	{
		Authentication,
		CreateUser,
		DeleteUser,
		ActivateUser,
		UpdateUser,
		UploadLevel,
		DownloadLevel,
		DeleteLevel
	}

	public enum UserCreationResult
	{
		NotCreated,
		Created,
		UsernameInUse,
		EmailInUse,
		NotCreatedEmailNotSent,
		NameInUse
	}

	public enum UserGroupType
	{
		Normal,
		Administrator
	}
}
