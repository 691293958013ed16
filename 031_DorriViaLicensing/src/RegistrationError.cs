namespace DorriVia.Licensing {
  /// <summary>Specifies the type of error that occurred when attempting to activate or deactivate the product.</summary>
  public enum RegistrationError {
    /// <summary>The registration information does not contain a registration name value.</summary>
    RegistrationNameNotDefined,
    /// <summary>The environment verification step did not succeed.</summary>
    EnvironmentCheck,
    /// <summary>
    /// One or more of the values that identifies the type of registration (
    /// <see cref="P:Sage.CRE.Licensing.RegistrationInformation.RegistrationNameKind" />,
    /// <see cref="P:Sage.CRE.Licensing.RegistrationInformation.SerialNumberKind" />,
    /// <see cref="P:Sage.CRE.Licensing.RegistrationInformation.ActivationCodeKind" />) is null.
    /// </summary>
    InvalidActivationType,
    /// <summary>A call to load or save the license file failed.</summary>
    IOError,
    /// <summary>The current user does not have rights to modify the local machine registration.</summary>
    ModifyNotRegistered,
    /// <summary>The attempt to deactivate the 4E ESQLDB component failed.</summary>
    UnregisterFailed,
    /// <summary>The registration information does not contain an activation code value.</summary>
    ActivationCodeNotDefined,
    /// <summary>The activation code value is not in the correct format.</summary>
    InvalidActivationCodeFormat,
    /// <summary>The file directory or licensing directory does not exist and is unable to be created.</summary>
    CreateDirectoryFailed,
    /// <summary>The local license verification step did not succeed.</summary>
    ClientAuthentication,
    /// <summary>The license server verification step did not succeed.</summary>
    ServerAuthentication,
    /// <summary>The registration information does not contain a serial number value.</summary>
    SerialNumberNotDefined,
    /// <summary>The licensing file format does not support the specified registration option.</summary>
    FeatureNotSupported,
    /// <summary>The expiration date could not be read from the license or is not within proper range.</summary>
    ExpirationFailed,
    /// <summary>The registration name is not valid.</summary>
    RegistrationNameIsInvalid,
    /// <summary>Running as the licensing user failed.</summary>
    ImpersonationFailed,
    /// <summary>The domain or user name is not valid.</summary>
    DomainOrUserNameIsInvalid
  }
}
