using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using VMM.Infrastructure;

namespace VMM.Model
{
    /// <summary>
    /// A unit (site, recorder, camera, VMG, wall, layout, ...) shown as a tree node: its name, icon
    /// strings, check and search-filter state, and, for a drag, the other units dragged with it.
    /// </summary>
    public class UnitModel : EnhancedTreeViewItem
    {
        private BaseObj m_Unit;
        private bool m_bIsChecked, m_bIsCheckBoxEnabled = true, m_bSearchFiltered;
        private string m_strName;
        private string m_strNormalImage = "", m_strMouseOverImage = "", m_strMouseDownImage = "", m_strDimImage = "";
        private readonly List<UnitModel> m_lstObjectData = new List<UnitModel>();

        public UnitModel() { }

        public UnitModel(BaseObj unit)
        {
            m_Unit = unit;
            m_strName = UnitName();
        }

        public BaseObj Unit { get { return m_Unit; } set { m_Unit = value; UpdateName(); } }
        public override Guid Uuid { get { return m_Unit != null ? m_Unit.Uuid : Guid.Empty; } }
        public override Guid ParentUuid
        {
            get { return m_Unit != null ? m_Unit.ParentUuid : Guid.Empty; }
            set { if (m_Unit != null) m_Unit.ParentUuid = value; }
        }
        public Type UnitType { get { return m_Unit != null ? m_Unit.GetType() : null; } }

        /// <summary>The shown name: the unit's (or its second name when the option says so) until set.</summary>
        public string Name
        {
            get { return m_strName ?? UnitName(); }
            set { m_strName = value; RaisePropertyChanged("Name"); }
        }

        private string UnitName()
        {
            {
                if (m_Unit == null) return "";
                if (App.GetUseDeviceName() && m_Unit is BaseUnit && !string.IsNullOrEmpty(((BaseUnit)m_Unit).Name2))
                    return ((BaseUnit)m_Unit).Name2;
                return m_Unit.Name;
            }
        }

        /// <summary>The name without an " (address)" suffix, for the search box.</summary>
        public string NameWithoutIP
        {
            get
            {
                string name = Name ?? "";
                int idx = name.LastIndexOf(" (", StringComparison.Ordinal);
                return idx > 0 ? name.Substring(0, idx) : name;
            }
        }

        public void UpdateName() { m_strName = UnitName(); RaisePropertyChanged("Name"); }

        public bool IsChecked { get { return m_bIsChecked; } set { if (m_bIsChecked != value) { m_bIsChecked = value; RaisePropertyChanged("IsChecked"); } } }
        public bool IsCheckBoxEnabled { get { return m_bIsCheckBoxEnabled; } set { m_bIsCheckBoxEnabled = value; RaisePropertyChanged("IsCheckBoxEnabled"); } }
        public bool SearchFiltered { get { return m_bSearchFiltered; } set { m_bSearchFiltered = value; RaisePropertyChanged("SearchFiltered"); } }
        /// <summary>Set on a node picked together with others (Ctrl-click).</summary>
        public bool MultiSelected { get; set; }
        public bool IsExpand { get { return IsExpanded; } set { IsExpanded = value; } }

        public string NormalImageString { get { return m_strNormalImage; } set { m_strNormalImage = value; RaisePropertyChanged("NormalImageString"); } }
        public string MouseOverImageString { get { return m_strMouseOverImage; } set { m_strMouseOverImage = value; RaisePropertyChanged("MouseOverImageString"); } }
        public string MouseDownImageString { get { return m_strMouseDownImage; } set { m_strMouseDownImage = value; RaisePropertyChanged("MouseDownImageString"); } }
        public string DimImageString { get { return m_strDimImage; } set { m_strDimImage = value; RaisePropertyChanged("DimImageString"); } }

        /// <summary>Sets the four icon strings from the unit's type and kind (CMCommUtil).</summary>
        public void UpdateTreeViewItemHeaderImageStrings()
        {
            m_strNormalImage = CMCommUtil.GetTreeHeaderImageString(this, TREE_VIEW_ITEM_STATUS.NORMAL);
            m_strMouseOverImage = CMCommUtil.GetTreeHeaderImageString(this, TREE_VIEW_ITEM_STATUS.MOUSE_OVER);
            m_strMouseDownImage = CMCommUtil.GetTreeHeaderImageString(this, TREE_VIEW_ITEM_STATUS.MOUSE_DOWN);
            m_strDimImage = CMCommUtil.GetTreeHeaderImageString(this, TREE_VIEW_ITEM_STATUS.DIM);
            RaisePropertyChanged("NormalImageString");
            RaisePropertyChanged("MouseOverImageString");
            RaisePropertyChanged("MouseDownImageString");
            RaisePropertyChanged("DimImageString");
        }

        /// <summary>Adds a child node; bSetParent makes this node its parent.</summary>
        public void AddChild(UnitModel child, bool bSetParent)
        {
            if (bSetParent) child.Parent = this;
            Children.Add(child);
        }

        public void DeleteChild(UnitModel child)
        {
            Children.Remove(child);
            if (child.Parent == this) child.Parent = null;
        }

        /// <summary>The units carried with this one (a multi-selection dragged together).</summary>
        public List<UnitModel> GetObjectData() { return m_lstObjectData; }
        public void AddObjectData(UnitModel unit) { if (!m_lstObjectData.Contains(unit)) m_lstObjectData.Add(unit); }
        public void ClearList() { m_lstObjectData.Clear(); }

        /// <summary>A node for the same unit, without children or carried units.</summary>
        public UnitModel Copy()
        {
            UnitModel copy = new UnitModel(m_Unit);
            copy.m_strNormalImage = m_strNormalImage;
            copy.m_strMouseOverImage = m_strMouseOverImage;
            copy.m_strMouseDownImage = m_strMouseDownImage;
            copy.m_strDimImage = m_strDimImage;
            copy.m_bIsCheckBoxEnabled = m_bIsCheckBoxEnabled;
            return copy;
        }
    }
}
