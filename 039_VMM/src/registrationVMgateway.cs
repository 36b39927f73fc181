/*
 * Runs the VMG registration page: a tree of registered VMGs with an editable detail panel, an
 * auto-scan grid of discovered devices, and a manual add form. When the page becomes visible it
 * registers OnEvent and OnResponse with the data center, rebuilds the tree and starts a scan. Scan
 * results, status changes and request results arrive through those two callbacks, which are moved
 * onto the UI thread before they touch any control. Saving, deleting and registering go through
 * the system manager. Registration requests set m_bWaitingResponse and disable the register
 * buttons, and later callbacks clear the flag and enable the buttons again.
 */
namespace VMM
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Threading;
	using System.Collections.ObjectModel;

	using CommonLib;
	using CommonLib.Channels;
	using CommonLib.Control;

	using Unity;

	using VMM.Model;
	using VMM.Infrastructure;

	using System.Threading;

	public partial class RegistrationVMgateWay : UserControl
	{
		/// <summary>
		/// Both services are resolved only outside design mode, so in the designer they stay null
		/// and every handler that uses them assumes a running application.
		/// </summary>
		readonly IDataCenter dataCenter;
		readonly ISystemManager systemManager;

		/// <summary>
		/// Static, so every instance of this control shares one scan list; each rescan clears it
		/// first, and the Apply duplicate check also reads it.
		/// </summary>
		public static ObservableCollection<VMGAutoScanData> VmgAutoScanCollection = new ObservableCollection<VMGAutoScanData>();

		/// <summary>
		/// Rebuilt on every RefreshTreeView as a Guid-keyed flattening of the tree built from
		/// VmgObjects.
		/// </summary>
		public SortedList<Guid, List<UnitModel>> linearDevices;

		/// <summary>
		/// Static root shared by all instances; VmgObjects reads and replaces its Children, so a
		/// refresh on one instance changes what every instance sees.
		/// </summary>
		protected static EnhancedTreeViewItem rootItem = new EnhancedTreeViewItem();
		public static ObservableCollection<EnhancedTreeViewItem> VmgObjects
		{
			get { return rootItem.Children; }
			set { rootItem.Children = value; }
		}

		/// <summary>
		/// Outside design mode the data center and system manager come from the application's Unity
		/// container.
		/// </summary>
		public RegistrationVMgateWay()
		{
			this.InitializeComponent();

			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
				this.systemManager = App.UnityContainer.Resolve<ISystemManager>();
			}
		}

		#region Functional Routine

		/// <summary>
		/// 로그인 이후 장비정보가 들어온 것을 확인한 후, 외부 호출로 이 메소드를 실행한다.
		/// </summary>
		public void RefreshTreeView()
		{
			// Reads the current VMG list and builds the tree roots under the logged-in user's
			// ParentUuid; linearDevices is recreated so entries from earlier refreshes do not
			// remain.
			IEnumerable<BaseObj> lstTmpUNIT = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
			this.linearDevices = new SortedList<Guid, List<UnitModel>>();

			VmgObjects = CMCommUtil.SortUnitListAsUnitModelsForVMG(lstTmpUNIT, rootItem, systemManager.m_UserInfo.ParentUuid);
			CMCommUtil.GetLinearUnitModelsFromRootUnitModels(VmgObjects, ref linearDevices);

			// Only top-level VmgObjects are checked. A unit whose status query returns false gets
			// the disabled icon in all three image states, and the other units keep the icons the
			// sort utility gave them.
			foreach (UnitModel tUnit in VmgObjects)
			{
				if (!systemManager.SVMC_GetDeviceStatus(tUnit.Uuid))
				{
					tUnit.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
					tUnit.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
					tUnit.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
				}
			}

			// When the tree control shows no items after the refresh, a 10 ms timer starts, and
			// its Tick handler fades the page in and then opens the system diagram.
			if(m_treeVMG.Items.Count == 0)
			{
				DispatcherTimer timer = new DispatcherTimer();
				timer.IsEnabled = true;
				timer.Tick += new EventHandler(timer_Tick);
				timer.Interval = new TimeSpan(0, 0, 0, 0, 10);
			}
		}
		/// <summary>
		/// Guards against opening a second diagram dialog while one is already open from a timer
		/// tick.
		/// </summary>
		bool m_bDiagramActive = false;
		/// <summary>
		/// Each tick raises Opacity by 0.1. Starting from 0 that takes about ten ticks, roughly 100
		/// ms, to reach 1.0. The modal diagram then opens, and the timer stops only after
		/// ShowDialog returns.
		/// </summary>
		public void timer_Tick(object sender, EventArgs e)
		{
			this.Opacity += 0.1;
			if (this.Opacity >= 1.0)
			{
				if (!m_bDiagramActive)
				{
					m_bDiagramActive = true;
					popupSystemDiagram InfoPopup = new popupSystemDiagram();
					InfoPopup.ShowDialog();
					m_bDiagramActive = false;
				}
				((DispatcherTimer)sender).Stop();
			}
		}
		#endregion

		#region Ui Event Handler

		// Select Tree View Item
		#region TreeView Item Event Handler
		private void m_treeVMG_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
		}
		/// <summary>
		/// Fills the detail panel from the selected node. It exits early on a null selection, on a
		/// node that is not a UnitModel, or on a unit that is not a Vmg.
		/// </summary>
		private void m_treeVMG_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (e.NewValue == null)
			{
				return;
			}

			UnitModel tUnitModel = e.NewValue as UnitModel;
			if (tUnitModel == null)
				return;

			Vmg tmpVMG = tUnitModel.Unit as Vmg;
			if (tmpVMG == null)
				return;

			this.textboxName.Text = tmpVMG.Name;
			this.textboxModel.Text = tmpVMG.NetInfo.m_strModelName;
			this.maskedtextboxIP.Text = tmpVMG.NetInfo.GetAddress(ADDRESS_TYPE.GCLIENT);
			this.textboxPort.Text = tmpVMG.NetInfo.GetPort(ADDRESS_TYPE.GCLIENT).ToString();
			this.textboxDescription.Text = tmpVMG.Description;
			this.textboxProperties.Text = "VMG Version: " + tmpVMG.NetInfo.m_strVersion + Environment.NewLine + "PC Spec: " + tmpVMG.m_strPCSpec;
			this.checkboxSSL.IsChecked = tmpVMG.NetInfo.m_bUseSSL;
			this.textblockInfoLicense.Visibility = Visibility.Visible;
			this.textboxLicense.Visibility = Visibility.Visible;

			// A licence count of 0 is shown as "Promotion". A count such as 16 shows "16 Channel
			// Licensed".
			if (tmpVMG.m_nLicenseChannel != 0)
			{
				this.textboxLicense.Text = tmpVMG.m_nLicenseChannel + " Channel Licensed";
			}
			else
			{
				this.textboxLicense.Text = "Promotion";
			}
		}
		#endregion

		// Tree View Menu items
		#region Tree View Menu items Event Handler

		private void buttonHelp_Click(object sender, RoutedEventArgs e)
		{
			popupSystemDiagram InfoPopup = new popupSystemDiagram();
			InfoPopup.ShowDialog();
		}

		#endregion

		// Tree Item의 Information 칸에 있는 Edit 부분
		#region VMG Information Event Handler

		private void buttonApply_Click(object sender, RoutedEventArgs e)
		{
			// Checks run in order and stop at the first failure, each with its own alert: a blank
			// trimmed name, a name or description over 64 characters, the IP format, the port, and
			// then duplicates.
			Language lang = CommonLib.Language.GetInstance();

			// 이름 체크
			if (textboxName.Text.Trim().Length == 0)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ASK, lang.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), this);
				return;
			}

			// 이름/설명 길이 체크
			if (textboxName.Text.Length > 64 || textboxDescription.Text.Length > 64)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), this);

				return;
			}

			// With no tree selection nothing is saved, and the else branch at the end reports that
			// VMG info cannot be saved.
			UnitModel tUnitModel = m_treeVMG.SelectedItem as UnitModel;
			if (tUnitModel != null)
			{
				Vmg vmg = (Vmg)dataCenter.SelectItem(CHANNEL_TYPE.VMG, tUnitModel.Uuid);
				if (vmg == null)
				{
					throw new InvalidCastException();
				}

				String[] numbers = maskedtextboxIP.Text.Split(new Char[] { '.' });
				if (numbers.Count() != 4)
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
					return;
				}

				for (int i = 0; i < numbers.Count(); i++)
				{
					if (numbers[i].Length <= 0)
					{
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
						return;
					}

					if (IsNUM(numbers[i]) == false)
					{
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
						return;
					}

					// IsNUM also accepts '-', so "-1" gets this far; TryParse gives -1 and the
					// range check rejects it.
					int iValue = -1;
					int.TryParse(numbers[i], out iValue);
					if (iValue < 0 || iValue > 255)
					{
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
						return;
					}
				}

				// ushort.TryParse rejects non-numeric text and values above 65535, and 0 is
				// rejected separately below. SetPort runs on each of these paths, so the value in
				// myuint is written to the VMG object before any error is shown.
				ushort myuint = vmg.NetInfo.GetPort(ADDRESS_TYPE.GCLIENT);
				// port가 없거나 숫자가 아닌경우 오류
				if (false == ushort.TryParse(textboxPort.Text, out myuint))
				{
					vmg.NetInfo.SetPort(ADDRESS_TYPE.GCLIENT, myuint);
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
				}
				// port가 숫자이지만 0인경우 오류
				else if (myuint == 0)
				{
					vmg.NetInfo.SetPort(ADDRESS_TYPE.GCLIENT, myuint);
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
				}
				else
				{
					vmg.NetInfo.SetPort(ADDRESS_TYPE.GCLIENT, myuint);

					// A duplicate is another registered VMG with the same IP, a scanned device
					// with that IP whose MAC differs from this VMG's MAC, or a decoder server with
					// the same IP and the port just set. The loop also picks up this VMG's own MAC
					// for the scan comparison.
					bool bDuplicateFlag = false;
					string strMacAddress = "";

					List<BaseUnit> lstTmpUnitVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
					if (lstTmpUnitVmg != null)
					{
						foreach (Vmg iVmg in lstTmpUnitVmg)
						{
							if (iVmg.Uuid != tUnitModel.Uuid)
							{
								if (iVmg.NetInfo.GetAddress(ADDRESS_TYPE.GCLIENT).Equals(maskedtextboxIP.Text) == true)
								{
									bDuplicateFlag = true;
									break;
								}
							}
							else
							{
								strMacAddress = iVmg.NetInfo.m_strMacAddress;
							}
						}
					}

					// strMacAddress stays empty unless this VMG was found in the list, in which
					// case a scan entry for this same device at the target IP is not counted as a
					// duplicate.
					foreach (var iScanData in VmgAutoScanCollection)
					{
						if (iScanData.MacAddress != strMacAddress && iScanData.IpAddress == maskedtextboxIP.Text)
						{
							bDuplicateFlag = true;
							break;
						}
					}

					List<BaseUnit> lstTmpUnitDecSvr = dataCenter.SelectItemList(CHANNEL_TYPE.DECODER_SERVER, "list") as List<BaseUnit>;
					if (lstTmpUnitDecSvr != null)
					{
						foreach (DecoderServer iDecSvr in lstTmpUnitDecSvr)
						{
							if (iDecSvr.NetInfo.GetAddress(ADDRESS_TYPE.GCLIENT) == maskedtextboxIP.Text && iDecSvr.NetInfo.GetPort(ADDRESS_TYPE.GCLIENT) == vmg.NetInfo.GetPort(ADDRESS_TYPE.GCLIENT))
							{
								bDuplicateFlag = true;
								break;
							}
						}
					}

					if (bDuplicateFlag == true)
					{
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_CONFIRM_DUPLICATE_DEVICE"), this);
						return;
					}

					// Only after every check passes are name, address, description and SSL copied
					// onto the VMG object. The name is trimmed in both the object and the textbox.
					vmg.Name = textboxName.Text.Trim();
					textboxName.Text = textboxName.Text.Trim();

					vmg.NetInfo.SetAddress(ADDRESS_TYPE.GCLIENT, this.maskedtextboxIP.Text);
					vmg.Description = textboxDescription.Text;
					vmg.NetInfo.m_bUseSSL = checkboxSSL.IsChecked.Value;

					// The first VideoWall linked to this VMG is used. If none is linked, a freshly
					// constructed VideoWall is passed, and its default wall mode decides whether
					// CheckUpdate asks about wall mode.
					VideoWall tmpDevice = new VideoWall();

					IEnumerable<BaseObj> douUuids = dataCenter.SelectAllItemsOfVMG( vmg.Uuid );
					foreach( BaseObj iUuid in douUuids )
					{
						if ( iUuid is VideoWall )
						{
							tmpDevice = (VideoWall)iUuid;
							break;
						}
					}

					// Passing true makes CheckUpdate send the edited VMG with SVMC_SetVMGInfo. The
					// result comes back through OnResponse and OnEvent.
					CheckUpdate(tmpDevice, CHANNEL_TYPE.VMG, vmg, true);
				}
			}
			else
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_CANNOT_SAVE_VMGINFO"), this);
			}
		}
		/// <summary>
		/// Runs on each change to visible. Fields are cleared, callbacks are registered, and then
		/// the tree is rebuilt. The scan is requested after SetEventHandler, so AUTO_SCAN_IP events
		/// reach OnEvent.
		/// </summary>
		private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue == true)
			{
				if (DesignerProperties.GetIsInDesignMode(this) == false)
				{
					InitializeUIComponent();

					dataCenter.SetEventHandler(OnEvent, OnResponse);

					// Selects the first node once its container exists, for the case where
					// ContainerFromIndex below still returns null because the containers are not
					// generated yet.
					m_treeVMG.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;

					RefreshTreeView();

					UpdateLanguage();

					// Selects the first node right away if its container is already generated.
					if (VmgObjects.Count > 0 && m_treeVMG.Items.Count > 0)
					{
						TreeViewItem item = m_treeVMG.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
						if (item != null)
							item.IsSelected = true;
					}

					VmgAutoScanCollection.Clear();
					systemManager.SVMC_AutoScanVMG(CHANNEL_TYPE.VMG);

					// Removing the context menus leaves these textboxes without the default cut,
					// copy and paste menu.
					textboxAddManualDesc.ContextMenu = null;
					textboxAddManualName.ContextMenu = null;
					textboxAddManualPort.ContextMenu = null;
					textboxDescription.ContextMenu = null;
					textboxLicense.ContextMenu = null;
					textboxModel.ContextMenu = null;
					textboxName.ContextMenu = null;
					textboxPort.ContextMenu = null;
					textboxProperties.ContextMenu = null;
				}
			}
		}

		/// <summary>
		/// Resets the manual-add inputs and the detail panel to empty, so values from the previous
		/// visit are not shown.
		/// </summary>
		private void InitializeUIComponent()
		{
			maskedtextboxIP01.Text = "";
			maskedtextboxIP.Text = "";

			textboxAddManualDesc.Text = "";
			textboxAddManualName.Text = "";
			textboxAddManualPort.Text = "";
			textboxDescription.Text = "";
			textboxLicense.Text = "";
			textboxModel.Text = "";
			textboxName.Text = "";
			textboxPort.Text = "";
			textboxProperties.Text = "";
		}

		/// <summary>
		/// It unsubscribes itself once containers are generated, so it selects and focuses the
		/// first node only once for each subscription made in LayoutRoot_IsVisibleChanged.
		/// </summary>
		void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
		{
			if (this.m_treeVMG.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
			{
				this.m_treeVMG.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
				TreeViewItem item = this.m_treeVMG.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
				if( item != null )
				{
					item.IsSelected = true;
					item.Focus();
				}
			}
		}
		#endregion

		/// <summary>
		/// Called by the data center, possibly from another thread. Off the UI thread it queues
		/// itself on the Dispatcher and returns 0 at once, and the real handling runs later on the
		/// UI thread.
		/// </summary>
		public int OnEvent(EventObj EvtObj)
		{
			if (Dispatcher.Thread != Thread.CurrentThread)
			{
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnEvent(this.OnEvent), EvtObj);
			}
			else
			{
				switch (EvtObj.m_nCommand)
				{
					// A VMG UPDATE event ends any pending registration wait. DELETE and UPDATE
					// both rebuild the tree and, when the event carries a BaseUnit, reselect that
					// unit.
					case EVENT_TYPE.DELETE:
					case EVENT_TYPE.UPDATE:
						if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.VMG)
						{
							if (EvtObj.m_nCommand == EVENT_TYPE.UPDATE)
							{
								lock (m_bWaitingResponseLock)
								{
									m_bWaitingResponse = false;
								}
							}

							RefreshTreeView();

							if( EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0] as BaseUnit != null )
							{
								SelectItem(m_treeVMG, EvtObj.m_lstData[0] as BaseUnit);
							}
						}
						break;
					case EVENT_TYPE.PLUS:
						if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.VMG)
						{
							RefreshTreeView();
						}
						break;
					// Each scan result is skipped if a row with the same MAC is already listed.
					// Otherwise it is added as Registered or Unregistered, depending on whether a
					// registered VMG has the same MAC.
					case EVENT_TYPE.AUTO_SCAN_IP:
						if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.VMG)
						{
							foreach (CommonLib.BaseObj EvtData in EvtObj.m_lstData)
							{
								CommonLib.Control.BaseCommand baseCmd = (CommonLib.Control.BaseCommand)EvtData;

								// The MAC is read through a DeviceIpScan cast before the type
								// check below, which only decides whether the row is added.
								string strTmpMacAddr = ((CommonLib.Control.DeviceIpScan)baseCmd).m_strMACAddress;
								bool bDupicateScanedData = false;
								foreach (var dscDevice in VmgAutoScanCollection)
								{
									if (dscDevice.MacAddress == strTmpMacAddr)
									{
										bDupicateScanedData = true;
										break;
									}
								}

								if (baseCmd.GetType() == typeof(CommonLib.Control.DeviceIpScan) && bDupicateScanedData == false)
								{
									bool bRegisteredFlag = false;
									List<BaseUnit> lstTmpUnitVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
									if (lstTmpUnitVmg != null)
									{
										// Colons are removed on both sides, so "00:1A:2B:3C:4D:5E"
										// matches "001A2B3C4D5E". Comparison is case-sensitive
										// through String.Compare.
										string strCompareMacAddr = ((CommonLib.Control.DeviceIpScan)baseCmd).m_strMACAddress.Replace(":", "");

										foreach (Vmg iVmg in lstTmpUnitVmg)
										{
											if (String.Compare(iVmg.NetInfo.m_strMacAddress.Replace(":", ""), strCompareMacAddr) == 0)
											{
												bRegisteredFlag = true;
											}
										}
									}

									// Row numbers are Count + 1 at insertion time, so rows are
									// numbered 1, 2, 3… in arrival order, restarting after each
									// Clear.
									if (!bRegisteredFlag)
										VmgAutoScanCollection.Add(new VMGAutoScanData(VmgAutoScanCollection.Count + 1, (DeviceIpScan)baseCmd, "Unregistered"));
									else
										VmgAutoScanCollection.Add(new VMGAutoScanData(VmgAutoScanCollection.Count + 1, (DeviceIpScan)baseCmd, "Registered"));
								}
							}
						}
						break;
					case EVENT_TYPE.MODIFY_SYS_CFG_CMD:
						// SESSION_EXPIRED takes no action here; SESSION_RENEWED reapplies all UI
						// texts.
						if ((int)EvtObj.m_nSubCommand == (int)SERVER_CFG_SUB_EVENT_TYPE.SESSION_EXPIRED)
						{
						}
						else if (EvtObj.m_nSubCommand == (SUB_EVENT_TYPE)SERVER_CFG_SUB_EVENT_TYPE.SESSION_RENEWED)
						{
							UpdateLanguage();
						}
						break;
					case EVENT_TYPE.MODIFY_SYS_CFG_RES:
						break;
					case EVENT_TYPE.SYSTEM_RUNNING_STAUTS:
						if((int)EvtObj.m_nSubCommand == (int)SYSTEM_RUNNING_SUB_EVENT_TYPE.NODE_STATUS)
						{
							// A node status for the temporary session GUID is treated as a failed
							// registration, but only when the manual tab is checked; in that case
							// the failure popup is shown and the register buttons are enabled
							// again.
							if(EvtObj.Uuid == CommonLib.DEF_VALUE.TEMPORARY_SESSION_VMG_GUID)
							{
								if(buttonCheckManual.IsChecked == true)
								{
									Language language = CommonLib.Language.GetInstance();

									popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_ERROR_REGISTRATION_FAIL"), this);
									buttonAddManualRegistry.IsEnabled = true;
									buttonAutoRegister.IsEnabled = true;
								}
							}
							else
							{
								// For any other VMG, a node status event enables the register
								// buttons again and gives that VMG's top-level node the disabled
								// icon.
								buttonAddManualRegistry.IsEnabled = true;
								buttonAutoRegister.IsEnabled = true;

								foreach (EnhancedTreeViewItem uEnhanced in VmgObjects)
								{
									UnitModel iUnitModel = (UnitModel)uEnhanced;

									if (EvtObj.Uuid == iUnitModel.Uuid)
									{
										iUnitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
										iUnitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
										iUnitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
									}
								}
							}
						}
						break;
					// A start event for a node enables the register buttons again and restores the
					// normal, hover and pressed icons for the matching VMG.
					case EVENT_TYPE.SYSTEM_RUNNING_START:
						if ((int)EvtObj.m_nSubCommand == (int)SYSTEM_RUNNING_SUB_EVENT_TYPE.NODE_STATUS)
						{
							buttonAddManualRegistry.IsEnabled = true;
							buttonAutoRegister.IsEnabled = true;

							foreach(EnhancedTreeViewItem uEnhanced in VmgObjects)
							{
								UnitModel iUnitModel = (UnitModel)uEnhanced;

								if (EvtObj.Uuid == iUnitModel.Uuid)
								{
									iUnitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_normal.png";
									iUnitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_over.png";
									iUnitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_press.png";
								}
							}
						}
						break;
				}
			}
			return 0;
		}

		/// <summary>
		/// Searches only the direct items of parentContainer, not nested nodes. Items whose
		/// container has not been generated are skipped, and the method returns false when nothing
		/// matched.
		/// </summary>
		bool SelectItem(ItemsControl parentContainer, Object itemToSelect)
		{
			foreach (Object item in parentContainer.Items)
			{
				TreeViewItem container = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

				if((item as UnitModel).Uuid == (itemToSelect as BaseUnit).Uuid && container != null)
				{
					container.IsSelected = true;
					container.BringIntoView();
					container.Focus();
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Like OnEvent, it queues itself on the Dispatcher when called off the UI thread and
		/// returns 0 at once.
		/// </summary>
		public int OnResponse(RequestObj ResObj)
		{
			// GUI 쓰레드가 아니면 
			if (Dispatcher.Thread != Thread.CurrentThread)
			{
				Dispatcher.BeginInvoke(DispatcherPriority.Normal,
					new DeleOnResponse(this.OnResponse), ResObj);
			}
			else
			{
				Language lang = CommonLib.Language.GetInstance();

				switch (ResObj.m_nCommand)
				{
					case REQ_TYPE.RETRIEVE:
					case REQ_TYPE.ADD:
					case REQ_TYPE.UPDATE:
						if (ResObj.m_nResCode == RES_CODE.SUCCESS)
						{
							// isInternalVMGDeleteResponse is set before the temporary-session
							// delete below. The next successful RETRIEVE, ADD or UPDATE response
							// clears the flag instead of showing the success popup and clearing
							// the panel.
							if( !isInternalVMGDeleteResponse )
							{
								popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
								textboxDescription.Text = "";
								textboxLicense.Text = "";
								textboxModel.Text = "";
								textboxName.Text = "";
								textboxPort.Text = "";
								textboxProperties.Text = "";
								maskedtextboxIP.Text = "";
							}
							else
							{
								isInternalVMGDeleteResponse = false;
							}
						}
						else
						{
							popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
						}
						break;

					// Every REGISTER_VMG response ends the wait. Success needs SUCCESS plus a
					// first data item whose exact type is RegisterDevice; on success the buttons
					// stay disabled here, and the node status events in OnEvent enable them again.
					case REQ_TYPE.REGISTER_VMG:
						lock (m_bWaitingResponseLock)
						{
							m_bWaitingResponse = false;
						}

						if (ResObj.m_nResCode == RES_CODE.SUCCESS && ResObj.m_lstData.Count > 0 && ResObj.m_lstData[0].GetType() == typeof(CommonLib.RegisterDevice))
						{
							popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
						}
						else if (ResObj.m_nResCode == RES_CODE.RESULT_CODE_DUPLICATE_CONTENTS)
						{
							// A duplicate registration shows no popup. It removes the temporary
							// session entry and enables the register buttons, and the rescan
							// below then refreshes the list.
							buttonAddManualRegistry.IsEnabled = true;
							buttonAutoRegister.IsEnabled = true;
							isInternalVMGDeleteResponse = true;
							systemManager.SVMC_DeleteVMG(CommonLib.DEF_VALUE.TEMPORARY_SESSION_VMG_GUID);
						}
						else
						{
							buttonAddManualRegistry.IsEnabled = true;
							buttonAutoRegister.IsEnabled = true;
							popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
						}
						

						// Whatever the result, the scan list is cleared and rescanned, so the
						// Registered or Unregistered status reflects the new VMG list.
						VmgAutoScanCollection.Clear();
						systemManager.SVMC_AutoScanVMG(CHANNEL_TYPE.VMG);
						break;

					case REQ_TYPE.GET_DEVICE_STATUS:
						break;
					case REQ_TYPE.SET_DEVICE_STATUS:
						break;
				}
			}
			return 0;
		}
		#endregion

		#region Device Auto Search Event Handler

		/// <summary>
		/// True from a successful SVMC_RegisterVmg call until a REGISTER_VMG response, a VMG UPDATE
		/// event, or a switch to the auto tab. While it is true, grid selection cannot enable
		/// auto-register.
		/// </summary>
		bool m_bWaitingResponse = false;
		/// <summary>
		/// Static lock object shared by all instances, used around writes to m_bWaitingResponse.
		/// </summary>
		static object m_bWaitingResponseLock = new object();

		/// <summary>
		/// Static, so the flag set by one instance is consumed by whichever instance next gets a
		/// matching successful response.
		/// </summary>
		static bool isInternalVMGDeleteResponse = false;


		/// <summary>
		/// Switching to auto mode drops any pending wait, starts a fresh scan and hides
		/// IPInputBoxHost.
		/// </summary>
		private void buttonCheckAuto_Checked(object sender, RoutedEventArgs e)
		{
			m_bWaitingResponse = false;

			VmgAutoScanCollection.Clear();
			systemManager.SVMC_AutoScanVMG(CHANNEL_TYPE.VMG);

			IPInputBoxHost.Visibility = System.Windows.Visibility.Collapsed;
		}
		/// <summary>
		/// Switching to manual mode hides IPInputBoxHost and empties the manual form.
		/// </summary>
		private void buttonCheckManual_Checked(object sender, RoutedEventArgs e)
		{
			IPInputBoxHost.Visibility = System.Windows.Visibility.Collapsed;

			textboxAddManualName.Text = string.Empty;
			textboxAddManualDesc.Text = string.Empty;
			textboxAddManualPort.Text = string.Empty;
			maskedtextboxIP01.Text = string.Empty;
		}
		/// <summary>
		/// Registers the selected scan row, and does nothing if no row is selected.
		/// </summary>
		private void buttonAutoRegister_Click(object sender, RoutedEventArgs e)
		{
			VMGAutoScanData selectedData = _datagrid.SelectedItem as VMGAutoScanData;

			if (selectedData != null)
			{
				// 최대 등록 가능 개수 체크
				Language lang = CommonLib.Language.GetInstance();

				// 최대 등록 가능 개수를 얻는다
				int i_MaxVMGCount = 0;
				// The registry value MaxVMGCnt sets the limit, and 3 is passed as the third
				// argument. If the limit is 3 and three VMGs exist, 3 >= 3 blocks a fourth. When
				// the VMG list is null, no limit check is made.
				CommonLib.CommUtil.GetRegValue("SVM(VMM)\\MaxVMGCnt", ref i_MaxVMGCount, 3);

				List<BaseUnit> lstTmpUnitVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
				if (lstTmpUnitVmg != null)
				{
					if (lstTmpUnitVmg.Count >= i_MaxVMGCount)
					{
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_MAXVMG_COUNT_REACHED"), this);

						return;
					}
				}

				// 장비 정보 생성
				Vmg vmg = new Vmg();
				vmg.Name = "[VMG]" + selectedData.IpAddress + ":" + selectedData.Port;

				vmg.NetInfo.SetAddress(ADDRESS_TYPE.GCLIENT, selectedData.IpAddress);
				vmg.NetInfo.m_strMacAddress = selectedData.MacAddress;
				vmg.NetInfo.m_strModelName = selectedData.ModelName;
				vmg.NetInfo.SetPort(ADDRESS_TYPE.GCLIENT, (ushort)selectedData.Port);

				// 임시 세션 요청
				systemManager.SVMC_GetServerSession();


				// The server address and port are read from the registry and passed to the
				// registration call together with the current session and the user's ParentUuid.
				string strAddr = "";
				int iPort = 0;
				CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMAddress", ref strAddr);
				CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref iPort);

				// Both register buttons are disabled before the request. They are enabled again by
				// the REGISTER_VMG response handler or the node status events.
				buttonAutoRegister.IsEnabled = false;
				buttonAddManualRegistry.IsEnabled = false;

				// 장비 등록 메소드 호출
				lock (m_bWaitingResponseLock)
				{
					// m_bWaitingResponse is set under the shared lock, only when the request call
					// returns true.
					if (systemManager.SVMC_RegisterVmg(CHANNEL_TYPE.VMG,
						vmg.NetInfo.GetAddress(ADDRESS_TYPE.GCLIENT), vmg.NetInfo.GetPort(ADDRESS_TYPE.GCLIENT),
						vmg.NetInfo.m_strID, vmg.NetInfo.m_strPassword,
						strAddr, Convert.ToUInt32(iPort),
						dataCenter.GetSession(), vmg.Name, "",
						systemManager.m_UserInfo.ParentUuid) == true)
					{
						m_bWaitingResponse = true;
					}
				}
			}
		}

		/// <summary>
		/// After a Yes confirmation, deletes the selected VMG through CheckUpdate, which may first
		/// ask to clear the linked wall's mode.
		/// </summary>
		private void buttonDeleteVMG_Click(object sender, RoutedEventArgs e)
		{
			UnitModel tUnitModel = m_treeVMG.SelectedItem as UnitModel;
			if (null != tUnitModel)
			{
				Language language = CommonLib.Language.GetInstance();

				if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.ASK, language.GetText("IDS_SVM_MSG_CONFIRM_DELETE_VMG2"), this) == MessageBoxResult.Yes)
				{
					VideoWall tmpDevice = new VideoWall();

					IEnumerable<BaseObj> douUuids = dataCenter.SelectAllItemsOfVMG( tUnitModel.Uuid );
					foreach( BaseObj iUuid in douUuids )
					{
						if ( iUuid is VideoWall )
						{
							tmpDevice = (VideoWall)iUuid;
							break;
						}
					}

					// false selects the SVMC_DeleteVMG branch in CheckUpdate.
					CheckUpdate(tmpDevice, CHANNEL_TYPE.VMG, tUnitModel.Unit, false);
				}
			}
		}

		/// <summary>
		/// bSetDelete true sends unit as updated VMG info, and false deletes it by Uuid. Only
		/// CHANNEL_TYPE.VMG is handled.
		/// </summary>
		private void CheckUpdate(VideoWall wallDevice, CHANNEL_TYPE UnitType, BaseObj unit, bool bSetDelete)
		{
			// When the wall still has a mode, answering No cancels the whole save or delete.
			// Answering Yes tries to set the mode to None. Only if that call returns true are the
			// wall's fields reset and sent with SVMC_SetWallInfo, and the VMG action runs either
			// way.
			if (wallDevice.m_LastWallModeType != WALLMODE.None)
			{
				Language lang = CommonLib.Language.GetInstance();

				if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.ASK, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == MessageBoxResult.Yes)
				{
					if (systemManager.SVMC_SetWallMode(wallDevice.ParentUuid, wallDevice.Uuid, WALLMODE.None, Guid.Empty) == true)
					{
						wallDevice.m_LastWallModeUuid = Guid.Empty;
						wallDevice.m_LastWallModeType = WALLMODE.None;
						systemManager.SVMC_SetWallInfo(wallDevice, true);
					}
				}
				else
				{
					return;
				}
			}

			switch (UnitType)
			{
				case CHANNEL_TYPE.VMG:
					if(bSetDelete == true)
						systemManager.SVMC_SetVMGInfo((Vmg)unit);
					else
						systemManager.SVMC_DeleteVMG(unit.Uuid);
					break;
			}
		}

		/// <summary>
		/// While a registration is pending, any selection keeps auto-register disabled. Otherwise a
		/// Registered row disables it and any other status enables it. A change that adds no item
		/// leaves the button as it is.
		/// </summary>
		private void _datagrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_bWaitingResponse == true)
			{
				buttonAutoRegister.IsEnabled = false;
				return;
			}

			if (e.AddedItems.Count > 0)
			{
				if (((VMGAutoScanData)e.AddedItems[0]).Status == "Registered")
					buttonAutoRegister.IsEnabled = false;
				else
					buttonAutoRegister.IsEnabled = true;
			}
		}

		#endregion

		// Device Manual Add Event Handler
		#region Device Manual Add Event Handler
		private void buttonAddManualRegistry_Click(object sender, RoutedEventArgs e)
		{
			#region If we dont have type in every data, error
			// Checks stop at the first failure, in this order: blank trimmed name, VMG limit,
			// empty fields, lengths over 64, IP format, port, and then duplicates.
			Language lang = CommonLib.Language.GetInstance();

            // 이름 체크
            if (textboxAddManualName.Text.Trim().Length == 0)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ASK, lang.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), this);
                return;
            }

            // 최대 등록 가능 개수를 얻는다
			int i_MaxVMGCount = 0;
			// Same registry limit check as auto-registration; it is skipped when the VMG list is
			// null.
			CommonLib.CommUtil.GetRegValue("SVM(VMM)\\MaxVMGCnt", ref i_MaxVMGCount, 3);

			List<BaseUnit> lstTmpUnitVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
			if (lstTmpUnitVmg != null)
			{
				if (lstTmpUnitVmg.Count >= i_MaxVMGCount)
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_MAXVMG_COUNT_REACHED"), this);

					return;
				}
			}
            // 등록 칸이 다 입력이 안되어있으면
			if (textboxAddManualName.Text == "" || maskedtextboxIP01.Text == "" || textboxAddManualPort.Text == "")
			{
				// The emptiness test uses the raw text, so a name of spaces only is already caught
				// by the trimmed check above.
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);

				return;
			}
            // 이름, 설명 길이 체크
			if (textboxAddManualName.Text.Length > 64 || textboxAddManualDesc.Text.Length > 64)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), this);

				return;
			}
            // IP 칸이 잘못됬으면
			String[] numbers = maskedtextboxIP01.Text.Split(new Char[]{ '.' });
			if (numbers.Count() != 4)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);

				return;
			}
			
			for (int i = 0; i < numbers.Count(); i++)
			{
				if (numbers[i].Length <= 0)
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);

					return;
				}
				if (IsNUM(numbers[i]) == false)
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);

					return;
				}

				int iValue = -1;
				int.TryParse(numbers[i], out iValue);
				if (iValue < 0 || iValue > 255)
				{
					popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);

					return;
				}
			}
            // port 입력칸이 비어있거나, 숫자로만 되어있지 않으면
            if (textboxAddManualPort.Text.Length <= 0)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_PORT"), this);
                return;
            }
            if (IsNUM(textboxAddManualPort.Text) == false)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);

				return;
			}
			// port가 0보다 작거나 65535보다 크고 숫자가 아니면 오류
			ushort myPort = 0;
			// IsNUM lets '.' and '-' through, so text such as "19.1" reaches TryParse, which
			// rejects it, as it does anything above 65535. Zero is rejected next, leaving ports
			// 1–65535.
			if (ushort.TryParse(textboxAddManualPort.Text, out myPort) == false)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);

				return;
			}
			// port가 0인경우 오류
			if (myPort == 0)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
				return;
			}
