/*
 * Holds the definition of one process-data message and converts it to and from XML. XMLSerialize
 * writes the text, trigger, substitutions and users as elements and attributes, and XMLDeserialize
 * rebuilds an object from such an element. Only the fields that are written survive the round
 * trip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace LORNEVEX.Shared.Air.Objects
{
    /// <summary>
    /// One data element placeholder of a process-data message: {n} in the text, with its format.
    /// </summary>
    public class Substitution
    {
        /// <summary>
        /// Name of the data element whose value fills the placeholder.
        /// </summary>
        public string DEName { get; set; }

        public string Format { get; set; }
    }

    /// <summary>
    /// A process-data message: its text is sent to its users when its trigger data element changes.
    /// </summary>
    public class ProcessDataConfig
    {
        public ProcessDataConfig(string text, string trigger, List<Substitution> substitutions, List<AirUser> users)
        {
            Text = text;
            Trigger = trigger;
            Substitutions = substitutions;
            Users = users;
        }

        public string Text { get; set; }

        public string Trigger { get; set; }

        public List<Substitution> Substitutions { get; set; }

        public List<AirUser> Users { get; set; }

        public XElement XMLSerialize()
        {
            // Null attributes are written as empty strings, so a null DEName or Format comes back
            // as an empty string, not as null.
            return new XElement("ProcessDataConfig",
                new XElement("Text", Text),
                new XElement("Trigger", Trigger),
                new XElement("Substitutions", Substitutions.Select(s =>
                    new XElement("Substitution", new XAttribute("DEName", s.DEName ?? ""), new XAttribute("Format", s.Format ?? "")))),
                new XElement("Users", Users.Select(u =>
                    new XElement("User", new XAttribute("Key", u.Key ?? ""), new XAttribute("Value", u.Value ?? ""), new XAttribute("Email", u.Email ?? "")))));
        }

        /// <summary>
        /// The Substitutions and Users elements must exist, because Elements is called on them
        /// directly; a missing Text or Trigger element yields null instead. Users come back with
        /// only Key, Value and Email, so their Activated, Licensed and IsDomainUser read false.
        /// </summary>
        public static ProcessDataConfig XMLDeserialize(XElement element)
        {
            return new ProcessDataConfig(
                (string)element.Element("Text"),
                (string)element.Element("Trigger"),
                element.Element("Substitutions").Elements("Substitution")
                    .Select(s => new Substitution { DEName = (string)s.Attribute("DEName"), Format = (string)s.Attribute("Format") }).ToList(),
                element.Element("Users").Elements("User")
                    .Select(u => new AirUser((string)u.Attribute("Key"), (string)u.Attribute("Value"), (string)u.Attribute("Email"))).ToList());
        }
    }
}
