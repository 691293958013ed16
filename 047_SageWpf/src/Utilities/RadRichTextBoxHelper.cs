namespace Sage.Wpf.Utilities; 

using System;
using System.ComponentModel.Composition.Hosting;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.UI.Extensibility;
using Telerik.Windows.Documents.UI.Layers;

public static class RadRichTextBoxHelper
{
	// Prevent unexpected assembly loading by the MEF.
	public static void DisableFormatProviderAutoLoading()
	{
		// Set before any RadRichTextBox loads a document, so format providers are not discovered
		// by scanning assemblies.
		DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
	}

	// Prevent unexpected assembly loading by the MEF.
	public static void SetCompositeTypeCatalog()
	{
		// An empty type catalog gives the composition container nothing to compose, so no
		// extension assemblies are loaded.
		RadCompositionInitializer.Catalog = new TypeCatalog(Type.EmptyTypes);
	}

	// Prevent unexpected assembly load
	public static void AvoidMefLayerLoading(RadRichTextBox control)
	{
		if (control is not null)
		{
			// A null control is ignored; the plain builder takes the place of one that discovers
			// layers through composition.
			control.UILayersBuilder = new UILayersBuilder();
		}
	}

	// Turns off spell checking on the given control.
	public static void DisableSpellChecking(RadRichTextBox control)
	{
		if (control is not null)
		{
			// A null control is ignored.
			control.IsSpellCheckingEnabled = false;
		}
	}
}
