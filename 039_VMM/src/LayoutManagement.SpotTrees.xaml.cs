/*
 * Builds and maintains the tree views of a layout-management control. SortUnitListAsUnitModel
 * turns a flat list of units, plus federation-site, site and site-table data from dataCenter, into
 * a hierarchy of federation sites, sites, recorders and cameras. As it goes it fills the shared
 * lookups _siteDictionary, _cameraToDevice, _siteToDevices and _allCameraDictionary. When the
 * control becomes visible, the trees are reloaded from dataCenter, and the tile-spot and
 * monitor-spot trees keep only spots of the selected wall, then change one item at a time through
 * add, update and delete handlers. Each list tree's search text, sort field and direction are
 * applied through the WPF item view's SortDescriptions and Filter, leaving the underlying
 * collections unchanged.
 */
using CommonLib;
using CommonLib.Channels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Data;
using VMM.Model;

namespace VMM
{
    /// <summary>
    /// LayoutManagement.xaml 的互動邏輯
    /// </summary>
    public partial class LayoutManagement : UserControl
    {
        /// <summary>
        /// Builds the device tree and returns the shared DeviceTreeItemCollection, to which a new
        /// root node is appended. The root is the first configured federation site; federation
        /// sites and sites hang beneath it, then recorders and cameras are placed under sites from
        /// the site table, and finally sites left with no children are pruned. The four lookup
        /// fields are cleared first and refilled here, so other code reading them sees only the
        /// latest build.
        /// </summary>
        public ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem> SortUnitListAsUnitModel(IEnumerable<BaseObj> units, List<Type> typeFilter)
        {
            // The first UserGroup among units is used later to fetch the site table. Its Uuid is
            // dereferenced for every Site node, so units is expected to contain one.
            UserGroup ug = null;

            foreach (BaseObj unit in units)
            {
                if (unit is UserGroup)
                {
                    ug = unit as UserGroup;
                    break;
                }
            }
            // The stable OrderBy below ranks by type, so this earlier sort by ParentUuid survives
            // as the order inside each type rank.
            units = units.OrderBy(x => x.ParentUuid);
            IEnumerable<UnitModel> orgs = units
                .OrderBy(delegate (BaseObj e)
                {
                    // Ranks federation sites 1, sites 2, recorders 3, cameras, sensors and relays
                    // 4, and everything else 5. Only exact runtime types match, so a subclass of
                    // Camera falls to rank 5.
                    Type unitType = e.GetType();
                    if (unitType == typeof(FederationSiteInfo))
                        return 1;
                    if (unitType == typeof(Site))
                        return 2;
                    if (unitType == typeof(Recorder))
                        return 3;
                    if (unitType == typeof(Camera) || unitType == typeof(Sensor) || unitType == typeof(Relay))
                        return 4;
                    return 5;
                })
                .Where(delegate (BaseObj e) {
                    // Federation sites pass regardless of typeFilter. Any other unit passes when
                    // the filter is null or empty, or when its exact type is listed.
                    bool isFedSite = e.GetType() == typeof(FederationSiteInfo);
                    if (isFedSite)
                    {
                        return true;
                    }

                    // skip channel from SortUnitListAsUnitModel
                    if (typeFilter == null || typeFilter.Count == 0)
                    {
                        return true;
                    }
                    else if (typeFilter.Contains(e.GetType()))
                    {
                        return true;
                    }
                    return false;
                })
                .Select(e => new UnitModel(e));

            // Materializing here makes the LINQ chain above run once; later loops reuse the list
            // instead of re-sorting and re-wrapping units.
            var lst = orgs.ToList();
            Dictionary<Guid, ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem>> cameraCollection = new Dictionary<Guid, ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem>>();
            List<UnitModel> unitModels = new List<UnitModel>();
            _siteDictionary.Clear();
            _cameraToDevice.Clear();
            _siteToDevices.Clear();
            _allCameraDictionary.Clear();
            // Local indexes by Uuid for the filtered recorders and cameras, used while placing
            // cameras. When Uuids repeat, the first occurrence wins.
            Dictionary<Guid, UnitModel> recorderDictionary = new Dictionary<Guid, UnitModel>();
            Dictionary<Guid, UnitModel> cameraDictionary = new Dictionary<Guid, UnitModel>();

            FederationSiteInfo masterSite = null;
            // The first configured federation site becomes the root. With none configured, a
            // placeholder root named "CALDAVIO" is used.
            var configList = dataCenter.SelectItemList(CONFIGURATION_TYPE.FEDERATION_SITE, "list") as List<BaseConfig>;
            // configList is used without a null check, so SelectItemList is expected to return a
            // List<BaseConfig> here.
            if (configList.Count > 0)
            {
                masterSite = (FederationSiteInfo)configList[0];
            }
            else
            {
                masterSite = new FederationSiteInfo();
                masterSite.Name = "CALDAVIO";
            }

            UnitModel rootUnit = new UnitModel(masterSite);
            // Sites and federation sites are attached by looking up their parent's Uuid in
            // _siteDictionary, so the root must be registered before any of them.
            _siteDictionary.Add(rootUnit.Uuid, rootUnit);
            DeviceTreeItemCollection.Add(rootUnit);

            // Every entry is cast to FederationSiteInfo. An entry attaches only if its parent is
            // already in the dictionary when it is reached, so a child listed before its parent is
            // dropped. The indexer assignment overwrites an existing key instead of throwing.
            foreach (FederationSiteInfo fedSite in configList)
            {
                if (fedSite.Uuid != Guid.Empty && _siteDictionary.ContainsKey(fedSite.ParentUuid))
                {
                    var org = new UnitModel(fedSite);
                    _siteDictionary[fedSite.ParentUuid].AddChild(org, true);
                    _siteDictionary[fedSite.Uuid] = org;
                }
            }

            // Every item is later cast to Site. Sorting by CreateTime means a parent created
            // earlier than its child is already registered when the child is processed.
            var siteList = dataCenter.SelectItemList(CHANNEL_TYPE.BASE_UNIT, "list") as List<BaseUnit>;
            siteList = siteList.OrderBy(item => item.CreateTime).ToList();
            foreach (var item in siteList)
            {
                var subSite = item as Site;
                // First pass: top sites attach under the federation-site node whose Uuid equals
                // their SystemGuid. Add throws if the site's Uuid is already registered.
                if (subSite.IsTopSite && _siteDictionary.ContainsKey(subSite.SystemGuid))
                {
                    var org = new UnitModel(subSite);
                    _siteDictionary[subSite.SystemGuid].AddChild(org, true);
                    _siteDictionary.Add(org.Uuid, org);
                }
            }

            // Second pass: sites not yet placed go under their parent site if that is registered,
            // otherwise under the root. A child created before its parent therefore ends up under
            // the root.
            foreach (var siteObj in siteList)
            {
                var subSite = siteObj as Site;
                if (!_siteDictionary.ContainsKey(subSite.Uuid))
                {
                    var unit = new UnitModel(subSite);
                    if (_siteDictionary.ContainsKey(unit.ParentUuid))
                    {
                        _siteDictionary[subSite.ParentUuid].AddChild(unit, true);
                    }
                    else
                    {
                        _siteDictionary[masterSite.Uuid].AddChild(unit, true);
                    }
                    _siteDictionary.Add(unit.Uuid, unit);
                }
            }


            // Recorders and cameras are indexed only if they survived typeFilter. A camera whose
            // recorder was filtered out cannot be placed below.
            foreach (var unit in lst)
            {
                if (unit.UnitType == typeof(Recorder))
                {
                    if (!recorderDictionary.ContainsKey(unit.Uuid))
                    {
                        recorderDictionary.Add(unit.Uuid, unit);
                    }
                }
                else if (unit.UnitType == typeof(Camera))
                {
                    if (!cameraDictionary.ContainsKey(unit.Uuid))
                    {
                        cameraDictionary.Add(unit.Uuid, unit);
                    }
                }
            }

            // Walks the site nodes in reverse of the dictionary's enumeration order. Federation
            // sites are skipped because they carry no site-table channels.
            foreach (BaseObj site in _siteDictionary.Reverse().Select(f => f.Value.Unit))
            {
                if (site.GetType() != typeof(Site))
                    continue;
                var sitetable = dataCenter.GetSiteTable(ug.Uuid);
                // A synthetic node for the site whose children are the site-table nodes with this
                // site as parent. If the table is null, the node's default child list is iterated.
                SiteTable.ChannelNode rootNode = new SiteTable.ChannelNode(site.Uuid, site.ParentUuid);
                if (sitetable != null)
                    rootNode.m_lstChild = sitetable.List.FindAll(delegate (SiteTable.ChannelNode node)
                    {
                        return site.Uuid == node.m_ParentUuid;

                    });


                foreach (SiteTable.ChannelNode node in rootNode.m_lstChild)
                {
                    if (node.m_nChannelType == CHANNEL_TYPE.CAMERA)
                    {
                        // A camera is placed at most once. It must be in the filtered camera index
                        // and not already placed by an earlier site; since both lookups below are
                        // filled together, this check also stops duplicate keys in
                        // _cameraToDevice.
                        if (!_allCameraDictionary.ContainsKey(node.m_Uuid) && cameraDictionary.ContainsKey(node.m_Uuid))
                        {
                            UnitModel camera = cameraDictionary[node.m_Uuid];
                            UnitModel org = _siteDictionary[site.Uuid];
                            // Reuses a recorder node already created under this site for an
                            // earlier camera, matching on the camera's ParentUuid.
                            UnitModel parentUnit = org.Children.Where(delegate (VMM.Infrastructure.EnhancedTreeViewItem c)
                            {
                                UnitModel unit = (UnitModel)c;
                                return unit.Unit.Uuid == camera.ParentUuid;
                            }).FirstOrDefault() as UnitModel;

                            if (parentUnit == null && recorderDictionary.ContainsKey(camera.ParentUuid))
                            {
                                // The camera's recorder must be among units and pass typeFilter.
                                // Otherwise the camera is left out of the tree.
                                parentUnit = new UnitModel(recorderDictionary[camera.ParentUuid].Unit);
                                parentUnit.IsExpand = false;
                                parentUnit.Parent = org;
                                if (App.GetUseUID())
                                {
                                    // With UID display on, any existing "(...)" suffix is cut and
                                    // the Uuid appended, so "Rec1 (x)" becomes "Rec1(<uuid>)".
                                    // With it off, only the bare trimmed name stays.
                                    parentUnit.Name = parentUnit.Name.Split('(')[0].Trim() + "(" + parentUnit.Unit.Uuid.ToString() + ")";
                                }
                                else
                                {
                                    parentUnit.Name = parentUnit.Name.Split('(')[0].Trim();
                                }
                                // The recorder node is a fresh UnitModel wrapping the recorder,
                                // added collapsed under the site, and it is remembered in
                                // _siteToDevices per site node.
                                org.AddChild(parentUnit, false);
                                if (!_siteToDevices.ContainsKey(org))
                                {
                                    _siteToDevices.Add(org, new List<UnitModel>());
                                }
                                _siteToDevices[org].Add(parentUnit);
                            }

                            if (parentUnit != null)
                            {
                                camera.Parent = parentUnit;
                                camera.Name = camera.Name;
                                if (App.GetUseUID())
                                {
                                    // Same naming rule as the recorder: "Cam1(old)" becomes
                                    // "Cam1(<uuid>)" with UID display on, and "Cam1" with it off.
                                    camera.Name = camera.Name.Split('(')[0].Trim() + "(" + camera.Unit.Uuid.ToString() + ")";
                                }
                                else
                                {
                                    camera.Name = camera.Name.Split('(')[0].Trim();
                                }
                                Camera cam = camera.Unit as Camera;
                                // The camera is shown under its recorder only when bit 0 of
                                // Capability is clear. Either way it is recorded in both camera
                                // lookups, so it still counts as placed.
                                if (cam != null && ((long)cam.Capability & 1L) != 1L)
                                {
                                    parentUnit.AddChild(camera, false);
                                }
                                _cameraToDevice.Add(camera, parentUnit);
                                _allCameraDictionary.Add(camera.Uuid, camera);
                            }
                        }
                    }
                }
            }

            foreach (UnitModel org in unitModels)
            {
                // Orders each node's children by rank: other types 0, cameras 1, sensors 100,
                // relays 1000. The stable sort keeps the existing order within a rank.
                org.Children = new ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem>(
                    org.Children.OrderBy(
                        delegate (VMM.Infrastructure.EnhancedTreeViewItem c)
                        {
                            BaseObj unit = ((UnitModel)c).Unit;
                            int result = 0;
                            if (unit.GetType() == typeof(Camera))
                                result = 1;
                            else if (unit.GetType() == typeof(Sensor))
                                result = 100;
                            else if (unit.GetType() == typeof(Relay))
                                result = 1000;
                            return result;
                        }
                    ).ToList()
                );
            }

            // Walks sites from newest to oldest and removes any site node that has no children and
            // has a parent. Children created after their parent are removed first, which can leave
            // the parent empty in time for its own check. The root and federation sites are not in
            // siteList, so they are never pruned.
            for (int siteIdx = siteList.Count - 1; siteIdx >= 0; siteIdx--)
            {
                if (_siteDictionary.ContainsKey(siteList[siteIdx].Uuid))
                {
                    if (_siteDictionary[siteList[siteIdx].Uuid].Children.Count == 0)
                    {
                        if (_siteDictionary[siteList[siteIdx].Uuid].Parent != null)
                        {
                            ((UnitModel)_siteDictionary[siteList[siteIdx].Uuid].Parent).DeleteChild(_siteDictionary[siteList[siteIdx].Uuid]);
                            _siteDictionary.Remove(siteList[siteIdx].Uuid);
                        }
                    }
                }
            }

            return DeviceTreeItemCollection;
        }

