/*
 * Serializable pair of an endpoint URL and its API key string.
 */
using System;

namespace CalsaLio.Config
{
    [Serializable]
    public class EndPointConfig
    {
        public string url;
        public string xApiKey;
    }
}
