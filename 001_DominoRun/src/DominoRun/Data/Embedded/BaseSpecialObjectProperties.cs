/*
 * Abstract key=value property parser. Parse splits the text into pairs and passes each one to the
 * subclass's ParseElement; producing the text form through ToPropertiesString is left to
 * subclasses.
 */
using System;

namespace DominoRun.Data.Embedded
{
    public abstract class BaseSpecialObjectProperties
    {
        #region Constructors
        
        protected BaseSpecialObjectProperties()
        {
        }
        
        protected BaseSpecialObjectProperties(string text)
        {
            // This runs before the derived constructor body, so any value a derived constructor
            // assigns replaces the parsed one.
            Parse(text);
        }
        
        #endregion Constructors
        
        public abstract string ToPropertiesString();

        protected abstract void ParseElement(string key, string value);

        public virtual void Parse(string text)
        {
            var elements = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var element in elements)
            {
                // Example: "A=1;;B=;C=2=3" passes only A and 1 to ParseElement. Empty segments are
                // dropped, "B=" splits into one part and "C=2=3" into three, so both are skipped.
                // Null text throws at the first Split.
                var pair = element.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length == 2)
                {
                    ParseElement(pair[0], pair[1]);
                }
            }
        }
    }
}
