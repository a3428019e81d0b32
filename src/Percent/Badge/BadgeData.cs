/*
 * Carries a game id together with its icon URL and store URL strings.
 */
using UnityEngine;

namespace Percent.Badge
{
    public struct BadgeData
    {
        internal int gameId;
        internal string iconUrl;
        internal string storeUrl;
    }
}
