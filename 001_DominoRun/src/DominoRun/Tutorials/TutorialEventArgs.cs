/*
 * Event data carrying the TutorialData of a tutorial that the tutorial manager reports as
 * completed or cancelled.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza;
using Taldaza.Unity.Gui.Noesis;

namespace DominoRun.Tutorials
{
	public class TutorialEventArgs : EventArgs
	{


		public TutorialData Tutorial
		{
			get;
			private set;
		}


		public TutorialEventArgs(TutorialData tutorial)
		{
			Tutorial = tutorial;
		}
	}
}
