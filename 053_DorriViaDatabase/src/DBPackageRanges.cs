namespace DorriVia.Database {
   /// <summary>
   /// Identifies the 0 point of the range for the given public database package.
   /// </summary>    
   internal static class DBPackageRanges {
      /// <summary>
      /// Indicates the default value, which represents no package assigned.
      /// </summary>
      public const int NoPackageAssigned = 0;

      /// <summary>
      /// Identifies where the Sample Package IDs start.
      /// </summary>
      public const int SamplePackageRangeStart = 1000;

      /// <summary>
      /// Identifies where the Commercial Package IDs start.
      /// </summary>
      public const int CommercialPackageRangeStart = 2000;

      /// <summary>
      /// Identifies where the Advanced Assembly Package IDs start.
      /// </summary>
      public const int AdvancedAssemblyPackageRangeStart = 3000;

      /// <summary>
      /// Identifies where the Construction Knowledgebase Package IDs start.
      /// </summary>
      public const int ConstructionKnowledgebasePackageRangeStart = 4000;

      /// <summary>
      /// Identifies where the Residential Knowledgebase Package IDs start.
      /// </summary>
      public const int ResidentialKnowledgebasePackageRangeStart = 5000;

      /// <summary>
      /// Identifies where the Training Package IDs start.
      /// </summary>
      public const int TrainingPackageRangeStart = 6000;

      /// <summary>
      /// Identifies where the Testing Package IDs start.
      /// </summary>
      public const int TestingPackageRangeStart = 7000;

      /// <summary>
      /// The number of package IDs reserved for each range.
      /// </summary>
      internal const int PackagesPerRange = 1000;
   }
}
