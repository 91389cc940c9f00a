/*
 * Serialized settings for the clear-data feature. They hold an availability flag, a development
 * endpoint and a production endpoint (each with a url and an API key), and a JSON template.
 * EndpointJson holds the fields of a request body.
 */
using System;
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.Settings.ClearData
{
    [Serializable]
    public class ClearDataConfig : AbstractConfig
    {
        private const string ENDPOINT = "/opengdpr-request";
        /// <summary>
        /// Public constants for callers that build the request: a request-type value and a header
        /// name.
        /// </summary>
        public const string ERASURE = "erasure";
        public const string X_API_KEY = "x-api-key";

        [SerializeField] private bool isAvailable;

        [SerializeField]
        private EndPointConfig devEndPointConfig;
        
        [SerializeField]
        private EndPointConfig prodEndPointConfig;
        
        [SerializeField]
        private string jsonTemplate;
        
        public bool IsAvailable => isAvailable;

        private string Url
        {
            get
            {
                // Debug.isDebugBuild is also true in the editor, so editor runs use the
                // development url and key.
                if (Debug.isDebugBuild)
                {
                    return devEndPointConfig.url;
                }
            
                return prodEndPointConfig.url;
            }
        }
        /// <summary>
        /// The base url of the chosen endpoint followed by the ENDPOINT path.
        /// </summary>
        public string EndpointUrl => Url + ENDPOINT;

        public string XApiKey
        {
            get
            {
                if (Debug.isDebugBuild)
                {
                    return devEndPointConfig.xApiKey;
                }
            
                return prodEndPointConfig.xApiKey;
            }
        }

        public string JsonTemplate => jsonTemplate;
    }
    
    [Serializable]
    public class EndpointJson
    {
        public string subject_request_type;
        public DateTime submitted_time;
        public string hbi_user_id;
        public string hbi_project;
        public string callback_url;
        public string hbi_bundle_name;
    }
}