        /// <summary>
        /// Reloads everything each time the control becomes visible, and on hiding only clears the
        /// remembered selections of the spot and sequence trees. m_bIsVisible mirrors the new state
        /// for other handlers.
        /// </summary>
        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_bIsVisible = (bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                this.WallLayoutTree.ItemContainerGenerator.StatusChanged += new EventHandler(ItemContainerGenerator_StatusChanged);
                // Routes dataCenter events and responses to this control while it is visible.
                this.dataCenter.SetEventHandler(new DeleOnEvent(this.OnEvent), new DeleOnResponse(this.OnResponse));
                // Resetting the last wall-layout Uuid makes the next wall-layout refresh treat any
                // layout as new.
                m_LastWLUuid = Guid.Empty;
                var wall = this.dataCenter.GetSelectedWall() as CommonLib.Channels.VideoWall;
                if (wall != null)
                {
                    // With a wall selected, the wall-change handler drives the layout refresh;
                    // otherwise the wall layout tree is refreshed directly.
                    this.Evt_WallDeviceComboItemChanged(wall);
                }
                else
                {
                    this.RefreshTreeWallLayout();
                }
                this.RefreshLayoutTreeView("");
                this.RefreshCameraTreeView();
                // The tile-spot and monitor-spot refreshes read ucSelectedWallDevice, so they run
                // after the selected wall has been applied above.
                this.RefreshTileSpotTreeView();
                this.RefreshMonitorSpotTreeView();
                this.RefreshMSeqTreeView();
                this.RefreshAppTreeView();
                this.RefreshNetPCTreeView();

                gWallLayoutView.Visibility = System.Windows.Visibility.Visible;
                MonitorLayoutView.Visibility = System.Windows.Visibility.Collapsed;
                UpdateLanguage();
            }
            else
            {
                this.treeviewMonitorSpot.OnClearBeforeSelectedItem();
                this.treeviewTileSpot.OnClearBeforeSelectedItem();
                this.treeviewMSeq.OnClearBeforeSelectedItem();
            }
        }

