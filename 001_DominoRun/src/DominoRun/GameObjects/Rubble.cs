/*
 * A special object of type Rubble that, when its GameObject is destroyed, hands every Shard found
 * on its direct children back to the shard pool.
 */
using System;
using DominoRun.Data;
using Destruction.Standard;

namespace DominoRun.GameObjects
{

	public class Rubble : SpecialObject
	{
		public override SpecialObjectType Type
		{
			get
			{
				return SpecialObjectType.Rubble;
			}
		}

		private void OnDestroy()
		{
			for (int i = gameObject.transform.childCount - 1; i >= 0 ; i--)
			{
				var child = gameObject.transform.GetChild(i);
				var shard = child.GetComponent<Shard>();
				if (shard != null)
				{
					ShardPool.FreeShard(shard);
				}
			}
		}
	}
}
