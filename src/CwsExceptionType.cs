/*
 * CustomUserNameValidator passes InvalidUserName for an empty or unknown user name and
 * InvalidPassword when the configuration store denies permission. The members have no explicit
 * values, so each is numbered by its position, starting at zero.
 */
namespace JaldeMex.Historian.CwsDataAccess
{
    /// <summary>
    /// Kinds of faults that ServiceImplementation.GetCustomException builds
    /// </summary>
    public enum CwsExceptionType
    {
        InvalidOperationException,
        PermissionDeniedException,
        TimeoutException,
        InvalidPriority,
        InvalidType,
        InvalidReference,
        InvalidId,
        InvalidTime,
        MissingIdList,
        InvalidUserName,
        InvalidPassword,
        RequestObjectNull,
        InvalidDataFormat,
        ErrorLoadingPublishedAttribute,
        LicenseExpireException
    }
}
