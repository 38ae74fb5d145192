/*
 * Turns JSON text into a tree of JsonObject, JsonArray and JsonValue nodes by recursive descent
 * over one shared reader. Parse(string) installs a fresh reader. GetNextToken then skips
 * whitespace and classifies the next character without consuming it, and Parse(TokenType) hands
 * off to the object, array, string or number routine. Each routine consumes its own characters and
 * recurses for nested values. A JSON null becomes a C# null node rather than a value node, and
 * only the first value in the text is read. Malformed input raises InvalidFormatException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Taldaza.Json
{
    public class JsonParser
    {
        /// <summary>
        /// Shared cursor for every private method; each public Parse call replaces it, so one
        /// parser instance serves one parse at a time.
        /// </summary>
        private StringReader _stringReader;

        public JsonParser()
        {
            
        }

        public JsonNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentException("String must not be null or empty.", "text");
            }
            
            // A fresh reader means no position from an earlier call, including a failed one,
            // carries into this parse.
            _stringReader = new StringReader(text);

            return Parse();
        }

        private JsonNode Parse()
        {
            // Reads a fresh token for the top-level value, while ParseObject and ParseArray
            // already hold their token and call Parse(token) directly.
            TokenType token = GetNextToken();
                
            return Parse(token);
        }

        private JsonNode Parse(TokenType token)
        {
            // Tokens that cannot start a value (closing brackets, comma, colon, None) fall through
            // to the null return below, the same result as a JSON null.
            switch (token)
            {
                case TokenType.CurlyOpen:
                    return ParseObject();

                case TokenType.SquareOpen:
                    return ParseArray();

                case TokenType.String:
                    return new JsonValue(ParseString());

                case TokenType.Number:
                    return ParseNumber();

                case TokenType.False:
                    return new JsonValue(false);

                case TokenType.True:
                    return new JsonValue(true);

                // JSON null is represented by a C# null node, which JsonWriter prints back as
                // null.
                case TokenType.Null:
                    return null;
            }

            return null;
        }

        private JsonObject ParseObject()
        {
            var jsonObject = new JsonObject();

            // Consumes the '{' that GetNextToken only peeked at.
            _stringReader.GetNextChar();

            while (true)
            {
                // Each pass peeks one token; commas are consumed and skipped, so the loop moves on
                // to the next key or to the closing brace.
                TokenType token = GetNextToken();

                switch (token)
                {
                    case TokenType.None:
                        throw new InvalidFormatException("Did not find a valid token.");

                    case TokenType.CurlyClose:

                        _stringReader.SkipCurrentChar();

                        return jsonObject;

                    case TokenType.Comma:

                        _stringReader.SkipCurrentChar();

                        continue;

                    case TokenType.String:

                        // ParseString consumes the opening quote itself and returns the unescaped
                        // key text.
                        string key = ParseString();
                        if (key == null)
                        {
                            throw new InvalidFormatException("Parsing object: Key must not be null.");
                        }

                        // Whitespace between the key and the colon is allowed because GetNextToken
                        // skips it first.
                        token = GetNextToken();
                        if (token != TokenType.Colon)
                        {
                            throw new InvalidFormatException("Parsing object: Expected colon but found '" + _stringReader.GetCurrentChar() + "'");
                        }

                        // Consumes the colon before the member value is read; a token that cannot
                        // start a value, such as '}' or ',', means the value is missing.
                        _stringReader.SkipCurrentChar();

                        token = GetNextToken();
                        if (token == TokenType.None || token == TokenType.CurlyClose || token == TokenType.SquareClose || token == TokenType.Comma || token == TokenType.Colon)
                        {
                            throw new InvalidFormatException("Parsing object: Expected a value for '" + key + "'");
                        }

                        jsonObject[key] = Parse(token);

                        break;

                    default:
                        throw new InvalidFormatException("Unexpected token: " + token);
                }
            }
        }

        private JsonArray ParseArray()
        {
            var jsonArray = new JsonArray();
            // Consumes the '[' that GetNextToken peeked.
            _stringReader.SkipCurrentChar();

            while (true)
            {
                TokenType token = GetNextToken();

                switch (token)
                {
                    case TokenType.None:
                        throw new InvalidFormatException("Did not find a valid token.");

                    case TokenType.SquareClose:

                        _stringReader.SkipCurrentChar();
                        return jsonArray;

                    case TokenType.Comma:

                        _stringReader.SkipCurrentChar();

                        continue;

                    // Only tokens that can begin a value are accepted as elements; the token is
                    // passed on so it is not peeked again.
                    case TokenType.CurlyOpen:
                    case TokenType.SquareOpen:
                    case TokenType.String:
                    case TokenType.Number:
                    case TokenType.False:
                    case TokenType.True:
                    case TokenType.Null:

                        JsonNode node = Parse(token);

                        // A JSON null element is stored as a null entry, so later elements keep
                        // their index positions.
                        jsonArray.Add(node);

                        break;

                    default:
                        throw new InvalidFormatException("Unexpected token: " + token);
                }
            }
        }

        private string ParseString()
        {
            // Skips the opening quote that GetNextToken peeked.
            _stringReader.SkipCurrentChar();
            var s = new StringBuilder();

            while (true)
            {
                if (_stringReader.IsNextCharEos)
                {
                    break;
                }

                // The loop ends only on an unescaped quote (return) or on end of input (falls
                // through to the throw below).
                char c = _stringReader.GetNextChar();

                if (c == '"')
                {
                    return s.ToString();
                }
                
                if (c == '\\')
                {
                    char c2 = _stringReader.GetNextChar();

                    if (c2 == '"' || c2 == '\\' || c2 == '/')
                    {
                        s.Append(c2);
                    }
                    else if (c2 == 'b')
                    {
                        s.Append('\b');
                    }
                    else if (c2 == 'f')
                    {
                        s.Append('\f');
                    }
                    else if (c2 == 'n')
                    {
                        s.Append('\n');
                    }
                    else if (c2 == 'r')
                    {
                        s.Append('\r');
                    }
                    else if (c2 == 't')
                    {
                        s.Append('\t');
                    }
                    else if (c2 == 'u')
                    {
                        string hex = string.Empty;
                        for (int i = 0; i < 4; i++)
                        {
                            if (_stringReader.IsNextCharEos)
                            {
                                throw new InvalidFormatException("End of string reached.");
                            }

                            hex += _stringReader.GetNextChar();
                        }

                        try
                        {
                            s.Append((char)Convert.ToInt32(hex, 16));
                        }
                        catch (Exception e)
                        {
                            throw new InvalidFormatException("Could not convert hex characters: " + hex, e);
                        }
                    }
                    else
                    {
                        throw new InvalidFormatException("Masked character not defined.");
                    }
                }
                else
                {
                    // Raw backspace, form feed, line feed, carriage return and tab (codes 8, 12,
                    // 10, 13, 9) must appear escaped inside a string, so an unescaped one is
                    // rejected.
                    if (c == 8 || c == 12 || c == 10 || c == 13 || c == 9)
                    {
                        throw new InvalidFormatException("Invalid character: " + c);
                    }
                    
                    s.Append(c);
                }
            }

            throw new InvalidFormatException("String was not closed.");
        }

        private JsonValue ParseNumber()
        {
            // Text containing e, E or '.' is treated as floating point, so 1.5e2 gives double 150.
            // Anything else must fit a long, so -42 gives long -42.
            string nextNumber = _stringReader.GetNextNumber();

            //dezimal oder exponential wert
            if (nextNumber.Contains('e') || nextNumber.Contains('E') || nextNumber.Contains('.'))
            {
                double d;
                if (double.TryParse(nextNumber, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return new JsonValue(d);
                }

                // Float-looking text that fails double parsing is kept as a string value instead
                // of raising an error.
                return new JsonValue(nextNumber);
            }

            long result;
            // Integers too large for a long, such as 99999999999999999999, fail here and reach the
            // throw rather than falling back to double.
            if (long.TryParse(nextNumber, out result))
            {
                return new JsonValue(result);
            }

            throw new InvalidFormatException("Invalid number: " + nextNumber);
        }

        private TokenType GetNextToken()
        {
            // Whitespace is skipped before every token, so it may appear between any two tokens.
            _stringReader.SkipWhitespaces();

            if (_stringReader.IsNextCharEos)
            {
                return TokenType.None;
            }

            // Peeks without consuming; the chosen parse routine consumes the character.
            TokenType tokenType = GetToken(_stringReader.PeekNextChar());

            if (tokenType == TokenType.None)
            {
                // Letters map to no punctuation token, so the word reader decides whether this is
                // true, false or null.
                tokenType = GetSpecialValueToken();
            }

            return tokenType;
        }

        private TokenType GetToken(char c)
        {
            switch (c)
            {
                case '{':
                    return TokenType.CurlyOpen;
                case '}':
                    return TokenType.CurlyClose;
                case '[':
                    return TokenType.SquareOpen;
                case ']':
                    return TokenType.SquareClose;
                case ',':
                    return TokenType.Comma;
                case ':':
                    return TokenType.Colon;
                case '"':
                    return TokenType.String;
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                case '0':
                case '-':
                    return TokenType.Number;
            }

            return TokenType.None;
        }

        private TokenType GetSpecialValueToken()
        {
            // The word is read out of the reader, so for true, false and null the literal is
            // already consumed when Parse builds its value. Any other word yields None, which
            // callers treat as an error or as a null node.
            string word = _stringReader.GetNextWord();

            switch (word)
            {
                case "false":
                    return TokenType.False;
                case "true":
                    return TokenType.True;
                case "null":
                    return TokenType.Null;
            }

            return TokenType.None;
        }
    }
}
