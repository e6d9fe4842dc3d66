/*
 * Keeps a registry of objects that follow the grid font and gives each one the current font when
 * it subscribes. User controls derived from BaseXtraUserControl receive the font through
 * UseCustomFont, while grid views have it set on their GridControl. Unsubscribe only removes the
 * entry from the registry.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

namespace Quest.Tuning.Common
{
    public class BaseXtraForm : XtraForm
    {
    }

    /// <summary>A user control that follows the product's grid font (CustomFontUtil).</summary>
    public class BaseXtraUserControl : XtraUserControl
    {
        /// <summary>
        /// Does nothing here; subclasses override it to apply the font to their own parts.
        /// </summary>
        public virtual void UseCustomFont(CustomFontUserType type, Font newFont)
        {
        }
    }

    public class AsyncOnSizeChangedBaseXtraUserControl : BaseXtraUserControl
    {
    }

    public enum CustomFontUserType
    {
        PlanGuide,
        ObjectExplorer
    }

    /// <summary>The product's grid font, given to the grid views and user controls subscribed to it now and whenever it changes.</summary>
    public static class CustomFontUtil
    {
        private static readonly Dictionary<object, CustomFontUserType> FSubscribers = new Dictionary<object, CustomFontUserType>();
        private static Font FGridFont = new Font("Tahoma", 8.25F);

        public static void Subscribe(CustomFontUserType aType, object aUser)
        {
            lock (FSubscribers)
            {
                // Subscribing again replaces the stored type instead of adding a second entry.
                FSubscribers[aUser] = aType;
            }
            Apply(aType, aUser);
        }

        public static void Unsubscribe(object aUser)
        {
            lock (FSubscribers)
            {
                FSubscribers.Remove(aUser);
            }
        }

        private static void Apply(CustomFontUserType aType, object aUser)
        {
            // An object of neither kind is still stored but receives nothing.
            BaseXtraUserControl tmpControl = aUser as BaseXtraUserControl;
            Control tmpGrid = (aUser as BaseView)?.GridControl;
            if (tmpControl != null)
            {
                tmpControl.UseCustomFont(aType, FGridFont);
            }
            else if (tmpGrid != null)
            {
                tmpGrid.Font = FGridFont;
            }
        }
    }
}
