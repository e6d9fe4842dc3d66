/*
 * Runs the plan guide queries and procedure calls through the inherited ExecuteQuery,
 * ExecuteScalar and ExecuteProcedure, and passes every value as a named parameter rather than
 * inside the SQL text. Object names for OBJECT_ID are bracket-quoted by Quote before they become a
 * parameter value.
 */
using System.Data;
using Quest.Tuning.SQLSvr.Business.Common;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>The plan guide queries of the Plan Guide Manager, on the helper's profile and CurrentDatabase.</summary>
    public class PGMgrDBAccessHelper : TDBAccessHelper
    {
        #region Constants
        /// <summary>
        /// One row per plan guide, sorted by name; the LEFT JOIN keeps guides whose scope_object_id
        /// matches no object, such as SQL and template guides, and for them the schema, object name
        /// and type columns come back NULL.
        /// </summary>
        private const string C_SqlPlanGuides = "SELECT pg.plan_guide_id, pg.name, pg.create_date, pg.modify_date, pg.is_disabled, pg.query_text, "
            + "pg.scope_type_desc, pg.scope_object_id, OBJECT_SCHEMA_NAME(pg.scope_object_id) AS scope_schema, "
            + "OBJECT_NAME(pg.scope_object_id) AS scope_object_name, o.type_desc AS scope_object_type, pg.scope_batch, pg.parameters, pg.hints "
            + "FROM sys.plan_guides AS pg LEFT JOIN sys.objects AS o ON o.object_id = pg.scope_object_id ORDER BY pg.name";
        /// <summary>
        /// sys.fn_validate_plan_guide takes the plan_guide_id read by GetPlanGuides, not the
        /// guide's name.
        /// </summary>
        private const string C_SqlValidate = "SELECT msgnum, severity, state, message FROM sys.fn_validate_plan_guide(@id)";
        /// <summary>
        /// OBJECT_DEFINITION gives NULL when the quoted name resolves to no object.
        /// </summary>
        private const string C_SqlDefinition = "SELECT OBJECT_DEFINITION(OBJECT_ID(@name)) AS definition";
        #endregion

        public PGMgrDBAccessHelper(string aConnectionProfile)
            : base(aConnectionProfile)
        {
        }

        public DataTable GetPlanGuides()
        {
            return ExecuteQuery(C_SqlPlanGuides);
        }

        /// <summary>No rows: the plan guide is valid; else the first error it meets.</summary>
        public DataTable ValidatePlanGuide(int aPlanGuideID)
        {
            return ExecuteQuery(C_SqlValidate, "@id", aPlanGuideID);
        }

        /// <summary>The module's definition; null when it does not exist.</summary>
        public string GetObjectDefinition(string aSchema, string aName)
        {
            // Example: schema dbo and name My]Proc give [dbo].[My]]Proc]; an empty or null schema
            // leaves only the one-part name [My]]Proc].
            return (string)ExecuteScalar(C_SqlDefinition, "@name", (string.IsNullOrEmpty(aSchema) ? "" : Quote(aSchema) + ".") + Quote(aName));
        }

        /// <summary>sp_control_plan_guide: aOperation ENABLE, DISABLE or DROP.</summary>
        public void ControlPlanGuide(string aOperation, string aName)
        {
            ExecuteProcedure("sys.sp_control_plan_guide", "@operation", aOperation, "@name", aName);
        }

        public void CreatePlanGuide(string aName, string aStatement, string aType, string aModuleOrBatch, string aParams, string aHints)
        {
            // Name/value pairs match the parameters of sp_create_plan_guide; aType is its @type
            // (OBJECT, SQL or TEMPLATE), and aModuleOrBatch the module name or batch text that
            // scopes the guide.
            ExecuteProcedure("sys.sp_create_plan_guide", "@name", aName, "@stmt", aStatement, "@type", aType,
                "@module_or_batch", aModuleOrBatch, "@params", aParams, "@hints", aHints);
        }

        public static string Quote(string aName)
        {
            // Doubles each closing bracket so that it cannot end the delimited identifier early; a
            // null name becomes [].
            return "[" + (aName ?? "").Replace("]", "]]") + "]";
        }
    }
}
