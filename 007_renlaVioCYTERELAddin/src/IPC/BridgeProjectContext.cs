/*
 * Serves requests from the external Bridge application inside Navisworks as a single shared
 * instance. Most request handlers read their payload through the hidden sender window's
 * GetSerialData, then call OpenNavisworksProject so the requested file is the active document,
 * passes the version and duplicate checks, and only then query or update the takeoff database and
 * map entities to takeoff items. The class also starts Bridge with a temporary JSON file that
 * describes the current document. When the ID_AssignedHide command is checked, it keeps model
 * visibility in step with assignment state by walking up parent groups to hide or show them.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Automation;
using Autodesk.Navisworks.Api.Takeoff;
using renlaVio.CYTEREL.Addin.CommandHandling;
using renlaVio.CYTEREL.Addin.Database;
using renlaVio.CYTEREL.Addin.IPC.Interfaces;
using renlaVio.CYTEREL.Addin.Mapper;
using renlaVio.CYTEREL.Addin.Models;
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.CYTEREL.Addin.Utils;
using renlaVio.CYTEREL.Models;
using renlaVio.Shared.Models;
using renlaVio.Shared.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using Application = Autodesk.Navisworks.Api.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace renlaVio.CYTEREL.Addin.IPC
{
	/// <summary> Represents implementation for communication between CYTEREL and BRIDGE </summary>
	public class BridgeProjectContext : IBridgeContext, ITakeoffContext
	{
		#region ctor

		/// <summary>
		/// The constructor runs on the first read of Instance, so the database provider, mapper and
		/// sender window are all created together at that point.
		/// </summary>
		private static readonly Lazy<BridgeProjectContext> lazy = new Lazy<BridgeProjectContext>(() => new BridgeProjectContext());
		private readonly SenderWindow m_SenderWindow;
		private readonly DatabaseProvider m_Database;
		private readonly TakeoffObjectMapper m_Mapper;
		public static BridgeProjectContext Instance => lazy.Value;

		private BridgeProjectContext()
		{
			m_Database = new DatabaseProvider();
			m_Mapper = new TakeoffObjectMapper(this.m_Database);
			m_SenderWindow = new SenderWindow(this);// Do not change the window initialization
			// Showing once and then hiding leaves the window created but invisible.
			m_SenderWindow.Show();
			m_SenderWindow.Hide();
		}
		#endregion

		#region Methods
		/// <summary>
		/// True when a process with any of the configured Bridge process names is running.
		/// </summary>
		public bool IsActive()
		{
			return GetBridgeApp() != null;
		}

		/// <summary>
		/// Any exception from Process.Start is swallowed, so a missing executable is reported as
		/// false instead of being thrown to the caller.
		/// </summary>
		private bool OpenBridgeApplication(string arguments)
		{
			var process = new Process();
			process.StartInfo.FileName = Path.Combine(FilePathHelper.BridgeApplicationPath, AppConstants.BridgeApplication);
			process.StartInfo.Arguments = arguments;
			try
			{
				return process.Start();
			}
			catch (Exception)//Application not found
			{
				return false;
			}
		}

		/// <summary>
		/// For an unsaved or unsupported document format, a warning is shown and Bridge is still
		/// launched, but with empty arguments and no temporary JSON file.
		/// </summary>
		public bool WasBridgeOpened()
		{
			var arguments = string.Empty;
			if (FilePathHelper.IsSavedFileFormat(ControlCommandHelper.CurrentNWDocFileName))
			{
				arguments = FilePathHelper.TmpJsonFileName;
				CreateTemporaryJsonFile(arguments);
			}
			else
			{
				MessageBox.Show(Application.Gui.MainWindow, Resources.OnlyNwfAndNwdMsg, Resources.WarningHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return OpenBridgeApplication(arguments);
		}

		public SaveFileDialog CreateSaveNavisworksDialog(string currentFileName)
		{
			// With no current name the dialog offers the default new file name; otherwise it
			// reuses the existing name and folder without the extension.
			var saveFileDialog = new SaveFileDialog { Filter = Resources.FileFilter };
			if (string.IsNullOrWhiteSpace(currentFileName))
			{
				saveFileDialog.FileName = Resources.NewFileName;
			}
			else
			{
				saveFileDialog.FileName = Path.GetFileNameWithoutExtension(currentFileName);
				saveFileDialog.InitialDirectory = Path.GetDirectoryName(currentFileName);
			}
			return saveFileDialog;
		}

		/// <summary>
		/// Returns false unless takeoff is set up, the version check passes and there are no
		/// duplicates. With assigned ids, the result is true only if each matching model item is
		/// hidden itself or through an ancestor; with no ids, it falls back to the command's
		/// checked state. If none of the ids match a model item, All over the empty list yields
		/// true. Any error is shown in a message box and the method returns false.
		/// </summary>
		public bool IsAssignedHideOn()
		{
			var result = false;
			try
			{
				if (ControlCommandHelper.IsTakeoffSetup && NotSetVersionOrMatch() && NotDuplicatedObjects)
				{
					var itemIds = m_Database.GetAssignedItemIds().ToList();
					var items = Application.ActiveDocument.Models.RootItemDescendantsAndSelf.Where(x => itemIds.Contains(x.InstanceGuid)).ToList();
					result = itemIds.Any() ? items.All(x => x.AncestorsAndSelf.Any(y => y.IsHidden)) : IsHideOn;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return result;
		}

		/// <summary>
		/// Read fresh on every access, so the hide helpers always follow the command's current
		/// checked state.
		/// </summary>
		private bool IsHideOn => ControlCommandManager.Instance.ControlCommands["ID_AssignedHide"].IsChecked;

		/// <summary>
		/// Assigned items are set to the current mode, which hides them when the mode is on and
		/// shows them when it is off. Each distinct parent is then checked so that groups follow
		/// their children up the tree.
		/// </summary>
		public void HideAssigned()
		{
			try
			{
				var itemIds = m_Database.GetAssignedItemIds().ToList();
				var hideItems = Application.ActiveDocument.Models.RootItemDescendantsAndSelf.Where(x => itemIds.Contains(x.InstanceGuid)).ToList();
				HideModelItems(hideItems, IsHideOn);
				foreach (var item in hideItems.Select(x => x.Parent).Distinct())
				{
					HideAssignedGroup(item);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void HideModelItem(ModelItem modelItem, bool isHidden)
		{
			var collection = new ModelItemCollection();
			collection.Add(modelItem);
			Application.ActiveDocument.Models.SetHidden(collection, isHidden);
		}

		/// <summary>
		/// All items go to SetHidden in one call instead of one call per item.
		/// </summary>
		public void HideModelItems(IEnumerable<ModelItem> modelItems, bool isHidden)
		{
			var collection = new ModelItemCollection();
			collection.AddRange(modelItems);
			Application.ActiveDocument.Models.SetHidden(collection, isHidden);
		}

		/// <summary>
		/// Does nothing when hide mode is off. First throws if the id is not in the model, unlike
		/// ChangeModelItemVisibility.
		/// </summary>
		private void HideFoundModelItem(Guid itemId)
		{
			if (IsHideOn)
			{
				var modelItem = Application.ActiveDocument.Models.RootItemDescendantsAndSelf.First(x => x.InstanceGuid == itemId);
				HideModelItem(modelItem, IsHideOn);
				HideAssignedGroup(modelItem.Parent);
			}
		}

		/// <remarks> When assigned hide mode is on we also need to hide the Assigned Group if needed. How does this work? </remarks>
		/// <example>
		/// If the groups children are all hidden then hide that group also. Then if the Parent of that group has only hidden children then hide that also.
		/// This then works back until it gets all the way up to the top of the tree!
		/// </example>
		private void HideAssignedGroup(ModelItem modelItem)
		{
			// The recursion stops at the root item, whose Parent is null, so the top model item is
			// never toggled. A group is changed only when every child's hidden state equals the
			// mode. For example, with the mode on, a group whose three children are all hidden
			// becomes hidden, and then its parent is tested.
			if (modelItem.Parent != null && modelItem.Children != null && modelItem.Children.All(x => x.IsHidden == IsHideOn))
			{
				HideModelItem(modelItem, IsHideOn);
				HideAssignedGroup(modelItem.Parent);
			}
		}

		private void ChangeModelItemVisibility(Guid itemId, bool isHidden)
		{
			// FirstOrDefault makes an unknown id a silent no-op.
			var modelItem = Application.ActiveDocument.Models.RootItemDescendantsAndSelf.FirstOrDefault(x => x.InstanceGuid == itemId);
			if (modelItem != null)
			{
				HideModelItem(modelItem, isHidden);
				ShowAssignedGroup(modelItem.Parent);
			}
		}

		/// <remarks> When un-assigned hide is toggled we need to display the group again if one object within that group is displayed  </remarks>
		/// <example> If one of the groups children are visible then show the group and all hidden children</example>
		private void ShowAssignedGroup(ModelItem modelItem)
		{
			// Only the group item itself is passed to HideModelItem. Its children keep their own
			// hidden state, and the walk stops at the root.
			if (modelItem.Parent != null && modelItem.Children != null)
			{
				// check if the group has any non hidden items in it
				if (modelItem.Children.Any(x => !x.IsHidden))
				{
					// show the group
					HideModelItem(modelItem, false);
					// initiate a recursive call to the parent group
					ShowAssignedGroup(modelItem.Parent);
				}
			}
		}

		public void ClearAssignmentCount()
		{
			// The payload is the project file path.
			var projectId = m_SenderWindow.GetSerialData<string>();
			OpenNavisworksProject(projectId);
			m_Database.DeleteAllAssignedData();
			//Delete version info because original file should have no version info
			m_Database.DeleteVersionInfo();
			if (IsHideOn)
			{
				Application.ActiveDocument.Models.ResetAllHidden();
			}
		}

		public void DrillDown()
		{
			var qInfo = m_SenderWindow.GetSerialData<QueryInfo>();
			OpenNavisworksProject(qInfo.ProjectId);
			var modelItems = new ModelItemCollection();
			// The selection is replaced with the matched item, or cleared when the id is not
			// found.
			var modelItem = Application.ActiveDocument.Models.RootItemDescendantsAndSelf.FirstOrDefault(x => x.InstanceGuid == qInfo.SingleModelItemId);
			if (modelItem != null)
			{
				modelItems.Add(modelItem);
			}
			try
			{
				Application.ActiveDocument.CurrentSelection.CopyFrom(modelItems);
			}
			catch (NullReferenceException) { }
		}

		public List<string> GetAllProjects()
		{
			// Lists the Navisworks files in the current document's folder, or returns an empty
			// list when the document has no file name.
			return !string.IsNullOrEmpty(ControlCommandHelper.CurrentNWDocFileName)
				? FilePathHelper.GetAllNavisworksFiles(Path.GetDirectoryName(ControlCommandHelper.CurrentNWDocFileName)).ToList()
				: Enumerable.Empty<string>().ToList();
		}

		public TakeoffObjectItem GetTakeoffObject()
		{
			var qInfo = m_SenderWindow.GetSerialData<QueryInfo>();
			OpenNavisworksProject(qInfo.ProjectId);
			var entity = m_Database.GetObject(qInfo.SingleModelItemId);
			return m_Mapper.Map(entity);
		}

		public ICollection<TakeoffObjectItem> LoadFromDrop()
		{
			var qInfo = m_SenderWindow.GetSerialData<QueryInfo>();
			// The project is opened only when no document file is loaded. Otherwise the ids are
			// looked up in the current database whatever ProjectId says.
			if (string.IsNullOrEmpty(ControlCommandHelper.CurrentNWDocFileName))
			{
				OpenNavisworksProject(qInfo.ProjectId);
			}
			return qInfo.ModelItemIds.Select(x => m_Mapper.Map(m_Database.GetObject(x))).ToList();
		}

		public ICollection<TakeoffObjectItem> GetAllUnusedTakeoffObjects()
		{
			var qInfo = m_SenderWindow.GetSerialData<QueryInfo>();
			OpenNavisworksProject(qInfo.ProjectId);
			IList<string> tkoTypeIds = qInfo.TakeoffTypes.ToList();
			IList<Guid> modelItemIds = qInfo.ModelItemIds.ToList();
			// Keeps model items whose class display name is one of the requested takeoff types and
			// that have a takeoff, skips ids Bridge already uses, and maps the rest. For example,
			// ModelItemIds [A] with takeoff items A and B returns only B.
			return Application.ActiveDocument.Models.RootItemDescendantsAndSelf.Where(x => tkoTypeIds.Contains(x.ClassDisplayName))
				.Select(x => x.InstanceGuid).Where(m_Database.IsModelItemHasTakeoff).Where(x => !modelItemIds.Contains(x)).Select(x => m_Mapper.Map(m_Database.GetObject(x))).ToList();
		}

		public void UpdateUsedTakeOffObjectCount()
		{
			var qInfo = m_SenderWindow.GetSerialData<QueryInfo>();
			OpenNavisworksProject(qInfo.ProjectId);
			var itemId = qInfo.SingleModelItemId;
			// A used object is stored as assigned and hidden if the mode is on. An unused one
			// loses its state row and is shown again, together with its parent groups.
			if (qInfo.IsUsed)
			{
				m_Database.SaveNewObjectStateEntity(itemId, isAssigned: true);
				HideFoundModelItem(itemId);
			}
			else
			{
				m_Database.DeleteObjectStateEntity(itemId);
				if (IsHideOn)
				{
					ChangeModelItemVisibility(itemId, isHidden: false);
				}
			}
		}

		public bool IsAssignmentExisting()
		{
			// True when the opened project has at least one assigned item id.
			var projectId = m_SenderWindow.GetSerialData<string>();
			OpenNavisworksProject(projectId);
			return m_Database.GetAssignedItemIds().Any();
		}

		public void LoadTkoProject()
		{
			var projectId = m_SenderWindow.GetSerialData<string>();
			OpenNavisworksProject(projectId);
		}

		public bool SaveChanges()
		{
			var projectId = m_SenderWindow.GetSerialData<string>();
			var doc = Application.ActiveDocument;
			// Returns true when the payload path is not the current document, no running instance
			// is found, or the document is unmodified. In the prompt, only Yes saves and returns
			// true; No and Cancel both return false.
			if (ControlCommandHelper.CurrentNWDocFileName == projectId)
			{
				using (var nw = NavisworksApplication.TryGetRunningInstance())
				{
					if (nw == null)
						return true;
					if (doc.IsModified)
					{
						var result = MessageBox.Show(new Form { TopMost = true },
							"Do you want to save changes in the current file ?", "Autodesk Navisworks",
							MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if (result == DialogResult.Yes)
						{
							Application.ActiveDocument.SaveFile(projectId);
							return true;
						}
						return false;
					}
				}
			}
			return true;
		}

		public IList<ObjectEntityView> GetSelectedViewModelsObject(TakeoffSelection selection)
		{
			var takeoffs = selection.Objects;
			var items = selection.Items;
			var itemGroups = selection.ItemGroups;
			return m_Mapper.MapSelectedItems(takeoffs, items, itemGroups);
		}

		public IList<ObjectEntityView> GetSelectedViewModelsObject(ModelItemCollection selection)
		{
			// Takeoff items in the Navisworks selection are turned into database object ids, then
			// mapped with no items or item groups.
			var modelItems = SelectionTreeHelper.FindTakeoffItems(selection);
			var objectIds = m_Database.ReflectModelGuids(modelItems.Select(x => x.InstanceGuid));
			return m_Mapper.MapSelectedItems(objectIds, Enumerable.Empty<long>(), Enumerable.Empty<long>());
		}

		public void SaveChanges(ObjectEntityView objectView)
		{
			// Stores the description code and custom value for one model item.
			var newDescription = new DescriptionEntity(objectView.ModelItemId, objectView.DescriptionCode, objectView.CustomDescriptionValue);
			m_Database.SaveUpdateDescriptionEntity(newDescription);
		}

		public void UpdateObjectVariablesDescription(IEnumerable<Guid> objectGuids, string variableName, string value)
		{
			// Writes value into the named variable column for every given object GUID.
			m_Database.UpdateRows(objectGuids, variableName, value);
		}

		public bool NotSetVersionOrMatch()
		{
			return m_Database.NotSetVersionOrSuitable;
		}

		public void ClearVersionInfoCache()
		{
			m_Database.ClearVersionInfoCache();
		}

		public void ImportData(TransferData transferObj)
		{
			// The two column sets share one setter and are told apart by the column name
			// constants.
			m_Database.SetObjectStateEntities(transferObj.ObjectStateEntities);
			m_Database.SetDescriptionEntities(transferObj.DescriptionEntities);
			m_Database.SetColumnEntities(transferObj.ColumnDescription1Entities, AppConstants.Description1ColumnName);
			m_Database.SetColumnEntities(transferObj.ColumnDescription2Entities, AppConstants.Description2ColumnName);
		}

		public TransferData ExportData()
		{
			return new TransferData
			{
				ObjectStateEntities = m_Database.GetObjectStateEntities().ToList(),
				DescriptionEntities = m_Database.GetDescriptionEntities().ToList(),
				ColumnDescription1Entities = m_Database.GetColumnEntities(AppConstants.Description1ColumnName).ToList(),
				ColumnDescription2Entities = m_Database.GetColumnEntities(AppConstants.Description2ColumnName).ToList()
			};
		}

		public IList<PlaneDuplicate> GetDuplicatesWithWbs()
		{
			// Each duplicate's WBS is filled in place, and the same list is returned.
			foreach (var item in m_Database.Duplicates)
			{
				item.WBS = m_Database.GetFullObjectWBS(item.RowId);
			}
			return m_Database.Duplicates;
		}
		#endregion

		public bool NotDuplicatedObjects => !m_Database.Duplicates.Any();

		#region private methods

		private Process GetBridgeApp()
		{
			try
			{
				// Returns the first match in name order, or null if enumeration throws
				// InvalidOperationException.
				return AppConstants.BridgeProcessesNames.SelectMany(x => Process.GetProcessesByName(x)).FirstOrDefault();
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		/// <summary>
		/// The order matters: the file must exist, then the document is switched if needed, and
		/// only then are the version and duplicate checks run against whichever document is now
		/// active. If no running instance is found, the file is not switched but the checks still
		/// run. A cancelled save prompt throws DataCanNotBeLoadedException, so the caller's request
		/// stops.
		/// </summary>
		private void OpenNavisworksProject(string projectId)
		{
			var doc = Application.ActiveDocument;
			if (!File.Exists(projectId))
			{
				throw new FileNotFoundException(Resources.UnableFindProject + projectId);
			}
			if (ControlCommandHelper.CurrentNWDocFileName != projectId)
			{
				using (var nw = NavisworksApplication.TryGetRunningInstance())
				{
					if (nw != null)
					{
						// The save prompt appears only when the current document has unsaved
						// changes.
						if (doc.IsModified && !SaveOrRejectNavisworksFile(ControlCommandHelper.CurrentNWDocFileName))
						{
							throw new DataCanNotBeLoadedException();
						}
						nw.OpenFile(projectId);
					}
				}
			}

			if (!NotSetVersionOrMatch())
			{
				throw new Exceptions.PluginVersionMismatchException();
			}

			if (!NotDuplicatedObjects)
			{
				throw new Exceptions.TakeoffObjectDuplicateException();
			}
		}

		private bool SaveOrRejectNavisworksFile(string currentFileName)
		{
			// Yes saves a supported format directly; any other format gets a Save As dialog, where
			// OK saves and Cancel fails. No continues without saving, and Cancel fails.
			var result = MessageBox.Show(Resources.SaveFileQuestion, Resources.NavisworksHeader, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, (MessageBoxOptions)AppConstants.MB_TOPMOST);
			if (result == DialogResult.Yes)
			{
				if (FilePathHelper.IsSavedFileFormat(currentFileName))
				{
					Application.ActiveDocument.SaveFile(currentFileName);
				}
				else
				{
					var saveDialog = CreateSaveNavisworksDialog(currentFileName);
					result = saveDialog.ShowDialog(Application.Gui.MainWindow);
					if (result == DialogResult.OK)
					{
						Application.ActiveDocument.SaveFile(saveDialog.FileName);
					}
				}
			}
			// No counts as success here, so the document is discarded, unlike SaveChanges where No
			// returns false.
			return result == DialogResult.OK || result == DialogResult.Yes || result == DialogResult.No;
		}

		private void CreateTemporaryJsonFile(string fileName)
		{
			// Any earlier temporary file is deleted before the new one is written.
			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}

			using (var fs = File.Create(fileName))
			{
				// Bridge receives the document title, the full file name as project id, and the
				// fixed system id.
				var jsonData = new SmbXmlFileData
				{
					TkoProjectName = Application.ActiveDocument.Title,
					TkoProjectId = Application.ActiveDocument.FileName,
					TkoSystemId = AppConstants.TkoSystemId
				};
				var json = new DataContractJsonSerializer(typeof(SmbXmlFileData));
				json.WriteObject(fs, jsonData);
			}
		}

		#endregion
	}
}
