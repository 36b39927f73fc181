/*
 * Saves the wall layout that is being edited in the spreadsheet, and routes incoming system events
 * to the view refreshers. The save button handler checks the name and description, then opens a
 * popup that asks whether to save, save as or cancel. Save overwrites the selected layout through
 * SaveWallLayout, which sends the rebuilt layout and, only after the server accepts it, removes
 * camera-group monitor layouts that are no longer referenced. If the wall's current mode uses the
 * selected layout, the mode must first be cleared to NONE. OnEvent moves each event onto the UI
 * thread before it dispatches on command and subcommand.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonLib;

namespace VMM
{
	/// <summary>
	/// Layout Mangement Class
	/// </summary>
	public partial class LayoutManagement : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Every input check and the wall lookup run before the save popup opens. If the wall
		/// device is no longer in dataCenter, the handler returns without showing any message.
		/// </summary>
		private void buttonSave_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// This runs on every click, so the dictionary is cleared even when a later check
			// rejects the input.
			this.ucspread.dicSourceMTile.Clear();

            this.buttonSave.Focusable = false;
			CommonLib.Language language = CommonLib.Language.GetInstance();
			bool success = false;
			// Whitespace-only names are rejected here because the text is trimmed before its
			// length is tested.
			if (this.textboxWallLayoutName.Text.Trim().Length == 0)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_WARNING, language.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), FindParentWindow(this));
				return;
			}
            else if (this.textboxWallLayoutName.Text.Length > 64 || this.textboxWallLayoutDescription.Text.Length > 64)
            {
                // The 64-character limit is checked on untrimmed text. A name of 62 characters
                // with three trailing spaces therefore fails, although the trimmed name would fit.
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_WARNING, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                return;
            }

			popupSave pSave = new popupSave();

			System.Windows.Window parent = FindParentWindow(this);
			if (parent != null)
			{
				// Centers the popup on the parent. For example, Top 100, ActualHeight 800 and
				// popup Height 200 give 100 + 400 - 100 = 400.
				pSave.Top = parent.Top + (parent.ActualHeight / 2) - (pSave.Height / 2);
				pSave.Left = parent.Left + (parent.ActualWidth / 2) - (pSave.Width / 2);
			}
			else
			{
				pSave.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
			}

			CommonLib.Channels.VideoWall wallDevice = this.dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.VIDEOWALL, this.ucSelectedWallDevice.Uuid) as CommonLib.Channels.VideoWall;
			if (wallDevice == null)
				return;

			CommonLib.Channels.WallLayout ModifiedWallLayout = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.WALLLAYOUT, wallDevice.m_LastWallModeUuid) as CommonLib.Channels.WallLayout;
			// The dialog is modal, so SaveType is read only after the user has chosen.
			pSave.ShowDialog();
			 
			CommonLib.Channels.WallLayout WallLayoutToSave = new CommonLib.Channels.WallLayout();

			// The stored layout replaces the fresh object only while the selected node is still in
			// the tree. Otherwise the new empty layout just receives the name and description.
			if (WallLayoutTree.Items.IndexOf(this.selectedWallLayoutNodeItem) != -1)
			{
				WallLayoutToSave = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.WALLLAYOUT, this.selectedWallLayoutNodeItem.wallLayout.Uuid) as CommonLib.Channels.WallLayout;
			}
			
			if (WallLayoutToSave == null)
				return;

			WallLayoutToSave.Name = textboxWallLayoutName.Text.Trim();
			WallLayoutToSave.Description = textboxWallLayoutDescription.Text;

            CommonLib.Channels.VideoWall DeepCopyWall = this.ucSelectedWallDevice.DeepCopy();

			if (DeepCopyWall == null)
				return;

			// The stored wall with the same Uuid supplies m_LastWallModeType and
			// m_LastWallModeUuid, which drive the wall-mode checks below.
			CommonLib.Channels.VideoWall wallDePen = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.VIDEOWALL, DeepCopyWall.Uuid) as CommonLib.Channels.VideoWall;

			// Only the item types are read from the spread here: ucspread.SaveWallLayout would already
			// add camera group monitor layouts to the server, and SaveWallLayout builds the layout again.
			CommonLib.Channels.WallLayout NewWallLayout = WallLayoutToSave.DeepCopy();
			NewWallLayout.m_lstWallLayoutItem.Clear();
			// Tiles are visited row by row, and untagged tiles are skipped. On a 2x3 wall the
			// order is (0,0),(0,1),(0,2),(1,0)…, and the list can hold fewer than six items.
			for (int nrow = 0; nrow < DeepCopyWall.m_nRow; nrow++)
				for (int ncol = 0; ncol < DeepCopyWall.m_nColumn; ncol++)
					if (ucspread.GetMonitorTileTag(nrow, ncol) != null)
						NewWallLayout.m_lstWallLayoutItem.Add(new CommonLib.Channels.WallLayout.WallLayoutItem() { m_nMonitorItemType = ucspread.GetMonitorTileTag(nrow, ncol).nItemType });

            // Save As adds a new layout, which no wall sequence or spot uses yet.
            if (pSave.SaveType == SAVE_TYPE.SAVE && IsAdvancedWall(NewWallLayout))
			{
                // When the check fails, nothing is sent and the handler returns after the warning.
                if (IsWallIncludedInWallSequenceOrSpot(NewWallLayout))
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_WARNING, language.GetText("IDS_SVM_MSG_ERR_ADVANCEDWALL_CANNOT_ADAPT_WALLSEQ_AND_WALLSPOT"), FindParentWindow(this));
					return;
				}
			}

			if (textboxWallLayoutName.Text.Length == 0)
				return;
			// This is -1 when the selected node is not in the tree. SaveWallLayout receives that
			// value unchanged.
			int idx = WallLayoutTree.Items.IndexOf(this.selectedWallLayoutNodeItem);

			if (pSave.SaveType == SAVE_TYPE.SAVE)
			{
				// Asks whether the selected layout belongs to the wall's current mode. Only a
				// SUCCESS result together with a mode other than NONE leads to the confirmation
				// path.
				RES_CODE resCode = dataCenter.CheckItemInWallMode(wallDePen.m_LastWallModeType, wallDePen.m_LastWallModeUuid, CommonLib.Channels.CONFIGURATION_TYPE.WALLLAYOUT, this.selectedWallLayoutNodeItem.wallLayout.Uuid);

				if ((wallDePen.m_LastWallModeType != WALLMODE.NONE) && (resCode == RES_CODE.SUCCESS))
				{
					language = CommonLib.Language.GetInstance();

					bool bExistWallLayout = false;

					System.Guid guWall = System.Guid.Empty;
					System.Guid guWallLayout = System.Guid.Empty;

					if (wallDePen.m_LastWallModeType == WALLMODE.SEQUENCE)
					{
						CommonLib.Channels.WallSequence wallSequence = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.WALLSEQUENCE, wallDePen.m_LastWallModeUuid) as CommonLib.Channels.WallSequence;
						foreach (CommonLib.Channels.WallSequence.WallSequenceItem itemWallLayout in wallSequence.m_lstWallSequenceItem)
						{
							// The node Uid is parsed on each pass. If it does not parse, guWall
							// stays Guid.Empty and is compared as that value.
							if (System.Guid.TryParse(selectedWallLayoutNodeItem.Uid, out guWallLayout))
								guWall = guWallLayout;

							if (guWall == itemWallLayout.m_WallLayoutUuid)
							{
								bExistWallLayout = true;
								break;
							}
						}
					}
					else if (wallDePen.m_LastWallModeType == WALLMODE.SPOT)
					{
						CommonLib.Channels.WallSpot wallSpot = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.WALLSPOT, wallDePen.m_LastWallModeUuid) as CommonLib.Channels.WallSpot;
						foreach (CommonLib.Channels.WallSpot.WallSpotEvent itemWallLayout in wallSpot.m_lstWallSpotEvent)
						{
							if (System.Guid.TryParse(selectedWallLayoutNodeItem.Uid, out guWallLayout))
								guWall = guWallLayout;

							if (guWall == itemWallLayout.m_nWallLayoutUuid)
							{
								bExistWallLayout = true;
								break;
							}
						}
					}
					else if (wallDePen.m_LastWallModeType == WALLMODE.LAYOUT)
					{
						// Layout mode has no item list, so the mode's own uuid is compared
						// directly with the selected layout.
						if (wallDePen.m_LastWallModeUuid == this.selectedWallLayoutNodeItem.wallLayout.Uuid)
						{
							bExistWallLayout = true;
						}
					}

					// If the user answers No to the prompt, nothing is saved and no message is
					// shown.
					if (bExistWallLayout == true)
					{
						popupMessageBoxYesNo popBox = new popupMessageBoxYesNo();

						if (popBox.ShowDialog(MESSAGEBOX_TITLE.MB_WARNING, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == System.Windows.MessageBoxResult.Yes)
						{
							// The wall mode is cleared on the server before the layout changes. If
							// this fails, the method returns without saving.
							bool bChangeWallMode = systemManager.SVMC_SetWallMode(wallDePen.ParentUuid, wallDePen.Uuid, WALLMODE.NONE, System.Guid.Empty);
							if (bChangeWallMode == true)
							{
								// The local wall is set to match the server and is then sent as
								// wall info.
								wallDePen.m_LastWallModeUuid = System.Guid.Empty;
								wallDePen.m_LastWallModeType = WALLMODE.NONE;

								systemManager.SVMC_SetWallInfo(wallDePen, true);
							}
							else
							{
								return;
							}

							SaveWallLayout(WallLayoutToSave, wallDePen, idx);
						}
					}
					else
					{
						SaveWallLayout(WallLayoutToSave, wallDePen, idx);
					}
				}
				else
				{
					// A group auto-sync wall that is not in a wall mode sends the stored layout
					// with only its name and description changed. This path skips the spreadsheet
					// rebuild, the camera-group cleanup and the result popup.
					if (wallDePen.m_nWallType == WALL_TYPE.GROUP_AUTOSYNC)
					{
						// Group Wall Save bigan, when isn't wall mode now.
						systemManager.SVMC_SetWallLayout(WallLayoutToSave);
					}
					else
						SaveWallLayout(WallLayoutToSave, wallDePen, idx);
				}
				// The tree is re-sorted after every Save path, including one where the user
				// declined the prompt.
				WallLayoutSearchSort();
			}
			else if (pSave.SaveType == SAVE_TYPE.SAVEAS)
			{
				int nMaxWallLayoutCount = 20;
				// The limit defaults to 20 unless the registry value supplies another number.
				CommUtil.GetRegValue(@"SVM(VMM)\MaxWLCnt", ref nMaxWallLayoutCount, 20);

				// The count of tree nodes is compared with the limit. With a limit of 20 and 20
				// nodes, Save As is blocked.
				if (nMaxWallLayoutCount <= WallLayoutNodeCollection.Count)
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_WARNING, language.GetText("IDS_SVM_MSG_MAXWL_COUNT_REACHED"), FindParentWindow(this));
					return;
				}

				popupNewWallLayout pNewLayout = new popupNewWallLayout();

				if (pNewLayout.ShowDialog(MESSAGEBOX_TITLE.MB_QUESTION, this) ==  System.Windows.MessageBoxResult.OK)
				{
                    // An empty name in the new-layout popup only raises a warning, and no layout
                    // is added.
                    if (pNewLayout.strName.Trim().Length == 0)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_WARNING, language.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), FindParentWindow(this));
                    }
                    else
                    {
                        // Wall Layout save as
                        CommonLib.Channels.WallLayout saveToDiffLayoutWallLayout = ucspread.SaveWallLayout(WallLayoutToSave, DeepCopyWall.DeepCopy());
                        // The layout is built from the selected layout and a copy of the wall. The
                        // name typed in the popup then overrides the one taken from the text box.
                        saveToDiffLayoutWallLayout.Name = pNewLayout.strName.Trim();

                        WallLayoutSearchSort();
                        // Wall Layout save as when layout change.
                        success = systemManager.SVMC_AddWallLayout(saveToDiffLayoutWallLayout);
                        // The UI thread blocks for 300 ms. After that the last tree container is
                        // selected whether or not the add succeeded. ContainerFromIndex returns
                        // null if that container is not generated, and then nothing is selected.
                        System.Threading.Thread.Sleep(300);
                        TreeViewItem itemview = this.WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(WallLayoutNodeCollection.Count - 1) as TreeViewItem;
                        if (itemview != null)
                        {
                            itemview.IsSelected = true;
                        }

                        if (success == true)
                        {
                            // The before-tile list is cleared only when the add succeeds.
                            ucspread.glistbeforeTile.Clear();
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
                        }
                        else
                        {
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_ERROR, language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
                        }
                    }
				}
			}
			else if (pSave.SaveType == SAVE_TYPE.CANCEL)
			{
				// Cancel closes the popup and saves nothing.
				pSave.Close();
			}
		}
		/// <summary>
		/// The stored layout of the selected node acts as the baseline for cleanup. If it is
		/// missing, the method returns silently.
		/// </summary>
		private void SaveWallLayout(CommonLib.Channels.WallLayout wallLayout, CommonLib.Channels.VideoWall wallDevice, int idx)
		{
			CommonLib.Language language = CommonLib.Language.GetInstance();
			bool success = false;
            
            CommonLib.Channels.WallLayout savedWallLayout = null;

			if ((savedWallLayout = (CommonLib.Channels.WallLayout)this.dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.WALLLAYOUT, this.selectedWallLayoutNodeItem.wallLayout.Uuid)) == null)
				return;

			// The spreadsheet builds the layout to send from the given layout and a copy of the
			// wall.
			CommonLib.Channels.WallLayout NewWallLayout = ucspread.SaveWallLayout(wallLayout, wallDevice.DeepCopy());

            // The stored parent is kept, so the rebuilt layout stays under the same owner.
            NewWallLayout.ParentUuid = savedWallLayout.ParentUuid;

            // Cleanup runs only after SetWallLayout succeeds, so a failed save keeps the
            // camera groups the stored layout still uses.
			success = this.systemManager.SVMC_SetWallLayout(NewWallLayout);

			if (success == true)
			{
				// "SET" compares the stored layout with the rebuilt one, so only monitor layouts
				// that are no longer referenced are candidates for deletion.
				DeleteCameraGroupMonitorLayouts("SET", savedWallLayout, NewWallLayout);

				// Clearing the before-tile list happens only after a successful save, like the
				// cleanup.
				ucspread.glistbeforeTile.Clear();

				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
			}
			else
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MB_ERROR, language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
			}
			
		}

		/// <summary>
		/// Renames each referenced monitor layout to the wall layout name plus a 1-based index, for
		/// example "Lobby_1", "Lobby_2". The method returns at the first missing layout, so later
		/// items keep their names.
		/// </summary>
		void SetWallLayoutItem(CommonLib.Channels.WallLayout wallLayout)
		{
			for(int nIndex = 0; nIndex < wallLayout.m_lstWallLayoutItem.Count; nIndex ++)
			{
				CommonLib.Channels.WallLayout.WallLayoutItem info = wallLayout.m_lstWallLayoutItem[nIndex];
				CommonLib.Channels.Layout layout = this.dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.LAYOUT, info.m_MonitorItemUuid) as CommonLib.Channels.Layout;
				if (layout == null)
					return;

				layout.Name = wallLayout.Name + "_" + (nIndex + 1).ToString();
				this.systemManager.SVMC_SetMonitorLayout(layout);			
			}
		}
		 
		/// <summary>
		/// With "SET", a camera-group layout from the original is deleted only when no item in the
		/// saved layout still references it. With "DELETE", every camera-group layout in the saved
		/// layout is deleted. Any other command does nothing.
		/// </summary>
		void DeleteCameraGroupMonitorLayouts(string Command, CommonLib.Channels.WallLayout OriginWallLayout, CommonLib.Channels.WallLayout SavedWallLayout)
		{
			if (Command == "SET")
			{
				bool bDidChange = false;

				// The sort changes the order of the original layout's list in place.
				OriginWallLayout.m_lstWallLayoutItem.Sort(delegate(CommonLib.Channels.WallLayout.WallLayoutItem a, CommonLib.Channels.WallLayout.WallLayoutItem b)
				{
					return a.m_nWallMonitorIndex.CompareTo(b.m_nWallMonitorIndex);
				});

				// Items whose monitor uuid is Guid.Empty are skipped, so they are never looked up
				// or deleted.
				for (int nIndex1stWall = 0; nIndex1stWall < OriginWallLayout.m_lstWallLayoutItem.Count; nIndex1stWall++)
				{
					bDidChange = false;

					if (OriginWallLayout.m_lstWallLayoutItem[nIndex1stWall].m_MonitorItemUuid != System.Guid.Empty)
					{
						for (int i = 0; i < SavedWallLayout.m_lstWallLayoutItem.Count; i++)
						{
							if (OriginWallLayout.m_lstWallLayoutItem[nIndex1stWall].m_MonitorItemUuid ==
								SavedWallLayout.m_lstWallLayoutItem[i].m_MonitorItemUuid)
							{
								// Despite its name, true means the uuid is still referenced and
								// the layout is kept. The loop does not break, and any single
								// match is enough.
								bDidChange = true;
							}
						}

						if (bDidChange == false)
						{
							CommonLib.Channels.Layout MonitorlayoutToDelete = (CommonLib.Channels.Layout)this.dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.LAYOUT, OriginWallLayout.m_lstWallLayoutItem[nIndex1stWall].m_MonitorItemUuid);

							// Layouts of other types are kept even when they are no longer
							// referenced.
							if ((MonitorlayoutToDelete != null) && (MonitorlayoutToDelete.m_nLayoutType == LAYOUT_TYPE.CAMERAGROUP))
							{
								systemManager.SVMC_DeleteMonitorLayout(OriginWallLayout.m_lstWallLayoutItem[nIndex1stWall].m_MonitorItemUuid);
							}
						}

					}
				}
			}
			else if (Command == "DELETE")
			{
				SavedWallLayout.m_lstWallLayoutItem.Sort(delegate(CommonLib.Channels.WallLayout.WallLayoutItem a, CommonLib.Channels.WallLayout.WallLayoutItem b)
				{
					return a.m_nWallMonitorIndex.CompareTo(b.m_nWallMonitorIndex);
				});

				for (int nIndex = 0; nIndex < SavedWallLayout.m_lstWallLayoutItem.Count; nIndex++)
				{
					CommonLib.Channels.Layout MonitorlayoutToDelete = (CommonLib.Channels.Layout)this.dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.LAYOUT,SavedWallLayout.m_lstWallLayoutItem[nIndex].m_MonitorItemUuid);

					if ((MonitorlayoutToDelete != null) && (MonitorlayoutToDelete.m_nLayoutType == LAYOUT_TYPE.CAMERAGROUP))
					{
						systemManager.SVMC_DeleteMonitorLayout(SavedWallLayout.m_lstWallLayoutItem[nIndex].m_MonitorItemUuid);
					}
				}
			}
		}

		/// <summary>
		/// The handler unsubscribes itself once the containers exist, so it selects and focuses the
		/// first item only once per subscription. An empty tree yields a null container, and
		/// nothing is selected.
		/// </summary>
		private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
		{
			if (WallLayoutTree.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				WallLayoutTree.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;

				TreeViewItem item = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
				if (item != null)
				{
					item.IsSelected = true;
					item.Focus();
				}
			}
		}

		/// <summary>
		/// Called from another thread, the method queues itself on the Dispatcher and returns 0 at
		/// once, without waiting for the handling to finish.
		/// </summary>
		public int OnEvent(CommonLib.EventObj EvtObj)
		{
			if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new DeleOnEvent(OnEvent), EvtObj);
			else
			{
				switch (EvtObj.m_nCommand)
				{
					case CommonLib.EVENT_TYPE.LAYOUT_CONTROL:
					    {
                            // Subcommand 10014 passes the first data item, cast to VideoWall, to
                            // the wall-device change handler. An empty data list is ignored.
                            if ((int)EvtObj.m_nSubCommand == 10014)
                            {
                                if (EvtObj.m_lstData.Count > 0)
                                {
									Evt_WallDeviceComboItemChanged((CommonLib.Channels.VideoWall)EvtObj.m_lstData[0]);
                                }
                            }
                            else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CONFIG_INFO)
					        {
					            // Refresh DeviceTreeView
					            Evt_RefreshDeviceTreeView();
					            // Resets the monitor layout spreadsheet's text and selection along
					            // with the tree refreshes.
					            Evt_RefreshMonitorLayoutSpreadSheet();
					            Evt_RefreshLayoutTreeView();
					            Evt_RefreshMonitorSpotTreeView();
					            Evt_RefreshMonitorSequenceTreeView();
					            Evt_RefreshTileSpotTreeView();
					            Evt_RefreshNetPCTreeView();
					            Evt_RefreshAPPTreeView();
					            // After the refreshes, the sticky-window setting and the language
					            // are applied again.
					            ucipwallsheet.SetStickyWindow(App.GetUseStickyWindow());
					            UpdateLanguage();
					        }
					        break;
					    }
					case CommonLib.EVENT_TYPE.ADD:
					    {
							// The listed ADD subcommands go to their own handlers. Any other value
							// is treated as a change.
							if ((int)EvtObj.m_nSubCommand == 10009)
								Evt_AddTileSpot(EvtObj.m_lstData);
                            else if ((int)EvtObj.m_nSubCommand == 10010)
                                Evt_AddMonitorSpot(EvtObj.m_lstData);
							else if ((int)EvtObj.m_nSubCommand == 10008)
								Evt_AddMSeq(EvtObj.m_lstData);
							else if ((int)EvtObj.m_nSubCommand == 10019)
								Evt_AddNetPC(EvtObj.m_lstData);
							else if ((int)EvtObj.m_nSubCommand == 10020)
								Evt_AddAPP(EvtObj.m_lstData);
							else
								Event_ChangeObject(EvtObj);
					        // Command types not listed in the switch fall through without any
					        // action.
					        break;
					    }
					case CommonLib.EVENT_TYPE.EVT_CHANGE:
						Event_ChangeObject(EvtObj);
						break;
					case CommonLib.EVENT_TYPE.EVT_DELETE:
						Event_DeleteObject(EvtObj);
						break;
					case CommonLib.EVENT_TYPE.WINUNIT_CHANGED:
					    {
							CommonLib.WINUNIT winUnit = EvtObj.m_lstData[0] as CommonLib.WINUNIT;
							break;
					    }
				}
			}
			return 0;
		}

        /// <summary>
        /// Clears the info text, the camera text and the selected cell of the monitor layout
        /// spreadsheet.
        /// </summary>
        private void Evt_RefreshMonitorLayoutSpreadSheet()
        {
            MonitorLayoutView.ucspread_MonitorLayout.SetMonitorLayoutInfoText();
            MonitorLayoutView.textCameraInfo.Text = "";
            MonitorLayoutView.ucspread_MonitorLayout.ClearSelectedCell();
        }
	}
}
