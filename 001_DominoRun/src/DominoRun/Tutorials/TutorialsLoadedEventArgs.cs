/*
 * Event data carrying the list of Tutorial objects that the tutorial manager has just loaded for a
 * level.
 */
using System;
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;

namespace DominoRun.Tutorials
{
	public class TutorialsLoadedEventArgs : EventArgs
	{


		public IList<Tutorial> Tutorials
		{
			get;
			private set;
		}


		public TutorialsLoadedEventArgs(IList<Tutorial> tutorials)
		{
			Tutorials = tutorials;
		}
	}
}
