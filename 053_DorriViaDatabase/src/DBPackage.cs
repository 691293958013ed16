namespace DorriVia.Database {
   /// <summary>
   /// Contains a unique identifier for each available Estimating database in the library. The values for these IDs must be kept up to date as we change the estimating libraries.
   /// </summary>
   public enum DBPackage {
      /// <summary>
      /// Used when no package is assigned.
      /// </summary>
      None = DBPackageRanges.NoPackageAssigned, 
      
      // Samples range: 1000
      /// <summary>
      /// Identifies Sample Extended Commercial Concrete & Masonry W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedCommercialConcreteMasonry = DBPackageRanges.SamplePackageRangeStart,

      /// <summary>
      /// Identifies Sample Extended Commercial Drywall W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedCommercialDrywall,

      /// <summary>
      /// Identifies Sample Extended Commercial HVAC W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedCommercialHvac,        
        
      /// <summary>
      /// Identifies Sample Extended Commercial Plumbing W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedCommercialPlumbing,

      /// <summary>
      /// Identifies Sample Extended Commercial Site Utilities W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedCommercialSiteUtilities,        
        
      /// <summary>
      /// Identifies Sample Extended Industrial Plant W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedIndustrialPlant,

      /// <summary>
      /// Identifies Sample Extended Industrial HVAC W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedIndustrialHvac,

      /// <summary>
      /// Identifies Sample Extended Industrial Process Pipe W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedIndustrialProcessPipe,

      /// <summary>
      /// Identifies Sample Extended Residential Homebuilder W/Models W/2012 D/M Pricing
      /// </summary>
      SampleExtendedResidentialHomebuilder,

      /// <summary>
      /// Identifies Sample Commercial General Contracting W/Models W/2012 D/M Pricing
      /// </summary>
      SampleCommercialGeneralContracting,

      /// <summary>
      /// Identifies Sample Commercial General Contracting Metric Imperial W/Models W/2012 D/M Pricing
      /// </summary>
      SampleCommercialGCMetricImperial,

      /// <summary>
      /// Identifies Sample Commercial HVAC W/Models W/2012 D/M Pricing
      /// </summary>
      SampleCommercialHvac,

      /// <summary>
      /// Identifies Sample Commercial Plumbing W/Models W/2012 D/M Pricing
      /// </summary>
      SampleCommercialPlumbing,

      /// <summary>
      /// Identifies Sample Concrete & Masonry W/Models W/2012 D/M Pricing
      /// </summary>
      SampleConcreteMasonry,

      /// <summary>
      /// Identifies Sample Electrical W/Models W/2012 D/M Pricing
      /// </summary>
      SampleElectrical,

      /// <summary>
      /// Identifies Sample Homebuilder W/Models W/2012 D/M Pricing
      /// </summary>
      SampleHomebuilder,

      /// <summary>
      /// Identifies Sample Industrial Plant W/Models W/2012 D/M Pricing
      /// </summary>
      SampleIndustrialPlant,

      /// <summary>
      /// Identifies Sample Industrial Process Pipe W/Models W/2012 D/M Pricing
      /// </summary>
      SampleIndustrialProcessPipe,

      /// <summary>
      /// Identifies Sample Landscaping W/Models W/2012 D/M Pricing
      /// </summary>
      SampleLandscaping,

      /// <summary>
      /// Identifies Sample Metric Database
      /// </summary>
      SampleMetric,

      /// <summary>
      /// Identifies Sample Assemblies RSMeans BCCD W/Models W/2012 Data
      /// </summary>
      SampleRSMeansAssemblies,

      /// <summary>
      /// Identifies Sample RSMeans BCCD W/Models W/2012 Data
      /// </summary>
      SampleRSMeansBccd,

      /// <summary>
      /// Identifies Sample Residential Remodeling W/Models W/2012 D/M Pricing
      /// </summary>
      SampleResidentialRemodeling,

      /// <summary>
      /// Identifies Sample Site Utilities W/Models W/2012 D/M Pricing
      /// </summary>
      SampleSiteUtilities,

      /// <summary>
      /// Identifies Sample Steel W/Models W/2012 D/M Pricing
      /// </summary>
      SampleSteel,

      /// <summary>
      /// Identifies Sample Address Book
      /// </summary>
      SampleAddressBook,

      /// <summary>
      /// Identifies Sample Extended Commercial General Contracting W/ Models W/ 2016 Hourly Pricing
      /// </summary>
      SampleExtendedCommercialGeneralContracting,

      //Commercial range: 2000
      /// <summary>
      /// Identifies Standard Commercial General Contracting W/Models W/2012 D/M Pricing
      /// </summary>
      StandardCommercialGeneralContracting = DBPackageRanges.CommercialPackageRangeStart,          

      /// <summary>
      /// Identifies Standard Commercial Site Utilities W/Models W/2012 D/M Pricing
      /// </summary>
      StandardCommercialSiteUtilities,

      /// <summary>
      /// Identifies Standard Industrial Plant W/Models W/2012 D/M Pricing
      /// </summary>
      StandardIndustrialPlant,

      /// <summary>
      /// Identifies Standard Industrial Process Pipe W/Models W/2012 D/M Pricing
      /// </summary>
      StandardIndustrialProcessPipe,

      /// <summary>
      /// Identifies Standard Residential Homebuilder W/Models W/2012 D/M Pricing
      /// </summary>
      StandardResidentialHomebuilder,

      /// <summary>
      /// Identifies Extended Commercial Concrete & Masonry W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialConcreteMasonry,

      /// <summary>
      /// Identifies Extended Commercial Drywall W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialDrywall,        
        
      /// <summary>
      /// Identifies Extended Commercial General Contracting W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialGeneralContracting,

      /// <summary>
      /// Identifies Extended Commercial HVAC W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialHvac,

      /// <summary>
      /// Identifies Extended Commercial Heavy Highway W/Models W/2012 D/M Pricing
      /// </summary>
        ExtendedCommercialHeavyHighway,

      /// <summary>
      /// Identifies Extended Commercial Plumbing W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialPlumbing,

      /// <summary>
      /// Identifies Extended Commercial Site Utilities W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialSiteUtilities,

      /// <summary>
      /// Identifies Extended Commercial Steel W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialSteel,

      /// <summary>
      /// Identifies ExtendedCommercialResidentialLandscape W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedCommercialResidentialLandscape,

      /// <summary>
      /// Identifies Extended Electrical Industrial & Commercial W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedElectricalIndustrialCommercial,

      /// <summary>
      /// Identifies Extended Industrial Plant W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedIndustrialPlant,

      /// <summary>
      /// Identifies Extended Industrial HVAC W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedIndustrialHvac,

      /// <summary>
      /// Identifies Extended Industrial Process Pipe W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedIndustrialProcessPipe,

      /// <summary>
      /// Identifies Extended Residential Homebuilder W/Models W/2012 D/M Pricing
      /// </summary>
      ExtendedResidentialHomebuilder,

      // Advanced Assembly Gold range: 3000
      /// <summary>
      /// Identifies Advanced Assembly Gold W/2009 Crew Data
      /// </summary>
      AdvancedAssemblyComposite = DBPackageRanges.AdvancedAssemblyPackageRangeStart,

      /// <summary>
      /// Identifies Advanced Assembly Gold Commercial W/2009 Crew Data
      /// </summary>
      AdvancedAssemblyCommercial,

      /// <summary>
      /// Identifies Advanced Assembly Gold Residential W/2009 Crew Data
      /// </summary>
      AdvancedAssemblyResidential,

      /// <summary>
      /// Identifies Advanced Assembly Gold Starter W/2009 Crew Data
      /// </summary>
      AdvancedAssemblyStarter,

      /// <summary>
      /// Identifies Advanced Assembly Gold C&M W/2009 Crew Data
      /// </summary>
      AdvancedAssemblyConcreteMasonry,

      /// <summary>
      /// Identifies Advanced Assembly Gold Sitework W/2009 Crew Data
      /// </summary>
      AdvancedAssemblySitework,

      //Construction Knowledgebase range: 4000
      /// <summary>
      /// Identifies the Complete Construction Client-Server With Models 2012 Crew Pricing
      /// </summary>
      CKWithModelsCrewPricing = DBPackageRanges.ConstructionKnowledgebasePackageRangeStart,

      /// <summary>
      /// Identifies the Complete Construction Client-Server With Models 2012 Hourly Pricing
      /// </summary>
      CKWithModelsHourlyPricing,

      /// <summary>
      /// Identifies the Complete Construction Client-Server With Models 2012 Unit Pricing
      /// </summary>
      CKWithModelsUnitPricing,

      /// <summary>
      /// Identifies the Complete Construction Client-Server Without Models 2012 Crew Pricing
      /// </summary>
      CKWithoutModelsCrewPricing,

      /// <summary>
      /// Identifies the Complete Construction Client-Server Without Models 2012 Hourly Pricing
      /// </summary>
      CKWithoutModelsHourlyPricing,

      /// <summary>
      /// Identifies Complete Construction Client-Server Without Models 2012 Unit Price Only
      /// </summary>
      CKWithoutModelsUnitPricing,

      //Residential Knowledgebase range: 5000
      /// <summary>
      /// Identifies Residential Knowledgebase Client-Server With Models 2011 Crew Pricing
      /// </summary>
      RKWithModelsCrewPricing = DBPackageRanges.ResidentialKnowledgebasePackageRangeStart,

      /// <summary>
      /// Identifies Residential Knowledgebase Client-Server With Models 2011 Hourly Pricing
      /// </summary>
      RKWithModelsHourlyPricing,

      /// <summary>
      /// Identifies Residential Knowledgebase Client-Server With Models 2011 Unit Pricing
      /// </summary>
      RKWithModelsUnitPricing,

      /// <summary>
      /// Identifies Residential Knowledgebase Client-Server Without Models 2011 Crew Pricing
      /// </summary>
      RKWithoutModelsCrewPricing,

      /// <summary>
      /// Identifies Residential Knowledgebase Client-Server Without Models 2011 Hourly Pricing
      /// </summary>
      RKWithoutModelsHourlyPricing,

      /// <summary>
      /// Identifies Residential Knowledgebase Client-Server Without Models 2011 Unit Pricing
      /// </summary>
      RKWithoutModelsUnitPricing,

      // Training data range: 6000
      /// <summary>
      /// Identities the standard training dataset
      /// </summary>
      TrainingStandardDatabase = DBPackageRanges.TrainingPackageRangeStart,

      /// <summary>
      /// Identifies the estimate training dataset
      /// </summary>
      TrainingEstimateDatabase,

      /// <summary>
      /// Identifies the training dataset with address book for payment line item training.
      /// </summary>
      TrainingAddressBookDatabase,
   }
}
