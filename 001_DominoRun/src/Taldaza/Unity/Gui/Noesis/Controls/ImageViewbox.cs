/*
 * A Noesis Viewbox that shows an image brush by filling a Rectangle child, so the image can have
 * rounded corners and still be scaled by the Viewbox. A change to ImageBrush goes through a static
 * metadata callback to an instance handler, which reuses or creates the Rectangle, fills it and
 * sizes it from the brush's viewbox. RadiusX and RadiusY changes only adjust a Rectangle that is
 * already the child.
 */
namespace Taldaza.Unity.Gui.Noesis.Controls
{
	public class ImageViewbox : global::Noesis.Viewbox
	{	
		public static global::Noesis.DependencyProperty ImageBrushProperty =
			global::Noesis.DependencyProperty.Register("ImageBrush", typeof(global::Noesis.ImageBrush), typeof(ImageViewbox), new global::Noesis.PropertyMetadata(null, OnImageBrushChanged));

		public static readonly global::Noesis.DependencyProperty RadiusXProperty =
			global::Noesis.DependencyProperty.Register("RadiusX", typeof(float), typeof(ImageViewbox), new global::Noesis.PropertyMetadata(0.0f, OnRadiusXChanged));

		public static readonly global::Noesis.DependencyProperty RadiusYProperty =
			global::Noesis.DependencyProperty.Register("RadiusY", typeof(float), typeof(ImageViewbox), new global::Noesis.PropertyMetadata(0.0f, OnRadiusYChanged));

		public global::Noesis.ImageBrush ImageBrush
		{
			get { return (global::Noesis.ImageBrush)GetValue(ImageBrushProperty); }
			set { SetValue(ImageBrushProperty, value); }
		}

		public float RadiusX
		{
			get { return (float)GetValue(RadiusXProperty); }
			set { SetValue(RadiusXProperty, value); }
		}

		public float RadiusY
		{
			get { return (float)GetValue(RadiusYProperty); }
			set { SetValue(RadiusYProperty, value); }
		}

		/// <summary>
		/// Radii are copied from the current properties here, so radii set before any brush still
		/// take effect once the Rectangle is created.
		/// </summary>
		void OnImageBrushPropertyChanged(global::Noesis.ImageBrush imageBrush)
		{
			global::Noesis.Rectangle shape = this.Child as global::Noesis.Rectangle;
			if (shape == null)
			{
				shape = new global::Noesis.Rectangle();
			}

			shape.Fill = imageBrush;
			shape.RadiusX = RadiusX;
			shape.RadiusY = RadiusY;

			// A null brush leaves an empty Rectangle of size zero as the child.
			if (imageBrush != null)
			{
				// If specified viewbox in pixels, otherwise calculate the viewbox
				// based on relative values and image size
				if (imageBrush.ViewboxUnits == global::Noesis.BrushMappingMode.Absolute)
				{
					shape.Width = imageBrush.Viewbox.Width;
					shape.Height = imageBrush.Viewbox.Height;
				}
				else
				{
					// Relative units scale the image size, e.g. a 200x100 image with viewbox width
					// 0.5 and height 1 gives a 100x100 Rectangle.
					shape.Width = imageBrush.ImageSource.Width * imageBrush.Viewbox.Width;
					shape.Height = imageBrush.ImageSource.Height * imageBrush.Viewbox.Height;
				}
			}
			else
			{
				shape.Width = shape.Height = 0;
			}

			this.Child = shape;
		}

		/// <summary>
		/// This does nothing until a brush has created the Rectangle; OnImageBrushPropertyChanged
		/// later picks up the stored radius.
		/// </summary>
		void OnRadiusXPropertyChanged(float radius)
		{
			global::Noesis.Rectangle shape = this.Child as global::Noesis.Rectangle;
			if (shape != null)
			{
				shape.RadiusX = radius;
			}
		}

		void OnRadiusYPropertyChanged(float radius)
		{
			global::Noesis.Rectangle shape = this.Child as global::Noesis.Rectangle;
			if (shape != null)
			{
				shape.RadiusY = radius;
			}
		}

		/// <summary>
		/// The callback is static as the metadata requires, so it recovers the instance from
		/// sender; NewValue is cast with as, so any non-ImageBrush value reaches the handler as
		/// null.
		/// </summary>
		static void OnImageBrushChanged(global::Noesis.DependencyObject sender, global::Noesis.DependencyPropertyChangedEventArgs e)
		{
			global::Taldaza.Unity.Gui.Noesis.Controls.ImageViewbox viewbox = sender as global::Taldaza.Unity.Gui.Noesis.Controls.ImageViewbox;
			if (viewbox != null)
			{
				viewbox.OnImageBrushPropertyChanged(e.NewValue as global::Noesis.ImageBrush);
			}
		}

		static void OnRadiusXChanged(global::Noesis.DependencyObject sender, global::Noesis.DependencyPropertyChangedEventArgs e)
		{
			global::Taldaza.Unity.Gui.Noesis.Controls.ImageViewbox viewbox = sender as global::Taldaza.Unity.Gui.Noesis.Controls.ImageViewbox;
			if (viewbox != null)
			{
				// RadiusX is registered as float, so NewValue is unboxed straight to float.
				viewbox.OnRadiusXPropertyChanged((float)e.NewValue);
			}
		}

		static void OnRadiusYChanged(global::Noesis.DependencyObject sender, global::Noesis.DependencyPropertyChangedEventArgs e)
		{
			global::Taldaza.Unity.Gui.Noesis.Controls.ImageViewbox viewbox = sender as global::Taldaza.Unity.Gui.Noesis.Controls.ImageViewbox;
			if (viewbox != null)
			{
				viewbox.OnRadiusYPropertyChanged((float)e.NewValue);
			}
		}
	}
}
