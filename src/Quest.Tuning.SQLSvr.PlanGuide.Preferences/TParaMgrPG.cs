/*
 * Holds the plan guide preferences as one shared instance, loaded from the parameter store of
 * TConnectionManager when the class is first used. Each settable property writes its new value
 * back to that store through SetParameterValue only when the value differs, so assigning the same
 * value twice causes one write. Changing the highlight color also raises ChangeColor so listeners
 * can react to the new RGB string. SaveValueToReg rewrites the auto-validate flag on demand.
 */
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;
using Quest.Tuning.Preferences;
using Quest.Tuning.SQLSvr.Common;
using SSParameterKey = Quest.Tuning.Preferences.TParaBase.SSParameterKey;

namespace Quest.Tuning.SQLSvr.PlanGuide.Preferences
{
    internal sealed class TParaMgrPG 
    {
        const string C_Plan_Guide_Prefix = "PlanGuide";
        // Default Plan Guide Color for Highlight is Green.
        const string C_Plan_Guide_DefaultColor = "0,255,0"; // Default color
        const string C_MgrPlanGuide = "MgrPlanGuide";
        const string C_AutoValidatePlanGuide = "AutoValidatePG";        
        const string C_DefaultHightlightColor = "Highlight color inside a batch or DDL of scope object";
        const string C_DefaultPrefixPG = "Default prefix of plan guide imported or migrated";
        
        /// <summary>
        /// Handlers receive the stored color string in the same form as the default, such as
        /// "0,255,0".
        /// </summary>
        public delegate void OptionChangeHightlightColor(string aColorString);
        public event OptionChangeHightlightColor ChangeColor;

        string FPGPrefix;
        Quest.Tuning.Preferences.TParaBase.ChkProp FAutoValidatePG;

        string FDefaultHightlightRGB;
        string FShowFilterPanel;
        string FHighLightSQL;
        public string ShowFilterPanel
        {
            get { return FShowFilterPanel; }
            set
            {
                // Strings compare by value, so the store is written only when the text actually
                // changes.
                if (FShowFilterPanel != value)
                {
                    FShowFilterPanel = value;
                    TConnectionManager.SetParameterValue(SSParameterKey.ShowFilterPanel, FShowFilterPanel);
                }
            }
        }
        public string HighLightSQL
        {
            get { return FHighLightSQL; }
            set
            {
                if (FHighLightSQL != value)
                {
                    FHighLightSQL = value;
                    TConnectionManager.SetParameterValue(SSParameterKey.PgHighLightSQL, FHighLightSQL);
                }
            }
        }

        // add prefix
        public string PGPrefix
        {
            get { return FPGPrefix; }
            set
            {
                if (FPGPrefix != value)
                {
                    FPGPrefix = value;
                    TConnectionManager.SetParameterValue(SSParameterKey.PgDefaultprefixname, FPGPrefix);
                }
            }
        }
        
        public TParaBase.ChkProp AutoValidatePG
        {
            get { return FAutoValidatePG; }
            set
            {
                // The check is by reference: a different ChkProp instance triggers a write even
                // when its Value is the same, and the stored text is the bool's ToString result,
                // such as "True".
                if (!ReferenceEquals(FAutoValidatePG, value))
                {
                    FAutoValidatePG = value;
                    TConnectionManager.SetParameterValue(SSParameterKey.PgAutoValidate, FAutoValidatePG.Value.ToString());
                }
            }
        }
        public void SaveValueToReg()
        {
            // Writes the flag as "T" or "F" every time it is called, whether or not the value
            // changed since loading.
            if (FAutoValidatePG.Value)
                TConnectionManager.SetParameterValue(SSParameterKey.PgAutoValidate, "T");
            else
                TConnectionManager.SetParameterValue(SSParameterKey.PgAutoValidate, "F");
        }

        public string DefaultHightlightRGB
        {
            get { return FDefaultHightlightRGB; }
            set
            {
                if (FDefaultHightlightRGB != value)
                {
                    FDefaultHightlightRGB = value;
                    TConnectionManager.SetParameterValue(SSParameterKey.PgHightlightColor, FDefaultHightlightRGB);
                    // Raised only after the new value is stored and only when it changed; with no
                    // subscribers the call is skipped.
                    if (ChangeColor != null)
                        ChangeColor(FDefaultHightlightRGB);
                }
            }
        }
        
        /// <summary>
        /// Private, so Instance is the only object; values are read from the store once here, and
        /// later changes made to the store by other code are not seen through these fields.
        /// </summary>
        private TParaMgrPG()
        {
            FAutoValidatePG = new Quest.Tuning.Preferences.TParaBase.ChkProp(C_AutoValidatePlanGuide, TConnectionManager.GetBolParameterValue(SSParameterKey.PgAutoValidate));
            FDefaultHightlightRGB = TConnectionManager.GetStrParameterValue(SSParameterKey.PgHightlightColor);
            // An empty stored color falls back to green "0,255,0"; a null result does not equal
            // string.Empty and is kept as null.
            if (FDefaultHightlightRGB == string.Empty) FDefaultHightlightRGB = C_Plan_Guide_DefaultColor;
            FPGPrefix = TConnectionManager.GetStrParameterValue(SSParameterKey.PgDefaultprefixname);
            // The same fallback applies to the prefix: an empty stored value becomes "PlanGuide".
            if (FPGPrefix == string.Empty) FPGPrefix = C_Plan_Guide_Prefix;
            // These two have no default, so they keep whatever the store returns.
            FShowFilterPanel = TConnectionManager.GetStrParameterValue(SSParameterKey.ShowFilterPanel);
            FHighLightSQL = TConnectionManager.GetStrParameterValue(SSParameterKey.PgHighLightSQL);
        }
        
        /// <summary>
        /// Built by the static initializer before the class is first used, which runs all the
        /// constructor's reads at that point.
        /// </summary>
        public static readonly TParaMgrPG Instance = new TParaMgrPG();
        #region  Handle existed plan guide 
        Quest.Tuning.Preferences.TParaBase.ChkProp FRollbackWhenImpOrMigError;
        Quest.Tuning.Preferences.TParaBase.RadProp_Generic<THandleExistObjModel> FHandleExistObjModelWhenImpOrMig;
        #endregion
    }
}
