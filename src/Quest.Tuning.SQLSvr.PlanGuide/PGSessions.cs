/*
 * Holds a list of plan-guide sessions and converts it to and from XML with one Groups root element
 * and one Group element per session. XML input is parsed into PGSession objects and merged through
 * AddOrUpdateSession, so a session that equals one already held updates that entry instead of
 * adding a second. Lookup, merge and removal all rely on PGSession equality, which
 * GetPGSessionById tests with a probe that carries only a GroupID. ToXML writes each session's own
 * XML back inside a new Groups element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public class PGSessions
    {
        /// <summary>
        /// Created empty by the parameterless constructor, which every other constructor chains to,
        /// so it is non-null before any XML is merged.
        /// </summary>
        private List<PGSession> FPGSessionList;

        public PGSessions()
        {
            FPGSessionList = new List<PGSession>();
        }

        public PGSessions(string aXml)
            : this()
        {
            FillDataFromXML(aXml);
        }

        public PGSessions(PGSession aSession)
            : this()
        {
            FPGSessionList.Add(aSession);
        }

        /// <summary>
        /// The strings are merged in list order, so a later Group equal to an earlier one updates
        /// that entry rather than being added again.
        /// </summary>
        public PGSessions(List<String> aXmlList)
            : this()
        {
            foreach (String tmpXml in aXmlList)
            {
                FillDataFromXML(tmpXml);
            }
        }

        public List<PGSession> PGSessionList
        {
            get { return FPGSessionList; }
        }

        public string ToXML(TMgrPlanGuideUItoControllerAction aCommand)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter xmlW = XmlWriter.Create(sb, TXMLOperator.InterWriteSettings))
            {
                xmlW.WriteStartDocument();

                xmlW.WriteStartElement("Groups");
                foreach (PGSession tmpSession in FPGSessionList)
                {
                    // WriteRaw copies the session's XML unescaped, so the Groups element is
                    // well-formed only if each fragment is itself well-formed XML.
                    xmlW.WriteRaw(tmpSession.ToXml(aCommand));
                }
                xmlW.WriteEndElement();
                xmlW.WriteEndDocument();
                // Closing flushes the writer into the StringBuilder; sb is read only after this so
                // the output is complete.
                xmlW.Close();
            }

            return sb.ToString();
        }

        public void FillDataFromXML(string aXml)
        {
            using (StringReader sr = new StringReader(aXml))
            {
                using (XmlReader xmlReader = XmlReader.Create(sr))
                {
                    // If no Groups node is found, nothing is read and the list is left unchanged.
                    if (TXMLOperator.gotoNode(xmlReader, "Groups"))
                    {
                        // The do/while looks at the node the reader is already on before its first
                        // Read.
                        do
                        {
                            xmlReader.MoveToContent();
                            if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name.Equals("Group"))
                            {
                                // The Group subtree becomes a string because both the message-type
                                // check and the PGSession constructor take XML text.
                                string subTreeString = TXMLOperator.readNodeTreeString(xmlReader);
                                // A Group whose text is an error-type message is skipped rather
                                // than turned into a session.
                                if (TXMLOperator.getMessageType(subTreeString) != TMessageType.Error)
                                {
                                    AddOrUpdateSession(new PGSession(subTreeString));
                                }
                            }
                        } while (xmlReader.Read());
                    }
                }
            }
        }

        public PGSession GetPGSessionById(string aSessionId)
        {
            // The probe has only GroupID set, so the lookup finds an entry only if PGSession
            // equality matches on that ID; the result is null when nothing matches.
            PGSession tmpPGSession = new PGSession();
            tmpPGSession.GroupID = aSessionId;
            int index = PGSessionList.IndexOf(tmpPGSession);
            if (index < 0)
            {
                return null;
            }
            return PGSessionList[index];
        }

        public void AddOrUpdateSession(PGSession aSession)
        {
            // Re-creates the list if it is null, so the new session becomes its first entry.
            if (FPGSessionList == null)
            {
                FPGSessionList = new List<PGSession>();
                PGSessionList.Add(aSession);
            }
            else
            {
                if (PGSessionList.Contains(aSession))
                {
                    int index = PGSessionList.IndexOf(aSession);
                    // The stored instance is updated in place, so references to it held elsewhere
                    // see the new values.
                    PGSessionList[index].UpdateSessionAllInfo(aSession);
                }
                else
                {
                    PGSessionList.Add(aSession);
                }
            }
        }

        /// <summary>
        /// Same merge as the single-argument overload, but passes aIsNeedTransform on to
        /// UpdateSessionAllInfo when an equal entry already exists.
        /// </summary>
        public void AddOrUpdateSession(PGSession aSession, bool aIsNeedTransform)
        {
            if (FPGSessionList == null)
            {
                FPGSessionList = new List<PGSession>();
                PGSessionList.Add(aSession);
            }
            else
            {
                if (PGSessionList.Contains(aSession))
                {
                    int index = PGSessionList.IndexOf(aSession);
                    PGSessionList[index].UpdateSessionAllInfo(aSession, aIsNeedTransform);
                }
                else
                {
                    PGSessionList.Add(aSession);
                }
            }
        }

        public void RemovePGSession(PGSession aSession)
        {
            // Removes only the first entry equal to aSession; if none matches, the list is
            // unchanged.
            PGSessionList.Remove(aSession);
        }

    }
}
