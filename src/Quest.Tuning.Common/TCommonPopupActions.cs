/*
 * Attaches DevExpress popup menus to grids, tree lists and toolbars, and decides when a right
 * click opens them. AttachMenu binds a menu to a BarManager, and the Show methods filter the click
 * before calling ShowPopup. ToolBar builds a caption toggle whose own caption holds its state: the
 * caption names the action the next click takes. RefreshShowCaptionState realigns that caption
 * with a link's paint style when styles change elsewhere, such as in LoadBarManager.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Quest.Tuning.Common
{
    /// <summary>The product's common popup menus of grids, tree lists and toolbars.</summary>
    public static class TCommonPopupActions
    {
        /// <summary>
        /// This nested class shadows the DevExpress GridView type inside TCommonPopupActions, so
        /// parameters name that type in full; the nested TreeList class does the same.
        /// </summary>
        public static class GridView
        {
            /// <summary>The grid's menus come from aManager.</summary>
            public static void AttachMenu(BarManager aManager, PopupMenu aPopup, DevExpress.XtraGrid.Views.Grid.GridView aView)
            {
                aPopup.Manager = aManager;
                // A view not yet placed on a grid has no GridControl to take the manager.
                if (aView.GridControl != null)
                {
                    aView.GridControl.MenuManager = aManager;
                }
            }

            /// <summary>Shows aPopup at aPosition for a right click on the rows or the empty area, on a column header when aOnColumnHeader
            /// and on the footer when aOnFooter.</summary>
            public static void ShowGridMenu(object aView, GridMenuEventArgs e, PopupMenu aPopup, Point aPosition, bool aOnColumnHeader = true, bool aOnFooter = true)
            {
                // Example: a click on a column header with aOnColumnHeader false shows nothing. A
                // null HitInfo, or any hit other than Column or Footer, always shows the menu.
                if (e.HitInfo == null || ((e.HitInfo.HitTest != GridHitTest.Column || aOnColumnHeader) && (e.HitInfo.HitTest != GridHitTest.Footer || aOnFooter)))
                {
                    aPopup.ShowPopup(aPosition);
                }
            }
        }

        public static class TreeList
        {
            public static void AttachMenu(BarManager aManager, PopupMenu aPopup, DevExpress.XtraTreeList.TreeList aTreeList)
            {
                aPopup.Manager = aManager;
            }

            public static void ShowPopupMenu(DevExpress.XtraTreeList.TreeList aTreeList, PopupMenu aPopup, Point aPosition)
            {
                // A menu with no items is not opened.
                if (aPopup.ItemLinks.Count > 0)
                {
                    aPopup.ShowPopup(aPosition);
                }
            }
        }

        /// <summary>A "Show/Hide Captions" item, in a menu shown by a right click on the manager's bars, that shows the item captions or only
        /// their images (an item with no image keeps its caption).</summary>
        public static class ToolBar
        {
            /// <summary>
            /// ItemClick reads the caption back to choose the paint style, so a caption must equal
            /// one of these two constants.
            /// </summary>
            private const string C_ShowCaptions = "Show Captions";
            private const string C_HideCaptions = "Hide Captions";

            public static BarButtonItem AttachShowCaptionMenuItem(BarManager aManager)
            {
                // Starts as Hide Captions. The fixed Name gives the item a key among
                // aManager.Items, which SaveBarManager saves by item name.
                BarButtonItem tmpItem = new BarButtonItem { Caption = C_HideCaptions, Name = "btnShowCaption" };
                PopupMenu tmpMenu = new PopupMenu { Manager = aManager };
                aManager.Items.Add(tmpItem);
                tmpMenu.AddItem(tmpItem);
                tmpItem.ItemClick += (s, e) =>
                {
                    // Show Captions switches to CaptionGlyph; any other caption switches to
                    // Standard.
                    BarItemPaintStyle tmpStyle = tmpItem.Caption == C_ShowCaptions ? BarItemPaintStyle.CaptionGlyph : BarItemPaintStyle.Standard;
                    foreach (Bar tmpBar in aManager.Bars)
                    {
                        foreach (BarItemLink tmpLink in tmpBar.ItemLinks)
                        {
                            ImageCollection tmpImages = aManager.Images as ImageCollection;
                            bool tmpHasImage = tmpLink.Item.Glyph != null || (tmpImages != null && tmpLink.ImageIndex >= 0 && tmpLink.ImageIndex < tmpImages.Images.Count);
                            // Edit items are never restyled. The image comes from the item's Glyph
                            // or from the link's ImageIndex in the manager's ImageCollection.
                            // Example: with no Glyph, ImageIndex 5 and three images in the
                            // collection, the link counts as having no image.
                            if (!(tmpLink.Item is BarEditItem) && (tmpHasImage || tmpStyle != BarItemPaintStyle.Standard))
                            {
                                tmpLink.Item.PaintStyle = tmpStyle;
                                tmpLink.Item.Refresh();
                            }
                        }
                    }
                    // The caption flips to name the opposite action.
                    tmpItem.Caption = tmpStyle == BarItemPaintStyle.Standard ? C_ShowCaptions : C_HideCaptions;
                };
                foreach (BarDockControl tmpDock in aManager.DockControls)
                {
                    tmpDock.MouseUp += (s, e) => ShowMenu(tmpMenu, e.Button);
                    // Controls added to a dock later get the same right-click handler as the ones
                    // already there.
                    tmpDock.ControlAdded += (s, e) => e.Control.MouseUp += (s2, e2) => ShowMenu(tmpMenu, e2.Button);
                    foreach (System.Windows.Forms.Control tmpStrip in tmpDock.Controls)
                    {
                        tmpStrip.MouseUp += (s, e) => ShowMenu(tmpMenu, e.Button);
                    }
                }
                // The caller keeps this item to pass it to RefreshShowCaptionState.
                return tmpItem;
            }

            /// <summary>The item's caption follows the paint style of aLink (a link on the bars).</summary>
            public static void RefreshShowCaptionState(BarButtonItem aItem, BarItemLink aLink)
            {
                if (aItem != null && aLink != null)
                {
                    aItem.Caption = aLink.Item.PaintStyle == BarItemPaintStyle.Standard ? C_ShowCaptions : C_HideCaptions;
                }
            }

            private static void ShowMenu(PopupMenu aMenu, System.Windows.Forms.MouseButtons aButton)
            {
                // Only the right button opens the menu, at the cursor's screen position.
                if (aButton == System.Windows.Forms.MouseButtons.Right)
                {
                    aMenu.ShowPopup(System.Windows.Forms.Control.MousePosition);
                }
            }
        }
    }
}
