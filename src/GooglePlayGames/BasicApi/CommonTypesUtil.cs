#if UNITY_ANDROID

namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    /// <summary>
    /// Common types for the <c>GooglePlayGames.BasicApi</c> namespace.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Returns whether or not the ResponseStatus is a success.
        /// </summary>
        /// <returns><c>true</c>, if status is a success, <c>false</c> otherwise.</returns>
        /// <param name="status">Status.</param>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return (int)status > 0;
        }
    }
}

#endif