        #region TileSpot Related

        /// <summary>
        /// Adds tile spots that are non-null, not already in the tree by Uuid, and belong to the
        /// selected wall. Each item is cast to TileSpot and ucSelectedWallDevice is dereferenced,
        /// so both are expected here. Unlike the full refresh, no UID suffix is added to the name.
        /// </summary>
        private void Evt_AddTileSpot(List<BaseObj> source)
        {
            foreach (var tilespot in source)
            {
                if (tilespot != null)
                {
                    if (!rootTileSpotItem.Children.Any(o => o.Uuid == tilespot.Uuid))
                    {
                        if (((TileSpot)tilespot).m_WallUuid == this.ucSelectedWallDevice.Uuid)
                        {
                            var newTreeNode = new UnitModel(tilespot);
                            newTreeNode.Parent = rootTileSpotItem;
                            newTreeNode.UpdateTreeViewItemHeaderImageStrings();
                            rootTileSpotItem.Children.Add(newTreeNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An update removes every matching node and re-adds through the normal add rules. A spot
        /// moved to another wall therefore disappears from this tree.
        /// </summary>
        private void Evt_UpdateTileSpot(List<BaseObj> source)
        {
            foreach (var tilespot in source)
            {
                if (tilespot != null)
                {
                    Evt_DeleteTileSpot(tilespot.Uuid);
                }
            }
            Evt_AddTileSpot(source);
        }

        /// <summary>
        /// Only the first node with the Uuid is removed. Clearing Parent detaches it from the root
        /// before removal.
        /// </summary>
        private void Evt_DeleteTileSpot(Guid Uuid)
        {
            VMM.Infrastructure.EnhancedTreeViewItem removedgroup = rootTileSpotItem.Children.Where(o => o.Uuid == Uuid).FirstOrDefault();
            if (removedgroup != null)
            {
                removedgroup.Parent = null;
                rootTileSpotItem.Children.Remove(removedgroup);
            }
        }

        /// <summary>
        /// Rebuilds the tile-spot tree from all configured tile spots, keeping those whose stored
        /// spot belongs to the selected wall, then reapplies search and sort.
        /// </summary>
        private void RefreshTileSpotTreeView()
        {
            rootTileSpotItem.Children.Clear();
            var source = dataCenter.SelectItemList(CONFIGURATION_TYPE.TILE_SPOT, "list") as List<BaseConfig>;
            if (source != null)
            {
                foreach (var node in source)
                {
                    var tempNode = new UnitModel(node);
                    tempNode.Parent = rootTileSpotItem;
                    tempNode.UpdateTreeViewItemHeaderImageStrings();
                    // With no selected wall, or a null copy of it, the method returns after Clear,
                    // leaving the tree empty and skipping SearchTileSpot.
                    if (ucSelectedWallDevice == null) return;
                    VideoWall wall = ucSelectedWallDevice.DeepCopy();
                    if (wall == null) return;
                    // The wall membership is read from the stored item fetched again by Uuid, not
                    // from the list entry.
                    var orgTile = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, tempNode.Uuid) as TileSpot;
                    if (orgTile != null && wall.Uuid == orgTile.m_WallUuid)
                    {
                        if (App.GetUseUID())
                        {
                            // UID display appends "(uuid)" without stripping an earlier suffix.
                            // Otherwise the name is cut at the first "(" without trimming, so
                            // "Lobby (A)" becomes "Lobby " with its trailing space.
                            tempNode.Name = tempNode.Name + "(" + tempNode.Uuid.ToString() + ")";
                        }
                        else
                        {
                            tempNode.Name = tempNode.Name.Split('(')[0];
                        }
                        rootTileSpotItem.Children.Add(tempNode);
                    }
                }
            }
            SearchTileSpot();
        }

        private void tileSpotSearchButton_Click(object sender, RoutedEventArgs e)
        {
            this.SearchTileSpot();
        }

        private void tileSpotSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typing does not filter live; only clearing the box re-runs the search, and other
            // text waits for Enter or the button.
            if (tileSpotSearchTextbox.Text == string.Empty)
            {
                this.SearchTileSpot();
            }
        }

        private void tileSpotSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.SearchTileSpot();
            }
        }

        private void comboboxTileSpot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while the XAML is still loading, before the tree field is
            // set, so the search is skipped then.
            if (this.treeviewTileSpot != null)
            {
                this.SearchTileSpot();
            }
        }

        /// <summary>
        /// Sorts and filters through the tree's item view only. The checked toggle means ascending,
        /// and unchecked or indeterminate means descending. Combo index 1 sorts by CreateTime, and
        /// any other index by Name. These property names are resolved on the bound items.
        /// </summary>
        private void SearchTileSpot()
        {
            ListSortDirection searchDirection = (this.tileSpotSearchButton.IsChecked == true) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            string fieldName = "";
            switch (this.tileSpotSearchOrderingComboBox.SelectedIndex)
            {
                case 0:
                    fieldName = "Name";
                    break;
                case 1:
                    fieldName = "CreateTime";
                    break;
                default:
                    fieldName = "Name";
                    break;
            }
            this.treeviewTileSpot.Items.SortDescriptions.Clear();
            this.treeviewTileSpot.Items.SortDescriptions.Add(new SortDescription(fieldName, searchDirection));
            if (this.tileSpotSearchTextbox.Text == string.Empty)
            {
                // A null filter shows every item, so clearing the text undoes a previous search.
                this.treeviewTileSpot.Items.Filter = null;
            }
            else
            {
                this.treeviewTileSpot.Items.Filter = new Predicate<object>(TileSpotSearchPredicate);
            }
            this.treeviewTileSpot.UpdateLayout();
        }

        private bool TileSpotSearchPredicate(object obj)
        {
            UnitModel treeNode = obj as UnitModel;
            if (treeNode != null)
            {
                // Matches when the trimmed, lower-cased search text is a substring of the trimmed,
                // lower-cased name. A null name counts as empty. Whitespace-only text trims to ""
                // and matches every node.
                if ((treeNode.Name ?? "").ToLower().Trim().IndexOf(this.tileSpotSearchTextbox.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Items that are not UnitModel are hidden while a filter is active.
                return false;
            }
        }

        #endregion TileSpot Related END

        #region NetworkPC Related

        private void NetPCSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // As with tile spots, only an emptied box re-runs the search; other text waits for
            // Enter.
            if (NetPCSearchTextbox.Text == string.Empty)
            {
                this.SearchNetPC();
            }
        }

        private void NetPCSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.SearchNetPC();
            }
        }

