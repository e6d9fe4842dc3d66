using System;
using System.Drawing;

namespace Quest.Tuning.SQLSvr.PlanGuide.Preferences
{
    /// <summary>The plan guide options page: its colour format.</summary>
    public static class ucPreMgrPGOpt
    {
        /// <summary>"r,g,b" as a Color; the default green (0,255,0) when the text is not three numbers 0-255.</summary>
        public static Color StringToColor(string aRGB)
        {
            string[] lParts = (aRGB ?? "").Split(',');
            int lRed, lGreen, lBlue;
            if (lParts.Length == 3 && int.TryParse(lParts[0].Trim(), out lRed) && int.TryParse(lParts[1].Trim(), out lGreen)
                && int.TryParse(lParts[2].Trim(), out lBlue) && Math.Max(lRed, Math.Max(lGreen, lBlue)) <= 255 && Math.Min(lRed, Math.Min(lGreen, lBlue)) >= 0)
            {
                return Color.FromArgb(lRed, lGreen, lBlue);
            }
            return Color.FromArgb(0, 255, 0);
        }
    }
}
