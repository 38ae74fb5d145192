/*
 * A named user group with an integer Type.
 */
using System;

namespace DominoRun.Data.Server
{
    public class UserGroup : BaseEntity
    {
        public UserGroup()
        {
        }
        
        public string Name { get; set; }
        public int Type { get; set; }
    }
}
