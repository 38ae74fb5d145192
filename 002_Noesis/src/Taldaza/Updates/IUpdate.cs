/*
 * Declares an update that is identified by a VersionInfo and carried out through Apply.
 */
using System;

namespace Taldaza.Updates
{
    public interface IUpdate
    {
        VersionInfo Version { get; }

        void Apply();
    }
}
