/*
 * Key=value settings for a remote pusher: a direction, a group number and an initial state.
 * ToPropertiesString writes them, and ParseElement reads them back one pair at a time.
 */
using System;
using Taldaza;
using UnityEngine;

namespace DominoRun.Data.Embedded
{
    public class RemotePusherProperties : BaseProperties
    {
        #region Constructors
        
        public RemotePusherProperties()
        {
        }
        
        public RemotePusherProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public Direction Direction { get; set; }

        public int GroupID { get; set; }

        public RemotePusherState InitialState { get; set; }
        
        #endregion Properties
        
        /// <summary>
        /// Enums are written as their integer values. For example, Direction 2, GroupID 5 and
        /// InitialState 1 give "Direction=2;GroupID=5;InitialState=1", with no trailing separator.
        /// </summary>
        public override string ToPropertiesString()
        {
            var result = string.Empty;

            result += "Direction=" + (int)Direction;
            result += ";GroupID=" + GroupID.ToString();
            result += ";InitialState=" + (int)InitialState;

            return result;
        }

        protected override void ParseElement(string key, string value)
        {
            // Keys are compared case-sensitively. An unrecognised key is ignored and leaves every
            // property unchanged.
            if ("Direction" == key)
            {
                Direction = (Direction)Taldaza.Converter.ToInteger(value);
            }
            else if ("GroupID" == key)
            {
                GroupID = Taldaza.Converter.ToInteger(value);
            }
            else if ("InitialState" == key)
            {
                InitialState = (RemotePusherState)Taldaza.Converter.ToInteger(value);
            }
        }
    }
}
