/*
 * Lazily creates one shared wrapper instance whose engine path is set to a relative library file
 * name.
 */
using Quest.Tuning.Common;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    internal class TPGEng : TWinSQLTuningBaseCOMWrapper
    {
        private static TPGEng FPGEng;

        /// <summary>
        /// Private, so callers obtain the instance through getPGEng.
        /// </summary>
        private TPGEng()
        {
            this.FPathedEngine = ".\\QTPGLib.dll";
        }

        public static TPGEng getPGEng()
        {
            if (FPGEng == null)
            {
                FPGEng = new TPGEng();
            }
            return FPGEng;
        }
    }
}
