namespace Taldaza.Unity.Services
{
	/// <summary>
	/// Base interface for all services, defines starting and updating methods
	/// </summary>
	public interface IService
	{
		/// <summary>
		/// Called when the service gets started
		/// </summary>
		void Start();
		/// <summary>
		/// Called when the service gets updated
		/// </summary>
		/// <param name="deltaTime"></param>
		void Update(float deltaTime);
		/// <summary>
		/// Called when the service gets updated within the fixed update loop
		/// </summary>
		/// <param name="deltaTime"></param>
		void FixedUpdate(float deltaTime);
		/// <summary>
		/// Called when the service gets updated within the late update loop
		/// </summary>
		/// <param name="deltaTime"></param>
		void LateUpdate(float deltaTime);
	}
}
