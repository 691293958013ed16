namespace DorriVia.DataAccess;

/// <summary>
/// Describes the permitted use of an Estimate, Price Book, or Service API.
/// </summary>
internal enum UserAccessMode
{

    /// <summary>
    /// Access is not allowed to the entity.
    /// </summary>
    UnknownUserMode = 0,

    /// <summary>
    /// The entity is accessible to a single user.
    /// </summary>
    SingleUserMode = 1,

    /// <summary>
    /// The entity is accessible to multiple users.
    /// </summary>
    MultipleUserMode = 2,

    /// <summary>
    /// The entity is accessible using the Estimating RESTful Service API.
    /// </summary>
    RestrictedUserMode = 3,
}
