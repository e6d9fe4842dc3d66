using System;
using System.IO;
using System.Xml;

namespace Quest.Tuning.SQLSvr.Common
{
    public static class TSqlsvrCommon
    {
        private const string C_Error = "Error";

        /// <summary>The engine's error as an exception when the message is an &lt;Error&gt;; null for any other message.</summary>
        public static Exception IsErrorMessage(string aXml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(aXml)))
            {
                reader.MoveToContent();
                return reader.Name == C_Error ? new Exception(reader.ReadElementContentAsString()) : null;
            }
        }
    }
}
