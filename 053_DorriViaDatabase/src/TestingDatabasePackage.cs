namespace DorriVia.Database {
   /// <summary>
   /// These IDs share DBPackageRanges with DBPackage. MckenzieOaks is 7000 and TestDataSetComplex
   /// is 7003, and new values must stay below 8000.
   /// </summary>
   internal enum TestingDatabasePackage {
      /// <summary>
      /// Used to indicate no package.
      /// </summary>
      None = DBPackageRanges.NoPackageAssigned,

      /// <summary>
      /// Identifies the sample estimating dataset.
      /// </summary>
      MckenzieOaks = DBPackageRanges.TestingPackageRangeStart,

      /// <summary>
      /// Identifies the simple testing range.
      /// </summary>
      TestDataSetSimple,

      /// <summary>
      /// Identifies the average testing range.
      /// </summary>
      TestDataSetAverage,

      /// <summary>
      /// Identifies the complex testing range.
      /// </summary>
      TestDataSetComplex,    
   }
}
