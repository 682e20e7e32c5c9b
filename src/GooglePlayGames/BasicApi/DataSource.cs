/*
 * Chooses whether reads may use the cache or must go to the network.
 */
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
