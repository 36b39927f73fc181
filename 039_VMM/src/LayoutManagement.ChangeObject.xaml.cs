/*
 * Applies real-time change events from the data center to the LayoutManagement control's in-memory
 * trees: wall layout nodes, the site/device/camera tree and the layout tree. Event_ChangeObject
 * branches on the event command, sub-command and payload type. It finds existing UnitModel nodes
 * through the shared maps _siteDictionary, _allCameraDictionary, _cameraToDevice, _siteToDevices
 * and layoutDictionary, then patches them in place, or rebuilds the camera tree when patching
 * fails. When a site table arrives, Evt_DeleteObjectAndTreeRefresh first prunes cameras that are
 * no longer listed, then devices left empty, and DeleteSiteNode then prunes childless sites; only
 * after that are new cameras attached. Most edits change a node's Children and the matching map
 * entries together, so the maps keep pointing at the nodes the tree shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonLib;
using CommonLib.Channels;
using LogLib;
using System.Diagnostics;
using System.Windows.Input;
using VMM.Infrastructure;
using VMM.Model;
using Unity;
using CommonCustomControlLib.UCPager;

namespace VMM
{
    /// <summary>
    /// LayoutManagement.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LayoutManagement : UserControl
    {
        /// <summary>
        /// Handles one change event: ADD inserts a wall layout or site node, and UPDATE patches
        /// ordering, names, cameras, layouts, wall state or spot data. Afterwards every payload
        /// item is passed to UIChangeEvent. Any exception reaches the outer catch, which only
        /// writes the stack trace to debug output, so changes made before the throw are kept and
        /// the UIChangeEvent loop is skipped.
        /// </summary>
        private void Event_ChangeObject(EventObj EvtObj)
        {
            try
            {
                // Commands other than ADD and UPDATE match no case and only reach the
                // UIChangeEvent loop after the switch.
                switch (EvtObj.m_nCommand)
                {
                    case EVENT_TYPE.ADD:   //( Insert)
                        // The `as WallLayout != null` test checks both the type and non-null of
                        // the first item; only that first item is used, even when the payload
                        // holds more.
                        if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0] as WallLayout != null)
                        {
                            WallLayout wallLayout = EvtObj.m_lstData[0] as WallLayout;
                            bool bWallLayoutLoaded = false;
                            // Scanning by Uuid keeps a second node from being created when an add
                            // arrives for a wall layout already in the list.
                            foreach (var nodeItem in WallLayoutNodeCollection)
                            {
                                if (nodeItem.wallLayout.Uuid == wallLayout.Uuid)
                                {
                                    bWallLayoutLoaded = true;
                                    break;
                                }
                            }
                            if (!bWallLayoutLoaded)
                            {
                                // Only layouts belonging to the currently selected wall
                                // (ucSelectedWallDevice) are added; with no wall selected, or for
                                // another wall, the layout is ignored here.
                                if (ucSelectedWallDevice != null && ucSelectedWallDevice.Uuid == wallLayout.m_WallUuid)
                                {
                                    WallLayoutNodeCollection.Add(new WallLayoutNodeItem(wallLayout, false));
                                }
                            }
                        }
                        else if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0] is Site) // 실시간 추가되는 사이트는 트리 좌측에 보이지 않도록
                        {
                            UnitModel parent = null;
                            // The new site is attached in place only when its parent node already
                            // exists in _siteDictionary; otherwise the whole camera tree is
                            // rebuilt.
                            if (_siteDictionary.ContainsKey(EvtObj.ParentUuid))
                            {
                                parent = _siteDictionary[EvtObj.ParentUuid];
                                // The node is built from the data center's copy looked up by the
                                // event Uuid, not from the payload object.
                                BaseObj item = dataCenter.SelectItem(CHANNEL_TYPE.CT_SITE, EvtObj.Uuid);
                                UnitModel unitModel = new UnitModel(item);
                                // Children are counted right after construction, so a site whose
                                // model comes out empty is neither attached nor registered in
                                // _siteDictionary.
                                if (unitModel.Children.Count != 0) // 카메라가 없는 사이트라면 추가하지 않음
                                {
                                    parent.AddChild(unitModel, true);
                                    _siteDictionary.Add(unitModel.Uuid, unitModel);
                                }
                            }
                            else
                            {
                                Debug.WriteLine("Realtime site add error. RefreshCameraTreeView()");
                                // After the rebuild, the current search text, if any, is applied
                                // again so the visible tree still matches the search box.
                                RefreshCameraTreeView();

                                if (!string.IsNullOrWhiteSpace(cameraSearchTextbox.Text))
                                {
                                    SearchCameraTreeFiltering(cameraSearchTextbox.Text);
                                }
                            }
                        }
                        break;
                    case EVENT_TYPE.UPDATE:  //( Update)
                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SETUP_GD_SITE_ORDERING) // 사이트 순서
                        {
                            // The first payload item is taken as the Site holding the new name and
                            // ordering list; the existing Site object in the tree is mutated
                            // rather than replaced, so the UnitModel keeps the same Unit instance.
                            if (EvtObj.m_lstData != null)
                            {
                                Site siteObject = EvtObj.m_lstData.FirstOrDefault() as Site;
                                if (_siteDictionary.ContainsKey(EvtObj.Uuid))
                                {
                                    var site = _siteDictionary[EvtObj.Uuid].Unit as Site;
                                    if (site != null)
                                    {
                                        site.Name = siteObject.Name;
                                        site.m_lstOrdering = siteObject.m_lstOrdering;
                                        // UpdateName refreshes the node's displayed name from the
                                        // mutated Site.
                                        _siteDictionary[EvtObj.Uuid].UpdateName();

                                        // 현재 선택된 정렬 순서가 "이름순"이 아니라면 (번호순이라면) 새로운 정렬 순서로 정렬되게끔 다시 정렬함
                                        if (cameraSearchOrderingCombobox.SelectedIndex == 1)
                                        {
                                            // In ordering mode, each child whose Uuid matches an
                                            // m_nDeviceID entry takes that entry's number;
                                            // children with no entry keep their old
                                            // OrderingNumber. E.g. ordering {A:2, B:1} turns
                                            // children [A, B] into [B, A].
                                            var track = _siteDictionary[site.Uuid];
                                            if (track.UnitType == typeof(Site))
                                            {
                                                foreach (var childsite in track.Children) // 자식 사이트 순서대로 참조해서
                                                {
                                                    // The nested scan costs children × ordering entries;
                                                    // if several entries match one child, the last match
                                                    // wins.
                                                    foreach (Site.Ordering ordering in ((Site)track.Unit).m_lstOrdering) // 셀렉트된 노드와 같은 Uid를 갖는 디바이스의 표시 순서 번호를 다시 매김
                                                    {
                                                        if (ordering.m_nDeviceID == childsite.Uuid)
                                                        {
                                                            childsite.OrderingNumber = ordering.m_nOrderingNumber;
                                                        }
                                                    }
                                                }
                                            }
                                            // 다시 정렬
                                            track.Children = track.Children.OrderBy(f => ((UnitModel)f).OrderingNumber).ToObservableCollection(); // 표시 순서 번호대로 정렬
                                        }
                                    }
                                }
                            }
                        }
                        else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SETUP_GD_SITE_NAME || EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SETUP_GD_SITE_NAME_NOTIFY) // 카메라표시명 or 알림 이름 수정 - 실시간 적용
                        {
                            // Name edits arrive as Camera or Recorder objects. For a Camera, the
                            // payload also carries capability flags, so a flip of the transaction
                            // flag moves the camera between a visible child of its device and a
                            // registered-only entry.
                            if (EvtObj.m_lstData != null)
                            {
                                foreach (var data in EvtObj.m_lstData)
                                {
                                    var baseobj = data;
                                    Camera camera = baseobj as Camera;
                                    Recorder device = baseobj as Recorder;

                                    if (camera != null)
                                    {
                                        // Only cameras already registered under the event Uuid are
                                        // handled. The data center lookups use the payload
                                        // camera's Uuid and the old camera's ParentUuid instead.
                                        if (_allCameraDictionary.ContainsKey(EvtObj.Uuid))
                                        {
                                            var cam = _allCameraDictionary[EvtObj.Uuid].Unit as Camera;

                                            // trans is a fresh model of the data center's current
                                            // camera and becomes the replacement node when the
                                            // flag flips; newOriginalDevice only supplies the
                                            // recorder Uuid used to find the existing device node.
                                            var trans = new UnitModel(dataCenter.SelectItem(CHANNEL_TYPE.CT_CAMERA, camera.Uuid));
                                            var newCamera = new UnitModel(camera);
                                            var newOriginalDevice = new UnitModel(dataCenter.SelectItem(CHANNEL_TYPE.CT_CONFIG_RECORDER, cam.ParentUuid));

                                            // Capability is tested as a bit mask that keeps only
                                            // CAP_TRANSACTION, so other capability bits do not
                                            // matter. In this branch the old camera was flagged;
                                            // if the new one is not, the camera becomes a normal
                                            // camera and trans is added as a visible child.
                                            if (((long)cam.Capability & (int)CAP_CAMERA.CAP_TRANSACTION) == (int)CAP_CAMERA.CAP_TRANSACTION)
                                            {
                                                if (((long)camera.Capability & (int)CAP_CAMERA.CAP_TRANSACTION) != (int)CAP_CAMERA.CAP_TRANSACTION)
                                                {
                                                    // _cameraToDevice.Values holds one entry per camera,
                                                    // so a device can appear many times; the first match
                                                    // is used. The break right after the maps change
                                                    // also stops enumeration, because continuing to
                                                    // enumerate a modified Dictionary would throw.
                                                    foreach (var device_model in _cameraToDevice.Values)
                                                    {
                                                        var model = device_model;
                                                        if (newOriginalDevice.Uuid == model.Uuid)
                                                        {
                                                            newCamera.Parent = model;
                                                            model.AddChild(trans, true);
                                                            // The old entries are removed before trans is added,
                                                            // because Dictionary.Add throws on a key already
                                                            // present.
                                                            _cameraToDevice.Remove(_allCameraDictionary[EvtObj.Uuid]);
                                                            _cameraToDevice.Add(trans, model);
                                                            _allCameraDictionary.Remove(EvtObj.Uuid);
                                                            _allCameraDictionary.Add(trans.Uuid, trans);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (((long)camera.Capability & (int)CAP_CAMERA.CAP_TRANSACTION) == (int)CAP_CAMERA.CAP_TRANSACTION) // 트랜잭션 속성 카메라임
                                            {
                                                // The camera is newly flagged: the old visible child
                                                // is deleted from its device, and the maps switch to
                                                // trans without adding it as a child. The camera is
                                                // also unassigned from the monitor layout view.
                                                foreach (var device_model in _cameraToDevice.Values)
                                                {
                                                    var model = device_model;
                                                    if (newOriginalDevice.Uuid == model.Uuid)
                                                    {
                                                        newCamera.Parent = model;
                                                        model.DeleteChild(_allCameraDictionary[EvtObj.Uuid]);
                                                        _cameraToDevice.Remove(_allCameraDictionary[EvtObj.Uuid]);
                                                        _cameraToDevice.Add(trans, model);
                                                        _allCameraDictionary.Remove(EvtObj.Uuid);
                                                        _allCameraDictionary.Add(trans.Uuid, trans);
                                                        MonitorLayoutView.UnassignDeletedCamera(trans.Uuid);
                                                        break;
                                                    }
                                                }
                                            }

                                            // Names are copied onto the old Camera object, while
                                            // UpdateName runs on whatever node the dictionary
                                            // holds under the event Uuid after any switch above.
                                            if (cam != null)
                                            {
                                                cam.Name = camera.Name;
                                                cam.Name2 = camera.Name2;
                                                _allCameraDictionary[EvtObj.Uuid].UpdateName();
                                            }
                                        }
                                    }
                                    else if (device != null)
                                    {
                                        // Every site's device list is scanned, and every node with
                                        // the event Uuid is renamed, so a recorder listed under
                                        // several sites is renamed in each.
                                        foreach (var pair in _siteToDevices)
                                        {
                                            if (pair.Value != null)
                                            {
                                                foreach (var unit in pair.Value.Where(v => v.Uuid == EvtObj.Uuid))
                                                {
                                                    var rec = unit.Unit as Recorder;
                                                    if (rec != null)
                                                    {
                                                        rec.Name = device.Name;
                                                        rec.Name2 = device.Name2;

                                                        unit.UpdateName();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other UPDATE sub-commands: each non-null payload item is handled by
                            // its exact runtime type, because GetType() equality does not match
                            // subclasses.
                            foreach (var data in EvtObj.m_lstData)
                            {
                                var baseobj = data;
                                if (baseobj != null)
                                {
                                    if ((baseobj).GetType() == typeof(SiteTable))
                                    {
                                        SiteTable site = null;
                                        if ((site = baseobj as SiteTable) != null)
                                        {
                                            // Start and end markers are logged in DateTime ticks
                                            // to time the device tree update.
                                            LogManager.OutputDebugString("[성능측정] 디바이스 트리 업데이트 시작 : " + DateTime.Now.Ticks);
                                            try
                                            {
                                                // Pruning runs against the site table of the
                                                // logged-in user's parent, not the payload table,
                                                // before anything is added. Cameras that were
                                                // removed are therefore gone from the maps when the
                                                // add loop checks ContainsKey.
                                                Evt_DeleteObjectAndTreeRefresh();

                                                foreach (var channelNode in site.List)
                                                {
                                                    // 새로 들어온 데이터의 UUID가 카메라가 아니거나, 기존에 갖고 있던 카메라 UUID인 경우 추가하지 않음
                                                    if (!_allCameraDictionary.ContainsKey(channelNode.m_Uuid) && channelNode.m_nChannelType == CHANNEL_TYPE.CT_CAMERA)
                                                    {
                                                        // The camera comes from the data center by the
                                                        // node's Uuid; its ParentUuid is the recorder used
                                                        // to find or create the device node.
                                                        var item = dataCenter.SelectItem(CHANNEL_TYPE.CT_CAMERA, channelNode.m_Uuid);

                                                        // The _siteDictionary indexer throws when the parent
                                                        // site is not loaded; the catch below then rebuilds
                                                        // the whole tree instead.
                                                        var newParentSite = _siteDictionary[channelNode.m_LParentUuid];

                                                        if (newParentSite != null)
                                                        {
                                                            UnitModel device = null;

                                                            // The device is found by recorder Uuid, only among
                                                            // the devices already listed for this site.
                                                            if (_siteToDevices.ContainsKey(newParentSite))
                                                            {
                                                                foreach (var dev in _siteToDevices[newParentSite])
                                                                {
                                                                    if (dev.Uuid == item.ParentUuid)
                                                                    {
                                                                        device = dev;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // 사이트에 속한 레코더(아이템)
                                                            if (device == null)
                                                            {
                                                                // When the site has no node for the recorder yet,
                                                                // one is built from the data center's recorder,
                                                                // attached to the site and registered in
                                                                // _siteToDevices. The list is created the first time
                                                                // the site gets a device.
                                                                var Parent_item = dataCenter.SelectItem(CHANNEL_TYPE.CT_CONFIG_RECORDER, item.ParentUuid);
                                                                var newDevice = new UnitModel(Parent_item);
                                                                newDevice.Parent = newParentSite;
                                                                device = newDevice;
                                                                newParentSite.AddChild(newDevice, true);

                                                                if (!_siteToDevices.ContainsKey(newParentSite))
                                                                {
                                                                    _siteToDevices.Add(newParentSite, new List<UnitModel>());
                                                                }

                                                                _siteToDevices[newParentSite].Add(device);
                                                            }

                                                            if (device != null)
                                                            {
                                                                var newCamera = new UnitModel(item);
                                                                newCamera.Parent = device;
                                                                // Cameras with CAP_TRANSACTION, and items that are
                                                                // not Camera, are registered in both maps but not
                                                                // added as visible children; the flag-flip branch
                                                                // above relies on this split.
                                                                if ((item as Camera) != null && ((long)(item as Camera).Capability & (int)CAP_CAMERA.CAP_TRANSACTION) != (int)CAP_CAMERA.CAP_TRANSACTION)
                                                                {
                                                                    device.AddChild(newCamera, false);
                                                                }

                                                                // The ContainsKey check above keeps these Adds from
                                                                // hitting a duplicate camera Uuid; _cameraToDevice
                                                                // is keyed by the new UnitModel instance.
                                                                _cameraToDevice.Add(newCamera, device);
                                                                _allCameraDictionary.Add(newCamera.Uuid, newCamera);

                                                                // The search filter is re-applied after each added
                                                                // camera, so a table with n new cameras filters n
                                                                // times.
                                                                if (!string.IsNullOrWhiteSpace(cameraSearchTextbox.Text))
                                                                {
                                                                    SearchCameraTreeFiltering(cameraSearchTextbox.Text);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // A failure anywhere in pruning or adding falls back
                                                // to a full rebuild, followed by the search filter
                                                // when there is search text.
                                                Debug.WriteLine("Realtime camera add error. RefreshCameraTreeView()");
                                                RefreshCameraTreeView();

                                                if (!string.IsNullOrWhiteSpace(cameraSearchTextbox.Text))
                                                {
                                                    SearchCameraTreeFiltering(cameraSearchTextbox.Text);
                                                }
                                            }
                                        }
                                        // The end marker is written after both the normal path and
                                        // the catch path.
                                        LogManager.OutputDebugString("[성능측정] 디바이스 할당 정보 업데이트 완료 : " + DateTime.Now.Ticks);
                                    }
                                    else if ((baseobj).GetType() == typeof(LayoutTable))
                                    {

                                        LayoutTable layoutTable = null;
                                        if ((layoutTable = baseobj as LayoutTable) != null)
                                        {
                                            // Nodes whose parent is not yet in layoutDictionary
                                            // are deferred and retried once after the first pass,
                                            // in list order. E.g. [C under B, B under A] with A
                                            // known: C is deferred, B is added, and the retry then
                                            // attaches C.
                                            List<CommonLib.Channels.LayoutTable.LayoutNode> delayedList = new List<CommonLib.Channels.LayoutTable.LayoutNode>();
                                            foreach (var item in layoutTable.List)
                                            {
                                                CommonLib.Channels.LayoutTable.LayoutNode node = item;

                                                if (!layoutDictionary.ContainsKey(node.m_Uuid))
                                                {
                                                    if (layoutDictionary.ContainsKey(node.m_parentUuid))
                                                    {
                                                        // The pattern match skips null and non-Layout
                                                        // results; SKYLINE layouts never get a node.
                                                        if (dataCenter.SelectItem(CONFIGURATION_TYPE.CF_LAYOUT, node.m_Uuid) is Layout curLayout)
                                                        {
                                                            if (curLayout.m_nLayoutType != LAYOUT_TYPE.SKYLINE)
                                                            {
                                                                var model = new UnitModel(curLayout);
                                                                layoutDictionary.Add(model.Uuid, model);
                                                                // Parent and ParentUuid are both set; the deletion
                                                                // code below finds the parent through ParentUuid.
                                                                model.Parent = layoutDictionary[node.m_parentUuid];
                                                                model.ParentUuid = node.m_parentUuid;
                                                                layoutDictionary[node.m_parentUuid].Children.Add(model);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        delayedList.Add(node);
                                                    }
                                                }
                                                else
                                                {
                                                    // For a node that already exists, the whole
                                                    // dictionary is scanned for keys absent from the
                                                    // table, excluding Guid.Empty and the two default
                                                    // roots. The scan repeats for each known node in the
                                                    // table; after the first pass the stale keys are
                                                    // gone, so later passes find nothing new.
                                                    List<Guid> DeleteLayoutUids = new List<Guid>();

                                                    foreach (var pair in layoutDictionary)
                                                    {
                                                        if (pair.Key != Guid.Empty    // Empty
                                                          && pair.Key != CommonLib.DEF_VALUE.DEFAULT_MGMT_UID
                                                          && pair.Key != CommonLib.DEF_VALUE.DEFAULT_SITE_UID
                                                          && (from c in layoutTable.List
                                                              where pair.Key == c.m_Uuid
                                                              select c).Count<CommonLib.Channels.LayoutTable.LayoutNode>().Equals(0)
                                                          )
                                                        {
                                                            // Keys are collected first and removed afterwards,
                                                            // because removing from layoutDictionary while
                                                            // enumerating it would throw.
                                                            DeleteLayoutUids.Add(pair.Key);
                                                        }
                                                    }

                                                    foreach (var DeleteLayoutUid in DeleteLayoutUids) //레이아운 목록에서 삭제된 Node
                                                    {
                                                        // A stale entry is removed only when its ParentUuid
                                                        // is still registered; otherwise it stays in both
                                                        // the dictionary and the tree.
                                                        if (layoutDictionary.ContainsKey(DeleteLayoutUid) && layoutDictionary.ContainsKey((layoutDictionary[DeleteLayoutUid] as UnitModel).ParentUuid))
                                                        {
                                                            Guid ParentDeleteLayoutUid = (layoutDictionary[DeleteLayoutUid] as UnitModel).ParentUuid;

                                                            // The loop tracks the index by hand and removes only
                                                            // the first child with that Uuid; break exits right
                                                            // after RemoveAt, so the modified collection is not
                                                            // enumerated further.
                                                            int indexremove = 0;
                                                            foreach (var child in layoutDictionary[ParentDeleteLayoutUid].Children)
                                                            {
                                                                if (child.Uuid == DeleteLayoutUid)
                                                                {
                                                                    layoutDictionary[ParentDeleteLayoutUid].Children.RemoveAt(indexremove);
                                                                    break;
                                                                }
                                                                indexremove++;
                                                            }
                                                            layoutDictionary.Remove(DeleteLayoutUid);
                                                        }
                                                    }
                                                }
                                            }

                                            // The retry pass only attaches nodes; a deferred node
                                            // whose parent is still missing is dropped without
                                            // further attempts.
                                            foreach (var node in delayedList)
                                            {
                                                if (layoutDictionary.ContainsKey(node.m_parentUuid))
                                                {
                                                    if (dataCenter.SelectItem(CONFIGURATION_TYPE.CF_LAYOUT, node.m_Uuid) is Layout curLayout)
                                                    {
                                                        if (curLayout.m_nLayoutType != LAYOUT_TYPE.SKYLINE)
                                                        {
                                                            var model = new UnitModel(curLayout);
                                                            layoutDictionary.Add(model.Uuid, model);
                                                            model.Parent = layoutDictionary[node.m_parentUuid];
                                                            model.ParentUuid = node.m_parentUuid;
                                                            layoutDictionary[node.m_parentUuid].Children.Add(model);
                                                        }
                                                    }
                                                }
                                            }

                                            // An empty table reaches neither branch in the loop
                                            // above, so the same prune runs here. With an empty
                                            // list, every key except the three excluded ones
                                            // qualifies and is removed wherever its parent is
                                            // still registered.
                                            if (layoutTable.List.Count == 0)
                                            {
                                                List<Guid> DeleteLayoutUids = new List<Guid>();

                                                foreach (var pair in layoutDictionary)
                                                {
                                                    if (pair.Key != Guid.Empty    // Empty
                                                      && pair.Key != CommonLib.DEF_VALUE.DEFAULT_MGMT_UID
                                                      && pair.Key != CommonLib.DEF_VALUE.DEFAULT_SITE_UID
                                                      && (from c in layoutTable.List
                                                          where pair.Key == c.m_Uuid
                                                          select c).Count<CommonLib.Channels.LayoutTable.LayoutNode>().Equals(0)
                                                      )
                                                    {
                                                        DeleteLayoutUids.Add(pair.Key);
                                                    }
                                                }

                                                foreach (var DeleteLayoutUid in DeleteLayoutUids) //레이아운 목록에서 삭제된 Node
                                                {
                                                    if (layoutDictionary.ContainsKey(DeleteLayoutUid) && layoutDictionary.ContainsKey((layoutDictionary[DeleteLayoutUid] as UnitModel).ParentUuid))
                                                    {
                                                        Guid ParentDeleteLayoutUid = (layoutDictionary[DeleteLayoutUid] as UnitModel).ParentUuid;

                                                        int indexremove = 0;
                                                        foreach (var child in layoutDictionary[ParentDeleteLayoutUid].Children)
                                                        {
                                                            if (child.Uuid == DeleteLayoutUid)
                                                            {
                                                                layoutDictionary[ParentDeleteLayoutUid].Children.RemoveAt(indexremove);
                                                                break;
                                                            }
                                                            indexremove++;
                                                        }
                                                        layoutDictionary.Remove(DeleteLayoutUid);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    else if ((baseobj).GetType() == typeof(WallLayout))
                                    {
                                        WallLayout wallLayout = baseobj as WallLayout;
                                        if (wallLayout != null)
                                        {
                                            // Every node with the matching Uuid gets the new
                                            // WallLayout object and its name as display text.
                                            foreach (var item in WallLayoutNodeCollection)
                                            {
                                                if (item.wallLayout.Uuid == wallLayout.Uuid)
                                                {
                                                    item.wallLayout = wallLayout;
                                                    item.Text = wallLayout.Name;
                                                }
                                            }
                                        }
                                    }

                                    else if ((baseobj).GetType() == typeof(Layout))
                                    {
                                        Layout layout = baseobj as Layout;
                                        if (layout != null)
                                        {
                                            // Only the display name changes; a layout that has no
                                            // node is ignored.
                                            if (layoutDictionary.ContainsKey(layout.Uuid))
                                            {
                                                (layoutDictionary[layout.Uuid] as UnitModel).Name = layout.Name;
                                            }
                                        }
                                    }

                                    else if ((baseobj).GetType() == typeof(VideoWall))
                                    {
                                        VideoWall videoWall = baseobj as VideoWall;
                                        if (videoWall != null)
                                        {
                                            // The source-number combobox is enabled only when the
                                            // updated wall is the selected one, is of the
                                            // VIDEOWALL type and was last in GRID mode; nothing
                                            // here disables it.
                                            if (videoWall.m_nWallType == WALL_TYPE.VIDEOWALL && videoWall.m_LastWallModeType == WALLMODE.GRID && ucSelectedWallDevice != null && ucSelectedWallDevice.Uuid == videoWall.Uuid)
                                            {
                                                comboboxSourceNumber.IsEnabled = true;
                                            }
                                        }
                                    }

                                    else if ((baseobj).GetType() == typeof(TileSpot))
                                    {
                                        // The handlers receive the whole payload list. Because
                                        // this runs once per matching item, a payload of n
                                        // TileSpots calls Evt_UpdateTileSpot n times with the same
                                        // list.
                                        Evt_UpdateTileSpot(EvtObj.m_lstData);
                                    }
                                    else if ((baseobj).GetType() == typeof(MonitorSpot))
                                    {
                                        Evt_UpdateMonitorSpot(EvtObj.m_lstData);
                                    }
                                    else if ((baseobj).GetType() == typeof(MonitorSequence))
                                    {
                                        Evt_UpdateMSeq(EvtObj.m_lstData);
                                    }
                                }
                            }
                        }
                        break;
                }

                // For every command, each payload item is passed to UIChangeEvent with its runtime
                // type and the event Uuid, and bmyClick is cleared. With an empty payload,
                // bmyClick keeps its value.
                for (var i = 0; i < EvtObj.m_lstData.Count; i++)
                {
                    var item = EvtObj.m_lstData[i];
                    UIChangeEvent(item.GetType(), EvtObj.m_nCommand, EvtObj.Uuid, item);

                    bmyClick = false;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Removes site nodes that are registered, have no children and have a parent; root sites
        /// stay. Sites are visited by name in reverse, so the result of one pass depends on names.
        /// E.g. parent "A" with only child "B": B is visited first and removed, then A, now empty,
        /// is removed too.
        /// </summary>
        private void DeleteSiteNode()
        {
            List<BaseUnit> sites = dataCenter.SelectItemList(CHANNEL_TYPE.CT_SITE, "list") as List<BaseUnit>;

            sites = sites.OrderBy(item => item.Name).ToList();

            for (int i = sites.Count - 1; i >= 0; i--)
            {
                if (_siteDictionary.ContainsKey(sites[i].Uuid))
                {
                    if (_siteDictionary[sites[i].Uuid].Children.Count == 0)
                    {
                        if (_siteDictionary[sites[i].Uuid].Parent != null)
                        {
                            (_siteDictionary[sites[i].Uuid].Parent as UnitModel).DeleteChild(_siteDictionary[sites[i].Uuid]);
                            _siteDictionary.Remove(sites[i].Uuid);
                        }
                    }
                }
            }
        }

        private void Evt_DeleteObjectAndTreeRefresh()
        {
            // The site table of the logged-in user's parent is the reference list; without it an
            // error is logged and nothing is pruned.
            var site = dataCenter.GetSiteTable(systemManager.m_UserInfo.ParentUuid);

            if (site == null)
            {
                LogManager.OutputDebugString("[NONE]LayoutManagement.Evt_DeleteObjectAndTreeFresh() - SiteTable 이 없습니다.", SUB_LOG_TYPE.ERROR);
                return;
            }

            List<Guid> camList = new List<Guid>();
            foreach (var node in site.List)
            {
                if (node.m_nChannelType == CHANNEL_TYPE.CT_CAMERA)
                {
                    camList.Add(node.m_Uuid);
                }
            }

            // camList holds each camera Uuid once; the Any lookup below scans it for every
            // registered camera.
            camList = camList.Distinct().ToList();

            List<UnitModel> camsToRemove = new List<UnitModel>();

            // Cameras are collected first and removed in a later loop, because removing from
            // _allCameraDictionary while enumerating it would throw.
            foreach (var camDic in _allCameraDictionary)
            {
                if (!camList.Any(item => camDic.Key == item))
                {
                    camsToRemove.Add(camDic.Value);
                    continue;
                }

                // A camera still listed in the table is also pruned when the data center no longer
                // returns a Camera for its Uuid.
                if (dataCenter.SelectItem(CHANNEL_TYPE.CT_CAMERA, camDic.Key) is Camera c == false)
                {
                    camsToRemove.Add(camDic.Value);
                    continue;
                }
            }

            List<UnitModel> emptyDevices = new List<UnitModel>();
            foreach (var model in camsToRemove)
            {
                // Only cameras with a device mapping are removed from the maps and from their
                // device's children; every pruned camera is unassigned from the monitor layout
                // view regardless.
                if (_cameraToDevice.ContainsKey(model))
                {
                    var device = _cameraToDevice[model];

                    if (device != null)
                    {
                        _cameraToDevice.Remove(model);
                        _allCameraDictionary.Remove(model.Uuid);

                        device.Children.Remove(model);
                        // A device is added once per pruned camera, so it can appear several
                        // times; on later visits its removals simply find nothing to remove.
                        emptyDevices.Add(device);
                    }
                }
                MonitorLayoutView.UnassignDeletedCamera(model.Uuid);
            }


            // A device counts as empty when no remaining _cameraToDevice value points to it; this
            // includes transaction cameras, which are mapped but not shown as children.
            foreach (var model in emptyDevices)
            {
                bool hasChild = false;
                foreach (var deviceModel in _cameraToDevice.Values)
                {
                    if (model == deviceModel)
                    {
                        hasChild = true;
                        break;
                    }
                }

                if (!hasChild)
                {
                    if (model.Parent != null)
                    {
                        UnitModel parentSite = model.Parent as UnitModel;
                        if (parentSite != null)
                        {
                            // The device is taken out of its site's device list and children, then
                            // DeleteSiteNode runs once per removed device to drop sites left
                            // childless.
                            _siteToDevices[parentSite].Remove(model);
                            parentSite.Children.Remove(model);
                            DeleteSiteNode();
                        }
                    }
                }
            }
        }
    }
}
