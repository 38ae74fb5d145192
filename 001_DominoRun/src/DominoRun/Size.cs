/*
 * An immutable pair of float width and height.
 */
namespace DominoRun
{
	public struct Size
	{
		/// <summary>
		/// Calling this() zero-initializes the struct first, which lets the auto-property setters
		/// be called inside the constructor.
		/// </summary>
		public Size(float width, float height) : this()
		{
			Width = width;
			Height = height;
		}

		public float Width { get; private set; }
		public float Height { get; private set; }
	}
}
