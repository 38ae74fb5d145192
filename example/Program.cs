/*
 * Plays the engine's part for DominoRun, as Unity would from the game's scene: it creates the
 * GUI host (NoesisGUIPanel with the root XAML, GuiBehaviour with the root view model) and the
 * GameManager, then runs the frame loop at a fixed 1/60 s. The player's input comes from standard
 * input, one action a line; after each one the frames run until nothing is pending, and "show"
 * prints what the screen shows. Logs go to standard error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using DominoRun.Game;
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Parallax;
using UnityEngine;

namespace DominoRun.Example
{
	public static class Program
	{
		private const int MaxFramesPerAction = 3600;

		// The game's views use the ICommand that its own library declares, not the framework's.
		private static readonly Type CommandType = typeof(GameManager).Assembly.GetType("System.Windows.Input.ICommand");

		private static readonly FrameSynchronizationContext _context = new FrameSynchronizationContext();
		private static readonly List<DisplayUserControl> _shownDialogs = new List<DisplayUserControl>();
		private static IGuiDisplayService _displayService;
		private static IGuiNavigationService _navigationService;
		private static int _idleCoroutines;

		public static int Main()
		{
			SynchronizationContext.SetSynchronizationContext(_context);

			// What the scene holds: the GUI host first, so that the game manager finds it when it
			// starts up, then the game manager.
			var gui = new UnityEngine.GameObject("Gui");
			gui.AddComponent<NoesisGUIPanel>()._xamlFile = "Assets/[Gui]/Root.xaml";
			gui.AddComponent<GuiBehaviour>().RootViewModelObject = new UnityEngine.Object { name = "RootViewModel" };
			// The parallax background follows the camera; its reference is set before it wakes.
			var parallax = new UnityEngine.GameObject("ParallaxManager");
			parallax.SetActive(false);
			parallax.AddComponent<ParallaxManager>().Ref = Camera.main.gameObject;
			parallax.SetActive(true);
			new UnityEngine.GameObject("GameManager").AddComponent<GameManager>();

			_displayService = Singleton<ServiceManager>.Instance.Resolve<IGuiDisplayService>();
			_navigationService = Singleton<ServiceManager>.Instance.Resolve<IGuiNavigationService>();
			_displayService.DisplayEntryAdded += (sender, e) => e.DisplayEntry.IsDisplayedChanged += Dialog_IsDisplayedChanged;

			// Behaviours that wait for work for ever (dispatchers) keep a coroutine each.
			RunFrames(60);
			_idleCoroutines = EngineHost.CoroutineCount;

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#"))
				{
					continue;
				}

				Console.WriteLine("> " + line.Trim());
				if (words[0] == "quit")
				{
					break;
				}

				try
				{
					Run(words);
				}
				catch (Exception ex)
				{
					var reason = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
					Console.WriteLine("error: " + reason.Message);
					Console.Error.WriteLine(ex);
				}

				if (EngineHost.QuitRequested)
				{
					Console.WriteLine("The game has quit.");
					break;
				}
			}
			return 0;
		}

		private static void Run(string[] words)
		{
			switch (words[0])
			{
				case "show":
					Show();
					return;
				case "click":
					Click(words[1], words.Length > 3 ? words[2] : null, words.Length > 3 ? int.Parse(words[3]) : -1);
					break;
				case "set":
					Set(words[1], string.Join(" ", words.Skip(2)));
					break;
				case "key":
					EngineHost.HoldKeys(words.Skip(1).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray());
					RunFrame();
					break;
				case "tap":
					Raise(GestureAt(words, 1), EasyTouch.GestureEvent.TouchStart, EasyTouch.GestureEvent.TouchUp);
					break;
				case "swipe":
					var swipe = GestureAt(words, 1);
					swipe.swipe = (EasyTouch.SwipeDirection)Enum.Parse(typeof(EasyTouch.SwipeDirection), words[3], true);
					Raise(swipe, EasyTouch.GestureEvent.SwipeStart, EasyTouch.GestureEvent.Swipe, EasyTouch.GestureEvent.SwipeEnd);
					break;
				case "drag":
					var drag = GestureAt(words, 1);
					Raise(drag, EasyTouch.GestureEvent.DragStart);
					var target = GestureAt(words, 3);
					drag.position = target.position;
					Raise(drag, EasyTouch.GestureEvent.Drag, EasyTouch.GestureEvent.DragEnd, EasyTouch.GestureEvent.TouchUp);
					break;
				case "contact":
					// A touch: the bodies meet and part again (a block held by a delayer bounces off it).
					var touching = Required(GestureAt(words, 1));
					var touched = Required(GestureAt(words, 3));
					EngineHost.ReportContact(touching, touched);
					EngineHost.ReportContactEnd(touching, touched);
					break;
				case "frames":
					RunFrames(int.Parse(words[1]));
					return;
				default:
					throw new InvalidOperationException("unknown action " + words[0]);
			}
			RunUntilIdle();
		}

		#region Frames

		private static void RunFrame()
		{
			_context.RunPosted();
			EngineHost.RunFrame();
		}

		private static void RunFrames(int count)
		{
			for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
			{
				RunFrame();
			}
		}

		/// <summary>
		/// Runs frames while a page transition, a waiting coroutine or a web call is pending.
		/// </summary>
		private static void RunUntilIdle()
		{
			bool wasIdle = false;
			for (int i = 0; i < MaxFramesPerAction && !EngineHost.QuitRequested; i++)
			{
				RunFrame();
				// Idle after two frames in a row: the second may run work queued by the first (dispatchers).
				bool isIdle = !_navigationService.IsInTransition && EngineHost.CoroutineCount <= _idleCoroutines && _context.IsIdle;
				if (isIdle && wasIdle)
				{
					return;
				}
				wasIdle = isIdle;
				// A web call is answered in real time: while one is open, frames keep the engine's pace.
				if (!_context.IsIdle)
				{
					Thread.Sleep(16);
				}
			}
		}

		#endregion

		#region Screen

		private static void Dialog_IsDisplayedChanged(object sender, IsDisplayedChangedEventArgs e)
		{
			var dialog = (DisplayUserControl)sender;
			_shownDialogs.Remove(dialog);
			if (e.IsDisplayed)
			{
				_shownDialogs.Add(dialog);
			}
		}

		/// <summary>
		/// The modal dialog on top, else the page.
		/// </summary>
		private static object Top
		{
			get { return _displayService.IsModalDisplayEntryVisible ? (object)_displayService.ModalDisplayEntry : _navigationService.Current; }
		}

		/// <summary>
		/// Where an action looks for a property: the modal dialog, the other open dialogs from the
		/// top down, then the page.
		/// </summary>
		private static IEnumerable<object> Targets
		{
			get
			{
				if (_displayService.IsModalDisplayEntryVisible)
				{
					yield return _displayService.ModalDisplayEntry;
				}
				for (int i = _shownDialogs.Count - 1; i >= 0; i--)
				{
					yield return _shownDialogs[i];
				}
				if (_navigationService.Current != null)
				{
					yield return _navigationService.Current;
				}
			}
		}

		private static void Show()
		{
			Console.WriteLine("page: " + (_navigationService.Current != null ? _navigationService.Current.Key : "(none)"));
			Console.WriteLine("dialogs: " + (_shownDialogs.Count > 0 ? string.Join(", ", _shownDialogs.Select(d => d.Key)) : "(none)"));

			var top = Top;
			if (top == null)
			{
				return;
			}

			var page = top as INavigationEntry;
			Console.WriteLine((page != null ? page.Key : ((DisplayUserControl)top).Key) + ":");
			foreach (var property in GetOwnProperties(top))
			{
				object value = property.GetValue(top, null);
				if (value != null && CommandType.IsInstanceOfType(value))
				{
					Console.WriteLine("  " + property.Name + " (command)");
				}
				else if (value is IEnumerable && !(value is string))
				{
					ShowList(property.Name, (IEnumerable)value);
				}
				else if (value != null && IsOwnType(value.GetType()) && !IsSimple(value.GetType()))
				{
					Console.WriteLine("  " + property.Name + ": " + Describe(value));
				}
				else
				{
					Console.WriteLine("  " + property.Name + " = " + Format(value));
				}
			}

			// The lists that controls inside the view hold (the statistics and achievements lists).
			foreach (var control in Descendants((Visual)top).OfType<UserControl>().Where(c => !(c is GuiUserControl)))
			{
				foreach (var property in control.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
					.Where(p => p.DeclaringType.Namespace != "Noesis" && p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType)))
				{
					ShowList(control.Name + "." + property.Name, (IEnumerable)property.GetValue(control, null));
				}
			}
		}

		private static void ShowList(string name, IEnumerable list)
		{
			var items = list.Cast<object>().ToList();
			Console.WriteLine("  " + name + ": " + items.Count + " items");
			for (int i = 0; i < items.Count; i++)
			{
				Console.WriteLine("    [" + i + "] " + Describe(items[i]));
			}
		}

		private static IEnumerable<Visual> Descendants(Visual visual)
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
			{
				var child = VisualTreeHelper.GetChild(visual, i);
				yield return child;
				foreach (var descendant in Descendants(child))
				{
					yield return descendant;
				}
			}
		}

		/// <summary>
		/// The public properties the game's own classes declare, not those of the GUI framework.
		/// </summary>
		private static IEnumerable<PropertyInfo> GetOwnProperties(object target)
		{
			return target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => p.GetIndexParameters().Length == 0 && IsOwnType(p.DeclaringType))
				.OrderBy(p => p.Name);
		}

		private static bool IsOwnType(Type type)
		{
			return type.Namespace != null && type.Namespace.StartsWith("DominoRun");
		}

		private static string Describe(object item)
		{
			if (item == null || IsSimple(item.GetType()))
			{
				return Format(item);
			}
			return string.Join(", ", item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType))
				.Select(p => p.Name + "=" + Format(p.GetValue(item, null))));
		}

		private static bool IsSimple(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
		}

		private static string Format(object value)
		{
			return value == null ? "(null)" : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		#endregion

		#region Actions

		private static void Click(string commandName, string listName, int index)
		{
			foreach (var target in Targets)
			{
				object command = Follow(target, commandName.Split('.'));
				if (command == null || !CommandType.IsInstanceOfType(command))
				{
					continue;
				}

				object argument = listName != null ? ((IEnumerable)Follow(target, new[] { listName })).Cast<object>().ElementAt(index) : null;

				if (!(bool)CommandType.GetMethod("CanExecute").Invoke(command, new[] { argument }))
				{
					throw new InvalidOperationException(commandName + " cannot run now");
				}
				CommandType.GetMethod("Execute").Invoke(command, new[] { argument });
				return;
			}
			throw new InvalidOperationException("no command " + commandName + " on the screen");
		}

		private static void Set(string propertyName, string text)
		{
			foreach (var view in Targets)
			{
				var names = propertyName.Split('.');
				object target = Follow(view, names.Take(names.Length - 1));
				var property = target != null ? target.GetType().GetProperty(names.Last(), BindingFlags.Instance | BindingFlags.Public) : null;
				if (property == null || !property.CanWrite)
				{
					continue;
				}

				// "LIST INDEX" chooses an item of the list property LIST (a selection box).
				var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				var parts = text.Split(' ');
				var list = parts.Length == 2 ? target.GetType().GetProperty(parts[0], BindingFlags.Instance | BindingFlags.Public) : null;
				object value = list != null && typeof(IEnumerable).IsAssignableFrom(list.PropertyType) ? ((IEnumerable)list.GetValue(target, null)).Cast<object>().ElementAt(int.Parse(parts[1]))
					: type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
				property.SetValue(target, value, null);
				return;
			}
			throw new InvalidOperationException("no property " + propertyName + " on the screen");
		}

		/// <summary>
		/// What a dotted name (HelpOverlayManager.ShowHelpCommand) reaches from the target; null if nothing.
		/// </summary>
		private static object Follow(object target, IEnumerable<string> names)
		{
			foreach (var name in names)
			{
				var property = target != null ? target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public) : null;
				target = property != null ? property.GetValue(target, null) : null;
			}
			return target;
		}

		#endregion

		#region Touches

		/// <summary>
		/// A touch at the centre of the game field tile given by the two numbers at words[index]:
		/// its screen position through the camera, and the object with a collider standing on the
		/// tile that a pick at that point finds (the one in front, then the one nearest the centre).
		/// </summary>
		private static Gesture GestureAt(string[] words, int index)
		{
			int x = int.Parse(words[index]), y = int.Parse(words[index + 1]);
			var tileSize = Singleton<GameConfig>.Instance.TileSize;
			var centre = new Vector3((x + 0.5f) * tileSize.Width, (y + 0.5f) * tileSize.Height, 0f);
			var screen = Camera.main.WorldToScreenPoint(centre);

			var picked = UnityEngine.Object.FindObjectsOfType<Collider>()
				.Where(c => c.enabled && c.gameObject.activeInHierarchy)
				.Select(c => c.gameObject)
				.Where(g => Mathf.FloorToInt(g.transform.position.x / tileSize.Width) == x && Mathf.FloorToInt(g.transform.position.y / tileSize.Height) == y)
				.OrderBy(g => g.transform.position.z)
				.ThenBy(g => Math.Abs(g.transform.position.y - centre.y))
				.ThenBy(g => Vector3.Distance(g.transform.position, Camera.main.transform.position))
				.FirstOrDefault();

			return new Gesture { position = new Vector2(screen.x, screen.y), pickedObject = picked };
		}

		private static UnityEngine.GameObject Required(Gesture gesture)
		{
			if (gesture.pickedObject == null)
			{
				throw new InvalidOperationException("nothing stands there");
			}
			return gesture.pickedObject;
		}

		private static void Raise(Gesture gesture, params EasyTouch.GestureEvent[] gestureEvents)
		{
			foreach (var gestureEvent in gestureEvents)
			{
				EasyTouch.Raise(gestureEvent, gesture);
				RunFrame();
			}
		}

		#endregion
	}

	/// <summary>
	/// The main thread's synchronization context: work posted from other threads (web service
	/// answers) runs at the start of the next frame, as in the engine.
	/// </summary>
	internal sealed class FrameSynchronizationContext : SynchronizationContext
	{
		private readonly Queue<Action> _posted = new Queue<Action>();
		private int _operations;

		public bool IsIdle
		{
			get { lock (_posted) return _posted.Count == 0 && _operations == 0; }
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			lock (_posted) _posted.Enqueue(() => d(state));
		}

		public override void OperationStarted()
		{
			Interlocked.Increment(ref _operations);
		}

		public override void OperationCompleted()
		{
			Interlocked.Decrement(ref _operations);
		}

		public void RunPosted()
		{
			while (true)
			{
				Action action;
				lock (_posted)
				{
					if (_posted.Count == 0) return;
					action = _posted.Dequeue();
				}
				try
				{
					action();
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogException(ex);
				}
			}
		}
	}
}
