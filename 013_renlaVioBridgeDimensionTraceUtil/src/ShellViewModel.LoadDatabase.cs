/*
 * Loads a trace database from one of two sources, a Sage standard database or a .tsx file, into
 * the shell's tree, layer list and status bar. OnLoaded reopens the last used source from the
 * saved settings, and SelectSageDatabase opens one picked in a dialog. Both paths go through
 * LoadDatabase, which cancels earlier work, resets the view and the shared collections, and then
 * hands off to LoadDatabaseFromSage or LoadDatabaseFromTsxFile. Those loaders fill
 * _resourceCollectionCache, prune unused "-999" entries, build the layers and counts, and refresh
 * the tree. Each level logs and shows its own errors, returns false, and clears the busy flag,
 * cursor and progress window in its finally.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Grid;
	using renlaVio.Bridge.Common;
	using renlaVio.Bridge.DimensionTraceUtility.Core;
	using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
	using renlaVio.Bridge.Core.Model;
	using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
	using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
	using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
	using renlaVio.Bridge.DimensionTraceUtility.Views;
	using renlaVio.Bridge.Infrastructure.Logging;
	using CommonServiceLocator;
	using Microsoft.Win32;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Waf.Applications;
	using System.Waf.Applications.Services;
	using System.Waf.Presentation.Services;
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Threading;

	public partial class ShellViewModel : ViewModelBase<IShellView>
	{
		public async Task OnLoaded()
		{
			try
			{
				// Init runs before DbExists is called on the same context below.
				this._standardDbContext.Init();
				if (this._applicationConfigService.Settings.LastUsedDatabaseSource == DatabaseSource.Sage)
				{
					string standardDbName = this._applicationConfigService.Settings.LastSelectedDbName;
					// The && chain stops at the first false: an empty name, a database that no
					// longer exists or a failed load each skip the default mapping, which runs
					// only after a successful Sage load when CanApplyDefaultMapping also agrees.
					if (!string.IsNullOrEmpty(standardDbName) && this._standardDbContext.DbExists(standardDbName) && await this.LoadDatabase(standardDbName, DatabaseSource.Sage) && this.CanApplyDefaultMapping())
					{
						this.ApplyDefaultMapping();
					}
				}
				else if (this._applicationConfigService.Settings.LastUsedDatabaseSource == DatabaseSource.Tsx)
				{
					string fileName = this._applicationConfigService.Settings.LastUsedImportFilePath;
					// A remembered file that was moved or deleted is skipped without a message,
					// leaving the shell empty.
					if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
					{
						await this.LoadDatabase(fileName, DatabaseSource.Tsx);
					}
				}
			}
			catch (SageSqlNotInstalledException sqlNotInstalledException)
			{
				this._messageService.ShowError(sqlNotInstalledException.Message, "Error");
				// A missing SQL installation is fatal: after the message the process ends with
				// exit code -2, while any other error only shows a message and leaves the shell
				// open with nothing loaded.
				Environment.Exit(-2);
			}
			catch (Exception exception)
			{
				this._messageService.ShowError(exception.Message, "Error");
			}
			finally
			{
				// Cleared whether or not anything was reopened.
				this.IsBusy = false;
			}
		}

		private void SelectSageDatabase()
		{
			SelectDatabaseViewModel viewModel = ServiceLocator.Current.GetInstance<SelectDatabaseViewModel>();
			ISelectDatabaseView view = viewModel.View as ISelectDatabaseView;
			this._dialogService.ShowDialog(view, viewModel, async delegate(SelectDatabaseViewModel vm)
			{
				if (vm.SelectedMasterDatabase != null)
				{
					// Every asterisk is removed from the picked name before loading, so "*Main" is
					// loaded as "Main".
					string dbName = vm.SelectedMasterDatabase.Replace("*", string.Empty);
					// Awaited on the UI thread, as the load sets the cursor and the view. Errors are
					// reported inside LoadDatabase; any that escape it reach the dispatcher.
					await this.LoadDatabase(dbName, DatabaseSource.Sage);
				}
			});
		}

		/// <summary>
		/// Shared entry point for both sources; dbName is a database name for Sage and a file path
		/// for Tsx. It returns true only when the chosen loader succeeded, and OnLoaded uses that
		/// result to decide on default mapping.
		/// </summary>
		private async Task<bool> LoadDatabase(string dbName, DatabaseSource databaseSource)
		{
			this._abortDefaultMapping = true;
			IProgressManager progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
			try
			{
				if (this._tokenSource != null)
				{
					// The previous load's token is cancelled before it is replaced, so work still
					// holding the old _token sees the cancellation; on the first load _tokenSource
					// is null and nothing is cancelled.
					this._tokenSource.Cancel();
				}
				this._tokenSource = new CancellationTokenSource();
				this._token = this._tokenSource.Token;
				this._logger.Log(string.Format("loading database '{0}'", dbName));
				this.ViewCore.UpdateTitle("Dimension Trace Utility");
				Mouse.OverrideCursor = Cursors.Wait;
				// Pending window messages are processed so the wait cursor and reset title are
				// drawn before the long read occupies the UI thread.
				System.Windows.Forms.Application.DoEvents();
				progressManager.BeginWaiting(true, false, "Reading Database . . .", 0, "Stop");
				this.IsProjectLoaded = false;
				this.IsBusy = true;
				if (this.ViewCore.SearchModeActive)
				{
					this.ShowColumnFilters = false;
				}
				// View state, reference data and the three resource collections are replaced with
				// empty ones, so nothing from the previous database stays visible while loading or
				// after a failure.
				this.ViewCore.ClearState();
				this.ReferenceDataService.Clear();
				this.CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>();
				this.ResourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>();
				this._resourceCollectionCache = new List<DimensionTraceInfo>();
				this.ShowHidden = false;
				this.ShowDefaultWbsCode = false;
				this.ShowExtensionVariables = false;
				this.ShowTraceDefaultWbsValues = false;
				this.ShowTraceExtensionVariables = false;
				this.CloseAllPopupWindows();
				this.ShowHiddenItemsCommand.RaiseCanExecuteChanged();
				this.CurrentResourceType = ResourceType.Item;
				this.ResourceDisplayMode = ResourceDisplayMode.Resources;
				this.HideLeftNavigationBar = false;
				// DatabaseSource must be set before the loaders run, because the Tsx loader passes
				// this property, not its own argument, to SetDatabaseSource.
				this.DatabaseSource = databaseSource;
				this._appDataService.Init(databaseSource);
				this.ReferenceDataService.SetDatabaseSource(databaseSource);
				this._traceModifiedInfoCollection = new List<TraceModifiedInfo>();
				if (databaseSource == DatabaseSource.Sage)
				{
					// The database loader shows its own error and returns false; the failed load is
					// then neither shown as loaded nor given default mapping.
					if (!await this.LoadDatabaseFromSage(dbName))
					{
						return false;
					}
				}
				else
				{
					// The file loader shows its own error and returns false; the file is then not
					// remembered, so a failed file is not reopened on the next start.
					if (!await this.LoadDatabaseFromTsxFile(dbName))
					{
						return false;
					}
					// Only the Tsx path stores its source and path here, and only after the file
					// loader returned true.
					this.ApplicationConfigService.Settings.LastUsedDatabaseSource = DatabaseSource.Tsx;
					this.ApplicationConfigService.Settings.LastUsedImportFilePath = dbName;
					this.ApplicationConfigService.Save();
				}
				// The commands are re-queried after IsProjectLoaded turns true so that their
				// buttons become enabled.
				this.IsProjectLoaded = true;
				this.ShowHiddenItemsCommand.RaiseCanExecuteChanged();
				this.ShowUserPreferenceCommand.RaiseCanExecuteChanged();
				this.ShowMappingCommand.RaiseCanExecuteChanged();
				return true;
			}
			catch (Exception exception)
			{
				Mouse.OverrideCursor = null;
				this._logger.LogError(exception);
				// Reached by errors in the reset steps above or by any the loaders let through,
				// since each loader catches its own.
				this._messageService.ShowError(string.Concat("Error occured when trying to load item / assembly ", string.Format("resources from the Sage database {0}", dbName), "\n\n", exception.Message), "Error");
				return false;
			}
			finally
			{
				// Runs on every exit, including the early false returns.
				this.IsBusy = false;
				Mouse.OverrideCursor = null;
				progressManager.EndWaiting();
			}
		}

		private async Task<bool> LoadDatabaseFromSage(string dbName)
		{
			this._abortDefaultMapping = true;
			IProgressManager progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
			try
			{
				// The standard database is read first, with each progress message passed straight
				// to the progress window.
				await this.LoadSageStandardDb(dbName, (string message) => progressManager.ReportStatus(message));
				this._logger.Log(string.Format("standard database '{0}' successfully loaded", dbName));
				this.LoadDatabaseSettings();
				// When GetDatabase gives back no id, the database is added to the app data store
				// and AddSageDbResources imports its resources, with progress marshalled through
				// the current dispatcher at Render priority; a non-empty id skips both and the
				// stored traces are read at once.
				this._currentDatabaseId = this._appDataService.GetDatabase(dbName);
				if (string.IsNullOrEmpty(this._currentDatabaseId))
				{
					this._currentDatabaseId = this._appDataService.AddDatabase(dbName);
					this._logger.Log(string.Format("loading resources from standard database '{0}'", dbName));
					await this.AddSageDbResources((string message) => Dispatcher.CurrentDispatcher.Invoke(delegate
					{
						progressManager.ReportStatus(message);
					}, DispatcherPriority.Render));
					this.ActivateSageDbImportView();
					this._logger.Log(string.Format("resources from standard database '{0}' successfully loaded", dbName));
				}
				IEnumerable<DimensionTraceInfo> resourceCollection = this._appDataService.GetAllTraceItems(this._currentDatabaseId);
				// The traces are copied into a new list, so the removals below act on the cache
				// only.
				this._resourceCollectionCache = new List<DimensionTraceInfo>(resourceCollection);
				// The "-999" entry of each kind is kept only if some entry of the same kind names
				// it as ParentId: with assemblies pointing to it but no items, the assembly entry
				// stays and the item entry is removed.
				if (!this._resourceCollectionCache.Any((DimensionTraceInfo a) => a.ParentId == "-999" && !a.IsItem))
				{
					DimensionTraceInfo rootNode = this._resourceCollectionCache.FirstOrDefault((DimensionTraceInfo a) => a.Id == "-999" && !a.IsItem);
					if (rootNode != null)
					{
						this._resourceCollectionCache.Remove(rootNode);
					}
				}
				if (!this._resourceCollectionCache.Any((DimensionTraceInfo a) => a.ParentId == "-999" && a.IsItem))
				{
					DimensionTraceInfo rootNode = this._resourceCollectionCache.FirstOrDefault((DimensionTraceInfo a) => a.Id == "-999" && a.IsItem);
					if (rootNode != null)
					{
						this._resourceCollectionCache.Remove(rootNode);
					}
				}
				// Layers come from the distinct-level-0 entries' ParentFolder values that are not
				// empty, each passed through Truncate(80); the view's list is then sorted by Desc.
				this.ReferenceDataService.InitLayer(from a in this._resourceCollectionCache
				where a.Level == 0 && !string.IsNullOrEmpty(a.ParentFolder)
				select a.ParentFolder.Truncate(80));
				this.LayerCollection = new ObservableCollection<Layer>(from a in this.ReferenceDataService.LayerCollection
				orderby a.Desc
				select a);
				// Only level-0 entries are counted, so with 3 top-level items and 2 top-level
				// assemblies the bar reads "Name Database  |  3 Items  |  2 Assemblies".
				int rootItemCount = this._resourceCollectionCache.Count((DimensionTraceInfo a) => a.IsItem && a.Level == 0);
				int rootAssemblyCount = this._resourceCollectionCache.Count((DimensionTraceInfo a) => !a.IsItem && a.Level == 0);
				this.StatusbarLeftText = string.Format("{0} Database  |  {1} Items  |  {2} Assemblies", dbName, rootItemCount, rootAssemblyCount);
				this.RefreshTreelisting(ResourceType.Item);
				this.ViewCore.UpdateTitle(string.Format("Dimension Trace Utility - {0}", this._standardDbContext.CurrentStandardDatabase));
				// The action is wrapped by Extensions.Debounce with 250; each call walks the given
				// list and loads assignment history only for entries that have none yet.
				this._applyDefaultMappingDebouncedAction = Extensions.Debounce<List<DimensionTraceInfo>>(delegate(List<DimensionTraceInfo> collection)
				{
					foreach (DimensionTraceInfo dimensionTraceInfo in collection)
					{
						if (dimensionTraceInfo.AssignmentHistory == null)
						{
							try
							{
								// History is loaded only while StatusId is Unknown; when loading
								// throws, the status becomes IncompleteMapping, so a later run no
								// longer matches that entry and does not retry it.
								if (dimensionTraceInfo.StatusId == (int)Status.Unknown)
								{
									this._appDataService.LoadAssignmentHistory(dimensionTraceInfo);
								}
							}
							catch (Exception exception)
							{
								this._logger.LogError(exception);
								dimensionTraceInfo.StatusId = (int)Status.IncompleteMapping;
							}
						}
					}
				}, 250);
				// Set here as well as by the caller, so the flag is already true when this loader
				// returns.
				this.IsProjectLoaded = true;
				this.ShowHiddenItemsCommand.RaiseCanExecuteChanged();
				return true;
			}
			catch (Exception exception)
			{
				Mouse.OverrideCursor = null;
				this._logger.LogError(exception);
				this._messageService.ShowError(string.Concat("Error occured when trying to load item / assembly ", string.Format("resources from the Sage database {0}", dbName), "\n\n", exception.Message), "Error");
				return false;
			}
			finally
			{
				this.IsBusy = false;
				Mouse.OverrideCursor = null;
				progressManager.EndWaiting();
			}
		}

		private async Task<bool> LoadDatabaseFromTsxFile(string fileName)
		{
			this._abortDefaultMapping = true;
			IProgressManager progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
			try
			{
				if (this._tokenSource != null)
				{
					this._tokenSource.Cancel();
				}
				this._tokenSource = new CancellationTokenSource();
				this._token = this._tokenSource.Token;
				this._logger.Log(string.Format("loading database '{0}'", fileName));
				this.ViewCore.UpdateTitle("Dimension Trace Utility");
				Mouse.OverrideCursor = Cursors.Wait;
				System.Windows.Forms.Application.DoEvents();
				progressManager.BeginWaiting(true, false, "Reading Database . . .", 0, "Stop");
				this.IsProjectLoaded = false;
				// _wbsCodeExist is reset only on the file path, before the file is read.
				this._wbsCodeExist = false;
				this.IsBusy = true;
				if (this.ViewCore.SearchModeActive)
				{
					this.ShowColumnFilters = false;
				}
				this.ViewCore.ClearState();
				this.ReferenceDataService.Clear();
				this.CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>();
				this.ResourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>();
				this._resourceCollectionCache = new List<DimensionTraceInfo>();
				this.ShowHidden = false;
				this.ShowHiddenItemsCommand.RaiseCanExecuteChanged();
				this.CurrentResourceType = ResourceType.Item;
				bool databaseLoaded = false;
				this.StatusbarLeftText = string.Empty;
				DatabaseReadResult result = await this.LoadStandardDbFromTsxFile(fileName, (string message) => progressManager.ReportStatus(message));
				// A partial read still counts as loaded: with Success false but TotalItems 12, the
				// data is shown.
				if (result.Success || result.TotalItems > 0 || result.TotalAssemblies > 0 || result.TotalWbs > 0)
				{
					databaseLoaded = true;
				}
				if (databaseLoaded)
				{
					// Uses the DatabaseSource property that LoadDatabase set before calling this
					// method.
					this.ReferenceDataService.SetDatabaseSource(this.DatabaseSource);
					this._logger.Log(string.Format("standard database successfully loaded from file '{0}'", fileName));
					this._logger.Log(string.Format("loading resources from file '{0}'", fileName));
					await this.AddTsxDbResources((string message) => Dispatcher.CurrentDispatcher.Invoke(delegate
					{
						progressManager.ReportStatus(message);
					}, DispatcherPriority.Render));
					this._logger.Log(string.Format("resources from standard database '{0}' successfully loaded", fileName));
					// Traces read from a file are looked up by its path, not by a database id.
					IEnumerable<DimensionTraceInfo> resourceCollection = this._appDataService.GetAllTsxTraceItems(fileName);
					this._resourceCollectionCache = new List<DimensionTraceInfo>(resourceCollection);
					// Same pruning as for Sage: each "-999" entry stays only while entries of its
					// kind name it as parent.
					if (!this._resourceCollectionCache.Any((DimensionTraceInfo a) => a.ParentId == "-999" && !a.IsItem))
					{
						DimensionTraceInfo rootNode = this._resourceCollectionCache.FirstOrDefault((DimensionTraceInfo a) => a.Id == "-999" && !a.IsItem);
						if (rootNode != null)
						{
							this._resourceCollectionCache.Remove(rootNode);
						}
					}
					if (!this._resourceCollectionCache.Any((DimensionTraceInfo a) => a.ParentId == "-999" && a.IsItem))
					{
						DimensionTraceInfo rootNode = this._resourceCollectionCache.FirstOrDefault((DimensionTraceInfo a) => a.Id == "-999" && a.IsItem);
						if (rootNode != null)
						{
							this._resourceCollectionCache.Remove(rootNode);
						}
					}
					// File layers come from the file context's own layer descriptions, not from
					// the entries' folders, and are not truncated.
					IEnumerable<string> layerCollection = this._tsxDbContext.LayerCollection.Select((Layer a) => a.Desc);
					if (layerCollection == null)
					{
						layerCollection = new List<string>();
					}
					this.ReferenceDataService.InitLayer(layerCollection);
					this.LayerCollection = new ObservableCollection<Layer>(from a in this.ReferenceDataService.LayerCollection
					orderby a.Desc
					select a);
					// The count shown is TotalItems from the read result, such as "Name.tsx  |  40
					// Traces".
					this.StatusbarLeftText = string.Format("{0}.tsx  |  {1} Traces", TsxDbContext.Instance.CurrentStandardDatabase, result.TotalItems);
					this.RefreshTreelisting(ResourceType.Item);
					this.ViewCore.UpdateTitle(string.Format("Dimension Trace Utility - {0}", TsxDbContext.Instance.CurrentStandardDatabase));
					this.IsProjectLoaded = true;
					this.ShowHiddenItemsCommand.RaiseCanExecuteChanged();
				}
				this._logger.Log(string.Format("standard database '{0}' successfully loaded", fileName));
				return true;
			}
			catch (Exception exception)
			{
				Mouse.OverrideCursor = null;
				this._logger.LogError(exception);
				// The message names the file path, followed by a blank line and the exception
				// text.
				this._messageService.ShowError(string.Format("Error occured when trying to read the file {0} ", fileName) + "\n\n" + exception.Message, "Error");
				return false;
			}
			finally
			{
				this.IsBusy = false;
				Mouse.OverrideCursor = null;
				progressManager.EndWaiting();
			}
		}
	}
}
