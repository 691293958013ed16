/*
 * Captures and restores the takeoff quantities of estimate items and assemblies as maps from item
 * Id to quantity, and keeps such maps keyed by action id. The static Get methods take a snapshot
 * of the current quantities, and the Set methods write a snapshot back. An instance stores
 * snapshots through AddActionItemQuantities and hands each one back once through
 * RemoveActionItemQuantities.
 */
using DorriVia.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DorriVia.Takeoff {
	internal class ActionTakeoffQuantitiesMap {
		#region Interface 

		internal int Count {
			get {
				return undoableActionItemQuantities.Count;
			}
		}
		#endregion

		#region Public/Internal Methods 

		/// <summary>
		/// Key 0 holds the assembly's own quantity alongside the item entries; since Add rejects
		/// duplicate keys, an item whose Id is 0 makes this throw ArgumentException.
		/// </summary>
		internal static Dictionary<int, double> GetAssemblyQuantities(EstimateAssemblyEntity estimateAssembly) {
			if (estimateAssembly == null) {
				throw new ArgumentNullException("estimateAssembly");
			}
			var result = GetItemQuantities(estimateAssembly.GetEstimateItemEntities());
			result.Add(0, estimateAssembly.AssemblyQuantity);
			return result;
		}

		internal static Dictionary<int, double> GetItemQuantities(EstimateItemEntityCollection items) {
			if (items == null) {
				throw new ArgumentNullException("items");
			}
			var result = new Dictionary<int, double>();
			foreach (var item in items) {
				result.Add(item.Id, item.TakeoffQuantity);
			}
			return result;
		}

		/// <summary>
		/// Reverses GetAssemblyQuantities, but items absent from the map and a missing key 0 are
		/// set to 0 rather than left unchanged.
		/// </summary>
		internal static void SetAssemblyQuantities(EstimateAssemblyEntity estimateAssembly, Dictionary<int, double> assemblyQuantities) {
			SetItemQuantities(estimateAssembly.GetEstimateItemEntities(), assemblyQuantities);
			double assemblyQuantity;
			estimateAssembly.AssemblyQuantity = assemblyQuantities.TryGetValue(0, out assemblyQuantity) ? assemblyQuantity : 0;
		}

		/// <summary>
		/// Every item in the collection is written: with the map {5: 2.5}, items with Ids 5 and 7
		/// get 2.5 and 0.
		/// </summary>
		internal static void SetItemQuantities(EstimateItemEntityCollection items, Dictionary<int, double> itemQuantities) {
			foreach (var item in items) {
				double itemQuantity;
				item.TakeoffQuantity = itemQuantities.TryGetValue(item.Id, out itemQuantity) ? itemQuantity : 0;
			}
		}

		/// <summary>
		/// Each actionId may hold one snapshot at a time, and the given dictionary is kept by
		/// reference.
		/// </summary>
		internal void AddActionItemQuantities(int actionId, Dictionary<int, double> quantities) {
			if (undoableActionItemQuantities.Keys.Contains(actionId)) {
				throw new ArgumentOutOfRangeException(string.Format(CultureInfo.CurrentCulture, "AddActionItemQuantities: Duplication actionId - '{0}", actionId));
			}
			undoableActionItemQuantities.Add(actionId, quantities);
		}

		/// <summary>
		/// The entry is dropped once returned, so a second call with the same id throws.
		/// </summary>
		internal Dictionary<int, double> RemoveActionItemQuantities(int actionId) {
			if (!undoableActionItemQuantities.Keys.Contains(actionId)) {
				throw new ArgumentOutOfRangeException(string.Format(CultureInfo.CurrentCulture, "RemoveActionItemQuantities: actionId not found - '{0}", actionId));
			}
			var actionItemQuantities = undoableActionItemQuantities[actionId];
			undoableActionItemQuantities.Remove(actionId);
			return actionItemQuantities;
		}
		#endregion

		#region Private Members 

		/// <summary>
		/// Action id mapped to its snapshot of item Id to quantity.
		/// </summary>
		private readonly Dictionary<int, Dictionary<int, double>> undoableActionItemQuantities = new Dictionary<int, Dictionary<int, double>>();
		#endregion
	}
}
