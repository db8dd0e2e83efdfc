/*
 * Sends Firestore document writes and FCM push messages for the partial connection class. Three
 * methods send a caller-built JSON payload to a Firestore document endpoint and turn the HTTP
 * result into a MethodReturnInfo, carrying the error message from the response body on failure.
 * SendNotificationToTopic builds Android, iOS and muted-iOS FCM messages for topics made from the
 * project and user IDs, applies a size limit per message type, sends them in order and reports the
 * first failure.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Logging;

namespace LORNEVEX.Shared.Air
{
    public partial class AirConnection
    {
        /// <summary>
        /// Function that creates the user document in the Firestore.
        /// Returns the output of the request.
        /// </summary>
        public async Task<MethodReturnInfo> UpdateUserInfo(StringContent payload, string uid)
        {
            // The initial true is overwritten in both branches below, so it never reaches the
            // caller.
            var info = new MethodReturnInfo(true);
            
            // POST to the Users collection with documentId creates a document whose ID is uid; if
            // Firestore refuses the request, the else branch handles it.
            var result = await DoFirestoreRequest("POST", "https://firestore.googleapis.com/v1/projects/your-firebase-project-id/databases/(default)/documents/Users?documentId=" + uid, payload, System.Net.HttpStatusCode.OK);
            var respContent = await GetResponseContentAsync(result);

            if (result.IsSuccessStatusCode)
            {
                info.Success = true;
                
                string name = respContent.name.ToString(); // Convert to string
                // Firestore returns the full resource path in name, so the text after the last
                // slash is the document ID, e.g. '.../documents/Users/abc123' gives 'abc123'; with
                // no slash LastIndexOf gives -1 and the whole string is kept.
                name = name.Substring(name.LastIndexOf('/') + 1, name.Length - (name.LastIndexOf('/') + 1)); // Take the last characters

                info.ReturnObject = name;
            }
            else
            {
                info.Success = false;
                // The message from the Firestore error body is passed back through
                // ReturnInformation.
                info.ReturnInformation = respContent.error.message;
            }

            return info;
        }

        /// <summary>
        /// Function that updates the project version.
        /// Returns the output of the request.
        /// </summary>
        public async Task<MethodReturnInfo> UpdateProjectVersion(StringContent payload, string pid)
        {
            var info = new MethodReturnInfo(true);

            // updateMask.fieldPaths limits the PATCH to ProjectVersion, so other fields of the
            // project document stay as they are even if the payload omits them.
            var result = await DoFirestoreRequest("PATCH", "https://firestore.googleapis.com/v1/projects/your-firebase-project-id/databases/(default)/documents/Projects/" + pid + "?updateMask.fieldPaths=ProjectVersion", payload, System.Net.HttpStatusCode.OK);
            var respContent = await GetResponseContentAsync(result);

            if (result.IsSuccessStatusCode)
            {
                info.Success = true;
            }
            else
            {
                info.Success = false;
                info.ReturnInformation = respContent.error.message;
            }

            return info;
        }

        /// <summary>
        /// Function that updates the project PerfAnywUrl and PromptBrowser fields.
        /// Returns the output of the Firestore request.
        /// </summary>
        public async Task<MethodReturnInfo> UpdateProjectPerfAnywUrl(StringContent payload, string pid)
        {
            var info = new MethodReturnInfo(true);

            // Repeating updateMask.fieldPaths names both fields; only these two are written, and a
            // listed field missing from the payload is removed from the document.
            var result = await DoFirestoreRequest("PATCH", "https://firestore.googleapis.com/v1/projects/your-firebase-project-id/databases/(default)/documents/Projects/" + pid + "?updateMask.fieldPaths=PerfAnywUrl&updateMask.fieldPaths=PromptBrowser", payload, System.Net.HttpStatusCode.OK);
            var respContent = await GetResponseContentAsync(result);

            if (result.IsSuccessStatusCode)
            {
                info.Success = true;
            }
            else
            {
                info.Success = false;
                info.ReturnInformation = respContent.error.message;
            }

            return info;
        }

        /// <summary>
        /// The user ID.
        /// </summary>
        public string UID
        {
            get { return _uid; }
        }

        /// <summary>
        /// Sends a message to a Firebase topic
        /// </summary>
        public async Task<string> SendNotificationToTopic(string pid, string projectName, string notificationBody, string uid, string msgType, JObject data, bool invite = false)
        {
            var iosTopic = "";
            var iosMuteTopic = "";
            var androidTopic = "";

            // Invite messages go to per-user topics only and leave iosMuteTopic empty; the mute
            // message is then skipped.
            if (invite)
            {
                iosTopic = "i_" + uid;
                androidTopic = "a_" + uid;
            }
            else
            {
                // Topics join project, platform letter, a fixed 1 and user, e.g. pid P1 and uid U9
                // give P1_i_1_U9, P1_i_1_m_U9 and P1_a_1_U9.
                iosTopic = pid + "_i_" + 1 + "_" + uid;
                iosMuteTopic = pid + "_i_" + 1 + "_m_" + uid;
                androidTopic = pid + "_a_" + 1 + "_" + uid;
            }
            // Data is sent as a JSON string because FCM data values must be strings; the APNs
            // alert carries the visible text with badge 1 and the default sound.
            var iosPayload = new
            {
                message = new
                {
                    topic = iosTopic,
                    notification = new { body = notificationBody },
                    data = new
                    {
                        PID = pid,
                        Body = notificationBody,
                        Data = data.ToString()
                    },
                    apns = new
                    {
                        headers = new { apns_priority = "10" },
                        payload = new
                        {
                            aps = new
                            {
                                alert = new { body = notificationBody },
                                badge = 1,
                                sound = "default",
                                mutable_content = true
                            }
                        }
                    }
                }
            };

            // Same as the iOS payload but with no sound entry, so devices on the mute topic get
            // the alert without a sound.
            var iosPayloadMute = new
            {
                message = new
                {
                    topic = iosMuteTopic,
                    notification = new { body = notificationBody },
                    data = new
                    {
                        PID = pid,
                        Body = notificationBody,
                        Data = data.ToString()
                    },
                    apns = new
                    {
                        headers = new { apns_priority = "10" },
                        payload = new
                        {
                            aps = new
                            {
                                alert = new { body = notificationBody },
                                badge = 1,
                                mutable_content = true
                            }
                        }
                    }
                }
            };

            // Android gets a data-only message at high priority with no notification block, so the
            // app receives PID, Body and Data itself.
            var androidPayload = new
            {
                message = new
                {
                    topic = androidTopic,
                    android = new { priority = "high" },
                    data = new
                    {
                        PID = pid,
                        Body = notificationBody,
                        Data = data.ToString()
                    }
                }
            };

            // Logged before the size check, so oversized messages also appear here before the
            // error entry below.
            EventLog.GetInstance().WriteEntry("Sending Air " + msgType + " message: " + notificationBody + "\n" + data.ToString(), System.Diagnostics.EventLogEntryType.Information, 5802);

            // The limit is 1200 characters unless the type is AlarmMessageType, which raises it to
            // 3000; unknown types keep 1200.
            int maxLength = 1200;

            switch (msgType)
            {
                case "AlarmMessageType":
                    maxLength = 3000;
                    break;
                case "TextMessageType":
                    maxLength = 1200;
                    break;
                case "ProcessDataMessageType":
                    maxLength = 1200;
                    break;
                case "SettingsMessageType":
                    maxLength = 1200;
                    break;
                default:
                    break;
            }

            // Only send if the payload is shorter than the maximum length for the message type.
            if (androidPayload.message.data.ToString().Length < maxLength)
            {
                // Send Android Message
                var response = await DoFcmRequest("POST", "https://fcm.googleapis.com/v1/projects/your-firebase-project-id/messages:send", ConvertToContent(androidPayload, "application/json"), System.Net.HttpStatusCode.OK);
                // Keeps the Android response only if it failed, so a later success cannot hide it.
                var failed = response.IsSuccessStatusCode ? null : response;

                // Send iOS Push Message
                response = await DoFcmRequest("POST", "https://fcm.googleapis.com/v1/projects/your-firebase-project-id/messages:send", ConvertToContent(iosPayload, "application/json"), System.Net.HttpStatusCode.OK);
                // An earlier Android failure wins; otherwise the iOS response is recorded only if
                // it failed.
                failed = failed ?? (response.IsSuccessStatusCode ? null : response);

                // Send the mute iOS Message
                if (!invite)
                {
                    // The mute response is not added to failed, but when nothing failed earlier it
                    // is the last response and decides the result.
                    response = await DoFcmRequest("POST", "https://fcm.googleapis.com/v1/projects/your-firebase-project-id/messages:send", ConvertToContent(iosPayloadMute, "application/json"), System.Net.HttpStatusCode.OK);
                }

                // The first request that failed decides the result, else the last one sent. An
                // empty string means success; otherwise the raw response body is returned.
                response = failed ?? response;
                if (response.IsSuccessStatusCode)
                {
                    return "";
                }
                else
                {
                    // The raw body of the deciding response becomes the error text returned to the
                    // caller.
                    return await response.Content.ReadAsStringAsync();
                }
            }
            else
            {                
                // The measured length is of the anonymous object's ToString form, '{ PID = ...,
                // Body = ..., Data = ... }', so pid and body count too; a length equal to the
                // limit is also rejected and no message is sent.
                EventLog.GetInstance().WriteEntry("Adroit Air message payload exceeded the " + maxLength + " character limit. The message was: " + androidPayload.message.data.ToString(), System.Diagnostics.EventLogEntryType.Error, 5800);
                return "Error. The payload was too long, the message will not be sent";
            }
            
        }
    }
}
