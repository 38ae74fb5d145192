namespace DominoRun
{
	/// <summary>
	/// A part of the game field (logic, interaction, score...) that the field updates each frame.
	/// </summary>
	public abstract class BaseGameFieldExtension
	{
		protected BaseGameFieldExtension(GameField gameField)
		{
			GameField = gameField;
		}

		public GameField GameField { get; private set; }

		public void Update(float deltaTime)
		{
			OnUpdate(deltaTime);
		}

		protected virtual void OnUpdate(float deltaTime)
		{
		}
	}
}
