namespace DominoRun.Data
{
	/// <summary>
	/// The position of a tile on the game field: X counts the columns from the left, Y the rows from the bottom.
	/// </summary>
	public struct Index
	{
		public static readonly Index Zero = new Index(0, 0);

		public Index(int x, int y) : this()
		{
			X = x;
			Y = y;
		}

		public int X { get; private set; }
		public int Y { get; private set; }

		/// <summary>
		/// Parses the "X,Y" form that ToString and the IndexTypeConverter write.
		/// </summary>
		public static Index Parse(string text)
		{
			string[] parts = text.Split(',');

			return new Index(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()));
		}

		public Index GetNext(Direction direction)
		{
			switch (direction)
			{
				case Direction.Left:
					return new Index(X - 1, Y);
				case Direction.Right:
					return new Index(X + 1, Y);
				case Direction.Up:
					return new Index(X, Y + 1);
				case Direction.Down:
					return new Index(X, Y - 1);
				default:
					return this;
			}
		}

		public static bool operator ==(Index a, Index b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(Index a, Index b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Index && (Index)obj == this;
		}

		public override int GetHashCode()
		{
			return X * 397 ^ Y;
		}

		public override string ToString()
		{
			return X + "," + Y;
		}
	}
}
