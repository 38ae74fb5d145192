/*
 * Places a screen marker over a game object. Init stores the object and the canvas, then builds
 * the content control from the template named by TemplateName. Each Update moves that control
 * above the object's projected position. Every control made through CreateContentControl is kept
 * in ContentControlList. Init must come before Update, since Parent and ContentControl are set
 * only there.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.GameObjects;
using Noesis;
using Taldaza;
using UnityEngine;

namespace DominoRun.Gui.Game
{
	/// <summary>
	/// An on-screen marker that follows a block or platform on the game field; HighlightManager puts its content
	/// controls on the game view's canvas.
	/// </summary>
	public abstract class BaseHighlight
	{
		private readonly List<ContentControl> _contentControls = new List<ContentControl>();
		/// <summary>
		/// Only the one-argument CreateContentControl assigns this transform; PosX and PosY read
		/// and write it.
		/// </summary>
		private TranslateTransform _translateTransform;

		protected BaseHighlight(HighlightManager highlightManager, GameObjectBehaviour attachedGameObject, Canvas parentCanvas)
		{
			// AttachedGameObject and Parent are not set here; Init assigns them.
			HighlightManager = highlightManager;
		}

		public abstract HighlightType HighlightType { get; }

		public GameObjectBehaviour AttachedGameObject { get; private set; }

		public IEnumerable<ContentControl> ContentControlList
		{
			get { return _contentControls; }
		}

		public float PosX
		{
			get { return _translateTransform.X; }
			set { _translateTransform.X = value; }
		}

		public float PosY
		{
			get { return _translateTransform.Y; }
			set { _translateTransform.Y = value; }
		}

		protected HighlightManager HighlightManager { get; private set; }

		protected Canvas Parent { get; private set; }

		protected ContentControl ContentControl { get; set; }

		/// <summary>
		/// Gets the name of the control template of the marker, a resource of the game view.
		/// </summary>
		protected virtual string TemplateName
		{
			get { return null; }
		}

		public void Init(GameObjectBehaviour attachedGameObject, Canvas parent)
		{
			AttachedGameObject = attachedGameObject;
			Parent = parent;

			OnInit();
		}

		public void Update(float deltaTime)
		{
			OnUpdate(deltaTime);
		}

		protected virtual void OnInit()
		{
			ContentControl = CreateContentControl(FindControlTemplate(TemplateName));
		}

		/// <summary>
		/// Keeps the marker above the attached object.
		/// </summary>
		protected virtual void OnUpdate(float deltaTime)
		{
			if (AttachedGameObject == null)
			{
				return;
			}

			Vector3 position = AttachedGameObject.transform.position;
			// The projected point lies half a block height above the object's position; viewport
			// coordinates run from 0 to 1 with y pointing up.
			Vector3 viewportPoint = Camera.main.WorldToViewportPoint(new Vector3(position.x, position.y + Singleton<GameConfig>.Instance.BlockDimensions.y * 0.5f, position.z));

			// Example: a canvas 800 wide, viewport x 0.5 and a control 100 wide give PosX 350,
			// centring the control. A canvas 600 high, viewport y 0.25 and a control 40 high give
			// PosY 600 × 0.75 − 40 = 410, so the control's bottom edge sits on the point and y is
			// flipped for the screen.
			PosX = Mathf.FloorToInt(Parent.ActualWidth * viewportPoint.x - ContentControl.ActualWidth / 2f);
			PosY = Mathf.FloorToInt(Parent.ActualHeight * (1.0f - viewportPoint.y) - ContentControl.ActualHeight);
		}

		protected ControlTemplate FindControlTemplate(string templateName)
		{
			return HighlightManager.FindControlTemplate(templateName);
		}

		protected ContentControl CreateContentControl(ControlTemplate controlTemplate)
		{
			return CreateContentControl(controlTemplate, _translateTransform = new TranslateTransform());
		}

		protected ContentControl CreateContentControl(ControlTemplate controlTemplate, TranslateTransform translateTransform)
		{
			ContentControl contentControl = new ContentControl();
			contentControl.Template = controlTemplate;
			contentControl.RenderTransform = translateTransform;

			_contentControls.Add(contentControl);

			return contentControl;
		}
	}
}
