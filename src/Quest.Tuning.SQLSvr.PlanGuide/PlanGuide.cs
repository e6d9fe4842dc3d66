/*
 * Holds one SQL Server plan guide as a bindable object and converts it to and from the XML
 * exchanged with a controller. PlanGuide keeps each field in a private backing field, and most
 * setters raise PropertyChanged only when the value actually changes, using the tag-name constants
 * as the property names. FillDataFromXml, which the string constructor also runs, reads a
 * PlanGuide element into those fields. ToXml writes a request element whose content depends on the
 * requested action, and Merge folds a second, partly filled instance into this one.
 * PlanGuideMessage is a smaller bindable row held in MessageList, and XMLNodeConst collects the
 * element and attribute names that both directions share.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Text;

using Quest.Tuning.Common;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
  /// <summary>
  /// Equality is by Name alone, so two instances with different IDs but the same name are equal,
  /// and so are two instances whose names are both null.
  /// </summary>
  public class PlanGuide : INotifyPropertyChanged
  {
    //Tag name and node name for Plan Guide.
    public const String C_CreateDate = "CreateDate";
    /// <summary>
    /// Several of these strings double as XML element names in FillDataFromXml and ToXml, for
    /// example ScopeType, ScopeBatch, ScopeSchema, Hints and CreateDate. Others serve only as
    /// property-change names, because the XML for the same field uses an XMLNodeConst name such as
    /// ScopeObjName instead of C_ScopObjectName.
    /// </summary>
    public const String C_Hints = "Hints";
    public const String C_Enable = "IsEnable";
    public const String C_Messgae = "Message";
    public const String C_Status = "Status";
    public const String C_PlanGuideScript = "PlanGuideScript";
    public const String C_ModifyDate = "ModifyDate";
    public const String C_Parameters = "Parameters";
    public const String C_PlanGuideName = "Name";
    public const String C_PlanGuideID = "ID";
    public const String C_PlanGuideValid = "IsValid";
    public const String C_QueryText = "QueryText";
    public const String C_SQLDisp = "SQLDisp";
    public const String C_ScopeBatch = "ScopeBatch";
    public const String C_ScopObjectId = "ScopeObjectId";
    public const String C_ScopObjectName = "ScopeObjectName";
    public const String C_ScopObjectScript = "ScopeObjectScript";
    public const String C_ScopObjectType = "ScopeObjectType";
    public const String C_ScopeType = "ScopeType";
    public const String C_ScopeSchema = "ScopeSchema";
    public const String C_FormalQueryText = "FormalQueryText";
    public const String C_FormalScopeBatch = "FormalScopeBatch";
    public const String C_FormalHints = "FormalHints";
    public const String C_FormalParameters = "FormalParameters";

    /// <summary>
    /// These are the two texts of the Enabled attribute that ToXml writes for the enable and
    /// disable actions. FillDataFromXml reads the same attribute back through Convert.ToBoolean,
    /// which accepts both spellings.
    /// </summary>
    const String C_True = "True";
    const string C_False = "False";
    /// <summary>
    /// This is the longest text ToString shows for one field. Longer values are cut to 252
    /// characters and followed by "...", which gives exactly 255.
    /// </summary>
    const int C_Max_ListColWidth = 255;
    
	  public event PropertyChangedEventHandler PropertyChanged;
	  
	  /// <summary>
	  /// Nothing happens when no handler is attached. Listeners receive the constant's text, not
	  /// always the C# property name: Name raises "Name", and both Enable and IsEnable changes
	  /// arrive as "IsEnable".
	  /// </summary>
	  private void NotifyPropertyChanged(String name)
	  {
		  if (PropertyChanged != null)
		  { 
			  PropertyChanged(this, new PropertyChangedEventArgs(name));
		  }
	  }
    String FID;
    /// <summary>
    /// Only this setter raises "ID". Merge and FillDataFromXml write FID directly, so an ID set by
    /// either of them raises no event.
    /// </summary>
    public String ID
    {
      get { return FID; }
      set 
      {
        if (FID != value)
        {
          FID = value;
          NotifyPropertyChanged( C_PlanGuideID );
        }
      }
    }
    /// <summary>
    /// None marks an unknown state. The constructor sets it, and FillDataFromXml assigns the field
    /// straight from the IsValid attribute, so no event is raised. Merge does not copy this value.
    /// </summary>
    TPGEnabled FIsValid;
    public TPGEnabled IsValid
    {
      get { return FIsValid; }
      set
      {
        if (FIsValid != value)
        {
          FIsValid = value;
          NotifyPropertyChanged( C_PlanGuideValid );
        }
      }
    }
    TPlanGuideStatus FValidteStatus;
    /// <summary>
    /// This is a plain property with no change event. FillDataFromXml fills it from the ValidStatus
    /// attribute, and Merge does not copy it.
    /// </summary>
    public TPlanGuideStatus ValidteStatus
    {
      get { return FValidteStatus; }
      set { FValidteStatus = value; }
    }
    /// <summary>
    /// The field starts as an empty string rather than null, so Message reads as "" until it is
    /// set.
    /// </summary>
    String FMessage = "";
    /// <summary>
    /// Each instance starts with its own empty list. Replacing the list through the setter raises
    /// no change event, and Merge leaves the list alone.
    /// </summary>
    BindingList<PlanGuideMessage> FMessageList = new BindingList<PlanGuideMessage>();
    public BindingList<PlanGuideMessage> MessageList
    {
      get { return FMessageList; }
      set { FMessageList = value; }
    }
    String FErrorMessage;
    /// <summary>
    /// FillDataFromXml fills this from the ErrorMessage element. No event is raised, and Merge does
    /// not carry it over.
    /// </summary>
    public String ErrorMessage
    {
      get { return FErrorMessage; }
      set { FErrorMessage = value; }
    }
    TPlanGuideStatus FStatus;
    /// <summary>
    /// The setter notifies under "Status". FillDataFromXml, however, writes FStatus directly from
    /// the Status attribute, so parsing raises no event for it.
    /// </summary>
    public TPlanGuideStatus Status
    {
      get { return FStatus; }
      set 
      {
        if (FStatus != value)
        {
          FStatus = value;
          NotifyPropertyChanged( C_Status );
        }
      }
    }
   
    String FPlanGuideScript;
    /// <summary>
    /// FillDataFromXml fills this from the PlanGuideScript element. Merge and ToXml do not use it.
    /// </summary>
    public String PlanGuideScript
    {
      get { return FPlanGuideScript; }
      set
      {
        if (FPlanGuideScript != value)
        {
          FPlanGuideScript = value;
          NotifyPropertyChanged( C_PlanGuideScript );
        }
      }
    }
    public String Message
    {
      get { return FMessage; }
      set
      {
        if (FMessage != value)
        {
          FMessage = value;
          NotifyPropertyChanged( C_Messgae );
        }
      }
    }
    String FName;
    public String Name //PlanGuide name
    {
      get { return FName; }
      set
      {
        if (FName != value)
        {
          FName = value;
          NotifyPropertyChanged( C_PlanGuideName );
        }
      }
    }
    String FSQLDisp; //format plan guide text    
    /// <summary>
    /// FillDataFromXml fills this from the SQL_Disp element, not from an element named SQLDisp.
    /// </summary>
    public String SQLDisp
    {
      get { return FSQLDisp; }
      set
      {
        if (FSQLDisp != value)
        {
          FSQLDisp = value;
          NotifyPropertyChanged( C_SQLDisp );
        }
      }
    }

    String FQueryText; //the text of a SQL Statement or a batch
    /// <summary>
    /// ToXml sends this as the Statement element for the details action, and FillDataFromXml reads
    /// it back from Statement, not from QueryText.
    /// </summary>
    public String QueryText
    {
      get { return FQueryText; }
      set
      {
        if (FQueryText != value)
        {
          FQueryText = value;
          NotifyPropertyChanged( C_QueryText );
        }
      }
    }
    
    TScopeType FScopeType;
    /// <summary>
    /// Merge treats SQL as the unset scope and copies any other scope. ToXml requests the DDL
    /// script section only when the scope is OBJECT.
    /// </summary>
    public TScopeType ScopeType
    {
      get { return FScopeType; }
      set
      {
        if (FScopeType != value)
        {
          FScopeType = value;
          NotifyPropertyChanged( C_ScopeType );
        }
      }
    }
    String FScopeBatch;
    /// <summary>
    /// ToXml sends this only for scopes other than OBJECT, and only when it is non-null.
    /// </summary>
    public String ScopeBatch
    {
      get { return FScopeBatch; }
      set
      {
        if (FScopeBatch != value)
        {
          FScopeBatch = value;
          NotifyPropertyChanged( C_ScopeBatch );
        }
      }
    }
    String FScopeObjectId;
    /// <summary>
    /// FillDataFromXml fills this from the ScopeObjID element.
    /// </summary>
    public String ScopeObjectId
    {
      get { return FScopeObjectId; }
      set
      {
        if (FScopeObjectId != value)
        {
          FScopeObjectId = value;
          NotifyPropertyChanged( C_ScopObjectId );
        }
      }
    }
    String FScopeObjectName;
    public String ScopeObjectName
    {
      get { return FScopeObjectName; }
      set
      {
        if (FScopeObjectName != value)
        {
          FScopeObjectName = value;
          NotifyPropertyChanged( C_ScopObjectName );
        }
      }
    }
    String FScopeObjectScript;
    /// <summary>
    /// FillDataFromXml fills this from the DDLScript element.
    /// </summary>
    public String ScopeObjectScript
    {
      get { return FScopeObjectScript; }
      set
      {
        if (FScopeObjectScript != value)
        {
          FScopeObjectScript = value;
          NotifyPropertyChanged( C_ScopObjectScript );
        }
      }
    }
    String FScopeSchema;
    public String ScopeSchema
    {
      get { return FScopeSchema; }
      set
      {
        if (FScopeSchema != value)
        {
          FScopeSchema = value;
          NotifyPropertyChanged( C_ScopeSchema );
        }
      }
    }
    String FScopeObjectType;
    /// <summary>
    /// FillDataFromXml fills this from the ScopeObjType element.
    /// </summary>
    public String ScopeObjectType
    {
      get { return FScopeObjectType; }
      set
      {
        if (FScopeObjectType != value)
        {
          FScopeObjectType = value;
          NotifyPropertyChanged( C_ScopObjectType );
        }
      }
    }
    String FPlanXML;
    /// <summary>
    /// There is no setter. FillDataFromXml fills the field with the whole ActualPlan subtree as
    /// markup text, and Merge writes the field directly, so neither path raises a change event.
    /// </summary>
    public String PlanXML
    {
      get { return FPlanXML; }
    }
    String FParameters;
    public String Parameters
    {
      get { return FParameters; }
      set
      {
        if (FParameters != value)
        {
          FParameters = value;
          NotifyPropertyChanged( C_Parameters );
        }
      }
    }
    String FHints;
    public String Hints
    {
      get { return FHints; }
      set
      {
        if (FHints != value)
        {
          FHints = value;
          NotifyPropertyChanged( C_Hints );
        }
      }
    }

    TPGEnabled FEnable;
    /// <summary>
    /// Setting a new value mirrors it into IsEnable: True gives true, while False and None give
    /// false. The only event is the one IsEnable raises under "IsEnable", and assigning the current
    /// value again does nothing.
    /// </summary>
    public TPGEnabled Enable
    {
      get { return FEnable; }
      set
      {
        if (FEnable != value)
        {
          FEnable = value;
          if (FEnable == TPGEnabled.True)
          {
            IsEnable = true;
          }
          else
          {
            IsEnable = false;
          }
        }
      }
    }

    bool FIsEnalbe;
    /// <summary>
    /// Unlike the other setters, this one notifies on every assignment, even when the value is
    /// unchanged. It does not write back to Enable, so the two can disagree when IsEnable is set
    /// directly.
    /// </summary>
    public bool IsEnable
    {
      get { return FIsEnalbe; }
      set
      {
        FIsEnalbe = value;
        NotifyPropertyChanged( C_Enable );
      }
    }

    DateTime FCreateDate;
    /// <summary>
    /// Merge copies a date only when the source's date differs from
    /// PlanGuideCommon.DefaultDateTime, which it treats as unset.
    /// </summary>
    public DateTime CreateDate
    {
      get { return FCreateDate; }
      set 
      { 
        if (FCreateDate != value )
        { 
          FCreateDate = value;
          NotifyPropertyChanged( C_CreateDate );
        } 
      }
    }
    DateTime FModfiyDate;
    public DateTime ModifyDate
    {
      get { return FModfiyDate; }
      set 
      { 
        if (FModfiyDate != value)
        {
          FModfiyDate = value;
          NotifyPropertyChanged( C_ModifyDate );
        }
      }
    }
    String FFormalQueryText;
    /// <summary>
    /// Nothing else in this class reads or writes the four Formal properties. They change only
    /// through their own setters, and each raises its own event.
    /// </summary>
    public String FormalQueryText
    {
      get { return FFormalQueryText; }
      set
      {
        if (FFormalQueryText != value)
        {
          FFormalQueryText = value;
          NotifyPropertyChanged( C_FormalQueryText );
        }
      }
    }
    String FFormalScopeBatch;
    public String FormalScopeBatch
    {
      get { return FFormalScopeBatch; }
      set
      {
        if (FFormalScopeBatch != value)
        {
          FFormalScopeBatch = value;
          NotifyPropertyChanged( C_FormalScopeBatch );
        }
      }
    }
    String FFormalHints;
    public String FormalHints
    {
      get { return FFormalHints; }
      set
      {
        if (FFormalHints != value)
        {
          FFormalHints = value;
          NotifyPropertyChanged( C_FormalHints );
        }
      }
    }
    String FFormalParameters;
    public String FormalParameters
    {
      get { return FFormalParameters; }
      set
      {
        if (FFormalParameters != value)
        {
          FFormalParameters = value;
          NotifyPropertyChanged( C_FormalParameters );
        }
      }
    }
    #region Constructor
    /// <summary>
    /// Enable and IsValid start at None so that Merge can tell "never received" apart from a real
    /// True or False. The fields are set directly, so IsEnable stays false and no event fires.
    /// </summary>
    public PlanGuide()
    {
      FEnable = TPGEnabled.None;
      FIsValid = TPGEnabled.None;
    }
    /// <summary>
    /// The default constructor runs first, so attributes missing from the XML leave Enable and
    /// IsValid at None. Exceptions from parsing, such as a bad enum text, propagate out of this
    /// constructor.
    /// </summary>
    public PlanGuide( String aXml )
      : this()
    {
      FillDataFromXml( aXml );
    }

    /// <summary>
    /// The PlanGuide object is the same when their names are the same
    /// </summary>
    /// <param name="aObj"></param>
    /// <returns></returns>
    public override bool Equals( object aObj )
    {
      // Null or a non-PlanGuide object gives false. String == compares by value.
      bool result = false;
      if (aObj is PlanGuide)
      {
        PlanGuide vpg = (PlanGuide)aObj;
        if (this.Name == vpg.Name)
        {
          result = true;
        }
      }
      return result;
    }
    /// <summary>
    /// Merge plan guide information.  For 1) Plan Guide Management view and 
    /// 2) double-click on plan guide in SQL Explorer, we need to merge plan guide 
    /// information to get a complete one.
    /// </summary>
    /// <param name="aPG"></param>
    public void Merge( PlanGuide aPG )
    {
      // Each field is copied only when the source holds a value. For strings that means non-null;
      // for ScopeType, not SQL; for Enable, not None; for the dates, not the default date; and for
      // Message, non-empty. For example, a source whose only non-null string is Hints changes no
      // other string on this instance. ID goes to the field directly, so it raises no event.
      // IsValid, Status, ValidteStatus, PlanGuideScript, ErrorMessage, MessageList and the Formal
      // properties are never merged.
      if( aPG.ID != null )
        FID = aPG.ID;
      if( aPG.Name != null )
        this.Name = aPG.Name;
      if( aPG.SQLDisp != null )
        this.SQLDisp = aPG.SQLDisp;
      if( aPG.QueryText != null )
        this.QueryText = aPG.QueryText;
      // Because SQL counts as unset, a source scoped to SQL cannot replace a different scope
      // already held here.
      if( aPG.ScopeType != TScopeType.SQL )
        this.ScopeType = aPG.ScopeType; //overwrite previous setting
      if( aPG.ScopeBatch != null )
        this.ScopeBatch = aPG.ScopeBatch;
      if( aPG.ScopeObjectId != null )
        this.ScopeObjectId = aPG.ScopeObjectId; //keep the id
      if( aPG.ScopeObjectScript != null )
        this.ScopeObjectScript = aPG.ScopeObjectScript;
      if( aPG.ScopeObjectName != null )
        this.ScopeObjectName = aPG.ScopeObjectName;
      if( aPG.ScopeObjectType != null )
        this.ScopeObjectType = aPG.ScopeObjectType;
      if( aPG.ScopeSchema != null )
        this.ScopeSchema = aPG.ScopeSchema;

      if( aPG.Parameters != null )
        this.Parameters = aPG.Parameters;
      if( aPG.Hints != null )
        this.Hints = aPG.Hints;

      // True or False goes through the Enable setter, so IsEnable is updated too.
      if( aPG.Enable != TPGEnabled.None )
        this.Enable = aPG.Enable;

      if( aPG.CreateDate != PlanGuideCommon.DefaultDateTime ) //Default value
        this.CreateDate = aPG.CreateDate;
      if( aPG.ModifyDate != PlanGuideCommon.DefaultDateTime )
        this.ModifyDate = aPG.ModifyDate;
      // This writes the field directly because PlanXML has no setter.
      if( aPG.PlanXML != null )
        this.FPlanXML = aPG.PlanXML;
      // An empty source message does not wipe out an existing one.
      if (!string.IsNullOrEmpty(aPG.Message))
        this.Message = aPG.Message;
    }
    #endregion
    #region Plan Guide Xml format

    /// <summary>
    /// The plan guide object is designed to be represented XML from different places: SQL Server Plan Guide Management Console, Connection
    /// Profile, dump file.  It is also designed to be represented XML format to send/receive message to/from UI.  Here, we provide 
    /// the method to generate XML that is indended to be read by SQL Server Plan Guide Management Console. 
    /// </summary>
    /// <param name="aCommand"></param>
    /// <returns></returns>
    public String ToXml( TMgrPlanGuideUItoControllerAction aCommand )
    {
      // The request is built in memory as one PlanGuide element. Every attribute (ID, Section or
      // Enabled) is written before any child node, because XmlWriter cannot add attributes once
      // element content has started.
      StringBuilder sb = new StringBuilder();
      using (XmlWriter writer = XmlWriter.Create( sb, TXMLOperator.InterWriteSettings ))
      {
        writer.WriteStartDocument();
        writer.WriteStartElement( XMLNodeConst.XML_Node_PG );
        // The null test uses the ID property and the write uses the field, but both hold the same
        // value.
        if (ID != null)
          writer.WriteAttributeString( C_PlanGuideID, FID );
        
        // Actions not listed here send only the ID attribute and the name element.
        switch( aCommand )
        {
          case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDetails:
            // An OBJECT-scoped guide produces Section="FormatSQL,Plan,DDLScript" with ScopeSchema
            // and ScopeObjName children. Any other scope produces Section="FormatSQL,Plan" plus a
            // ScopeBatch child when one is set. The enum members are formatted as their names.
            if (ScopeType == TScopeType.OBJECT)
            {
              writer.WriteAttributeString( XMLNodeConst.XML_Att_section, String.Format( "{0},{1},{2}", PlanGuideDetailType.FormatSQL, PlanGuideDetailType.Plan, PlanGuideDetailType.DDLScript ) );
              TXMLOperator.WriteNode(writer, C_ScopeSchema, ScopeSchema, true);
              TXMLOperator.WriteNode(writer, XMLNodeConst.XML_Node_ScopeObjectName, ScopeObjectName, true);
            }
            else
            {
              writer.WriteAttributeString( XMLNodeConst.XML_Att_section, String.Format( "{0},{1}", PlanGuideDetailType.FormatSQL, PlanGuideDetailType.Plan ) );
              if (ScopeBatch != null)
              {
                TXMLOperator.WriteNode( writer, C_ScopeBatch, ScopeBatch, true );
              }
            }
            // The query text is sent for both scope kinds under Statement, the same element
            // FillDataFromXml reads into QueryText.
            TXMLOperator.WriteNode( writer, XMLNodeConst.XML_Node_Statement, QueryText, true );
            break;
          // Enable and disable send only the target state, as the Enabled attribute with the text
          // "False" or "True".
          case TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide:
            writer.WriteAttributeString( XMLNodeConst.XML_Att_Enable, C_False );
            break;
          case TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide:
            writer.WriteAttributeString( XMLNodeConst.XML_Att_Enable, C_True );
            break;
          // A DDL script request identifies the object by schema and object name only, and no
          // Section attribute is written.
          case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDLLScript:
            TXMLOperator.WriteNode(writer, C_ScopeSchema, ScopeSchema, true);
            TXMLOperator.WriteNode(writer, XMLNodeConst.XML_Node_ScopeObjectName, ScopeObjectName, true);
            break;
        }

        // Name is always the last child, written after any action-specific nodes.
        if (Name != null)
          TXMLOperator.WriteNode( writer, XMLNodeConst.XML_Node_PGName, FName, true );
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Close();
      }
      return sb.ToString();
    }
    /// <summary>
    /// The member names are written as text into the Section attribute, so renaming a member
    /// changes the request that is sent.
    /// </summary>
    enum PlanGuideDetailType
    {
      FormatSQL, Plan, DDLScript, QueryText
    }
    //Parse the xml format sending back by server
    public void FillDataFromXml( String aXml )
    {
      // The reader is placed on the first PlanGuide element, and then every following node up to
      // the end of the document is visited and dispatched on its element name. Unlisted elements
      // are ignored, and fields whose elements are absent keep their current values, so a second
      // call can layer values onto an already filled instance.
      using (StringReader sr = new StringReader( aXml ))
      {
        using (XmlReader xr = XmlReader.Create( sr ))
        {
          // When gotoNode reports false, nothing is read and the object stays unchanged.
          if (TXMLOperator.gotoNode(xr, XMLNodeConst.XML_Node_PG)) //move to "PlanGuide" node
          {
            do
            {
              // MoveToContent skips whitespace, comments and processing instructions, so the
              // element test sees the next real node.
              xr.MoveToContent();
              if (xr.NodeType == XmlNodeType.Element)
              {
                switch (xr.Name)
                {
                  case XMLNodeConst.XML_Node_PG:
                    // ID, IsValid, ValidStatus and Status go straight to their fields without
                    // events. Enabled goes through the Enable setter, so IsEnable follows it.
                    while (xr.MoveToNextAttribute())
                    {
                      if (xr.Name == C_PlanGuideID)
                      {
                        FID = xr.Value;
                      }
                      else if (xr.Name == XMLNodeConst.XML_Att_Enable)
                      {
                        // Convert.ToBoolean accepts "True" or "False" in any case, with
                        // surrounding whitespace allowed. Any other text throws a FormatException,
                        // which aborts the rest of the parse.
                        bool b = Convert.ToBoolean( xr.Value );
                        if (b)
                        {
                          Enable = TPGEnabled.True;
                        }
                        else if (!b)
                        {
                          Enable = TPGEnabled.False;
                        }
                      }
                      else if (xr.Name == C_PlanGuideValid)
                      {
                        // This Enum.Parse call is case-sensitive and throws ArgumentException for
                        // text that is neither a member name nor a number. The ValidStatus and
                        // Status attributes below are parsed the same way.
                        FIsValid = (TPGEnabled)Enum.Parse( typeof( TPGEnabled ), xr.Value );
                      }
                      else if (xr.Name == XMLNodeConst.XML_Att_ValidateStatus)
                      {
                        FValidteStatus = (TPlanGuideStatus)Enum.Parse( typeof( TPlanGuideStatus ), xr.Value );
                      }
                      else if (xr.Name == C_Status)
                      {
                        FStatus = (TPlanGuideStatus)Enum.Parse( typeof( TPlanGuideStatus ), xr.Value );
                      }
                    }
                    break;
                  case XMLNodeConst.XML_Node_PGName://PlanGuide_name
                    Name = TXMLOperator.readNodeValue( xr );
                    break;
                  case XMLNodeConst.XML_Node_Statement:
                    QueryText = TXMLOperator.readNodeValue( xr );
                    break;
                  case XMLNodeConst.XML_Node_SQLDisp:
                    SQLDisp = TXMLOperator.readNodeValue( xr );
                    break;
                  case C_ScopeType:
                    // The element text must name a TScopeType member; an empty or unknown value
                    // throws.
                    ScopeType = (TScopeType)Enum.Parse( typeof( TScopeType ), TXMLOperator.readNodeValue( xr ) );
                    break;
                  case C_ScopeBatch:
                    ScopeBatch = TXMLOperator.readNodeValue( xr );
                    break;
                  case C_Parameters:
                    Parameters = TXMLOperator.readNodeValue( xr );
                    break;
                  case C_Hints:
                    Hints = TXMLOperator.readNodeValue( xr );
                    break;
                  case C_CreateDate:
                    CreateDate = TXMLOperator.readNodeValueToDateTime( xr );
                    break;
                  case C_ModifyDate:
                    ModifyDate = TXMLOperator.readNodeValueToDateTime( xr );
                    break;
                  case XMLNodeConst.XML_Node_ActualPlan:
                    // The full ActualPlan subtree is kept as markup text rather than its inner
                    // value.
                    FPlanXML = TXMLOperator.readNodeTreeString( xr );
                    break;
                  case XMLNodeConst.XML_Node_ScopeObjectName:
                    ScopeObjectName = TXMLOperator.readNodeValue( xr );
                    break;
                  case C_ScopeSchema:
                    ScopeSchema = TXMLOperator.readNodeValue( xr );
                    break;
                  case XMLNodeConst.XML_Node_ScopeObjectID:
                    ScopeObjectId = TXMLOperator.readNodeValue( xr );
                    break;
                  case XMLNodeConst.XML_Node_ScopeObjectType:
                    ScopeObjectType = TXMLOperator.readNodeValue( xr );
                    break;
                  case XMLNodeConst.XML_Node_DDLScript:
                    ScopeObjectScript = TXMLOperator.readNodeValue( xr );
                    break;
                  case C_PlanGuideScript:
                    PlanGuideScript = TXMLOperator.readNodeValue( xr );
                    break;
                  case XMLNodeConst.XML_Node_ErrorMessage:
                    ErrorMessage = TXMLOperator.readNodeValue( xr );
                    break;
                  // C_Messgae is "Message", so a Message element replaces the initial empty string
                  // held in FMessage.
                  case C_Messgae:
                    Message = TXMLOperator.readNodeValue( xr );
                    break;
                }
              }
            } while (xr.Read());
          }          
        }
      }
    }

    /// <summary>
    /// Transform the original string, 
    /// 1) cut off the string according to the length
    /// 2) replace the special string
    /// </summary>
    /// <param name="aOriginal"></param>
    /// <returns></returns>
    public String TransForm(String aOriginal)
    {
      // The result is at most 250 characters. The input is trimmed first, then cut, and then each
      // CR and LF is replaced by one space, which keeps the length. For example, "  SELECT
      // 1\r\nFROM t  " becomes "SELECT 1  FROM t", with two spaces where the line break was. Line
      // breaks at either end are removed by the trim, but a cut string can end in whitespace.
      String vFormalString = "";
      
      if (aOriginal != null)
      {
        vFormalString = aOriginal.Trim();
        if (vFormalString.Length > 250)
        {
          vFormalString = vFormalString.Substring(0, 250);
        }
        vFormalString = vFormalString.Replace('\r' , ' ');
        vFormalString = vFormalString.Replace('\n', ' ');
      }
      else
      {
        // Null input comes back as null, not as the empty string the variable started with.
        vFormalString = aOriginal;
      }
      return vFormalString;    
      
    }

    public override string ToString()
    {
      // The summary puts each entry on its own line followed by a blank line. Any value longer
      // than C_Max_ListColWidth is cut to 252 characters plus "..."; for example, a 300-character
      // name shows as 252 characters followed by "...", 255 in all.
      StringBuilder sb = new StringBuilder();
      var name = Name != null && Name.Length > C_Max_ListColWidth ? Name.Substring( 0, C_Max_ListColWidth - 3 ) + "..." : Name;
      // Name, ID, ScopeBatch, ScopeObjectName, Parameters and Hints are left out when null or
      // empty.
      if (!string.IsNullOrEmpty( name ))
        sb.Append( "Name: " + name + "\r\n\r\n" );

      var id = ID != null && ID.Length > C_Max_ListColWidth ? ID.Substring( 0, C_Max_ListColWidth - 3 ) + "..." : ID;
      if (!string.IsNullOrEmpty( id ))
        sb.Append( "ID: " + id + "\r\n\r\n" );
    
      // ScopeType, IsEnable, IsValid and ModifyDate always produce non-empty text, so their lines
      // always appear, even for defaults such as None or False.
      var scopeType = ScopeType.ToString().Length > C_Max_ListColWidth ? ScopeType.ToString().Substring( 0, C_Max_ListColWidth - 3 ) + "..." : ScopeType.ToString();
      if (!string.IsNullOrEmpty( scopeType ))
        sb.Append( "Scope Type: " + scopeType + "\r\n\r\n" );

      var scopeBatch = ScopeBatch != null && ScopeBatch.Length > C_Max_ListColWidth ? ScopeBatch.Substring( 0, C_Max_ListColWidth - 3 ) + "..." : ScopeBatch;
      if (!string.IsNullOrEmpty( scopeBatch ))
        sb.Append( "Scope Batch: " + scopeBatch + "\r\n\r\n" );

      var scopeObjectName = ScopeObjectName != null && ScopeObjectName.Length > C_Max_ListColWidth ? ScopeObjectName.Substring( 0, C_Max_ListColWidth - 3 ) + "..." : ScopeObjectName;
      if (!string.IsNullOrEmpty( scopeObjectName ))
        sb.Append( "Scope Object Name: " + scopeObjectName + "\r\n\r\n" );

      var parameter = Parameters != null && Parameters.Length > C_Max_ListColWidth ? Parameters.Substring( 0, C_Max_ListColWidth - 3 ) + "..." : Parameters;
      if (!string.IsNullOrEmpty( parameter ))
        sb.Append( "Parameters: " + parameter + "\r\n\r\n" );

      var hint = Hints != null && Hints.Length > C_Max_ListColWidth ? Hints.Substring( 0, C_Max_ListColWidth - 3 ) + "..." : Hints;
      if (!string.IsNullOrEmpty( hint ))
        sb.Append( "Hints: " + hint + "\r\n\r\n" );

      var isEnabled = IsEnable.ToString().Length > C_Max_ListColWidth ? IsEnable.ToString().Substring( 0, C_Max_ListColWidth - 3 ) + "..." : IsEnable.ToString();
      if (!string.IsNullOrEmpty( isEnabled ))
        sb.Append( "Enabled: " + isEnabled + "\r\n\r\n" );

      var isValid = IsValid.ToString().Length > C_Max_ListColWidth ? IsValid.ToString().Substring( 0, C_Max_ListColWidth - 3 ) + "..." : IsValid.ToString();
      if (!string.IsNullOrEmpty( isValid ))
        sb.Append( "Valid/Invalid: " + isValid + "\r\n\r\n" );

      // DateTime.ToString uses the current culture, so the date text depends on the machine's
      // settings.
      var date = ModifyDate.ToString().Length > C_Max_ListColWidth ? ModifyDate.ToString().Substring( 0, C_Max_ListColWidth - 3 ) + "..." : ModifyDate.ToString();
      if (!string.IsNullOrEmpty( date ))
        sb.Append( "Modify Date: " + date + "\r\n\r\n" );

      return sb.ToString();
    }

    #endregion
  }

  /// <summary>
  /// This class is one status row in MessageList. Each setter raises PropertyChanged under its tag
  /// constant only when the value changes. Nothing is set at construction, so Message starts null
  /// and RowNum and FormatStyle start at zero.
  /// </summary>
  public class PlanGuideMessage : INotifyPropertyChanged
  {
    public PlanGuideMessage()
    {
    }

    #region INotifyPropertyChanged Members
    //Tag name and node name for plan guide message.
    public const String C_GUIDE_MESSAGE = "Message";
    /// <summary>
    /// Status changes are reported under "Status", not under the constant's name.
    /// </summary>
    public const String C_GUIDE_STATUES = "Status";
    public const String C_GUIDE_ROWNUM = "RowNum";
    public const String C_GUIDE_FORMAT = "FormatStyle";

    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged( String name )
    {
      if (PropertyChanged != null)
      {
        PropertyChanged( this, new PropertyChangedEventArgs( name ) );
      }
    }

    #endregion
    String FMessage;
    public String Message
    {
      get { return FMessage; }
      set
      {
        if (FMessage != value)
        {
          FMessage = value;
          NotifyPropertyChanged( C_GUIDE_MESSAGE );
        }
      }
    }
    TPlanGuideStatus FStatus;
    public TPlanGuideStatus Status
    {
      get { return FStatus; }
      set
      {
        if (FStatus != value)
        {
          FStatus = value;
          NotifyPropertyChanged( C_GUIDE_STATUES );
        }
      }
    }
    int FRowNum;
    /// <summary>
    /// The first assignment of 0 raises no event, because 0 equals the field's starting value.
    /// </summary>
    public int RowNum
    {
      get { return FRowNum; }
      set
      {
        if (FRowNum != value)
        {
          FRowNum = value;
          NotifyPropertyChanged( C_GUIDE_ROWNUM );
        }
      }
    }
    int FFormatStyle;
    public int FormatStyle
    {
      get { return FFormatStyle; }
      set
      {
        if (FFormatStyle != value)
        {
          FFormatStyle = value;
          NotifyPropertyChanged( C_GUIDE_FORMAT );
        }
      }
    }
  }
  /// <summary>
  /// These are the shared element and attribute names. PlanGuide uses PlanGuide, PlanGuideName,
  /// Statement, SQL_Disp, ScopeObjID, ScopeObjName, ScopeObjType, DDLScript, ActualPlan and
  /// ErrorMessage, plus the Enabled, ValidStatus and Section attributes. Several entries share the
  /// same text, for example XML_Node_Name and XML_Att_name are both "Name", so editing one string
  /// does not change the other.
  /// </summary>
  public class XMLNodeConst
  {
    //Common node
    public const String XML_Node_Groups = "Groups";
    public const String XML_Node_Group = "Group";
    public const String XML_Node_SessionName = "SessionName";

    //Connection profile
    public const String XML_Node_ConnPro = "ConnectionProfile";
    public const String XML_Node_Database = "Database";
    public const String XML_Node_LastModDate = "LastModifiedDate";

    //Plan guides container
    public const String XML_Node_PGs = "PlanGuides";
    public const String XML_Node_PG = "PlanGuide";
    public const String XML_Node_PGName = "PlanGuideName";
    public const String XML_Node_QueryText = "QueryText";

    //Commonly used
    public const string XML_Node_SQLText = "SQLText";
    public const String XML_Node_SQLDisp = "SQL_Disp";
    public const String XML_Node_Name = "Name";
    public const String XML_Node_Statement = "Statement";
    public const String XML_Node_ScopeType = "ScopeType";
    public const String XML_Node_ScopeTypeDesc = "ScopeTypeDesc";
    public const String XML_Node_SopeBatch = "ScopeBatch";
    public const String XML_Node_ScopeObjectID = "ScopeObjID";
    public const String XML_Node_Parameters = "Parameters";
    public const String XML_Node_Hints = "Hints";
    public const String XML_Node_Desc = "Description";

    //Common attributes
    public const String XML_Att_name = "Name";
    public const String XML_Att_status = "Status";
    public const String XML_Att_backup = "Backup";
    public const String XML_Att_UIaction = "UIaction";
    public const String XML_Att_ID = "ID";
    /// <summary>
    /// ToXml writes this attribute from C_True or C_False, and FillDataFromXml parses it with
    /// Convert.ToBoolean.
    /// </summary>
    public const String XML_Att_Enable = "Enabled";
    /// <summary>
    /// This has the same text as PlanGuide.C_PlanGuideValid, which is the constant FillDataFromXml
    /// actually compares against.
    /// </summary>
    public const String XML_Att_IsValid = "IsValid";
    public const String XML_Att_ValidateStatus = "ValidStatus";
    public const String XML_Att_section = "Section";

    //Not shown to UI
    public const String XML_Node_ActualPlan = "ActualPlan";
    /// <summary>
    /// This has the same text as PlanGuide.C_CreateDate, which is the constant FillDataFromXml
    /// matches for the creation date element.
    /// </summary>
    public const String XML_Node_CreatDate = "CreateDate";
    public const String XML_Node_ModifyDate = "ModifyDate";
    /// <summary>
    /// This shorter form differs from PlanGuide.C_ScopObjectName ("ScopeObjectName"). ToXml and
    /// FillDataFromXml both use this one, so the object name round-trips only under ScopeObjName.
    /// </summary>
    public const String XML_Node_ScopeObjectName = "ScopeObjName";
    public const String XML_Node_ScopeSchema = "ScopeSchema";
    public const String XML_Node_ScopeObjectType = "ScopeObjType";
    public const String XML_Node_DDLScript = "DDLScript";
    public const String XML_Node_Depenedency = "Dependency";
    public const String XML_Node_ErrorMessage = "ErrorMessage";
    public const String XML_Node_Message = "Message";
    public const string XML_Node_TotalPlanGuides = "TotalPlanGuides";
    public const string XML_Node_PlanGuideScript = "PlanGuideScript";
    public const string XML_Node_TargetFileName = "TargetFileName";

    //Export
    public const String XML_Node_SelectedPlanGuideIDs = "SelectedPlanGuideIDs";

    //import
    public const String XML_Node_SourceFileName = "SourceFileName";
    public const String XML_Node_ActionForExistingPG = "ActionForExistingPG";
    public const String XML_Node_BackupExistingPGs = "BackupExistingPGs";
    public const String XML_Node_TargetConnectionProfile = "TargetConnectionProfile";
    public const String XML_Node_TargetDatabase = "TargetDatabase";
    public const String XML_Node_BackupExistingPGsForTarget = "BackupExistingPGsForTarget";
  }
}
