/*
 * The cursor JsonParser reads its text with. It points at the next unread character: Peek and
 * GetCurrent look at it, GetNext returns it and moves on, SkipCurrent moves on. Past the end the
 * looking methods give '\0'.
 */
using System.Text;

namespace Taldaza.Json
{
    public class StringReader
    {
        private readonly string _text;
        private int _position;

        public StringReader(string text)
        {
            _text = text;
        }

        public bool IsNextCharEos
        {
            get
            {
                return _position >= _text.Length;
            }
        }

        public char PeekNextChar()
        {
            return IsNextCharEos ? '\0' : _text[_position];
        }

        public char GetCurrentChar()
        {
            return PeekNextChar();
        }

        public char GetNextChar()
        {
            char c = PeekNextChar();
            _position++;
            return c;
        }

        public void SkipCurrentChar()
        {
            _position++;
        }

        public void SkipWhitespaces()
        {
            while (!IsNextCharEos && char.IsWhiteSpace(_text[_position]))
            {
                _position++;
            }
        }

        /// <summary>
        /// Reads the characters a number is written with: digits, signs, '.', 'e' and 'E'.
        /// </summary>
        public string GetNextNumber()
        {
            return GetNext("0123456789+-.eE");
        }

        public string GetNextWord()
        {
            var word = new StringBuilder();

            while (!IsNextCharEos && char.IsLetter(_text[_position]))
            {
                word.Append(GetNextChar());
            }

            return word.ToString();
        }

        private string GetNext(string characters)
        {
            int start = _position;

            while (!IsNextCharEos && characters.IndexOf(_text[_position]) >= 0)
            {
                _position++;
            }

            return _text.Substring(start, _position - start);
        }
    }
}
