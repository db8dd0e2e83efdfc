using Helpers = LORNEVEX.Shared.Helpers;
using System.Threading.Tasks;

using Newtonsoft.Json;
using System.Net.Http;
using System.Collections;

namespace LORNEVEX.Shared.Air
{
    public partial class AirConnection
    {
        /// <summary>
        /// Gets the project info for the connected user using the firestore rest api.
        /// </summary>
        public async Task<Helpers.MethodReturnInfo> GetProjectInfo()
        {
            // Success stays false and ReturnObject stays unset unless every required field below
            // is read, since any throw lands in the outer catch.
            var __info = new Helpers.MethodReturnInfo();

            // Builds a structured query that selects documents in the Projects collection whose
            // OwnerID field equals the connected user's uid.
            var payload = new FQueryWrap<FFieldWrap<FCompositeField<FFilterField<FSVString<string>, string, FFSVString<string>>>, FFromField<string>>>(
                new FFieldWrap<FCompositeField<FFilterField<FSVString<string>, string, FFSVString<string>>>, FFromField<string>>(
                    new FCompositeField<FFilterField<FSVString<string>, string, FFSVString<string>>>(
                        new FFilterField<FSVString<string>, string, FFSVString<string>>(
                            new FSVString<string>("OwnerID"),
                            "EQUAL",
                            new FFSVString<string>(_uid)
                        )
                    ),
                    new FFromField<string>("Projects")
                )
            );
            try
            {
                var resp = await DoFirestoreRequest("POST", "https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/:runQuery", ConvertToContent(payload, "application/json"), System.Net.HttpStatusCode.OK);

                if (resp.IsSuccessStatusCode)
                {
                    var bytes = await resp.Content.ReadAsStringAsync();
                    var r = JsonConvert.DeserializeObject<object[]>(bytes);
                    // An empty result array throws here, and the outer catch reports it as a
                    // failure message.
                    dynamic o = r[0]; //only looking for first result

                    var __result = new Hashtable();

                    var pid = (string)o.document.name.ToString();
                    // The document name is a full resource path, so only the text after the last
                    // slash is kept, e.g. ".../documents/Projects/abc" gives "abc".
                    __result["ProjectId"] = pid.Substring(pid.LastIndexOf('/') + 1, pid.Length - (pid.LastIndexOf('/') + 1));
                    // ProjectName has no fallback, so a document without it fails the whole call.
                    dynamic pn = o.document.fields.ProjectName.stringValue;
                    __result["ProjectName"] = pn.ToString();
                    dynamic pv;
                    // A missing field throws when read through dynamic, so each optional field
                    // falls back to a default instead.
                    try
                    {
                        pv = o.document.fields.ProjectVersion.stringValue;
                    }
                    catch
                    {
                        pv = "0";
                    }
                    __result["ProjectVersion"] = pv.ToString();
                    dynamic pau;
                    try
                    {
                        pau = o.document.fields.PerfAnywUrl.stringValue;
                    }
                    catch
                    {
                        pau = "";
                    }
                    __result["PerfAnywUrl"] = pau.ToString();
                    dynamic pb;
                    // PromptBrowser defaults to true when the field is absent.
                    try
                    {
                        pb = o.document.fields.PromptBrowser.booleanValue;
                    }
                    catch
                    {
                        pb = true;
                    }
                    __result["PromptBrowser"] = (bool)pb;

                    __info.Success = true;
                    __info.ReturnObject = __result;
                }
                else
                {
                    __info.Success = false;
                    __info.ReturnInformation = GetResponseContent(resp);
                }
            }
            catch (System.Exception e)
            {
                __info.Success = false;
                __info.ReturnInformation = e.Message;
            }

            return __info;
        }
    }
}
