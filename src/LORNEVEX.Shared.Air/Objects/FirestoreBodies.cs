/*
 * Typed request bodies for Firestore documents. fObject supplies the outer fields object, and the
 * other types fill it either with named properties or with anonymous objects whose property names
 * become the document's field names. FireBaseErrorResponse and Error nest to match the cloud's
 * error body.
 */
namespace LORNEVEX.Shared.Air.Objects
{
    // Firestore document bodies: { "fields": { name: { "stringValue": v }, ... } }.

    public class fObject<T>
    {
        public fObject(T fields)
        {
            this.fields = fields;
        }

        public T fields { get; set; }
    }

    /// <summary>
    /// A project member, Projects/{pid}/Users/{uid}.
    /// </summary>
    public class fFullAndEmail
    {
        public fFullAndEmail(ObjectValue<string> fullName, ObjectValue<string> email)
        {
            this.fullName = fullName;
            this.email = email;
        }

        public ObjectValue<string> fullName { get; set; }

        public ObjectValue<string> email { get; set; }
    }

    /// <summary>
    /// A user's project, Users/{uid}/Projects/{pid}.
    /// </summary>
    public class fProjName
    {
        public fProjName(ObjectValue<string> projectName)
        {
            ProjectName = projectName;
        }

        /// <summary>
        /// Capitalised, so the document field is ProjectName, unlike the lower-case names of
        /// fFullAndEmail.
        /// </summary>
        public ObjectValue<string> ProjectName { get; set; }
    }

    /// <summary>
    /// Writes PerfAnywUrl as a string value and PromptBrowser as a Firestore booleanValue, so the
    /// flag is stored as a boolean rather than as text.
    /// </summary>
    public class UpdatePerfAnywConfigData : fObject<object>
    {
        public UpdatePerfAnywConfigData(string url, bool prompt)
            : base(new { PerfAnywUrl = new ObjectValue<string>(url), PromptBrowser = new { booleanValue = prompt } }) { }
    }

    public class UpdateProjectVersionData : fObject<object>
    {
        public UpdateProjectVersionData(string version)
            : base(new { ProjectVersion = new ObjectValue<string>(version) }) { }
    }

    /// <summary>
    /// The error body of the cloud's services: { "error": { "message": m } }.
    /// </summary>
    public class FireBaseErrorResponse<T>
    {
        public FireBaseErrorResponse(T error)
        {
            this.error = error;
        }

        public T error { get; set; }
    }

    /// <summary>
    /// Used as the type argument of FireBaseErrorResponse to give error.message.
    /// </summary>
    public class Error<T>
    {
        public Error(T message)
        {
            this.message = message;
        }

        public T message { get; set; }
    }
}
