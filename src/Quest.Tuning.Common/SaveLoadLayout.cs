/*
 * Stores control layouts as XML under LayoutFolder and puts them back. The Save methods turn each
 * named column, window, bar or item into an Item element and pass them to Save. The Load methods
 * get a root element from Load, then Apply matches its items to the live parts by name and sets
 * only what a matching item holds. File errors are logged and not rethrown, and a load that gets
 * no layout leaves the control as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Linq;
using ActiproSoftware.UIStudio.Dock;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Quest.Tuning.Common.Business.DebugLog;

namespace Quest.Tuning.Common
{
    /// <summary>
    /// The layouts of grid views, tree lists, dock managers, bar managers and popups: one XML file each in LayoutFolder
    /// (&lt;Layout&gt; with an &lt;Item Name=...&gt; per column, window or item). A Load with no file takes the default layout of that
    /// name from the ResourceManager, else keeps the designer's layout; a layout that cannot be read is ignored.
    /// </summary>
    public static class SaveLoadLayout
    {
        /// <summary>
        /// Subfolder for popup sizes. Saving, loading and deleting a popup layout all build the
        /// same relative path from this folder and the layout name.
        /// </summary>
        private const string C_LookUpFolder = "LookUpEdit";

        /// <summary>The layout folder: Plan Guide Manager\Layout under the user's application data.</summary>
        public static string LayoutFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quest Software", "Plan Guide Manager", "Layout");

        #region Grid view and tree list
        /// <summary>
        /// Columns are keyed by Name, or by FieldName only when Name is null. Index is the column's
        /// VisibleIndex, and Height is written as 0 and never read back for columns.
        /// </summary>
        public static void SaveGridView(ColumnView aView, string aFileName)
        {
            Save(aFileName, aView.Columns.Select(c => Item(c.Name ?? c.FieldName, c.Visible, c.VisibleIndex, c.Width, 0)));
        }

        public static void LoadGridView(ResourceManager aResourceManager, ColumnView aView, string aFileName)
        {
            Apply(Load(aResourceManager, aFileName), aView.Columns, c => c.Name ?? c.FieldName, (GridColumn c, XElement e) =>
            {
                // A missing or unreadable Width keeps the current width. The width is set before
                // visibility and position.
                c.Width = Int(e, "Width", c.Width);
                ApplyColumn(e, v => c.Visible = v, i => c.VisibleIndex = i);
            });
        }

        public static void SaveTreeList(TreeList aTreeList, string aFileName)
        {
            Save(aFileName, aTreeList.Columns.Select(c => Item(c.Name ?? c.FieldName, c.Visible, c.VisibleIndex, c.Width, 0)));
        }

        public static void LoadTreeList(ResourceManager aResourceManager, TreeList aTreeList, string aFileName)
        {
            Apply(Load(aResourceManager, aFileName), aTreeList.Columns, c => c.Name ?? c.FieldName, (TreeListColumn c, XElement e) =>
            {
                c.Width = Int(e, "Width", c.Width);
                ApplyColumn(e, v => c.Visible = v, i => c.VisibleIndex = i);
            });
            aTreeList.Invalidate();
        }

        /// <summary>A hidden column, a shown one at its saved place, or a shown one that has no place (banded views).</summary>
        private static void ApplyColumn(XElement aItem, Action<bool> aVisible, Action<int> aVisibleIndex)
        {
            int tmpIndex = Int(aItem, "Index", -1);
            // Example: Visible=0 hides the column, Visible=1 with Index=3 sets VisibleIndex to 3,
            // and Visible=1 with Index=-1 only shows it. A missing Visible counts as 1, but a
            // value other than 0 or 1 with a negative Index hides the column.
            if (Int(aItem, "Visible", 1) == 0 || tmpIndex < 0)
            {
                aVisible(Int(aItem, "Visible", 1) == 1);
            }
            else
            {
                aVisibleIndex(tmpIndex);
            }
        }
        #endregion

        #region Dock manager and bar manager
        /// <summary>The sizes of the tool window containers and tool windows in the manager's host (they cannot be closed).</summary>
        public static void SaveDockManager(DockManager aManager, string aFileName)
        {
            // Visible and Index are fixed at true and 0 here; LoadDockManager reads back only
            // Width and Height.
            Save(aFileName, DockWindows(aManager).Select(c => Item(c.Name, true, 0, c.Width, c.Height)));
        }

        public static void LoadDockManager(ResourceManager aResourceManager, DockManager aManager, string aFileName)
        {
            Apply(Load(aResourceManager, aFileName), DockWindows(aManager), c => c.Name, (Control c, XElement e) =>
            {
                // Each dimension falls back on its own, so a file with only Width keeps the
                // height.
                c.Size = new Size(Int(e, "Width", c.Width), Int(e, "Height", c.Height));
            });
        }

        /// <summary>The visibility of the bars, and of the items the paint style (captions shown or not) and the position on their bar.</summary>
        public static void SaveBarManager(BarManager aManager, string aFileName)
        {
            // Bars get a "Bar:" prefix so that a bar and an item with the same name stay apart in
            // one file. An item's Index is the largest position it has on any bar, or -1 when the
            // manager has no bars. Its paint style is added as an extra PaintStyle attribute
            // holding the int value.
            Save(aFileName, aManager.Bars.Select(b => Item("Bar:" + b.BarName, b.Visible, 0, 0, 0))
                .Concat(aManager.Items.Select(i => Item(i.Name, true, aManager.Bars.Select(b => b.ItemLinks.FindIndex(l => l.Item == i)).DefaultIfEmpty(-1).Max(), 0, 0,
                    new XAttribute("PaintStyle", (int)i.PaintStyle)))));
        }

        public static void LoadBarManager(ResourceManager aResourceManager, BarManager aManager, string aFileName)
        {
            XElement tmpLayout = Load(aResourceManager, aFileName);
            Apply(tmpLayout, aManager.Bars, b => "Bar:" + b.BarName, (Bar b, XElement e) => b.Visible = Int(e, "Visible", 1) == 1);
            Apply(tmpLayout, aManager.Items, i => i.Name, (BarItem i, XElement e) => i.PaintStyle = (BarItemPaintStyle)Int(e, "PaintStyle", (int)i.PaintStyle));
            // each link to its saved position, the lowest first, so that the links placed before it stay
            Func<BarItemLink, int> tmpSavedIndex = l => Int(tmpLayout.Elements("Item").FirstOrDefault(e => (string)e.Attribute("Name") == l.Item.Name) ?? new XElement("Item"), "Index", -1);
            // A null layout skips reordering, since tmpSavedIndex would dereference it.
            foreach (Bar tmpBar in tmpLayout == null ? Enumerable.Empty<Bar>() : aManager.Bars)
            {
                // Links with no saved item get -1 and stay where they are. ToList copies the links
                // first, because the moves below change that collection. An item on several bars
                // goes to the same saved position on each.
                foreach (BarItemLink tmpLink in tmpBar.ItemLinks.Where(l => tmpSavedIndex(l) >= 0).OrderBy(tmpSavedIndex).ToList())
                {
                    int tmpIndex = tmpSavedIndex(tmpLink);
                    if (tmpBar.ItemLinks.IndexOf(tmpLink) != tmpIndex)
                    {
                        tmpBar.RemoveLink(tmpLink);
                        // Example: with the order B, A, C and A saved at 0, A is removed (leaving
                        // B, C) and inserted before B, giving A, B, C. An index at or past the end
                        // passes null instead of an out-of-range link. BeginGroup is copied from
                        // the removed link onto the link that InsertItem returns.
                        tmpBar.InsertItem(tmpIndex < tmpBar.ItemLinks.Count ? tmpBar.ItemLinks[tmpIndex] : null, tmpLink.Item).BeginGroup = tmpLink.BeginGroup;
                    }
                }
            }
        }

        private static List<Control> DockWindows(DockManager aManager)
        {
            List<Control> tmpList = new List<Control>();
            Stack<Control> tmpToVisit = new Stack<Control>();
            tmpToVisit.Push(aManager.HostContainerControl);
            // Walks every control under the host depth first with an explicit stack. A null host
            // yields no children through the ?? fallback, so the list then stays empty.
            while (tmpToVisit.Count > 0)
            {
                foreach (Control tmpChild in tmpToVisit.Pop()?.Controls.Cast<Control>() ?? Enumerable.Empty<Control>())
                {
                    // Unnamed windows are left out because Apply could only match them by name.
                    // Children of a collected window are still visited, so nested containers are
                    // found.
                    if ((tmpChild is ToolWindowContainer || tmpChild is ToolWindow) && !string.IsNullOrEmpty(tmpChild.Name))
                    {
                        tmpList.Add(tmpChild);
                    }
                    tmpToVisit.Push(tmpChild);
                }
            }
            return tmpList;
        }
        #endregion

        #region Popups and deletion
        internal static void SavePopupSize(Control aPopup, string aLayoutName)
        {
            // Without a layout name nothing is saved; the file holds one Popup item with the
            // current size.
            if (!string.IsNullOrEmpty(aLayoutName))
            {
                Save(Path.Combine(C_LookUpFolder, aLayoutName + ".xml"), new[] { Item("Popup", true, 0, aPopup.Width, aPopup.Height) });
            }
        }

        internal static void LoadPopupSize(Control aPopup, string aLayoutName)
        {
            // No ResourceManager is passed, so only a saved file counts. The first Item is taken
            // whatever its name, and a missing file leaves the size unchanged.
            XElement tmpItem = string.IsNullOrEmpty(aLayoutName) ? null : Load(null, Path.Combine(C_LookUpFolder, aLayoutName + ".xml"))?.Element("Item");
            if (tmpItem != null)
            {
                aPopup.Size = new Size(Int(tmpItem, "Width", aPopup.Width), Int(tmpItem, "Height", aPopup.Height));
            }
        }

        /// <summary>Deletes the layout file: the next Load keeps the default layout.</summary>
        public static void DeleteLayout(string aFileName)
        {
            try
            {
                // File.Delete does not throw for a missing file. Other failures, such as a file in
                // use, are only logged.
                File.Delete(Path.Combine(LayoutFolder, aFileName));
            }
            catch (Exception e)
            {
                TBaseLogMessage.SendLog(LogCategory.Error, "Layout not deleted: " + e.Message);
            }
        }

        /// <summary>Deletes the popup layout saved under aLayoutName.</summary>
        public static void DeleteLookUpEditLayoutInCommon(string aLayoutName)
        {
            DeleteLayout(Path.Combine(C_LookUpFolder, aLayoutName + ".xml"));
        }
        #endregion

        #region Files
        private static XElement Item(string aName, bool aVisible, int aIndex, int aWidth, int aHeight, params object[] aMore)
        {
            // A null name is written as an empty Name. Visible is stored as 1 or 0 so that Int
            // reads it back, and aMore appends extra attributes such as PaintStyle.
            return new XElement("Item", new XAttribute("Name", aName ?? ""), new XAttribute("Visible", aVisible ? 1 : 0),
                new XAttribute("Index", aIndex), new XAttribute("Width", aWidth), new XAttribute("Height", aHeight), aMore);
        }

        private static int Int(XElement aItem, string aName, int aDefault)
        {
            int tmpValue;
            // A missing attribute casts to a null string, which TryParse rejects. Example:
            // Width="abc" or no Width at all returns aDefault.
            return int.TryParse((string)aItem.Attribute(aName), out tmpValue) ? tmpValue : aDefault;
        }

        private static void Save(string aFileName, IEnumerable<XElement> aItems)
        {
            try
            {
                string tmpPath = Path.Combine(LayoutFolder, aFileName);
                // Creates LayoutFolder and any subfolder in the name first, so the first save does
                // not fail for a missing folder.
                Directory.CreateDirectory(Path.GetDirectoryName(tmpPath));
                // The lazy item sequence is enumerated here, inside the try, so an exception from
                // a caller's Select lambda is logged as well.
                new XElement("Layout", aItems).Save(tmpPath);
            }
            catch (Exception e)
            {
                TBaseLogMessage.SendLog(LogCategory.Error, "Layout not saved: " + e.Message);
            }
        }

        /// <summary>The saved layout, else the default one of the resources, else null.</summary>
        private static XElement Load(ResourceManager aResourceManager, string aFileName)
        {
            try
            {
                string tmpPath = Path.Combine(LayoutFolder, aFileName);
                // A saved file wins over the default, and the resource is looked up by the same
                // file name. An empty file or a missing resource gives null.
                string tmpXml = File.Exists(tmpPath) ? File.ReadAllText(tmpPath) : aResourceManager?.GetString(aFileName);
                return string.IsNullOrEmpty(tmpXml) ? null : XElement.Parse(tmpXml);
            }
            catch (Exception e)
            {
                TBaseLogMessage.SendLog(LogCategory.Error, "Layout not loaded: " + e.Message);
                return null;
            }
        }

        private static void Apply<T>(XElement aLayout, IEnumerable<T> aTargets, Func<T, string> aName, Action<T, XElement> aApply)
        {
            foreach (T tmpTarget in aLayout == null ? Enumerable.Empty<T>() : aTargets.ToList())
            {
                // With duplicate names the first item wins. Targets with no item keep their state.
                XElement tmpItem = aLayout.Elements("Item").FirstOrDefault(e => (string)e.Attribute("Name") == aName(tmpTarget));
                if (tmpItem != null)
                {
                    aApply(tmpTarget, tmpItem);
                }
            }
        }
        #endregion
    }
}
