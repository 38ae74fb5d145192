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
		private TranslateTransform _translateTransformLeft;
		private TranslateTransform _translateTransformRight;
				
		public ToppleBlockHighlight(HighlightManager highlightManager, GameObjectBehaviour attachedGameObject, Noesis.Canvas parentCanvas) : base(highlightManager, attachedGameObject, parentCanvas)
		{
		}
		
		public override HighlightType HighlightType { get { return HighlightType.BlockToppleHint; } }
		private static ControlTemplate ControlTemplate { get; set; }
		private static ControlTemplate ControlTemplateLeft { get; set; }
		private static ControlTemplate ControlTemplateRight { get; set; }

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
			
			Block block = AttachedGameObject as Block;
			if(block == null)
			{
				return;
			}

		    ContentControl = CreateContentControl(ControlTemplate);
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
			
			float tileWidthOffset = Singleton<GameConfig>.Instance.TileSize.Width * 0.5f;
			float tileHeightOffset = Singleton<GameConfig>.Instance.BlockDimensions.y * 0.1f;
			float blockHeightOffset = Singleton<GameConfig>.Instance.BlockDimensions.y * 0.5f;
			
			Vector3 worldPointTop   = new Vector3(AttachedGameObject.transform.position.x,                   AttachedGameObject.transform.position.y + blockHeightOffset,  AttachedGameObject.transform.position.z);
			Vector3 worldPointLeft  = new Vector3(AttachedGameObject.transform.position.x - tileWidthOffset, AttachedGameObject.transform.position.y + tileHeightOffset,   AttachedGameObject.transform.position.z);
			Vector3 worldPointRight = new Vector3(AttachedGameObject.transform.position.x + tileWidthOffset, AttachedGameObject.transform.position.y + tileHeightOffset,   AttachedGameObject.transform.position.z);

			Vector3 viewPortPointTop   = Camera.main.WorldToViewportPoint(worldPointTop);
			Vector3 viewPortPointLeft  = Camera.main.WorldToViewportPoint(worldPointLeft);
			Vector3 viewPortPointRight = Camera.main.WorldToViewportPoint(worldPointRight);
			
			PosX = Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualWidth  * viewPortPointTop.x - (float)ContentControl.ActualWidth / 2f); 
			PosY = Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualHeight * (1.0f - viewPortPointTop.y) - 50f); 

			if(ContentControlLeft != null)
			{
				PosLeftX = Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualWidth  * viewPortPointLeft.x  - (float)ContentControlLeft.ActualWidth  / 2f); 
				PosLeftY = Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualHeight * (1.0f - viewPortPointLeft.y)  - (float)ContentControlLeft.ActualHeight / 2f); 
			}
			
			if(ContentControlRight != null)
			{
				PosRightX = Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualWidth  * viewPortPointRight.x - (float)ContentControlRight.ActualWidth  / 2f); 
				PosRightY = Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualHeight * (1.0f - viewPortPointRight.y) - (float)ContentControlRight.ActualHeight / 2f); 
			}
		}
		
		private Vector3 UpdatePosition(Vector3 viewportPoint, ContentControl contentControl)
		{
			return new Vector3(Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualWidth * viewportPoint.x - (float)ContentControl.ActualWidth / 2f), 
				               Mathf.FloorToInt((float)((Noesis.FrameworkElement)Parent).ActualHeight * (1.0f - viewportPoint.y))); 
		}
	}
}
