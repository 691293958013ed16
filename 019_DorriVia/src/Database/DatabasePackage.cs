/*
 * Numbers the database packages the program recognises in blocks of a thousand per family: sample,
 * standard, advanced assembly, construction and residential knowledgebase, training and testing.
 * Apart from None, every member is its block's start plus an offset. DBPackageRanges holds the
 * block starts that both DBPackage and TestingDatabasePackage build on, so moving a start shifts
 * both enums together. The same file declares entry points in EstTools.dll that take an integer
 * hash code and fill a caller-supplied buffer, and an enum of the states reported during a
 * database upgrade.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace DorriVia.Database;

/// <summary>
/// Defines the identifiers of well-known database packages.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum DBPackage
{
	/// <summary>
	/// No package.
	/// </summary>
	None = DBPackageRanges.NoPackageAssigned,

  #region Sample packages

  /// <summary>
  /// Each member is its block start plus a consecutive offset. Offsets must stay below
  /// PackagesPerRange (1000), or the value lands in the next block: SamplePackageRangeStart + 1000
  /// equals CommercialPackageRangeStart.
  /// </summary>
  SampleExtendedCommercialConcreteMasonry = DBPackageRanges.SamplePackageRangeStart,  // 1000
  SampleExtendedCommercialDrywall = DBPackageRanges.SamplePackageRangeStart + 1,  // 1001
  SampleExtendedCommercialHvac = DBPackageRanges.SamplePackageRangeStart + 2,  // 1002
  SampleExtendedCommercialPlumbing = DBPackageRanges.SamplePackageRangeStart + 3,  // 1003
  SampleExtendedCommercialSiteUtilities = DBPackageRanges.SamplePackageRangeStart + 4,  // 1004
  SampleExtendedIndustrialPlant = DBPackageRanges.SamplePackageRangeStart + 5,  // 1005
  SampleExtendedIndustrialHvac = DBPackageRanges.SamplePackageRangeStart + 6,  // 1006
  SampleExtendedIndustrialProcessPipe = DBPackageRanges.SamplePackageRangeStart + 7,  // 1007
  SampleExtendedResidentialHomebuilder = DBPackageRanges.SamplePackageRangeStart + 8,  // 1008
  SampleCommercialGeneralContracting = DBPackageRanges.SamplePackageRangeStart + 9,  // 1009
  SampleCommercialGCMetricImperial = DBPackageRanges.SamplePackageRangeStart + 10,  // 1010
  SampleCommercialHvac = DBPackageRanges.SamplePackageRangeStart + 11,  // 1011
  SampleCommercialPlumbing = DBPackageRanges.SamplePackageRangeStart + 12,  // 1012
  SampleConcreteMasonry = DBPackageRanges.SamplePackageRangeStart + 13,  // 1013
  SampleElectrical = DBPackageRanges.SamplePackageRangeStart + 14,  // 1014
  SampleHomebuilder = DBPackageRanges.SamplePackageRangeStart + 15,  // 1015
  SampleIndustrialPlant = DBPackageRanges.SamplePackageRangeStart + 16,  // 1016
  SampleIndustrialProcessPipe = DBPackageRanges.SamplePackageRangeStart + 17,  // 1017
  SampleLandscaping = DBPackageRanges.SamplePackageRangeStart + 18,  // 1018
  SampleMetric = DBPackageRanges.SamplePackageRangeStart + 19,  // 1019
  SampleRSMeansAssemblies = DBPackageRanges.SamplePackageRangeStart + 20,  // 1020
  SampleRSMeansBccd = DBPackageRanges.SamplePackageRangeStart + 21,  // 1021
  SampleResidentialRemodeling = DBPackageRanges.SamplePackageRangeStart + 22,  // 1022
  SampleSiteUtilities = DBPackageRanges.SamplePackageRangeStart + 23,  // 1023
  SampleSteel = DBPackageRanges.SamplePackageRangeStart + 24,  // 1024
  SampleAddressBook = DBPackageRanges.SamplePackageRangeStart + 25,  // 1025
  SampleExtendedCommercialGeneralContracting = DBPackageRanges.SamplePackageRangeStart + 26,  // 1026

  #endregion

  #region Standard packages

  /// <summary>
  /// Extended packages in this block are numbered independently of their Sample counterparts, so no
  /// fixed offset maps one to the other. For example, SampleExtendedCommercialDrywall is 1001 but
  /// ExtendedCommercialDrywall is 2006.
  /// </summary>
  StandardCommercialGeneralContracting = DBPackageRanges.CommercialPackageRangeStart,  // 2000
  StandardCommercialSiteUtilities = DBPackageRanges.CommercialPackageRangeStart + 1,  // 2001
  StandardIndustrialPlant = DBPackageRanges.CommercialPackageRangeStart + 2,  // 2002
  StandardIndustrialProcessPipe = DBPackageRanges.CommercialPackageRangeStart + 3,  // 2003
  StandardResidentialHomebuilder = DBPackageRanges.CommercialPackageRangeStart + 4,  // 2004
  ExtendedCommercialConcreteMasonry = DBPackageRanges.CommercialPackageRangeStart + 5,  // 2005
  ExtendedCommercialDrywall = DBPackageRanges.CommercialPackageRangeStart + 6,  // 2006
  ExtendedCommercialGeneralContracting = DBPackageRanges.CommercialPackageRangeStart + 7,  // 2007
  ExtendedCommercialHvac = DBPackageRanges.CommercialPackageRangeStart + 8,  // 2008
  ExtendedCommercialHeavyHighway = DBPackageRanges.CommercialPackageRangeStart + 9,  // 2009
  ExtendedCommercialPlumbing = DBPackageRanges.CommercialPackageRangeStart + 10,  // 2010
  ExtendedCommercialSiteUtilities = DBPackageRanges.CommercialPackageRangeStart + 11,  // 2011
  ExtendedCommercialSteel = DBPackageRanges.CommercialPackageRangeStart + 12,  // 2012
  ExtendedCommercialResidentialLandscape = DBPackageRanges.CommercialPackageRangeStart + 13,  // 2013
  ExtendedElectricalIndustrialCommercial = DBPackageRanges.CommercialPackageRangeStart + 14,  // 2014
  ExtendedIndustrialPlant = DBPackageRanges.CommercialPackageRangeStart + 15,  // 2015
  ExtendedIndustrialHvac = DBPackageRanges.CommercialPackageRangeStart + 16,  // 2016
  ExtendedIndustrialProcessPipe = DBPackageRanges.CommercialPackageRangeStart + 17,  // 2017
  ExtendedResidentialHomebuilder = DBPackageRanges.CommercialPackageRangeStart + 18,  // 2018

  #endregion

  #region Advanced assembly packages

  /// <summary>
  /// A new advanced assembly member would continue at offset 6, which is 3006.
  /// </summary>
  AdvancedAssemblyComposite = DBPackageRanges.AdvancedAssemblyPackageRangeStart,  // 3000
  AdvancedAssemblyCommercial = DBPackageRanges.AdvancedAssemblyPackageRangeStart + 1,  // 3001
  AdvancedAssemblyResidential = DBPackageRanges.AdvancedAssemblyPackageRangeStart + 2,  // 3002
  AdvancedAssemblyStarter = DBPackageRanges.AdvancedAssemblyPackageRangeStart + 3,  // 3003
  AdvancedAssemblyConcreteMasonry = DBPackageRanges.AdvancedAssemblyPackageRangeStart + 4,  // 3004
  AdvancedAssemblySitework = DBPackageRanges.AdvancedAssemblyPackageRangeStart + 5,  // 3005

  #endregion

  #region Construction Knowledgebase packages

  /// <summary>
  /// The Construction and Residential Knowledgebase blocks use the same six-member order: with or
  /// without models, each with crew, hourly or unit pricing. A member's offset therefore names the
  /// same variant in either block; offset 4 is WithoutModelsHourlyPricing at both 4004 and 5004.
  /// </summary>
  CKWithModelsCrewPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart,  // 4000
  CKWithModelsHourlyPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart + 1,  // 4001
  CKWithModelsUnitPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart + 2,  // 4002
  CKWithoutModelsCrewPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart + 3,  // 4003
  CKWithoutModelsHourlyPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart + 4,  // 4004
  CKWithoutModelsUnitPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart + 5,  // 4005

  #endregion

  #region Residential Knowledgebase packages

  RKWithModelsCrewPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart,  // 5000
  RKWithModelsHourlyPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart + 1,  // 5001
  RKWithModelsUnitPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart + 2,  // 5002
  RKWithoutModelsCrewPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart + 3,  // 5003
  RKWithoutModelsHourlyPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart + 4,  // 5004
  RKWithoutModelsUnitPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart + 5,  // 5005

  #endregion

  #region Training packages

  TrainingStandardDatabase = DBPackageRanges.TrainingPackageRangeStart,  // 6000
  TrainingEstimateDatabase = DBPackageRanges.TrainingPackageRangeStart + 1,  // 6001
  TrainingAddressBookDatabase = DBPackageRanges.TrainingPackageRangeStart + 2,  // 6002

  #endregion

  #region Testing packages

  /// <summary>
  /// CKWithModelsCrewPricing2021 is numbered in the testing block at 7004, not in the Construction
  /// Knowledgebase block at 4000.
  /// </summary>
  MckenzieOaks = DBPackageRanges.TestingPackageRangeStart,  // 7000
  TestDataSetSimple = DBPackageRanges.TestingPackageRangeStart + 1,  // 7001
  TestDataSetAverage = DBPackageRanges.TestingPackageRangeStart + 2,  // 7002
  TestDataSetComplex = DBPackageRanges.TestingPackageRangeStart + 3,  // 7003
  CKWithModelsCrewPricing2021 = DBPackageRanges.TestingPackageRangeStart + 4, // 7004

  #endregion

}

/// <summary>
/// Block starts for package numbering, shared by DBPackage and TestingDatabasePackage. They are
/// compile-time constants, so changing one renumbers every enum member built on it when the code is
/// recompiled.
/// </summary>
internal static class DBPackageRanges
{
  /// <summary>
  /// Zero is the default value of any enum, so an uninitialised DBPackage or TestingDatabasePackage
  /// reads as None.
  /// </summary>
  public const int NoPackageAssigned = 0;

  public const int SamplePackageRangeStart = 1000;

  public const int CommercialPackageRangeStart = 2000;

  public const int AdvancedAssemblyPackageRangeStart = 3000;

  public const int ConstructionKnowledgebasePackageRangeStart = 4000;

  public const int ResidentialKnowledgebasePackageRangeStart = 5000;

  public const int TrainingPackageRangeStart = 6000;

  public const int TestingPackageRangeStart = 7000;

  /// <summary>
  /// Width of every block; the block starts are multiples of it. Integer division gives the block
  /// index and the remainder gives the offset: 4005 / 1000 = 4 (Construction Knowledgebase) and
  /// 4005 % 1000 = 5 (CKWithoutModelsUnitPricing).
  /// </summary>
  internal const int PackagesPerRange = 1000;
}

/// <summary>
/// Entry points exported by EstTools.dll. Each returns void and takes an integer hash code, so any
/// result comes back only through the buffer argument.
/// </summary>
internal static class SafeNativeMethods
{
  /// <summary>
  /// The platform's native library search locates this DLL when one of these methods is first
  /// called. A missing file therefore raises DllNotFoundException at that call, not when the class
  /// loads.
  /// </summary>
  private const string ToolsDll = "EstTools.dll";

  /// <summary>
  /// The StringBuilder is marshalled as an ANSI buffer sized by its capacity and read back after
  /// the call, so its capacity must cover what the native code writes. BestFitMapping=false stops
  /// unmappable Unicode characters from being silently swapped for look-alike ANSI ones.
  /// </summary>
  [DllImport(ToolsDll, EntryPoint = "GetPkgPwd", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
  public static extern void GetPkgPwd(int lHashCode, [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpValue, int bufSize);

  /// <summary>
  /// Bound to the GetAlgoKey export. It writes to an unmanaged buffer that the caller allocates,
  /// owns and frees. No length is passed, so the caller must know how large to make it.
  /// </summary>
  [DllImport(ToolsDll, EntryPoint = "GetAlgoKey", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
  public static extern void GetBytes1(int hashCode, int algorithm, IntPtr buffer);

  /// <summary>
  /// Bound to the GetAlgoSalt export, with the same signature and buffer ownership as GetBytes1.
  /// </summary>
  [DllImport(ToolsDll, EntryPoint = "GetAlgoSalt", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
  public static extern void GetBytes2(int hashCode, int algorithm, IntPtr buffer);
}

/// <summary>
/// Defines the identifiers for databases used for testing.
/// </summary>
internal enum TestingDatabasePackage
{
  /// <summary>
  /// No package.
  /// </summary>
  None = DBPackageRanges.NoPackageAssigned,

  /// <summary>
  /// Values 7000–7004 match DBPackage's testing members, so a cast between the two enums keeps the
  /// name. AllAddonsTest (7005) has no named DBPackage member and casts to an unnamed value.
  /// </summary>
  MckenzieOaks = DBPackageRanges.TestingPackageRangeStart,  // 7000
  TestDataSetSimple = DBPackageRanges.TestingPackageRangeStart + 1,  // 7001
  TestDataSetAverage = DBPackageRanges.TestingPackageRangeStart + 2,  // 7002
  TestDataSetComplex = DBPackageRanges.TestingPackageRangeStart + 3,  // 7003
  CKWithModelsCrewPricing2021 = DBPackageRanges.TestingPackageRangeStart + 4, // 7004
  AllAddonsTest = DBPackageRanges.TestingPackageRangeStart + 5, // 7005
}

/// <summary>
/// Describes the state of a database upgrade.
/// </summary>
public enum UpgradeChangeKind
{
  /// <summary>
  /// Explicit numbers keep each state's integer fixed, so stored or compared values survive any
  /// reordering of the members.
  /// </summary>
  Started = 0,
  InProgress = 1,
  Completed = 2,
  Canceled = 3,
  Error = 4,
  Warning = 5,
}
