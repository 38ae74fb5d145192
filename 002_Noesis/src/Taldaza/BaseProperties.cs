/*
 * Base of the objects kept as "Key=Value;Key=Value" text. By default every public property with a
 * setter and without [PropertiesIgnore] is read and written through AutoStringPropertiesConverter;
 * a subclass may override ParseElement and ToPropertiesString to do it by hand.
 */
namespace Taldaza
{
    public abstract class BaseProperties : IProperties
    {
        private static readonly AutoStringPropertiesConverter _converter = new AutoStringPropertiesConverter();

        protected BaseProperties()
        {
        }

        protected BaseProperties(string text)
        {
            Parse(text);
        }

        public void Parse(string text)
        {
            foreach (var pair in _converter.Parse(this, text))
            {
                ParseElement(pair.Key, pair.Value);
            }
        }

        public virtual string ToPropertiesString()
        {
            return _converter.ToPropertiesString(this);
        }

        protected virtual void ParseElement(string key, string value)
        {
            _converter.SetValue(this, key, value);
        }
    }
}