#endregion
			// Any registered VMG with the same IP, compared ignoring case, counts as a duplicate
			// regardless of port. A decoder server counts only when both IP and port match.
			bool bDuplicateFlag = false;
			List<BaseUnit> lstTmpUnitVmg1 = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
			if (lstTmpUnitVmg1 != null)
			{
                foreach (Vmg iVmg in lstTmpUnitVmg1)
                {
                    if (iVmg.NetInfo.GetAddress(ADDRESS_TYPE.GCLIENT).Equals(maskedtextboxIP01.Text, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        bDuplicateFlag = true;
                        break;
                    }
                }
            }
			List<BaseUnit> lstTmpUnitDecSvr = dataCenter.SelectItemList(CHANNEL_TYPE.DECODER_SERVER, "list") as List<BaseUnit>;
			if (lstTmpUnitDecSvr != null)
			{
				foreach (DecoderServer iDecSvr in lstTmpUnitDecSvr)
				{
					if (iDecSvr.NetInfo.GetAddress(ADDRESS_TYPE.GCLIENT) == maskedtextboxIP01.Text && iDecSvr.NetInfo.GetPort(ADDRESS_TYPE.GCLIENT) == ushort.Parse(textboxAddManualPort.Text))
					{
						bDuplicateFlag = true;
						break;
					}
				}
			}

			if (bDuplicateFlag == true)
			{
				popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_CONFIRM_DUPLICATE_DEVICE"), this);
				return;
			}
			
			// 임시 세션 요청
			systemManager.SVMC_GetServerSession();

			// Registry server address and port are sent with the request, as in auto-registration.
			string strAddr = "";
			int iPort = 0;
			CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMAddress", ref strAddr);
			CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref iPort);

			UInt32 u32Port = 0;

			// 등록 및 취소 버튼을 못누르게 함
			buttonAddManualRegistry.IsEnabled = false;
			buttonAutoRegister.IsEnabled = false;



			// The name is trimmed before it is sent, and the description is sent as typed. Unlike
			// auto-registration, this path does not set m_bWaitingResponse.
			textboxAddManualName.Text = textboxAddManualName.Text.Trim();

			// 장비 등록 메소드 호출
			if (UInt32.TryParse(textboxAddManualPort.Text, out u32Port))
				systemManager.SVMC_RegisterVmg(CHANNEL_TYPE.VMG, maskedtextboxIP01.Text, u32Port, "admin", "YOUR_DEVICE_PASSWORD",
						strAddr, Convert.ToUInt32(iPort), dataCenter.GetSession(), textboxAddManualName.Text, textboxAddManualDesc.Text,
						systemManager.m_UserInfo.ParentUuid);
		}

		/// <summary>
		/// Returns true when the text contains only digits, '.' and '-'. The empty string also
		/// returns true, so callers check length separately. For example "192" and "-3" pass, and
		/// "1a" fails.
		/// </summary>
		private static bool IsNUM(String text)
		{
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
			return !regex.IsMatch(text);
		}
		#endregion

		/// <summary>
		/// Reapplies every label, header, button and tooltip text from the language table. It runs
		/// on each show and on session renewal.
		/// </summary>
		private void UpdateLanguage()
		{
			Language lang = CommonLib.Language.GetInstance();

			textblockManualTitle.Text = lang.GetText("IDS_SVM_MANREG_TITLE");
			textblockAutoTitle.Text = lang.GetText("IDS_SVM_AUTOREG_TITLE");
			textblockVmgList.Text = lang.GetText("IDS_VMG_LIST");
			textblockVmgInfo.Text = lang.GetText("IDS_SVM_DEVICE_INFO");
			
			textblockInfoName.Text = lang.GetText("IDS_SVM_NAME");
			textblockInfoModel.Text = lang.GetText("IDS_SVM_MODEL");
			textblockInfoAddress.Text = lang.GetText("IDS_CMS_IP_ADDRESS");
			textblockInfoPort.Text = lang.GetText("IDS_CMS_PORT_NUMBER");
			textblockInfoDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");;
			textblockInfoProperty.Text = lang.GetText("IDS_SVM_PROPERTY");
			textblockInfoLicense.Text = lang.GetText("IDS_SVM_LICENSE");
			
			datagridAutoNumber.Header = lang.GetText("IDS_SVM_NUMBER");
			datagridAutoModel.Header = lang.GetText("IDS_SVM_MODEL");
			datagridAutoName.Header = lang.GetText("IDS_SVM_NAME");
			datagridAutoIPAddress.Header = lang.GetText("IDS_CMS_IP_ADDRESS");
			datagridAutoMacAddress.Header = lang.GetText("IDS_SVM_MAC_ADDRESS");
			datagridAutoPort.Header = lang.GetText("IDS_CMS_PORT_NUMBER");
			datagridAutoStatus.Header = lang.GetText("IDS_SVM_STATUS");

			textblockManualName.Text = lang.GetText("IDS_SVM_NAME");
			textblockManualDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");
			textblockManualAddress.Text = lang.GetText("IDS_CMS_IP_ADDRESS");
			textblockManualPort.Text = lang.GetText("IDS_CMS_PORT_NUMBER");
			// The default-port hint is built from a localized label plus the fixed value 19191.
			textblockHelpPortInfo.Text = "VMG " + lang.GetText("IDS_SVM_DEFAULT_PORT") + " : 19191";

			buttonAutoRegister.Content = lang.GetText("IDS_SVM_REGISTRATION");
			buttonAutoCancel.Content = lang.GetText("IDS_SVM_CLOSE");
			buttonAddManualRegistry.Content = lang.GetText("IDS_SVM_REGISTRATION");
			buttonAddManualClose.Content = lang.GetText("IDS_SVM_CLOSE");
			buttonApply.Content = lang.GetText("IDS_SVM_SAVE");

			buttonCheckAuto.ToolTip = lang.GetText("IDS_SVM_AUTOREG_TITLE");
			buttonCheckManual.ToolTip = lang.GetText("IDS_SVM_MANREG_TITLE");
			buttonDeleteVMG.ToolTip = lang.GetText("IDS_SVM_DELETE");
			buttonApply.ToolTip = lang.GetText("IDS_SVM_SAVE");

			// This assignment overwrites the IDS_VMG_LIST text set above, so textblockVmgList
			// shows the registration description.
			textblockVmgList.Text = lang.GetText("IDS_REGISTRATION_DESCRIPTION_VMGATEWAY");

			textblockVMG.Text = lang.GetText("IDS_SVM_VMG");
			textblockWall.Text = lang.GetText("IDS_SVM_WALL");
			textblockDecoder.Text = lang.GetText("IDS_SVM_DECODER");
			textblockAssign.Text = lang.GetText("IDS_SVM_WALLMONITOR_ASSIGNMENT");

			buttonBack.Content = lang.GetText("IDS_SVM_PREV");
			buttonNext.Content = lang.GetText("IDS_SVM_NEXT");
			checkboxSSL.Content = lang.GetText("IDS_SVM_USE_SSL");
		}

		/// <summary>
		/// Clears the shared scan list and requests a new scan; results arrive as AUTO_SCAN_IP
		/// events.
		/// </summary>
		private void buttonRefreshAutoSearch_Click(object sender, RoutedEventArgs e)
		{
			VmgAutoScanCollection.Clear();
			systemManager.SVMC_AutoScanVMG(CHANNEL_TYPE.VMG);
		}

		/// <summary>
		/// Closing either registration panel shows IPInputBoxHost again, undoing the collapse done
		/// by the tab check handlers.
		/// </summary>
		private void buttonAutoCancel_Click(object sender, RoutedEventArgs e)
		{
			IPInputBoxHost.Visibility = System.Windows.Visibility.Visible;
		}
		private void buttonAddManualClose_Click(object sender, RoutedEventArgs e)
		{
			IPInputBoxHost.Visibility = System.Windows.Visibility.Visible;
		}

		private void buttonCheckAuto_Unchecked(object sender, RoutedEventArgs e)
		{
		}
		private void buttonCheckManual_Unchecked(object sender, RoutedEventArgs e)
		{
		}

		private void buttonNext_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
