/*
 * Base for factories of tutorial components keyed by a type value; it holds the game field and
 * view model for its subclasses.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public abstract class BaseTutorialComponentFactory<TComponent, TType> : BaseFactory<TComponent, TType> where TComponent : BaseTutorialComponent
    {
        #region Construction and Destruction

        protected BaseTutorialComponentFactory(GameField gameField, IGameViewModel gameViewModel)
        {
            #region Safety Checks

            // Fails fast with ArgumentNullException here, since the BaseTutorialComponent
            // constructor accepts null without checking.
            if (gameField == null)
            {
                throw new ArgumentNullException("gameField");
            }

            if (gameViewModel == null)
            {
                throw new ArgumentNullException("gameViewModel");
            }

            #endregion

            this.GameField = gameField;
            this.GameViewModel = gameViewModel;
        }

        #endregion

        #region Member Access

        protected GameField GameField
        {
            get;
            private set;
        }

        protected IGameViewModel GameViewModel
        {
            get;
            private set;
        }

        #endregion
    }
}
