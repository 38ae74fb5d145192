/*
 * Places screen-space hint controls over a block in the game world: one marker above the block
 * and, for each side the block is not restricted from toppling toward, an arrow beside it. OnInit
 * builds these controls from templates shared by all instances. OnUpdate then projects three world
 * points through the main camera into viewport space and turns them into canvas pixel offsets.
 * Those offsets are written to the base position and to two translate transforms.
 */
using DominoRun.Data;
using DominoRun.GameObjects;
using DominoRun.Gui.Game;
using Taldaza;
using UnityEngine;

using Noesis;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services;

namespace DominoRun.Gui.Game
{
	public class ToppleBlockHighlight : BaseHighlight
	{
		/// <summary>
		/// Created together with the left control in OnInit and left null when left toppling is
		/// restricted; PosLeftX and PosLeftY read and write it directly, so they are only usable
		/// once that control exists.
		/// </summary>
		private TranslateTransform _translateTransformLeft;
		/// <summary>
		/// Same rule as the left transform, for the right side and PosRightX/PosRightY.
		/// </summary>
		private TranslateTransform _translateTransformRight;
				
		public ToppleBlockHighlight(HighlightManager highlightManager, GameObjectBehaviour attachedGameObject, Noesis.Canvas parentCanvas) : base(highlightManager, attachedGameObject, parentCanvas)
		{
		}
		
		public override HighlightType HighlightType { get { return HighlightType.BlockToppleHint; } }
		/// <summary>
		/// These templates are static, so every instance shares them; they are looked up together
		/// on the first OnInit that finds ControlTemplate null.
		/// </summary>
		private static ControlTemplate ControlTemplate { get; set; }
		private static ControlTemplate ControlTemplateLeft { get; set; }
		private static ControlTemplate ControlTemplateRight { get; set; }

		/// <summary>
		/// Null when the block is restricted from toppling that way; OnUpdate checks these before
		/// positioning the side controls.
		/// </summary>
		private ContentControl ContentControlLeft { get; set; }
		private ContentControl ContentControlRight { get; set; }

		public float PosLeftX
		{
			get { return _translateTransformLeft.X; }
			set { _translateTransformLeft.X = value; }
		}
		
		public float PosLeftY
		{
			get { return _translateTransformLeft.Y; }
			set { _translateTransformLeft.Y = value; }
		}
		
		public float PosRightX
		{
			get { return _translateTransformRight.X; }
			set { _translateTransformRight.X = value; }
		}
		
		public float PosRightY
		{
			get { return _translateTransformRight.Y; }
			set { _translateTransformRight.Y = value; }
		}
						
		protected override void OnInit()
		{
			if(ControlTemplate == null)
			{
				ControlTemplate = FindControlTemplate("BlockSelectedTemplate");
				ControlTemplateLeft = FindControlTemplate("BlockToppleLeftTemplate");
				ControlTemplateRight = FindControlTemplate("BlockToppleRightTemplate");
			}
			
			// An attached object that is not a Block gets no controls at all.
			Block block = AttachedGameObject as Block;
			if(block == null)
			{
				return;
			}

		    ContentControl = CreateContentControl(ControlTemplate);
		    // A side arrow is created only when the block's topple restrictions leave that
		    // direction open. Its transform is created in the same statement, so the position
		    // setters have something to write to.
		    if (!block.ToppleRestrictions.IsSet(Direction.Left))
		    {
		        ContentControlLeft = CreateContentControl(ControlTemplateLeft, _translateTransformLeft = new TranslateTransform());
		    }
		    if (!block.ToppleRestrictions.IsSet(Direction.Right))
		    {
                ContentControlRight = CreateContentControl(ControlTemplateRight, _translateTransformRight = new TranslateTransform());
            }
		}
		
		protected override void OnUpdate(float deltaTime)
		{
			if(AttachedGameObject == null)
			{
				return;
			}
			
			// Side points sit half a tile width left and right of the block and a tenth of a block
			// height up; the top point sits half a block height up.
			float tileWidthOffset = Singleton<GameConfig>.Instance.TileSize.Width * 0.5f;
			float tileHeightOffset = Singleton<GameConfig>.Instance.BlockDimensions.y * 0.1f;
			float blockHeightOffset = Singleton<GameConfig>.Instance.BlockDimensions.y * 0.5f;
			
			Vector3 worldPointTop   = new Vector3(AttachedGameObject.transform.position.x,                   AttachedGameObject.transform.position.y + blockHeightOffset,  AttachedGameObject.transform.position.z);
			Vector3 worldPointLeft  = new Vector3(AttachedGameObject.transform.position.x - tileWidthOffset, AttachedGameObject.transform.position.y + tileHeightOffset,   AttachedGameObject.transform.position.z);
			Vector3 worldPointRight = new Vector3(AttachedGameObject.transform.position.x + tileWidthOffset, AttachedGameObject.transform.position.y + tileHeightOffset,   AttachedGameObject.transform.position.z);

			// Viewport coordinates run from 0 to 1, starting at the bottom-left corner of the
			// camera view.
			Vector3 viewPortPointTop   = Camera.main.WorldToViewportPoint(worldPointTop);
			Vector3 viewPortPointLeft  = Camera.main.WorldToViewportPoint(worldPointLeft);
			Vector3 viewPortPointRight = Camera.main.WorldToViewportPoint(worldPointRight);
			
			// Viewport y is flipped because canvas y grows downward. Example: on an 800x600
			// canvas, a top point at viewport (0.5, 0.25) with a control width of 100 gives PosX =
			// floor(400 - 50) = 350 and PosY = floor(450 - 50) = 400.
			PosX = Mathf.FloorToInt(Parent.ActualWidth  * viewPortPointTop.x - ContentControl.ActualWidth / 2f); 
			PosY = Mathf.FloorToInt(Parent.ActualHeight * (1.0f - viewPortPointTop.y) - 50f); 

			if(ContentControlLeft != null)
			{
				// Side controls are centred on their point on both axes; for example, a 40x40
				// arrow at viewport (0.25, 0.5) on an 800x600 canvas lands at (180, 280).
				PosLeftX = Mathf.FloorToInt(Parent.ActualWidth  * viewPortPointLeft.x  - ContentControlLeft.ActualWidth  / 2f); 
				PosLeftY = Mathf.FloorToInt(Parent.ActualHeight * (1.0f - viewPortPointLeft.y)  - ContentControlLeft.ActualHeight / 2f); 
			}
			
			if(ContentControlRight != null)
			{
				PosRightX = Mathf.FloorToInt(Parent.ActualWidth  * viewPortPointRight.x - ContentControlRight.ActualWidth  / 2f); 
				PosRightY = Mathf.FloorToInt(Parent.ActualHeight * (1.0f - viewPortPointRight.y) - ContentControlRight.ActualHeight / 2f); 
			}
		}
		
		/// <summary>
		/// Converts a viewport point to canvas pixels, shifting x left by half of ContentControl's
		/// width and applying no vertical offset.
		/// </summary>
		private Vector3 UpdatePosition(Vector3 viewportPoint, ContentControl contentControl)
		{
			return new Vector3(Mathf.FloorToInt(Parent.ActualWidth * viewportPoint.x - ContentControl.ActualWidth / 2f), 
				               Mathf.FloorToInt(Parent.ActualHeight * (1.0f - viewportPoint.y))); 
		}
	}
}
