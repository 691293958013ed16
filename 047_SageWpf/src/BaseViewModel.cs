using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Automation.Peers;

using Sage.Wpf.Converter;

namespace Sage.Wpf
	{
	/// <summary>
	/// Provides a mechanism for presenting and validating data as well as an included
	/// toolset for customizing the appearance of data within a tree-based UI.
	/// </summary>
	/// <remarks>
	/// Each view model provides a
	/// mechanism to separate the data, interaction logic, and presentation logic within an application.
	/// To further improve the initial view experience, this class provides a mechanism for 
	/// virtualizing view models. At any given time, "virtualized" view models make the
	/// underlying data available, but do not actually create the underlying data until it's
	/// requested. This greatly improves loading times when used in tree-based UI and 
	/// presentation places. This class implements the <see cref="System.ComponentModel.INotifyPropertyChanged"/>
	/// and <see cref="System.ComponentModel.IDataErrorInfo"/> interfaces to enable checking 
	/// whether a property value has been modified or whether there are data validation errors.
	/// </remarks>
	public abstract class BaseViewModel : BaseValidationModel
		{
		#region Events

		/// <summary>
		/// Represents the method that will handle the busy state changed event.
		/// </summary>
		public event EventHandler<BusyStateChangedEventArgs> BusyStateChanged;

		#endregion

		/// <summary>
		/// Gets or sets whether the style item is visible or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is visible; otherwise, <c>false</c>.
		/// </value>
		public bool IsVisible
			{
			// Only Visibility.Visible reads as true. Hidden and Collapsed both read as false.
			get => Visibility == Visibility.Visible;
			// The converter decides which hidden value false becomes. The value goes through the
			// Visibility setter, so its change check and hook still apply.
			set => Visibility = BoolToVisibilityConverter.Convert(value);
			}

		/// <summary>
		/// Gets or sets whether the style item is visible or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is visible; otherwise, <c>false</c>.
		/// </value>
		public Visibility Visibility
			{
			get => visibility;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(Visibility), ref visibility, ref value) == true)
					{
					// The hook runs only when the stored value really changed and the model is not
					// clearing. Resets made while clearing therefore never reach derived-class
					// reactions. The same rule holds for every state property below.
					if (IsClearing == false)
						{
						OnVisibilityChanged();
						}
					}
				}
			}

		/// <summary>
		/// Gets or sets whether the style item is in an edit name state or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is in an edit name state; otherwise, <c>false</c>.
		/// </value>
		public bool IsEditingName
			{
			get => isEditingName;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsEditingName), ref isEditingName, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsEditing();
						}
					}
				}
			}

		/// <summary>
		/// Gets whether a style item is selected or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsSelected
			{
			get => isSelected;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsSelected), ref isSelected, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsSelected();
						}
					}
				}
			}

		/// <summary>
		/// Gets whether a style item is checked or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is checked; otherwise, <c>false</c>.
		/// </value>
		public bool IsChecked
			{
			get => isChecked;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsChecked), ref isChecked, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsChecked();
						}
					}
				}
			}

		/// <summary>
		/// Gets/sets whether a style item is expanded or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is expanded; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		///	Please note that derived classes typically override this property to update their parent.
		/// </remarks>
		public bool IsExpanded
			{
			get => isExpanded;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsExpanded), ref isExpanded, ref value) == true)
					{
					if (IsClearing == false)
						{
						// Unlike the other hooks, OnIsExpanded receives the new value, so
						// overrides need not read the property back.
						OnIsExpanded(value);
						}
					}
				}
			}

		/// <summary>
		/// Gets/sets whether a style item is enabled or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is enabled; otherwise, <c>false</c>.
		/// </value>
		public bool IsEnabled
			{
			get => isEnabled;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsEnabled), ref isEnabled, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsEnabled();
						}
					}
				}
			}

		/// <summary>
		/// Gets/sets whether this view model is in a busy state.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is busy; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		///	This value is typically only used when updating data for a view model from
		///	a datasource.
		/// </remarks>
		public bool IsBusy
			{
			get => isBusy;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsBusy), ref isBusy, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsBusyChanged();
						}
					}
				}
			}

		/// <summary>
		/// Gets or sets the busy message to be presented when IsBusy is true.
		/// </summary>
		public string BusyMessage
			{
			get => busyMessage;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(BusyMessage), ref busyMessage, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnBusyMessageChanged();
						}
					}
				}
			}

		/// <summary>
		/// Gets/sets whether this view model supports dragging or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model supports drag and drop operations; otherwise, <c>false</c>.
		/// </value>
		public bool IsDragSupported
			{
			get => isDragSupported;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsDragSupported), ref isDragSupported, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsDragSupported();
						}
					}
				}
			}

		/// <summary>
		/// Gets/sets whether this view model is in a drag state.
		/// </summary>
		/// <value>
		/// <c>True</c> if the view model is in a drag state; otherwise, <c>false</c>.
		/// </value>
		public bool IsDragging
			{
			get => isDragging;
			set
				{
				// Push in the new value if the two aren't equal
				if (CheckPropertyChanged(nameof(IsDragging), ref isDragging, ref value) == true)
					{
					if (IsClearing == false)
						{
						OnIsDraggingChanged();
						}
					}
				}
			}

		/// <summary>
		/// Gets the serialized XML representation for this instance.
		/// </summary>
		public virtual XElement XmlData => null;

		/// <summary>
		/// Gets the display name for this instance.
		/// </summary>
		public virtual string DisplayName { get; protected set; }

		/// <summary>
		/// Injects the service into the view model.
		/// </summary>
		/// <typeparam name="TServiceContract">The type of the service contract to implement.</typeparam>
		/// <param name="implementation">The implementation to be injected.</param>
		public void InjectService<TServiceContract>( TServiceContract implementation ) where TServiceContract : class
			{
			// The first registration for a contract wins and later calls are ignored. This also
			// keeps Dictionary.Add from throwing on a duplicate key. The key is the declared type
			// TServiceContract, not the runtime type of the implementation, so lookups must ask
			// for the same contract type.
			if (InjectedServiceExists<TServiceContract>())
				{
				return;
				}

			lock (syncRoot)
				{
				var contract = typeof(TServiceContract);
				serviceMap.Add( contract, implementation);
				}
			}

		/// <summary>
		/// Copies all injected services from the specified viewmodel into this view model.
		/// </summary>
		/// <param name="viewModel">The view model whose injected services are to be copied into this view model.</param>
		public void CopyInjectedServices(BaseViewModel viewModel)
			{
			if (viewModel == null)
				throw new ArgumentNullException(nameof(viewModel));

			// Only contracts missing from this model are copied, so services already injected here
			// are kept. Copied entries share the same implementation instances with the source
			// model.
			var injectedServices = from serviceType in viewModel.serviceMap.Keys
			                       where !serviceMap.ContainsKey(serviceType)
							       select serviceType;

			foreach (var serviceType in injectedServices)
				{
				serviceMap.Add(serviceType, viewModel.serviceMap[serviceType]);
				}
			}

		/// <summary>
		/// Determines if the specified injected service exists.
		/// </summary>
		/// <typeparam name="TServiceContract">The type of the service contract to test.</typeparam>
		/// <returns><c>True</c> if the service exists, otherwise <c>false</c>.</returns>
		public bool InjectedServiceExists<TServiceContract>() where TServiceContract : class
			{
			return GetInjectedService<TServiceContract>() != null;
			}

		/// <summary>
		/// Returns the specified injected service.
		/// </summary>
		/// <typeparam name="TServiceContract">The type of the service contract to return.</typeparam>
		/// <returns>An instance of the service contract type if there's an injected service, otherwise <c>null</c>.</returns>
		public TServiceContract GetInjectedService<TServiceContract>() where TServiceContract : class
			{
			lock (syncRoot)
				{
				// On a miss, TryGetValue leaves service null and the as cast yields null. A missing
				// contract therefore returns null rather than throwing.
				_ =
					serviceMap.TryGetValue(typeof(TServiceContract), out object service);
				return service as TServiceContract;
				}
			}

		/// <summary>
		/// Clears the view model data.
		/// </summary>
		protected override void OnClear()
			{
			// The base clears first. Each state then goes back to its field's starting value:
			// expanded, enabled, drag-supported and visible are on, the rest are off. A cleared
			// model thus matches a new one, except that BusyMessage ends empty rather than null.
			base.OnClear();
			IsEditingName = false;
			IsSelected = false;
			IsChecked = false;
			IsExpanded = true;
			IsEnabled = true;
			IsBusy = false;
			IsDragSupported = true;
			IsDragging = false;
			BusyMessage = string.Empty;
			Visibility = Visibility.Visible;

            }

		#region Protected event handlers

		/// <summary>
		/// Executes when the view models visibility changes.
		/// </summary>
		protected virtual void OnVisibilityChanged()
			{
			}

		/// <summary>
		/// Executes when the view models edit name state changes.
		/// </summary>
		protected virtual void OnIsEditing()
			{
			}

		/// <summary>
		/// Executes when a view model is selected or deselected.
		/// </summary>
		protected virtual void OnIsSelected()
			{
			}

		/// <summary>
		/// Executes when a view model is checked or unchecked.
		/// </summary>
		protected virtual void OnIsChecked()
			{
			}

		/// <summary>
		/// Executes when a view model is expanded or collapsed.
		/// </summary>
		protected virtual void OnIsExpanded( bool value )
			{
			}

		/// <summary>
		/// Executes when a view model is enabled or disabled.
		/// </summary>
		protected virtual void OnIsEnabled()
			{
			}

		/// <summary>
		/// Executes when a view model is in a busy state.
		/// </summary>
		protected virtual void OnIsBusyChanged()
			{
			// BusyStateChanged is raised only from here, so an override that skips the base call
			// silences the event. The arguments carry IsBusy as it stands after the change.
			if (BusyStateChanged != null)
				{
				var eventArgs = new BusyStateChangedEventArgs(IsBusy);
				BusyStateChanged(this, eventArgs);
				}
			}

		/// <summary>
		/// Executes when a view model's busy message is changed.
		/// </summary>
		protected virtual void OnBusyMessageChanged()
			{
			}

		/// <summary>
		/// Executes when a view model is enables or disbles drag/drop support.
		/// </summary>
		protected virtual void OnIsDragSupported()
			{
			}

		/// <summary>
		/// Executes when a view model enters or exits a drag state.
		/// </summary>
		protected virtual void OnIsDraggingChanged()
			{
			}

		#endregion

		/// <summary>
		/// Holds the synchronize root that's used to provide thread safety.
		/// </summary>
		private readonly object syncRoot = new();

		/// <summary>
		/// Holds the type to service map that's used to implement injected services.
		/// </summary>
		readonly Dictionary<Type, object> serviceMap = new();
		bool isEditingName;
		/// <summary>
		/// Expanded, enabled and drag support start on, which is why OnClear turns them back on.
		/// </summary>
		bool isExpanded = true;
		bool isSelected;
		bool isChecked;
		bool isEnabled = true;
		bool isBusy;
		bool isDragSupported = true;
		bool isDragging;
		string busyMessage;
		/// <summary>
		/// Left at its default, which is Visibility.Visible, so a new model reads IsVisible as
		/// true.
		/// </summary>
		Visibility visibility;
		}
		}
