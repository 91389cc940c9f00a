/*
 * Sends a data-erasure request. It fills the configured JSON template with the erasure type, the
 * current UTC time and the device identifier. It then posts that JSON to the configured endpoint
 * with the API key header and logs the response code. The command stays retained while the
 * coroutine runs and is released afterwards.
 */
using System;
using System.Collections;
using CalsaLio.Config;
using CalsaLio.Strange;
using CalsaLio.Utils;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace CalsaLio.Settings.ClearData
{
    public class SendErasureRequestCommand : HCommand
    {
        #region Fields

        [Inject]
        private IConfigService configService;

        #endregion


        #region Execution

        public override void Execute()
        {
            // Keeps StrangeIoC from finishing the command while the request is still running.
            Retain();

            CoroutineManager.StartCoroutine(SendErasureRequest(configService.GetConfig<ClearDataConfig>()));
        }

        private IEnumerator SendErasureRequest(ClearDataConfig config)
        {
            EndpointJson json = JsonConvert.DeserializeObject<EndpointJson>(config.JsonTemplate);
            json.subject_request_type = ClearDataConfig.ERASURE;
            json.submitted_time = DateTime.UtcNow;
            json.hbi_user_id = SystemInfo.deviceUniqueIdentifier;

            // Disposing the request when the using block ends frees its native resources.
            using (UnityWebRequest request = UnityWebRequest.Post(config.EndpointUrl, JsonConvert.SerializeObject(json), "application/json"))
            {
                request.SetRequestHeader(ClearDataConfig.X_API_KEY, config.XApiKey);

                yield return request.SendWebRequest();

                Debug.Log("[ClearData] Erasure request answered " + request.responseCode);
            }

            // Release comes after the using block, so the request is disposed first.
            Release();
        }

        #endregion
    }
}
