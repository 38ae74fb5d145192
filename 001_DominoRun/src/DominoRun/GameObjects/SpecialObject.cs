using System;
using DominoRun.Data;

namespace DominoRun.GameObjects
{
	public abstract class SpecialObject : MovableObject
	{
		public string PropertiesString { get; private set; }

		public abstract SpecialObjectType Type { get; }

		public override bool CanBeDragged
		{
			get
			{
				return false;
			}
		}

		public virtual void OnHitFromAbove()
		{
			// Rubble on slots behaves neither like empty slot nor like a block, by a gameplay perspective, it behaves like a block but does not extends Block class
			var specialObject = GameFieldTile.SpecialObject;
			specialObject.Remove();
			UnityEngine.Object.Destroy(specialObject);
			Delete();

			GameField.SpecialObjects.Add(SpecialObjectType.Rubble, GameFieldTile.Index, string.Empty);
			GameField.IncreaseGameStatisticValue(StatisticType.BlocksDestroyed, 2);
			PlaySound(SoundNames.Rubble);
			GameField.Logic.ReportError(LoseCauses.BlockDestroyed);
		}

		public void Delete()
		{
			GameField.SpecialObjects.Remove(this);
		}

		protected override void OnInit(string properties)
		{
			base.OnInit(properties);
			PropertiesString = properties;
		}

		protected override void OnPlace(GameFieldTile gameFieldTile)
		{
			base.OnPlace(gameFieldTile);

			transform.position = GameField.GetPositionForBlock(gameFieldTile.Index);
		}

	}
}
