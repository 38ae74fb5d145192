/*
 * Turns an Index into "X,Y" text through ToSource and reads such text back through Index.Parse in
 * ToTarget.
 */
using Taldaza;

namespace DominoRun.Data {
	public class IndexTypeConverter : BaseStringTypeConverter<Index>
	{
		#region Constructor

		public IndexTypeConverter ()
		{
		}

		#endregion

		public override string ToSource (Index index)
		{
			return index.X + "," + index.Y;
		}

		public override Index ToTarget (string text)
		{
			return Index.Parse(text);
		}
	}
}
