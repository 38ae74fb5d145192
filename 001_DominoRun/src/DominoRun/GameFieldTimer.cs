/*
 * Measures elapsed play time by adding each update's delta while running and reports every change
 * through TimeChanged.
 */
using System;

namespace DominoRun
{
	public class GameFieldTimer : BaseGameFieldExtension
	{
		private float _currentTime;


		public event Action<GameFieldTimer, float> TimeChanged;


        public GameFieldTimer(GameField gameField)
            : base(gameField)
        {
		}


		public bool IsRunning { get; private set; }

		public float CurrentTime
		{
			get { return _currentTime; }
			set
			{
				// Setting the same value raises nothing, so Reset on a timer already at 0 is
				// silent.
				if (value != _currentTime)
				{
					_currentTime = value;

					if (TimeChanged != null)
						TimeChanged(this, CurrentTime);
				}
			}
		}


		public void Start()
		{
			IsRunning = true;
		}

		public void Restart()
		{
			Reset();
			Start();
		}

		public void Stop()
		{
			IsRunning = false;
		}

		public void Reset()
		{
			CurrentTime = 0;
		}


		/// <summary>
		/// Time grows only between Start and Stop; Reset sets it to 0 without stopping it.
		/// </summary>
		protected override void OnUpdate(float deltaTime)
		{
			base.OnUpdate(deltaTime);

			if (IsRunning)
				CurrentTime += deltaTime;
		}
	}
}
