/*
 * Looks up the first Firestore document in the Projects collection whose OwnerID equals the
 * connection's _uid, and returns selected fields as a Hashtable inside a MethodReturnInfo. The
 * query body is built from nested generic wrapper types, serialized to JSON and posted to the
 * runQuery endpoint through DoFirestoreRequest. Optional fields fall back to defaults when they
 * are absent, and any exception is turned into a failed result.
 */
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
            var info = new Helpers.MethodReturnInfo();

            // The nesting mirrors a structured query: an EQUAL filter comparing the OwnerID field
            // with _uid, wrapped as a composite filter, together with a from clause naming the
            // Projects collection.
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

                // On a non-success status, the response content becomes ReturnInformation instead
                // of the project data.
                if (resp.IsSuccessStatusCode)
                {
                    var bytes = await resp.Content.ReadAsStringAsync();
                    // runQuery answers with a JSON array, and only its first element is read; an
                    // empty array makes results[0] throw, which the outer catch reports as a
                    // failure.
                    var results = JsonConvert.DeserializeObject<object[]>(bytes);
                    dynamic result = results[0]; //only looking for first result

                    var projectInfo = new Hashtable();

                    var pid = (string)result.document.name.ToString();
                    // Keeps the text after the last slash of the document path, so
                    // ".../documents/Projects/abc123" yields "abc123".
                    projectInfo["ProjectId"] = pid.Substring(pid.LastIndexOf('/') + 1, pid.Length - (pid.LastIndexOf('/') + 1));
                    dynamic pn = result.document.fields.ProjectName.stringValue;
                    projectInfo["ProjectName"] = pn.ToString();
                    // If the field or its value wrapper is missing from the dynamic JSON, the
                    // access throws and the catch substitutes "0".
                    dynamic pv;
                    try
                    {
                        pv = result.document.fields.ProjectVersion.stringValue;
                    }
                    catch
                    {
                        pv = "0";
                    }
                    projectInfo["ProjectVersion"] = pv.ToString();
                    // Same pattern: a missing URL becomes an empty string.
                    dynamic pau;
                    try
                    {
                        pau = result.document.fields.PerfAnywUrl.stringValue;
                    }
                    catch
                    {
                        pau = "";
                    }
                    projectInfo["PerfAnywUrl"] = pau.ToString();
                    // A missing PromptBrowser flag defaults to true; the cast below converts the
                    // JSON boolean value to bool.
                    dynamic pb;
                    try
                    {
                        pb = result.document.fields.PromptBrowser.booleanValue;
                    }
                    catch
                    {
                        pb = true;
                    }
                    projectInfo["PromptBrowser"] = (bool)pb;

                    info.Success = true;
                    info.ReturnObject = projectInfo;
                }
                else
                {
                    info.Success = false;
                    info.ReturnInformation = GetResponseContent(resp);
                }
            }
            catch (System.Exception e)
            {
                info.Success = false;
                info.ReturnInformation = e.Message;
            }

            return info;
        }
    }
}
