/*
 * Lists the wall-layout sequences stored for the currently selected video wall and lets the user
 * add, delete, run, edit and save them. When the control becomes visible it registers OnEvent and
 * OnResponse with the data center and loads the selected wall: RefreshTreeView fills the static
 * tree collection, and UpdateSequenceInfo with RefreshSequenceItems builds a fixed 100-row grid
 * from a working copy of one sequence. Combo edits in the grid are written into a dictionary keyed
 * by 1-based row order, and save overlays that dictionary onto 100 blank slots before sending the
 * sequence through the system manager. Adding is asynchronous: the add button sets a flag that
 * blocks further adds until the add response arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Unity;
using CommonLib;
using WinFormBasedCustomControl;
using VMM.Model;
using CommonLib.Channels;

namespace VMM
{
	public partial class SequenceManagement : UserControl
	{
		/// <summary>
		/// Resolved from the Unity container only outside design mode, so in the designer both
		/// services stay null and every handler that uses them assumes a running application.
		/// </summary>
		private readonly IDataCenter dataCenter;
		private readonly ISystemManager systemManager;

		/// <summary>
		/// Static, so every instance of this control shares the same grid rows.
		/// RefreshSequenceItems clears it and refills it with up to 100 rows, one per order slot.
		/// </summary>
		private static ObservableCollection<SequenceItem> sequenceItemCollection = new ObservableCollection<SequenceItem>();
		public static ObservableCollection<SequenceItem> SequenceItemCollection
		{
            get { return sequenceItemCollection; }
            set { sequenceItemCollection = value; }
		}	// 시퀀스

		/// <summary>
		/// Working copy of the sequence shown in the grid. RefreshSequenceItems resets it and
		/// rebuilds it, and save rewrites its item list and sends it, refusing when it is null.
		/// </summary>
		private WallSequence m_WallLayoutSeq = new WallSequence();								// 하나의 시퀀스 정보
		/// <summary>
		/// Keys are 1-based order slots, that is grid row index + 1. The combo handlers and
		/// RefreshSequenceItems add or update entries, but only UpdateSequenceInfo clears it, so
		/// entries for rows left blank on reload stay until then.
		/// </summary>
		private System.Collections.Generic.Dictionary< uint, WallSequence.WallSequenceItem> m_dicDataGridItem = new Dictionary<uint, WallSequence.WallSequenceItem>();
		// 시퀀스 컬렉션에 동기화시킴 - 저장할 때 map 을 통해 시퀀스 컬렉션을 읽도록함.

		private VideoWall SelectedWallDevice = null;	// 왼쪽 리스트 중 선택한 wall device		
		/// <summary>
		/// True from the moment an add request is sent until Res_AddObject sees a sequence add
		/// response; while true the add button only shows a warning.
		/// </summary>
		private bool IsSavingSequence = false;

        public SequenceManagement()
        {
            InitializeComponent();

            // Skipping this block in the designer avoids resolving services that only exist in the
            // running application.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                this.systemManager = App.UnityContainer.Resolve<ISystemManager>();

                txtSequenceName.Text = "";
                txtSequenceDescription.Text = "";
                // The IP wall sheet is only used for previews here, so it never accepts edits.
                ucipwallsheet.SetReadOnly(true);
            }
        }

		/// <summary>
		/// Static tree source shared by all instances; holds only sequences whose m_WallUuid
		/// matches the selected wall.
		/// </summary>
		public static ObservableCollection<SequenceNodeItem> SequenceNodeCollection = new ObservableCollection<SequenceNodeItem>();
		/// <summary>
		/// Rebuilds the tree from the data center's stored sequence list, keeping only those of the
		/// selected wall; with no wall selected the tree ends up empty. It then tries to select the
		/// first node, but the container may not exist yet, in which case
		/// ItemContainerGenerator_StatusChanged does the selection once containers are generated.
		/// </summary>
		public void RefreshTreeView()
		{
			SequenceNodeCollection.Clear();
			
			var wallSequences = this.dataCenter.SelectItemList(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT_SEQ, "list") as List<BaseConfig>;
			if (wallSequences != null)
			{
				// The foreach casts every entry to WallSequence, so the list must hold only
				// sequences or an InvalidCastException is thrown.
				foreach (WallSequence item in wallSequences)
				{
					if (SelectedWallDevice != null && SelectedWallDevice.Uuid == item.m_WallUuid)
						SequenceNodeCollection.Add(new SequenceNodeItem(item, false));
				}
			}
			
			if (SequenceNodeCollection.Count > 0)
			{
				var item = treeviewSequence.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
				if (item != null)
				{
					item.IsSelected = true;
				}
			}
		}
					
		/// <summary>
		/// Runs on every show. The StatusChanged subscription removes itself after the first
		/// generation, so it is re-added here each time. Handlers are registered before the wall is
		/// loaded so that events arriving afterwards update this view, and both preview hosts are
		/// hidden until the user previews a layout.
		/// </summary>
		private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
			{
				treeviewSequence.ItemContainerGenerator.StatusChanged += new EventHandler(ItemContainerGenerator_StatusChanged);
				this.dataCenter.SetEventHandler(this.OnEvent, this.OnResponse);
				VideoWall wall = this.dataCenter.GetSelectedWall() as VideoWall;
				if (wall != null)
					Evt_WallDeviceComboItemChanged(wall);
				else
					RefreshTreeView();
				
                if (ucspread.Visibility == Visibility.Visible)
                    ucspread.Visibility = Visibility.Hidden;
                if (ipwallsheethost.Visibility == Visibility.Visible)
                    ipwallsheethost.Visibility = Visibility.Hidden;

				UpdateLanguage();
			}
		}

		/// <summary>
		/// Delegates compare by target and method, so removing a new delegate built from the same
		/// method detaches the one added on show, making this a one-shot selection of the first
		/// node.
		/// </summary>
		private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
		{
			if(treeviewSequence.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				treeviewSequence.ItemContainerGenerator.StatusChanged -= new EventHandler(ItemContainerGenerator_StatusChanged);
				TreeViewItem root = treeviewSequence.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
				if (root != null)
				{
					root.IsSelected = true;
					root.Focus();
                }
			}
		}

		/// <summary>
		/// Dispatches data-center events to the tree handlers; the return value is always 0
		/// whatever the event.
		/// </summary>
		public int OnEvent(EventObj EvtObj)
		{
			switch (EvtObj.m_nCommand)
			{
				case EVENT_TYPE.EVENT_CHANGE_SYSTEMSTATUS:
					// Only the first element of m_lstData is read for a wall change.
					if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVENT_SELECT_VIDEOWALL_INFO)	// wall configure changed
					{
						VideoWall data = EvtObj.m_lstData[0] as VideoWall;
						if (data != null)
						{
							//Select VideoWall changed
							Evt_WallDeviceComboItemChanged((VideoWall)EvtObj.m_lstData[0]);
						}
					}
                    else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVENT_LANGUAGE)
                    {
                        UpdateLanguage();
                    }
					break;
				case EVENT_TYPE.EVENT_ADD_OBJECT:			
					Evt_AddObject(EvtObj);
					break;
				case EVENT_TYPE.EVENT_UPDATE_OBJECT:
					Evt_UpdateObject(EvtObj);
					break;
				case EVENT_TYPE.EVENT_DELETE_OBJECT:
					Evt_DeleteObject(EvtObj);
					break;
			}
			return 0;
		}
		/// <summary>
		/// Adds newly created sequences to the tree when they belong to the selected wall, are not
		/// already present by Uuid, and the tree is below the registry cap. Example: cap 5 with
		/// four nodes shown lets one more in; a sixth is ignored.
		/// </summary>
		private void Evt_AddObject(EventObj EvtObj)
		{
			int maxCnt = 5;
			// The registry value name is built as root + "(" + service name + ")\MaxWLSeqCnt",
			// with 5 passed as the fallback.
			CommUtil.GetRegValue(CommUtil.m_strSVMRoot + "(" + CommonLib.SERVICE_NAME.VMM.ToString() + ")" + "\\" + "MaxWLSeqCnt", ref maxCnt, 5);

			foreach (BaseObj item in EvtObj.m_lstData)
			{
				WallSequence data = item as WallSequence;
				if (data != null)
				{					
					if (SelectedWallDevice != null && SelectedWallDevice.Uuid == data.m_WallUuid)
					{
						bool IsExist = false;
						foreach (SequenceNodeItem node in SequenceNodeCollection)	// add 시 처리
						{
							if (node.wallLayoutSeq.Uuid == data.Uuid)
							{
								IsExist = true;
								break;
							}
						}

						//uuid가 없으면 추가
						if (!IsExist && maxCnt > SequenceNodeCollection.Count)
						{
							SequenceNodeCollection.Add(new SequenceNodeItem(data, false));
						}
					}
				}
			}
		}
		/// <summary>
		/// Replaces the matching node's sequence and label so the tree reflects renames made
		/// elsewhere; only the first data element is used, and an unknown Uuid changes nothing.
		/// </summary>
		private void Evt_UpdateObject(EventObj EvtObj)
		{
			switch (EvtObj.m_nSubCommand)
			{
				case SUB_EVENT_TYPE.SUB_EVENT_SELECT_WALL_LAYOUT_SEQ:
				{
					if (EvtObj.m_lstData.Count > 0)
					{
						WallSequence data = EvtObj.m_lstData[0] as WallSequence;
						if (data == null) 
						{
							return;
						}
					
						foreach (SequenceNodeItem node in SequenceNodeCollection)
						{
							if (node.wallLayoutSeq.Uuid == data.Uuid)
							{
								node.wallLayoutSeq = data;
								node.Text = data.Name;
								break;
							}
						}	
					}
					break;
				}					
			}					
		}
	
		/// <summary>
		/// The deleted sequence is identified by EvtObj.Uuid, not by the data list. The index is
		/// counted alongside the search so RemoveAt hits the matching node, and nothing is removed
		/// when no node matches.
		/// </summary>
		private void Evt_DeleteObject(EventObj EvtObj)
		{
			switch (EvtObj.m_nSubCommand)
			{
				case SUB_EVENT_TYPE.SUB_EVENT_SELECT_WALL_LAYOUT_SEQ:
				{
					int index = 0;
					bool IsExist = false;
					foreach (SequenceNodeItem node in SequenceNodeCollection)
					{
						if (node.wallLayoutSeq.Uuid == EvtObj.Uuid)
						{
							IsExist = true;
							break;
						}
						index++;
					}
					if (IsExist)
					{
						SequenceNodeCollection.RemoveAt(index);
					}
		            break;
				   }
            }
		}

		/// <summary>
		/// Of the responses, only add responses change this view; update and delete responses fall
		/// through and return 0.
		/// </summary>
		public int OnResponse(RequestObj ResObj)
		{
			switch (ResObj.m_nCommand)
			{
				case REQ_TYPE.REQ_ADD_OBJECT:
					Res_AddObject(ResObj);
					break;

				case REQ_TYPE.REQ_UPDATE_OBJECT:
					break;

				case REQ_TYPE.REQ_DELETE_OBJECT:
					break;
			}
			return 0;
		}

		/// <summary>
		/// After removing the node, selection moves to whatever now occupies the removed slot, or
		/// to the previous node when the last one was removed. Example: three nodes, remove index 2
		/// leaves Count 2 == index, so index 1 is selected; remove index 0 leaves Count 2 &gt; 0,
		/// so the new first node is selected.
		/// </summary>
		private void Res_DeleteObject(RequestObj ResObj)
		{
			switch (ResObj.m_nSubCommand)
			{
				case SUB_REQ_TYPE.REQ_WALL_LAYOUT_SEQ:
				{
					if(ResObj.m_lstData.Count > 0)
					{ 
						var item = ResObj.m_lstData[0] as WallSequence;
						if (item != null)
						{
							int index = 0;
							bool IsExist = false;
							foreach (SequenceNodeItem node in SequenceNodeCollection)
							{
								if (node.wallLayoutSeq.Uuid == item.Uuid)
								{
									IsExist = true;
									break;
								}
								index++;
							}
							if (IsExist)
							{
								SequenceNodeCollection.RemoveAt(index);
								if (SequenceNodeCollection.Count > index)
								{
									var newItem = treeviewSequence.ItemContainerGenerator.ContainerFromIndex(index) as TreeViewItem;
									if (newItem != null)
									{
										newItem.IsSelected = true;
									}
								}
								else if (SequenceNodeCollection.Count == index)
								{
									var newItem = treeviewSequence.ItemContainerGenerator.ContainerFromIndex(index - 1) as TreeViewItem;
									if (newItem != null)
									{
										newItem.IsSelected = true;
									}
								}
								else if (SequenceNodeCollection.Count > 0)
								{
									var newItem = treeviewSequence.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
									if (newItem != null)
									{
										newItem.IsSelected = true;
									}
								}
							}
						}
					}
                    break;
				}
			}
		}

		/// <summary>
		/// Same matching and replacement as Evt_UpdateObject, applied to a response rather than an
		/// event.
		/// </summary>
		private void Res_UpdateObject(RequestObj ResObj)
		{
			switch (ResObj.m_nSubCommand)
			{
				case SUB_REQ_TYPE.REQ_WALL_LAYOUT_SEQ:
				{
					if (ResObj.m_lstData.Count > 0)
					{
						WallSequence data = ResObj.m_lstData[0] as WallSequence;
						if (data == null) 
						{
							return;
						}
					
						foreach (SequenceNodeItem node in SequenceNodeCollection)
						{
							if (node.wallLayoutSeq.Uuid == data.Uuid)
							{
								node.wallLayoutSeq = data;
								node.Text = data.Name;
								break;
							}
						}	
					}
					break;
				}						
			}				
		}

		/// <summary>
		/// Clears the saving flag for any sequence add response, even one with no data, so the add
		/// button is usable again. Each matching sequence not yet in the tree is appended, then the
		/// last tree container is selected; that container may still be null if the generator has
		/// not produced it.
		/// </summary>
		private void Res_AddObject(RequestObj ResObj)
		{
			if(ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_WALL_LAYOUT_SEQ)
			{
				IsSavingSequence = false;
			}
			// make
			foreach (BaseObj item in ResObj.m_lstData)
			{
				WallSequence data = item as WallSequence;
				if (data != null)
				{
					if (SelectedWallDevice != null && SelectedWallDevice.Uuid == data.m_WallUuid)
					{
						// UI Make						
						bool IsExist = false;
						foreach (SequenceNodeItem node in SequenceNodeCollection)
						{
							if (node.wallLayoutSeq.Uuid == data.Uuid)
							{
								IsExist = true;
								break;
							}
						}
						if (!IsExist)
						{
							SequenceNodeCollection.Add(new SequenceNodeItem(data, true));
						}

						if (SequenceNodeCollection.Count > 0)
						{
							var lastItem = treeviewSequence.ItemContainerGenerator.ContainerFromIndex(treeviewSequence.Items.Count - 1) as TreeViewItem;
							if (lastItem != null)
							{
								lastItem.IsSelected = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Resets the view for a new wall: clears the text fields, rebuilds the tree for that wall,
		/// clears or reloads the grid, then loads the first sequence's details if any exist. Both
		/// preview hosts are hidden because they may still show the previous wall.
		/// </summary>
		private void Evt_WallDeviceComboItemChanged(VideoWall wallDevice)
		{
			if (SelectedWallDevice == null)
			{
				SelectedWallDevice = new VideoWall();
			}
			SelectedWallDevice = wallDevice.DeepCopy();
			
			txtSequenceName.Text = "";
			txtSequenceDescription.Text = "";
			RefreshTreeView();
			// With null, the grid is reloaded from the tree's current selection if there is one;
			// otherwise it stays empty.
			RefreshSequenceItems(null);

			if (SequenceNodeCollection.Count > 0)
			{
				UpdateSequenceInfo(SequenceNodeCollection[0].wallLayoutSeq);
			}
			ucspread.Visibility = Visibility.Hidden;
            ipwallsheethost.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Checks that a wall is selected and no add is pending, then counts the stored sequences
		/// of this wall against the registry cap. Only then does it send a request for a
		/// default-named sequence; the tree node appears later through the add response or the add
		/// event.
		/// </summary>
		private void buttonSequenceAdd_Click(object sender, RoutedEventArgs e)
		{	
			Language lang = CommonLib.Language.GetInstance();
			if (SelectedWallDevice == null)
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_SELECTWALL"), this);
			}
			else if (IsSavingSequence ==true)
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_ERROR_MSG_SAVING"), this);
			}
			else 
			{
				int nMaxCnt = 5;
				CommUtil.GetRegValue(CommUtil.m_strSVMRoot + "(" + CommonLib.SERVICE_NAME.VMM.ToString() + ")" + "\\" + "MaxWLSeqCnt",	ref nMaxCnt, 5);
				
				uint nCnt = 0;
				var wallSequences = this.dataCenter.SelectItemList(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT_SEQ, "list") as List<BaseConfig>;
				if (wallSequences != null)
				{
					foreach (WallSequence item in wallSequences)
					{
						if (item.m_WallUuid == SelectedWallDevice.Uuid)
							nCnt++;
					}
				}

				// Example: cap 5 with five sequences stored for the wall refuses the add; four
				// lets it through.
				if (nCnt >= nMaxCnt)
				{
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_MAXWLSEQ_COUNT_REACHED"), this);
					return;
				}
				WallSequence newWall = new WallSequence();
				newWall.Name = "New Wall Sequence"; // 이름을 정함.
				newWall.m_WallUuid = SelectedWallDevice.Uuid;
				IsSavingSequence = true;
				this.systemManager.SVMC_AddWallLayoutSeq(newWall);
			}
		}
		/// <summary>
		/// Deletes the selected sequence. If the wall is currently running exactly this sequence,
		/// the user must confirm; on yes the wall mode is set to none, the local wall copy is reset
		/// and sent back, and then the sequence is deleted. Declining leaves everything unchanged.
		/// The tree node itself is removed by the delete event.
		/// </summary>
		private void buttonSequenceDel_Click(object sender, RoutedEventArgs e)
		{
			Language lang = CommonLib.Language.GetInstance();
			if (SelectedWallDevice == null)
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_SELECTWALL"), this);
			}
			else
			{
				bool bRetv = false;
				if (treeviewSequence.SelectedItem != null)
				{
					WallSequence item = ((SequenceNodeItem)treeviewSequence.SelectedItem).wallLayoutSeq;

					Guid lastWallModeUuid = Guid.Empty;
					// This overload also returns, through the ref argument, the Uuid of the object
					// the wall is running.
					if (systemManager.SVMC_GetWallMode(item.m_WallUuid, ref lastWallModeUuid) == WALLMODE.WALLMODE_WALLLAYOUTSEQUENCE)
                    {
						if (lastWallModeUuid == item.Uuid)
						{							
                            if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE")
								, this) == MessageBoxResult.Yes)
							{
								if (systemManager.SVMC_SetWallMode(SelectedWallDevice.ParentUuid, SelectedWallDevice.Uuid, WALLMODE.WALLMODE_TYPENONE, Guid.Empty))
								{
									SelectedWallDevice.m_LastWallModeUuid = Guid.Empty;
									SelectedWallDevice.m_LastWallModeType = WALLMODE.WALLMODE_TYPENONE;
									systemManager.SVMC_SetWallInfo(SelectedWallDevice, true);
								}

								bRetv = systemManager.SVMC_DeleteWallLayoutSeq(SelectedWallDevice.Uuid, item.Uuid);
							}
							else
							{
								return;
							}
						}
						else
						{
							bRetv = systemManager.SVMC_DeleteWallLayoutSeq(SelectedWallDevice.Uuid, item.Uuid);
						}
					}
					else
					{
						bRetv = systemManager.SVMC_DeleteWallLayoutSeq(SelectedWallDevice.Uuid, item.Uuid);
					}
					if(bRetv == true)
					{
						// Reloads the grid after a successful delete; if nothing remains selected,
						// the grid is left empty.
						RefreshSequenceItems(null);
					}
				}
				else
				{
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSEQ"), this);
				}
			}
		}
		/// <summary>
		/// Starts the selected sequence only when the wall is idle (mode none). Otherwise it builds
		/// an error text naming the mode that is running and shows it instead of changing the mode.
		/// </summary>
		private void buttonSequenceRun_Click(object sender, RoutedEventArgs e)
		{
			Language lang = CommonLib.Language.GetInstance();
			if (SelectedWallDevice == null)
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_SELECTWALL"), this);
			}
			else if (treeviewSequence.SelectedItem != null)
			{
				// Overload without the Uuid output; only the mode type matters here.
				WALLMODE lastWallMode = systemManager.SVMC_GetWallMode(SelectedWallDevice.Uuid);
				if(lastWallMode == WALLMODE.WALLMODE_TYPENONE)
				{
					systemManager.SVMC_SetWallMode(SelectedWallDevice.ParentUuid, SelectedWallDevice.Uuid, WALLMODE.WALLMODE_WALLLAYOUTSEQUENCE, ((SequenceNodeItem)treeviewSequence.SelectedItem).wallLayoutSeq.Uuid);
				}
				else
				{
					string errmcs = lang.GetText("IDS_SVM_MSG_ERR_WALLMODE_OPERATING") + Environment.NewLine;
					switch(lastWallMode)
					{
						case WALLMODE.WALLMODE_WALLLAYOUTSEQUENCE:
							errmcs += "[" + lang.GetText("IDS_SVM_WALL_SEQUENCE") + "]";
							break;
						
						case WALLMODE.WOLLMODE_MONITORSEQUENCE:
							errmcs += "[모니터 시퀀스]";
							break;

						case WALLMODE.WALLMODE_WALLSPOT:
							errmcs += "[" + lang.GetText("IDS_SVM_WALL_SPOT") + "]";
							break;

						case WALLMODE.WALLMODE_MONITORSPOT:
							errmcs += "[" + lang.GetText("IDS_SVM_MONITOR_SPOT") + "]";
							break;
						
						case WALLMODE.WALLMODE_TILESPOT:
							errmcs += "[" + lang.GetText("IDS_SVM_TILE_SPOT") + "]";
							break;

						case WALLMODE.WALLMODE_WALLLAYOUTSELECT:
							errmcs += "[" + lang.GetText("IDS_SVM_WALL_LAYOUT") + "]";
							break;
						default:
							errmcs += "[" + lang.GetText("IDS_SVM_ERROR_UNKNOWN") + "]";
							break;
					}


                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MONITOR_SEQUENCE, errmcs, this);
				}
			}
			else
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSEQ"), this);
			}
		}

		/// <summary>
		/// The item argument is not read; the tree and grid are rebuilt from SelectedWallDevice as
		/// it stands.
		/// </summary>
		private void m_cbWall_SelectedItemChanged(WallComboItem item)
		{
			RefreshTreeView();
			RefreshSequenceItems(null);	
		}

		// refrsh list not contorl list.
		private void RefreshSequenceItems(WallSequence sequence = null)
		{
			SequenceItemCollection.Clear();
			// Stays null unless a passed sequence or a selected tree item is found in the data center. In that case
			// the grid is left empty.
			m_WallLayoutSeq = null;

            if (treeviewSequence.SelectedItem != null || sequence != null)
            {
				// This instance is replaced on the next line; the value used is the passed
				// sequence or the data-center lookup.
				WallSequence wallseq = new WallSequence();            
				// The lookup branch runs only when sequence is null, which means the tree has a
				// selected item at this point.
				wallseq = sequence ?? (WallSequence)(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT_SEQ, ((SequenceNodeItem)treeviewSequence.SelectedItem).wallLayoutSeq.Uuid));
				if (wallseq == null)
				{
					return;
				}

                if(m_WallLayoutSeq == null)
                    m_WallLayoutSeq = new WallSequence();
				m_WallLayoutSeq.ParentUuid = wallseq.ParentUuid;
				m_WallLayoutSeq.m_UserGroupUuid = wallseq.m_UserGroupUuid;
				m_WallLayoutSeq.Uuid = wallseq.Uuid;
				m_WallLayoutSeq.m_WallUuid = wallseq.m_WallUuid;
				m_WallLayoutSeq.Description = wallseq.Description;
				m_WallLayoutSeq.Name = wallseq.Name;

				// New item objects are created, so grid edits change these copies rather than the
				// sequence held in the data center; only duration, order and layout Uuid are
				// carried over.
				for(int i=0; i< wallseq.m_lstWallSequenceItem.Count; i++)
				{
					WallSequence.WallSequenceItem item = new WallSequence.WallSequenceItem();
					item.m_nDuration = wallseq.m_lstWallSequenceItem[i].m_nDuration;
					item.m_nOrder = wallseq.m_lstWallSequenceItem[i].m_nOrder;
					item.m_WallLayoutUuid = wallseq.m_lstWallSequenceItem[i].m_WallLayoutUuid;
					m_WallLayoutSeq.m_lstWallSequenceItem.Add(item);
				}

				var data = dataCenter.SelectItemList(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT, "list") as List<BaseConfig>;
				List<WallLayout> wallLayoutList = new List<WallLayout>();
				foreach (WallLayout wallLayoutItem in data)
				{
					// Only layouts of the normal type are offered as sequence steps.
					if (wallLayoutItem.m_nWallLayoutType == WALL_LAYOUT_TYPE.WALLLAYOUTTYPE_NORMAL)
					{
						wallLayoutList.Add(wallLayoutItem);
					}
				}

				if (wallLayoutList != null)
				{
					
					// SelectedWallDevice must be non-null here, or the predicate throws a
					// NullReferenceException.
					var wallLayoutListOfWall = wallLayoutList.FindAll(x=> x.m_WallUuid == SelectedWallDevice.Uuid);

					if (m_WallLayoutSeq != null)
					{
						if(wallLayoutListOfWall!= null)
						{
							// Example: stored items with orders 1 and 3 fill rows 1 and 3 with
							// their layout and duration; rows 2 and 4 to 100 get a duration of -1
							// and Guid.Empty, which the grid shows as blank.
							for (int i = 0; i < 100; i++)
							{
								WallSequence.WallSequenceItem runner = m_WallLayoutSeq.m_lstWallSequenceItem.Find(x => x.m_nOrder == i + 1);
								if (wallLayoutListOfWall != null && runner != null)
								{
									SequenceItemCollection.Add(new SequenceItem((uint)(i + 1), wallLayoutListOfWall, (int)runner.m_nDuration, runner.m_WallLayoutUuid));
									// An existing entry is updated in place; a new slot stores the
									// copied item object itself, so later dictionary edits change
									// m_WallLayoutSeq's item too.
									if (m_dicDataGridItem.ContainsKey((uint)(i + 1)))
									{
										m_dicDataGridItem[(uint)(i + 1)].m_nOrder = (uint)(i + 1);
										m_dicDataGridItem[(uint)(i + 1)].m_WallLayoutUuid = runner.m_WallLayoutUuid;
										m_dicDataGridItem[(uint)(i + 1)].m_nDuration = runner.m_nDuration;
									}
									else
									{
										m_dicDataGridItem.Add((uint)(i + 1), runner);
									}

								}
								else if (wallLayoutListOfWall != null)
								{
									SequenceItemCollection.Add(new SequenceItem((uint)(i + 1), wallLayoutListOfWall, -1, Guid.Empty));
								}
								else
								{
									SequenceItemCollection.Add(new SequenceItem((uint)(i + 1), null, -1, Guid.Empty));
								}
							}
						}
						
					}
				}
            }
        }

		/// <summary>
		/// A null selection clears the name, description and preview caption; a sequence node loads
		/// its details. The preview caption is cleared either way because the old preview no longer
		/// matches.
		/// </summary>
		private void treeviewSequence_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (e.NewValue == null)
			{
				txtSequenceName.Text = "";
				txtSequenceDescription.Text = "";	
				textblockWallLayoutPreviewText.Text = "";
			}
			else
			{
				var data = e.NewValue as SequenceNodeItem;
				if (data != null)
				{
					UpdateSequenceInfo(data.wallLayoutSeq);
					textblockWallLayoutPreviewText.Text = "";
				}
			}
		}

		/// <summary>
		/// The dictionary is cleared first so that edits made on the previous sequence are not
		/// saved into this one. The sequence is re-read from the data center by Uuid; if it is
		/// gone, the grid and text boxes keep their old content.
		/// </summary>
		private void UpdateSequenceInfo(WallSequence wallLayoutSeq)
		{
			m_dicDataGridItem.Clear();
			var item = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT_SEQ, wallLayoutSeq.Uuid) as WallSequence;
			if (item != null)
			{
				RefreshSequenceItems(item);
				txtSequenceName.Text = item.Name;
				txtSequenceDescription.Text = item.Description;
			}
		}

		/// <summary>
		/// Saves the grid edits. The item list is rebuilt as 100 blank slots ordered 1 to 100, then
		/// each dictionary entry replaces slot key-1. Example: entry {2: layout X, 10} replaces
		/// list index 1. Keys must lie in 1 to 100, or RemoveAt throws ArgumentOutOfRangeException.
		/// </summary>
		private void buttonSequenceSave_Click(object sender, RoutedEventArgs e)
		{
			Language lang = CommonLib.Language.GetInstance();
			if (treeviewSequence.SelectedItem == null)
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSEQ"), this);
				return;
			}

			if (m_WallLayoutSeq == null)
			{
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSEQ"), this);
				return;
			}

			m_WallLayoutSeq.m_lstWallSequenceItem.Clear();
			
			//밑바탕을 시퀀스로 채우고, 그 위에 map의 값을 덮어씌운다.
			for (uint i = 0; i < 100; i++)
			{
				WallSequence.WallSequenceItem newItem = new WallSequence.WallSequenceItem();
				newItem.m_nOrder = i + 1;
				m_WallLayoutSeq.m_lstWallSequenceItem.Add(newItem);
			}
			//map에 지정된 순서대로 넣어준다.
			foreach (uint key in m_dicDataGridItem.Keys)
			{
				m_WallLayoutSeq.m_lstWallSequenceItem.RemoveAt((int)(key - 1));
				m_WallLayoutSeq.m_lstWallSequenceItem.Insert((int)(key - 1), m_dicDataGridItem[key]);
			}
			// The name is trimmed but the description is stored as typed.
			m_WallLayoutSeq.Name = txtSequenceName.Text.Trim();
			m_WallLayoutSeq.Description = txtSequenceDescription.Text;

			bool IsUpdated = false;
			// The stored original is used to find out whether this sequence is running on its
			// wall; if it is, the same confirm-and-stop flow as delete runs before the update is
			// sent.
			WallSequence Original = (WallSequence)(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT_SEQ, ((SequenceNodeItem)treeviewSequence.SelectedItem).wallLayoutSeq.Uuid));
			Guid lastWallModeUuid = Guid.Empty;
			if (Original != null)
			{
				if (systemManager.SVMC_GetWallMode(Original.m_WallUuid, ref lastWallModeUuid) == WALLMODE.WALLMODE_WALLLAYOUTSEQUENCE)
				{
					if (lastWallModeUuid == Original.Uuid)
					{
                        if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE")
							, this) == MessageBoxResult.Yes)
						{
							if (SelectedWallDevice != null
							   && systemManager.SVMC_SetWallMode(SelectedWallDevice.ParentUuid, SelectedWallDevice.Uuid, WALLMODE.WALLMODE_TYPENONE, Guid.Empty) == true)
							{
								SelectedWallDevice.m_LastWallModeUuid = Guid.Empty;
								SelectedWallDevice.m_LastWallModeType = WALLMODE.WALLMODE_TYPENONE;
								systemManager.SVMC_SetWallInfo(SelectedWallDevice, true);

							}
							IsUpdated = systemManager.SVMC_SetWallLayoutSeq(m_WallLayoutSeq);
						}
						else
						{
							return;
						}
					}
					else
					{
						IsUpdated = systemManager.SVMC_SetWallLayoutSeq(m_WallLayoutSeq);
					}
				}
				else
				{
					IsUpdated = systemManager.SVMC_SetWallLayoutSeq(m_WallLayoutSeq);
				}
			}
			else
			{
                // No stored original means nothing is sent; only an alert is shown.
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MONITOR_SEQUENCE, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_MONITORSEQ"));
			}
		}

        /// <summary>
        /// Previews the layout chosen in the selected grid row. A row with no layout chosen (index
        /// &lt; 0) does nothing. A chosen entry with an empty Uuid gets a 1x1 spread marked "1".
        /// Non-enterprise walls draw in the spread control from the data-center wall; enterprise
        /// walls use the IP sheet sized to the wall's rows and columns.
        /// </summary>
        private void buttonWallLayoutPreview_Click(object sender, RoutedEventArgs e)
        {
            SequenceItem runner = _datagrid.SelectedIndex < 0 ? null : _datagrid.Items[_datagrid.SelectedIndex] as SequenceItem;
            if (runner == null || runner.SelectedWallLayoutIndex < 0)
            {
                return;
            }

            WallLayout selectedWallLayout = runner.WallLayoutSeqComboItemCollection[runner.SelectedWallLayoutIndex].wallLayout.DeepCopy();
			if (selectedWallLayout.Uuid == Guid.Empty)
			{
				ucspread.MakeWallLayoutSize(1, 1);
				ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SEQUENCE, 0, 0, "1", "");				
			}

            if (SelectedWallDevice.m_nWallType != WALL_TYPE.ENTERPRISE)
            {
                ucspread.Visibility = Visibility.Visible;
                ipwallsheethost.Visibility = Visibility.Hidden;
                VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_VIDEOWALL, SelectedWallDevice.Uuid) as VideoWall;
                ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SEQUENCE, wall, selectedWallLayout);	
            }
            else
            {
                ucspread.Visibility = Visibility.Hidden;
                ipwallsheethost.Visibility = Visibility.Visible;
                ucipwallsheet.SetROWxCOLUMN(SelectedWallDevice.m_nRow, SelectedWallDevice.m_nColumn);
                ucipwallsheet.SetOriginalResolution(3360, 1050);
                SetIPWallLayout(selectedWallLayout);
            }
            textblockWallLayoutPreviewText.Text = selectedWallLayout.Name;
        }
        
		/// <summary>
		/// Records the chosen layout for row SelectedIndex+1 in the dictionary, creating the entry
		/// if needed, and previews it. It then syncs the row: a real layout on a row with no
		/// duration selects the first duration, while an empty layout resets both selections to -1.
		/// </summary>
		private void comboWallLayout_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0 && _datagrid.SelectedIndex > -1)
			{				
				WallLayout item = ((WallLayoutSeqComboItem)e.AddedItems[0]).wallLayout;
				// Assumes m_WallLayoutSeq is non-null, which holds once a sequence has been loaded
				// into the grid.
				Debug.WriteLine("WallLayoutSeqUID:" + m_WallLayoutSeq.Uuid);
				uint idx = (uint)(_datagrid.SelectedIndex + 1);

				// map인 m_dicDataGridItem에 해당 uuid 로 변경
				if (m_dicDataGridItem.ContainsKey(idx))
				{
					m_dicDataGridItem[idx].m_WallLayoutUuid = item.Uuid;
					m_dicDataGridItem[idx].m_nOrder = idx;
				}
				else
				{
					WallSequence.WallSequenceItem wallitem = new WallSequence.WallSequenceItem();
					wallitem.m_WallLayoutUuid = item.Uuid;
					wallitem.m_nOrder = idx;
					m_dicDataGridItem.Add(idx, wallitem);
				}

				// The preview is skipped when the wall is no longer in the data center, but the
				// dictionary change above is kept.
				VideoWall selectedWallDevice = (VideoWall)(dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_VIDEOWALL, SelectedWallDevice.Uuid));

				if (selectedWallDevice == null)
				{
					return;
				}
				if (SelectedWallDevice.m_nWallType != WALL_TYPE.ENTERPRISE)
				{
					ucspread.Visibility = Visibility.Visible;
					ipwallsheethost.Visibility = Visibility.Hidden;
					ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SEQUENCE, selectedWallDevice, item);
				}
				else
				{
					ucspread.Visibility = Visibility.Hidden;
					ipwallsheethost.Visibility = Visibility.Visible;
					ucipwallsheet.SetROWxCOLUMN(selectedWallDevice.m_nRow, selectedWallDevice.m_nColumn);
					ucipwallsheet.SetOriginalResolution(3360, 1050);
					SetIPWallLayout(item);
				}
				
				textblockWallLayoutPreviewText.Text = item.Name;
				

				foreach (SequenceItem seq_item in SequenceItemCollection)
				{
					// Example: row 4 blank (duration index -1) and a real layout chosen, so
					// duration index 0 is selected and the layout index is set to that layout's
					// position in the row's choices.
					if (idx == seq_item.Index && seq_item.SelectedDurationIndex == -1 && item.Uuid != Guid.Empty)
					{
						seq_item.SelectedDurationIndex = 0;
						int i = 0;
						foreach (WallLayoutSeqComboItem wallLayoutItem in seq_item.WallLayoutSeqComboItemCollection)
						{
							if (wallLayoutItem.wallLayout.Uuid == item.Uuid)
							{
								seq_item.SelectedWallLayoutIndex = i++;
								break;
							}
							i++;
						}
						break;
					}
					else if (idx == seq_item.Index && item.Uuid == Guid.Empty)
					{
						seq_item.SelectedDurationIndex = -1;
						seq_item.SelectedWallLayoutIndex = -1;
						break;
					}
				}
			}
		}

        /// <summary>
        /// Closes every window on the IP sheet, then adds one window per layout item that has a
        /// monitor item. For layout-type items, the pattern, camera Uuids and screen mode come from
        /// the stored Layout config; a missing config leaves those fields as they were.
        /// </summary>
        private void SetIPWallLayout(WallLayout walllayout)
        {
            ucipwallsheet.SetWindowsAllClose();
            TARGETSOURCEINFO targetsourceinfo = new TARGETSOURCEINFO();
            foreach (WallLayout.WallLayoutItem item in walllayout.m_lstWallLayoutItem)
            {
                if (item.m_MonitorItemUuid == Guid.Empty)
                {
                    continue;
                }

                targetsourceinfo.nMonitorItemType = item.m_nMonitorItemType;
                if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.LAYOUT)
                {
                    Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_LAYOUT, item.m_MonitorItemUuid) as Layout;
					if (layout != null)
					{
                        targetsourceinfo.nPattern = layout.m_nPattern;
						// Array.Copy requires nlstCamUID to be at least as long as m_arrCamUuid,
						// or it throws ArgumentException.
						Array.Copy(layout.m_arrCamUuid, targetsourceinfo.nlstCamUID, layout.m_arrCamUuid.Length);
                        targetsourceinfo.nScreenMode = layout.m_nScreenMode;
					}
                }

                targetsourceinfo.nTargetUID = targetsourceinfo.WinUnit.nWinUnitUID;

                ucipwallsheet.AddWindow(targetsourceinfo); 
            }
        }

        /// <summary>
        /// Records the chosen duration for row SelectedIndex+1. A row with no entry yet gets one
        /// with an empty layout Uuid, so at save time that slot carries a duration but no layout.
        /// </summary>
        private void comboDuration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && _datagrid.SelectedIndex > -1)
            {
                int intervalMs = ((WallLayoutDurationSeqComboItem)e.AddedItems[0]).Duration;
                uint idx = (uint)(_datagrid.SelectedIndex + 1);
                Debug.WriteLine("WallLayoutSeqUID:" + m_WallLayoutSeq.Uuid);

                // map인 m_dicDataGridItem에 해당 uuid 로 변경
                if (m_dicDataGridItem.ContainsKey(idx))
                {
                    m_dicDataGridItem[idx].m_nOrder = idx;
                    m_dicDataGridItem[idx].m_nDuration = (uint)intervalMs;
                }
                else
                {
					WallSequence.WallSequenceItem wallitem = new WallSequence.WallSequenceItem();
					wallitem.m_WallLayoutUuid = Guid.Empty;
					wallitem.m_nOrder = idx;
                    wallitem.m_nDuration = (uint)intervalMs;
                    m_dicDataGridItem.Add(idx, wallitem);
                }
            }
        }

		/// <summary>
		/// Called on every show and on the language event; rereads every caption and tooltip from
		/// the language singleton.
		/// </summary>
		private void UpdateLanguage()
		{
			Language lang = CommonLib.Language.GetInstance();
			textblockSequenceList.Text = lang.GetText("IDS_SVM_WALL_SEQUENCE_LIST");
			textblockSequenceName.Text = lang.GetText("IDS_SVM_NAME");
			textblockSequenceDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");
			textblockSequenceInfo.Text = lang.GetText("IDS_SVM_WALL_SEQUENCE_INFO");
			textblockWallLayoutPreview.Text = lang.GetText("IDS_SVM_PREVIEW_WALLLAYOUT");
			//datagrid
			datagridHeaderIndex.Header = lang.GetText("IDS_SVM_NUMBER");
			datagridHeaderWallLayout.Header = lang.GetText("IDS_SVM_WALL_LAYOUT");
			datagridHeaderTime.Header = lang.GetText("IDS_SVM_DURATION");

			buttonApply.Content = lang.GetText("IDS_SVM_APPLY"); // button 을 textblock 타입처럼 언어변경
			buttonSequenceAdd.ToolTip = lang.GetText("IDS_SVM_ADD");
            buttonSequenceDel.ToolTip = lang.GetText("IDS_SVM_DELETE");
            buttonSequenceRun.ToolTip = lang.GetText("IDS_SVM_RUN");
			buttonSequenceSave.ToolTip = lang.GetText("IDS_SVM_SAVE");
			buttonApply.ToolTip = lang.GetText("IDS_SVM_SAVE");
		}
		/// <summary>
		/// Texts over 64 characters are cut to their first 64. Setting Text raises TextChanged
		/// again, but the shortened text passes the check, so this does not loop.
		/// </summary>
		private void txtSequenceName_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (txtSequenceName.Text.Length > 64)
			{
				Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
				txtSequenceName.Text = txtSequenceName.Text.Substring(0, 64);
			}
		}

		/// <summary>
		/// Same 64-character limit and truncation as the name field.
		/// </summary>
		private void txtSequenceDescription_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (txtSequenceDescription.Text.Length > 64)
			{
				Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VIDEO_WALL, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
				txtSequenceDescription.Text = txtSequenceDescription.Text.Substring(0, 64);
			}
		}
		/// <summary>
		/// Walks up the visual tree one parent at a time and returns the first Window found, or
		/// null when the root is reached without one; the alert then gets a null owner.
		/// </summary>
		private Window FindParentWindow(DependencyObject child)
		{
			DependencyObject parent = VisualTreeHelper.GetParent(child);

			//CHeck if this is the end of the tree
			if (parent == null) return null;

			Window parentWindow = parent as Window;
			if (parentWindow != null)
			{
				return parentWindow;
			}
			else
			{
				//use recursion until it reaches a Window
				return FindParentWindow(parent);
			}
		}

		/// <summary>
		/// Each resize resets the spread to a 0x0 size, dropping any preview shown in it.
		/// </summary>
		private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			ucspread.MakeWallLayoutSize(0, 0);
		}
		
		/// <summary>
		/// Backing field for m_nOriginalResolution; a default Size is 0x0 until something assigns
		/// it.
		/// </summary>
		Size ul;
		private Size m_nOriginalResolution
		{
			get { return ul; }
			set { ul = value; }
		}
		/// <summary>
		/// Scales a UI value to original coordinates by original/view. Example: original width 1920
		/// and view width 960 map x = 100 to 200. A zero view width gives an infinite or NaN result
		/// rather than an exception, because these are doubles.
		/// </summary>
		private double ConvertSizeX_UItoOriginal(double XorWidth)
		{
			return XorWidth * (m_nOriginalResolution.Width / ucipwallsheet.ViewSize.Width);
		}

		private double ConvertSizeY_UItoOriginal(double YorHeight)
		{
			return YorHeight * (m_nOriginalResolution.Height / ucipwallsheet.ViewSize.Height);
		}


		/// <summary>
		/// Inverse of ConvertSizeX_UItoOriginal: with original width 1920 and view width 960, x =
		/// 200 maps back to 100.
		/// </summary>
		private double ConvertSizeX_OriginaltoUI(double XorWidth)
		{
			return XorWidth * (ucipwallsheet.ViewSize.Width / m_nOriginalResolution.Width);
		}

		private double ConvertSizeY_OriginaltoUI(double YorHeight)
		{
			return YorHeight * (ucipwallsheet.ViewSize.Height / m_nOriginalResolution.Height);
		}
	}
}