        private void comboboxNetPCSearchOrdering_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against the event firing before treeviewNetPC is assigned during loading.
            if (this.treeviewNetPC != null)
            {
                this.SearchNetPC();
            }
        }

        /// <summary>
        /// Same sort and filter scheme as the tile-spot tree, but the sort fields are Name (index 0
        /// or any unlisted index, through the shared default label) or UID (index 1).
        /// </summary>
        private void SearchNetPC()
        {
            ListSortDirection searchDirection = (this.NetPCSearchButton.IsChecked == true) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            string fieldName = "";
            switch (this.comboboxNetPCSearchOrdering.SelectedIndex)
            {
                default:
                case 0:
                    fieldName = "Name";
                    break;
                case 1:
                    fieldName = "UID";
                    break;
            }
            this.treeviewNetPC.Items.SortDescriptions.Clear();
            this.treeviewNetPC.Items.SortDescriptions.Add(new SortDescription(fieldName, searchDirection));
            if (this.NetPCSearchTextbox.Text == string.Empty)
            {
                this.treeviewNetPC.Items.Filter = null;
            }
            else
            {
                this.treeviewNetPC.Items.Filter = new Predicate<object>(NetPCSearchPredicate);
            }
            this.treeviewNetPC.UpdateLayout();
        }

        private bool NetPCSearchPredicate(object obj)
        {
            UnitModel treeNode = obj as UnitModel;
            if (treeNode != null)
            {
                // Case-insensitive substring match on the trimmed name, as in the tile-spot
                // predicate.
                if ((treeNode.Name ?? "").ToLower().Trim().IndexOf(this.NetPCSearchTextbox.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        #endregion NetworkPC Related END

        #region App Related

        private void APPSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only clearing the box re-applies the app search; other text waits for Enter.
            if (APPSearchTextbox.Text == string.Empty)
            {
                this.SearchAPP();
            }
        }

        private void APPSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.SearchAPP();
            }
        }

        private void comboboxAPPSearchOrdering_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the search while treeviewAPP is not yet assigned during loading.
            if (this.treeviewAPP != null)
            {
                this.SearchAPP();
            }
        }

        /// <summary>
        /// Same scheme as the network-PC search: index 1 sorts by UID, and every other index by
        /// Name. The toggle's checked state picks ascending.
        /// </summary>
        private void SearchAPP()
        {
            ListSortDirection searchDirection = (this.APPSearchButton.IsChecked == true) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            string fieldName = "";
            switch (this.comboboxAPPSearchOrdering.SelectedIndex)
            {
                default:
                case 0:
                    fieldName = "Name";
                    break;
                case 1:
                    fieldName = "UID";
                    break;
            }
            this.treeviewAPP.Items.SortDescriptions.Clear();
            this.treeviewAPP.Items.SortDescriptions.Add(new SortDescription(fieldName, searchDirection));
            if (this.APPSearchTextbox.Text == string.Empty)
            {
                this.treeviewAPP.Items.Filter = null;
            }
            else
            {
                this.treeviewAPP.Items.Filter = new Predicate<object>(APPSearchPredicate);
            }
            this.treeviewAPP.UpdateLayout();
        }

        private bool APPSearchPredicate(object obj)
        {
            UnitModel treeNode = obj as UnitModel;
            if (treeNode != null)
            {
                // A null name counts as empty; whitespace-only search text matches every node
                // after trimming.
                if ((treeNode.Name ?? "").ToLower().Trim().IndexOf(this.APPSearchTextbox.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        #endregion APP Related END

        #region MonitorSpot Related

        /// <summary>
        /// Mirrors the tile-spot add: it skips nulls, Uuids already present and spots whose
        /// m_WallUuid differs from the selected wall. Items are cast to MonitorSpot, and the
        /// selected wall must be set.
        /// </summary>
        private void Evt_AddMonitorSpot(List<BaseObj> source)
        {
            foreach (var monitorspot in source)
            {
                if (monitorspot != null)
                {
                    if (!rootMonitorSpotItem.Children.Any(o => o.Uuid == monitorspot.Uuid))
                    {
                        if (((MonitorSpot)monitorspot).m_WallUuid == this.ucSelectedWallDevice.Uuid)
                        {
                            var newTreeNode = new UnitModel(monitorspot);
                            newTreeNode.Parent = rootMonitorSpotItem;
                            newTreeNode.UpdateTreeViewItemHeaderImageStrings();
                            rootMonitorSpotItem.Children.Add(newTreeNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete-then-add, so a spot reassigned to another wall is dropped from this tree.
        /// </summary>
        private void Evt_UpdateMonitorSpot(List<BaseObj> source)
        {
            foreach (var monitorspot in source)
            {
                if (monitorspot != null)
                {
                    Evt_DeleteMonitorSpot(monitorspot.Uuid);
                }
            }
            Evt_AddMonitorSpot(source);
        }

        private void Evt_DeleteMonitorSpot(Guid Uuid)
        {
            // Removes the first node with the Uuid, detaching its Parent first.
            VMM.Infrastructure.EnhancedTreeViewItem removedgroup = rootMonitorSpotItem.Children.Where(o => o.Uuid == Uuid).FirstOrDefault();
            if (removedgroup != null)
            {
                removedgroup.Parent = null;
                rootMonitorSpotItem.Children.Remove(removedgroup);
            }
        }

        /// <summary>
        /// Rebuilds the monitor-spot tree with the same rules as the tile-spot refresh, including
        /// the early return with no selected wall and the UID suffix handling.
        /// </summary>
        private void RefreshMonitorSpotTreeView()
        {
            rootMonitorSpotItem.Children.Clear();
            var source = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITOR_SPOT, "list") as List<BaseConfig>;
            if (source != null)
            {
                foreach (var node in source)
                {
                    var tempNode = new UnitModel(node);
                    tempNode.Parent = rootMonitorSpotItem;
                    tempNode.UpdateTreeViewItemHeaderImageStrings();
                    if (ucSelectedWallDevice == null) return;
                    VideoWall wall = ucSelectedWallDevice.DeepCopy();
                    if (wall == null) return;
                    // Membership in the selected wall is checked on the stored monitor spot
                    // fetched by Uuid.
                    var orgMon = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, tempNode.Uuid) as MonitorSpot;
                    if (orgMon != null && wall.Uuid == orgMon.m_WallUuid)
                    {
                        if (App.GetUseUID())
                        {
                            tempNode.Name = tempNode.Name + "(" + tempNode.Uuid.ToString() + ")";
                        }
                        else
                        {
                            tempNode.Name = tempNode.Name.Split('(')[0];
                        }
                        rootMonitorSpotItem.Children.Add(tempNode);
                    }
                }
            }
            SearchMonitorSpot();
        }

        private void monitorSpotSearchButton_Click(object sender, RoutedEventArgs e)
        {
            this.SearchMonitorSpot();
        }

        private void monitorSpotSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only an emptied search box triggers a re-search here; the button click handles other
            // text.
            if (monitorSpotSearchTextbox.Text == string.Empty)
            {
                this.SearchMonitorSpot();
            }
        }
        #endregion MonitorSpot Related END

    }
}
