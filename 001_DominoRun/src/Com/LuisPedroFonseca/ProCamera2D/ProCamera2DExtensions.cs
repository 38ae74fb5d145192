using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public static class ProCamera2DExtensions
    {
        /// <summary>
        /// Stop the camera from following it's targets
        /// </summary>
        public static void DisableFollow(this ProCamera2D proCamera2D)
        {
            proCamera2D.FollowHorizontal = false;
            proCamera2D.FollowVertical = false;
        }

        /// <summary>
        /// Start the camera from following it's targets
        /// </summary>
        public static void EnableFollow(this ProCamera2D proCamera2D)
        {
            proCamera2D.FollowHorizontal = true;
            proCamera2D.FollowVertical = true;
        }       
    }
}
