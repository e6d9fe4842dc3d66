namespace Quest.Tuning.Preferences
{
    /// <summary>The base of the preference pages: the keys of the saved parameters and the option kinds.</summary>
    public class TParaBase
    {
        public enum SSParameterKey
        {
            ExportColDefineKey,
            PGBackUpPath,
            PgAutoValidate,
            PgDefaultprefixname,
            PgHighLightSQL,
            PgHightlightColor,
            ShowFilterPanel
        }

        /// <summary>A check box option.</summary>
        public class ChkProp
        {
            public ChkProp(string aName, bool aValue)
            {
                Name = aName;
                Value = aValue;
            }

            public string Name { get; }

            public bool Value { get; set; }
        }

        /// <summary>A radio group option whose choices are the values of an enum.</summary>
        public class RadProp_Generic<T>
        {
        }
    }
}
