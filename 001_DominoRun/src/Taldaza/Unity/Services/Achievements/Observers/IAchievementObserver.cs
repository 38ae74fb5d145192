namespace Taldaza.Unity.Services.Achievements.Observers
{
	/// <summary>
	/// Achievement observer interface
	/// </summary>
	public interface IAchievementObserver
	{
		#region // Properties

		/// <summary>
		/// Gets the IAchievementsService implementation
		/// </summary>
		IAchievementsService AchievementsService { get; }

		/// <summary>
		/// A string to identify the component
		/// </summary>
		string Key { get; }

		/// <summary>
		/// Flag states if the component is activated
		/// </summary>
		bool IsActivated { get; }

		#endregion // Properties

		/// <summary>
		/// Method to check if the observer has locked achievements
		/// </summary>
		/// <returns>true if locked, otherwise false</returns>
		bool HasLockedAchievements();

		/// <summary>
		/// This method has to be overridden in any specific observer implementation.
		/// </summary>
		void FetchInterestedAchievements();

		/// <summary>
		/// This method loads the data of all registered observers and stores it.
		/// </summary>
		void Register();

		/// <summary>
		/// This method removes the observer from the list of all registered observers.
		/// </summary>
		void Unregister();

		/// <summary>
		/// This method activates the implemented observer.
		/// </summary>
		void Activate();

		/// <summary>
		/// This method deactivates the implemented observer.
		/// </summary>
		void Deactivate();

		/// <summary>
		/// Update method called so outstanding points can be given to the player.
		/// </summary>
		/// <param name="deltaTime">seconds passed since the last call</param>
		void Update(float deltaTime);
	}

	internal interface IAchievementObserverInternal : IAchievementObserver
	{
		void AssignAchievementService(IAchievementsService achievementService);
	}
}
