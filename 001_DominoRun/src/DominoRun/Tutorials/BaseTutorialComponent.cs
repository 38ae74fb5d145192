/*
 * Base for tutorial actions and conditions. It holds a properties object supplied by the subclass,
 * together with the game field and the game view model. Init parses a parameter string into those
 * properties and then calls OnPostInit, so subclasses read parsed values through GetProperties
 * once Init has run.
 */
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public abstract class BaseTutorialComponent
    {
        #region  Construction and Destruction

        protected BaseTutorialComponent(IProperties properties, GameField gameField, IGameViewModel gameViewModel)
        {
            this.Properties = properties;
            this.GameField = gameField;
            this.GameViewModel = gameViewModel;
        }

        #endregion

        #region Member Access

        public IProperties Properties
        {
            get;
            protected set;
        }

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

        #region Public Methods

        public void Init(string parameters)
        {
            // Parsing must come first so that OnPostInit overrides already see the parsed values.
            this.OnInitParameters(parameters);
            this.OnPostInit();
        }

        public T GetProperties<T>()
            where T : class, IProperties
        {
            // Uses as, so asking for a type the properties object is not yields null instead of
            // throwing.
            return this.Properties as T;
        }
        #endregion

        #region Protected - Template Methods

        protected virtual void OnInitParameters(string parameters)
        {
            this.Properties.Parse(parameters);
        }

        protected virtual void OnPostInit()
        {
        }

        #endregion
    }
}
